/*
 * A clickable location tile: Activate fills in its picture and title and stores an index, and
 * Click reports that index to OnClick subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnvironmentSlot : MonoBehaviour {

	public Image myImage;
	public Text myText;

	public event GameController.intDelegate OnClick;

	int index;
	public int Index {
		get {
			return index;
		}
	}

	/// <summary>
	/// Click reports 0 until this has run, since index starts at its default.
	/// </summary>
	public void Activate(Sprite image, string title, int index)
	{
		this.index = index;
		myImage.sprite = image;
		myText.text = title;
	}

	public void Click()
	{
		if (OnClick != null)
		{
			OnClick(index);
		}
	}
}
