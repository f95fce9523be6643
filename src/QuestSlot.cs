/*
 * Displays one quest from QuestManager by index, with its description, a remaining-amount line and
 * a done tick. SetQuest must run before Refresh, which rebuilds the texts from the quest's current
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestSlot : MonoBehaviour {
	int questIndex;
	int typeIndex;
	Quest quest;

	public Text descText;
	public Text toGoText;
	public Image tikImage;
	public float descTextAloneY = -1f;
	public float descTextNormalY = -1f;
	public RectTransform descTextTransform;

	public void SetQuest(int questIndex) {
		this.questIndex = questIndex;
		quest = QuestManager.Instance[questIndex];
		typeIndex = (int)quest.type;
		Refresh();
	}

	public void Refresh() {
		string descriptionText = quest.GetDescriptionText();
		string toGoText = string.Empty;
		// The to-go line appears only while the quest is part done. Example: param[0] 10 and
		// Progress 4 put 6 into the template for that quest type.
		if (quest.ProgressPercent < 1 && quest.Progress > 0) {
			toGoText = string.Format("(" + QuestSettings.Instance.toGoText[typeIndex] + ")", quest.param[0] - quest.Progress);
		}

		if (tikImage != null) {
			tikImage.enabled = quest.ProgressPercent >= 1;
		}
		// The local toGoText string shadows the Text field of the same name. With no separate
		// Text, the line is appended to the description on a new line.
		if (this.toGoText == null) {
			if (!string.IsNullOrEmpty(toGoText)) {
				toGoText = System.Environment.NewLine + toGoText;
			}
			descText.text = string.Format("{0}{1}", descriptionText, toGoText);
			descText.rectTransform.anchoredPosition = new Vector2(descText.rectTransform.anchoredPosition.x, descTextNormalY);
		}
		else {
			descText.text = descriptionText;
			this.toGoText.text = toGoText;
			if (descTextTransform != null) {
				if (string.IsNullOrEmpty(toGoText)) {
					descTextTransform.anchoredPosition = new Vector2(descTextTransform.anchoredPosition.x, descTextAloneY);
				}
				else {
					descTextTransform.anchoredPosition = new Vector2(descTextTransform.anchoredPosition.x, descTextNormalY);
				}
			}
		}
	}

	public bool IsQuestDone() {
		return quest.ProgressPercent >= 1f;
	}

	public int GetQuestPoints() {
		return quest.xp;
	}

}
