/*
 * A pause menu that, each time it opens, fills in the current story part's description and to-go
 * text and binds each quest slot to the quest of the same index. Button clicks are not handled
 * here. They become a PauseAction raised through OnAction for whoever owns the window, and nothing
 * happens if there is no subscriber.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseWindow : WindowBase {

	public enum PauseAction {
		Resume,
		Restart,
		MainMenu,
		Store
	}

	public GameObject storyQuestGameObject;
	public Text storyQuestText;
	public Text storyQuestToGoText;
	public QuestSlot[] questSlots;

    public delegate void onPauseAction(PauseWindow.PauseAction action);
    public event onPauseAction OnAction;

    protected override void Activating() {
        // With no description the whole story block is hidden. Otherwise the to-go line shows "-"
        // when the part does not call for one.
        if (string.IsNullOrEmpty(GameController.Instance.currentStory.CurrentStoryPart.description)) {
            storyQuestGameObject.SetActive(false);
        }
        else {
            storyQuestText.text = GameController.Instance.currentStory.CurrentStoryPart.description;
            if (GameController.Instance.currentStory.CurrentStoryPart.MustShowToGoText) {
                storyQuestToGoText.text = GameController.Instance.currentStory.GetToGoText();
            }
            else {
                storyQuestToGoText.text = "-";
            }
            storyQuestGameObject.SetActive(true);
        }

		for (int i = 0; i < questSlots.Length; i++) {
			questSlots[i].SetQuest(i);
		}
    }

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps one handler per enabled period, so the
	/// slots refresh on finished quests only while the window is shown.
	/// </summary>
	void OnEnable() {
		QuestManager.Instance.OnQuestDone += Instance_OnQuestDone;
	}

	void OnDisable() {
		QuestManager.Instance.OnQuestDone -= Instance_OnQuestDone;
	}

	public void ChangeMusicButton_Click() {
		Gameplay.Instance.NextMusic();
	}

	void Instance_OnQuestDone (Quest q)
	{
		for (int i = 0; i < questSlots.Length; i++) {
			questSlots[i].Refresh();
		}
	}

    public void ResumeButton_Click() {
        if (OnAction != null) {
            OnAction(PauseAction.Resume);
        }
    }

    public void RestartButton_Click() {
        if (OnAction != null) {
            OnAction(PauseAction.Restart);
        }
    }

    public void MainMenuButton_Click() {
        if (OnAction != null) {
            OnAction(PauseAction.MainMenu);
        }
    }

    public void StoreButton_Click() {
        if (OnAction != null) {
            OnAction(PauseAction.Store);
        }
    }

}
