/*
 * A window for entering or editing a player name and choosing a gender. The caller passes a
 * callback to Activate. OK checks the name length and, only if it passes, closes the window and
 * hands the name and gender to that callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RegisterNameWindow : WindowBase {

	public GameObject closeButtonGameObject;
	public PersianInputField nameField;
	public Text errorText;
	public GameObject editLayout;
	public GameObject registerLayout;

	System.Action<string, bool> doneAction;

	public Image maleImage;
	public Image femaleImage;
	public Color selectedColor;
	public Color deselectedColor;
	/// <summary>
	/// Starts as male, but the image colours change only when the IsMale setter runs.
	/// </summary>
	bool isMale = true;

	public bool IsMale
	{
		get
		{
			return isMale;
		}
		// Sets both images at once, so one shows the selected colour and the other the deselected
		// colour.
		private set
		{
			isMale = value;
			if (isMale)
			{
				maleImage.color = selectedColor;
				femaleImage.color = deselectedColor;
			}
			else
			{
				maleImage.color = deselectedColor;
				femaleImage.color = selectedColor;
			}
		}
	}

	public string UnityName
	{
		get
		{
			return nameField.unityText;
		}
	}

	public void Activate(bool isRegister, bool hasCloseButton, System.Action<string, bool> doneAction)
	{
		nameField.text = string.Empty;
		// The close button and edit layout appear together, and the register layout appears only
		// when they are hidden.
		editLayout.SetActive (hasCloseButton);
		registerLayout.SetActive (!hasCloseButton);
		closeButtonGameObject.SetActive(hasCloseButton);

		// Editing fills the field with the current user's name. Registering starts blank.
		if (!isRegister)
		{
			nameField.unityText = User.CurrentUser.UnityName;
		}
		else
		{
			nameField.unityText = string.Empty;
		}
		this.doneAction = doneAction;
		base.Activate ();
	}

	protected override void Activating ()
	{
		errorText.text = string.Empty;
		base.Activating ();
	}

	public void OKButton_Click()
	{
		// The check uses nameField.text, but the callback gets unityText. Lengths 3 to 15 pass:
		// "Al" is too short and a 16-letter name is too long.
		if (string.IsNullOrEmpty(nameField.text))
		{
			errorText.text = TextDictionary.Instance.GetMessage(TextMessages.CannotBeNull);
			return;
		}
		if (nameField.text.Length < 3)
		{
			errorText.text = TextDictionary.Instance.GetMessage(TextMessages.MustBeLongerThan3Letters);
			return;
		}
		if (nameField.text.Length > 15)
		{
			errorText.text = TextDictionary.Instance.GetMessage(TextMessages.MustBeShorterThan15Letters);
			return;
		}
		// The window closes before the callback runs, so the callback can open other windows.
		Deactivate ();
		if (doneAction != null)
		{
			doneAction (nameField.unityText, this.IsMale);
		}
	}

	public void GenderButton_Click(bool isMale)
	{
		IsMale = isMale;
	}
}
