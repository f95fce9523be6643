/*
 * Sets up a scene that hides the coin board, shows the inspector text after formatting, shows one
 * randomly chosen character, and lets a button open the store link from the settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpdateScene : SceneBase {
    public GameObject[] characters;
	public Text text;
	[Multiline]
	public string faultyVersionText;
	protected override void Start ()
	{
		base.Start ();
		CoinsBoard.Instance.Hide ();
		text.text = TextDictionary.Instance.FormatText (faultyVersionText);
        // Range excludes its upper bound, so each character is equally likely.
        int chosenIndex = Random.Range(0, characters.Length);
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(i == chosenIndex);
        }
	}
	public void UpdateButton_Click(){
		Application.OpenURL (GeneralSettings.Instance.StoreSpecificSetting.storeUrl);
	}
	public void CheckButtton_Click(){
	}


	void _done(){
		Scene.Load (Scenes.MainMenu);
	}

	void _failed(string obj){

	}
}
