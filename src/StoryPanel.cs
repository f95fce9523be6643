/*
 * Shows a timed banner with the current story part's text, then fires the "go" animator trigger
 * after stayDuration. Parts with no description show nothing. For node 7 of the story tagged
 * "main-story", the text is built from the required items instead: first any that are not owned,
 * then any owned but not selected. If none fail that check, the banner is not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryPanel : MonoBehaviour {
	public GameObject myGameObject;
	public Animator myAnimator;
	public Text text;
	public Text togoText;
	public float stayDuration;

	public void Activate() {
		if (string.IsNullOrEmpty(GameController.Instance.currentStory.CurrentStoryPart.description)) {
			return;
		}

		if (GameController.Instance.currentStory.tag == "main-story" && GameController.Instance.currentStory.NodeIndex == 7) {
			togoText.text = string.Empty;
			// itemNames is read by the index of requiredItems, so that part may have at most three
			// required items.
			string[] itemNames = new string[] {"ﺖﻛ", "ﺭﺍﻮﻠﺷ", "ﺶﻔﻛ"};
			string failedText1 = "ﻦﻛ ﺖﻨﺗ ﻭ ﺮﺨﺑ ﻯﺩﺎﻣﻭﺩ";
			string failedText2 = "ﻦﻛ ﺖﻨﺗ ﻭﺭ ﻯﺩﺎﻣﻭﺩ";
			string result = string.Empty;
			bool passed = true;
			for (int i = 0; i < GameController.Instance.currentStory.CurrentStoryPart.requiredItems.Length; i++) {
				if (!User.CurrentUser.HasItem(GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i])) {
					if (!string.IsNullOrEmpty(result)) {
						// Each failing name is put in front of the ones found before, joined by
						// the separator literal. Example: with items 0 and 2 failing, the result
						// is name 2, the separator, then name 0.
						result = " و " + result;
					}
					result = itemNames[i] + result;
					passed = false;
				}
			}
			// passed is false when something is missing; only if nothing is missing are the
			// equipped items checked.
			if (!passed) {
				text.text = failedText1 + " " + result;
			}
			else {
				passed = true;
				for (int i = 0; i < GameController.Instance.currentStory.CurrentStoryPart.requiredItems.Length; i++) {
					if (User.CurrentUser.GetSelectedItem(GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i].category) != GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i].itemIndex) {
						if (!string.IsNullOrEmpty(result)) {
							result = " و " + result;
						}
						result = itemNames[i] + result;
						passed = false;
					}
				}
				if (!passed) {
					text.text = failedText2 + " " + result;
				}
				else {
					return;
				}
			}
		}
		else {
			text.text = GameController.Instance.currentStory.CurrentStoryPart.description;
			if (GameController.Instance.currentStory.CurrentStoryPart.MustShowToGoText) {
				togoText.text = GameController.Instance.currentStory.GetToGoText();
			}
			else {
				togoText.text = "-";
			}
		}

		myGameObject.SetActive(true);
		// Invoke uses scaled time, so stayDuration follows Time.timeScale.
		Invoke("GoOut", stayDuration);
	}

	void GoOut() {
		myAnimator.SetTrigger("go");
	}

	public void Deactivate() {
		myGameObject.SetActive(false);
	}

}
