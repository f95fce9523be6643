/*
 * Shows the current user's name in one of two text fields, the English field for English names and
 * the Farsi field with the friendly name otherwise, and opens the user list on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoBox : MonoBehaviour {

	public Text usernameTextFA;
	public Text usernameTextEN;

	// Use this for initialization
	void Start ()
	{
		// Only one field holds text. The other is cleared so that stale text does not show.
		if (User.CurrentUser.HasEnglishName)
		{
			usernameTextFA.text = string.Empty;
			usernameTextEN.text = User.CurrentUser.Name;
		}
		else
		{
			usernameTextFA.text = User.CurrentUser.FriendlyName;
			usernameTextEN.text = string.Empty;
		}
	}

	public void ChangeUser_Click()
	{
		CommonUI.Instance.usersListWindow.Activate ();
	}

	void _Selected (string username)
	{
		Debug.Log (username + " selected");
	}
}
