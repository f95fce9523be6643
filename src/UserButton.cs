/*
 * A user entry in a list. It shows an icon and the name prepared for right-to-left display with an
 * optional prefix, and on click it reports the raw username rather than the shown text.
 */
using UnityEngine;
using UnityEngine.UI;
using RTLService;

public class UserButton : MonoBehaviour 
{
	public RectTransform myTransform;
	public Text text;
	public Image image;

	public event GameController.stringDelegate OnClick;
	string originalUsername;

	public void SetName(string username, Sprite sprite, string displayTextAdding = "")
	{
		image.sprite = sprite;
		originalUsername = username;
		// The prefix is added after RTL processing, so it is not changed by it.
		text.text = displayTextAdding + RTL.GetText(username);
	}

	public void Button_Click()
	{
		if (OnClick != null)
		{
			OnClick(originalUsername);
		}
	}
}
