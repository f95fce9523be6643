/*
 * Tutorial overlay that hides itself when its button is clicked and then raises OnDone, which HUD
 * uses to resume the game.
 */
using UnityEngine;

public class MoveBalanceTutorial : MonoBehaviour
{
	public GameObject myGameObject;

	public event GameController.generalDelegate OnDone;

	public void Activate()
	{
		myGameObject.SetActive(true);
	}
	
	public void Deactivate()
	{
		myGameObject.SetActive(false);
	}
	
	public void Button_Click()
	{
		Deactivate();
		if(OnDone != null)
		{
			OnDone();
		}
	}
}
