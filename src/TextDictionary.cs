/*
 * A single text store. It fills the gendered words and friendly names from the loaded user, and
 * GetMessage looks up a message by its enum value and swaps the placeholders for those words.
 */
using UnityEngine;

public class TextDictionary : MonoBehaviour {

	static TextDictionary _instance;

	public static TextDictionary Instance
	{
		get 
		{
			return _instance;
		}
	}

	void Awake()
	{
		// A second instance destroys its own game object, so Instance keeps the first.
		if (_instance == null) 
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public string brother;
	public string sister;
	public string maleFriendlyPrefix;
	public string femaleFriendlyPrefix;
	public string farsiMaleFriendlyName;
	public string farsiFemaleFriendlyName;
	[Multiline]
	public string[] messages;

	string brosisText;
	public string BrosisText
	{
		get
		{
			return brosisText;
		}
	}

	string friendlyName;
	public string FriendlyName
	{
		get 
		{
			return friendlyName;
		}
	}

	string farsiFriendlyName;
	public string FarsiFriendlyName
	{
		get 
		{
			return farsiFriendlyName;
		}
	}

	// Use this for initialization
	void Start () 
	{
		User.OnLoad += User_OnLoad;
	}

	void OnDestroy ()
	{
		User.OnLoad -= User_OnLoad;
	}

	void User_OnLoad (string username)
	{
		bool isMale = true;
		if (User.CurrentUser != null)
		{
			isMale = User.CurrentUser.IsMale;
		}

		// Computed again on each user load, so the words follow the current user's gender and
		// name.
		brosisText = isMale? brother : sister;
		friendlyName = string.Format(isMale? maleFriendlyPrefix : femaleFriendlyPrefix, User.CurrentUser.Name);

		// Users with an English name get a fixed gendered Farsi name in place of their own name
		// put into the prefix.
		if (User.CurrentUser.HasEnglishName)
		{
			farsiFriendlyName = isMale? farsiMaleFriendlyName : farsiFemaleFriendlyName;
		}
		else
		{
			farsiFriendlyName = string.Format(isMale? maleFriendlyPrefix : femaleFriendlyPrefix, User.CurrentUser.Name);
		}
	}

	public string GetMessage(TextMessages err)
	{
		Debug.Log(err);
		// messages must have an entry at the enum's int value.
		string message = messages [(int)err];
		return FormatText (message);
	}

	public string FormatText(string message)
	{
		// Before the first user load these fields are unset, and Replace with a null value removes
		// the placeholder.
		return message.Replace("*brosis*", brosisText).Replace("*friendly*", friendlyName).Replace("*perfriendly*",farsiFriendlyName);
	}
}
