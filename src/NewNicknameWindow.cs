/*
 * A window that, on opening, shows the title of the next nickname from NickNameSettings and closes
 * from its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewNicknameWindow : WindowBase {

	public Text nicknameText;

	protected override void Activating ()
	{
		base.Activating ();
		nicknameText.text = NickNameSettings.Instance.NextNickname.title;
	}

	public void CloseButton_Click() {
		Deactivate();
	}

	protected override void Deactivated ()
	{
		base.Deactivated ();
	}

}
