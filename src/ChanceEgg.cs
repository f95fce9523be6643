/*
 * Egg button that raises OnClick with its index when clicked, fires its animator's break trigger
 * on request and can hide its object.
 */
using UnityEngine;

public class ChanceEgg : MonoBehaviour {

	public delegate void chanceEggClick(int index);
	public event chanceEggClick OnClick;
	public GameObject myGameObject;
	public Animator myAnimator;

	public int index;

	public void Button_Clicked()
	{
		if (OnClick != null)
			OnClick(index);
	}

	public void Break()
	{
		myAnimator.SetTrigger("break");
	}

	public void Deactivate()
	{
		myGameObject.SetActive(false);
	}

}
