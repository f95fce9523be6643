/*
 * A base for panels that show and hide their own object and report the outcome to listeners,
 * through Done with a text value or through Canceled.
 */
using UnityEngine;

public class SubSection : MonoBehaviour
{
	/// <summary>
	/// A plain delegate field, not an event, so outside code can also replace or call it.
	/// </summary>
	public GameController.stringDelegate OnDone;
	public event GameController.generalDelegate OnCanceled;

	public GameObject myGameObject;

	public virtual void Activate()
	{
		myGameObject.SetActive (true);
	}

	public virtual void Deactivate()
	{
		myGameObject.SetActive (false);
	}

	protected void Done(string info)
	{
		if (OnDone != null)
		{
			OnDone (info);
		}
	}

	protected void Canceled()
	{
		if (OnCanceled != null)
		{
			OnCanceled ();
		}
	}
}
