/*
 * Holds the shared UI windows behind a static instance, so other code can open them, and closes
 * each of them at start.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour {
    private static CommonUI _instance;

    public QuestDoneNotifier questDoneNotifier;
    public RegisterNameWindow registerNameWindow;
    public UsersListWindow usersListWindow;
    public MessageBox messageBox;
    public MoreCoinsWindow moreCoinsWindow;

    /// <summary>
    /// The last instance to wake replaces any earlier one.
    /// </summary>
    private void Awake() {
        _instance = this;
    }

    public static CommonUI Instance {
        get { return _instance; }
    }

    private void Start() {
        questDoneNotifier.Deactivate();
        registerNameWindow.Deactivate();
        usersListWindow.Deactivate();
        messageBox.Deactivate();
        moreCoinsWindow.Deactivate();
    }

    /// <summary>
    /// A context-menu helper that shows the quest notifier with a random quest description.
    /// </summary>
    [ContextMenu("test")]
    public void test() {
        questDoneNotifier.Activate(QuestManager.Instance.settings.descText[
            Random.Range(0, QuestManager.Instance.settings.descText.Length)]);
    }

    public void BuyCoins() {
        moreCoinsWindow.Activate(0);
    }
}
