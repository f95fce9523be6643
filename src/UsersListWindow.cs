/*
 * A window listing saved users. Each time it opens it reuses and grows a pool of buttons, marks
 * the current user, and on a click loads the chosen user or starts a new registration.
 */
using UnityEngine;

public class UsersListWindow : WindowBase {

	public RectTransform contentTransform;
	public GameObject prefab;

	public UserButton sample;

	UserButton[] buttons;

	public string currentString;

	public Sprite selected;
	public Sprite unselected;

	protected override void Activating ()
	{
		string[] users = User.GetUsersList ();
		// Height is the user count times the sample height plus 5: 4 users with 60-unit rows give
		// 260.
		contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, users.Length * (sample.myTransform.rect.height + 5));

		// On first open the sample button becomes the first pool entry, and its handler is
		// attached only then.
		if (buttons == null)
		{
			sample.OnClick += button_OnClick;
			buttons = new UserButton[]{sample};
		}

		// The pool only grows. Old buttons are kept, and new ones are made from the prefab, get
		// the click handler and are placed under the content.
		if (users.Length > buttons.Length)
		{
			UserButton[] olds = buttons;
			buttons = new UserButton[users.Length];
			for (int i = 0; i < buttons.Length;i++)
			{
				if (i < olds.Length)
				{
					buttons[i] = olds[i];
				}
				else
				{
					buttons[i] = Instantiate(prefab).GetComponent<UserButton>();
					buttons[i].OnClick += button_OnClick;
					buttons[i].myTransform.SetParent(contentTransform);
					buttons[i].myTransform.localScale = Vector3.one;
				}
			}
		}

		for (int i = 0; i < buttons.Length;i++)
		{
			// Buttons beyond the user count are hidden, not destroyed.
			if (i >= users.Length)
			{
				buttons[i].gameObject.SetActive(false);
			}
			else
			{
				// The current user gets the selected sprite and the currentString prefix.
				if (users[i] == User.CurrentUser.UnityName)
				{
					buttons[i].SetName(users[i], selected, currentString);
				}
				else
				{
					buttons[i].SetName(users[i], unselected);
				}
				buttons[i].gameObject.SetActive(true);
			}
		}

		// The base call comes after the buttons are filled in.
		base.Activating ();
	}

	void button_OnClick(string username)
	{
		// The window closes before the user is loaded.
		Deactivate ();
		GameController.Instance.LoadUser (username);
	}

	public void NewUser_Click()
	{
		Deactivate ();
		GameController.Instance.RegisterNewUser ();
	}
}
