/*
 * Shows a text window at one of four preset anchored positions, each with a preset size, and hides
 * it by deactivating its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialWindow : MonoBehaviour 
{

	public enum Position
	{
		Center,
		Left,
		Right,
		BottomRight
	}

	public Text myText;
	public RectTransform myTransform;
	public GameObject myGameObject;

	public void Activate(string text, Position pos = Position.Center)
	{
		myText.text = text;
		switch (pos) 
		{
			case Position.Center: 
				myTransform.anchoredPosition = Vector2.zero;
				// The centred window is 200 tall. The other placements use 180, offset 190 to the
				// left or right, and bottom-right also sits 150 down.
				myTransform.sizeDelta = new Vector2(410, 200);
				break;
				
			case Position.Left: 
				myTransform.anchoredPosition = new Vector2(-190, 0);
				myTransform.sizeDelta = new Vector2(410, 180);
				break;
				
			case Position.Right: 
				myTransform.anchoredPosition = new Vector2(190, 0);
				myTransform.sizeDelta = new Vector2(410, 180);
				break;

			case Position.BottomRight: 
				myTransform.anchoredPosition = new Vector2(190, -150);
				myTransform.sizeDelta = new Vector2(410, 180);
				break;
		}
		myGameObject.SetActive(true);
	}

	public void Deactivate()
	{
		myGameObject.SetActive(false);
	}
}
