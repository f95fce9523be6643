/*
 * A settings window. It pushes each volume slider change into the current user's saved settings,
 * loads the saved values and mute state each time it opens, and offers credits and a contact mail
 * link.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindow : WindowBase {

	public VolumeSlider musicVolume;
	public VolumeSlider dialogsVolume;
	public VolumeSlider otherSFXVolume;
	public Toggle muteToggle;
	public Image disabledImage;

	public Text versionText;
	public string versionStringFormat;

	public bool IsMute {
		get {
			return User.CurrentUser.IsMute;
		}
		// Keeps the user's saved mute flag and the toggle on screen the same.
		set {
			User.CurrentUser.IsMute = value;
			muteToggle.isOn = value;
		}
	}

	bool dontChange = false;

	void Start ()
	{
		// The handlers are attached once in Start and copy each slider's Volume into the user's
		// setting of the same kind.
		musicVolume.OnVolumeChanged += musicVolume_OnVolumeChanged;
		dialogsVolume.OnVolumeChanged += dialogsVolume_OnVolumeChanged;
		otherSFXVolume.OnVolumeChanged += otherSFXVolume_OnVolumeChanged;
	}

	void otherSFXVolume_OnVolumeChanged ()
	{
		User.CurrentUser.OtherSFXVolume = otherSFXVolume.Volume;
	}

	void dialogsVolume_OnVolumeChanged ()
	{
		User.CurrentUser.DialogueVolume = dialogsVolume.Volume;
	}

	void musicVolume_OnVolumeChanged ()
	{
		User.CurrentUser.MusicVolume = musicVolume.Volume;
	}
	protected override void Activating ()
	{
		base.Activating ();
		dontChange = true;
		// The saved volumes are written to the sliders while VolumeSlider.dontBother is true, and
		// the flag is set back to false right after.
		VolumeSlider.dontBother = true;
		musicVolume.Volume = User.CurrentUser.MusicVolume;
		dialogsVolume.Volume = User.CurrentUser.DialogueVolume;
		otherSFXVolume.Volume = User.CurrentUser.OtherSFXVolume;
		VolumeSlider.dontBother = false;
		IsMute = User.CurrentUser.IsMute;
		versionText.text = string.Format (versionStringFormat, Application.version);
		myGameObject.SetActive (true);
		dontChange = false;
	}

	public void MuteButton_Click()
	{
		// Reads the toggle's new state and saves it through IsMute.
		IsMute = muteToggle.isOn;
	}

	public void CreatorsButton_Click()
	{
		Scene.Load (Scenes.Credits);
	}

	public void ContactUs_Click(){
		// Builds a mailto link with the support address and the subject in quotes.
		Application.OpenURL (string.Format ("mailto:{0}?subject=\"{1}\"",
		                                   GeneralSettings.Instance.SupportEmail, GeneralSettings.Instance.ContactEmailSubject));
	}
}
