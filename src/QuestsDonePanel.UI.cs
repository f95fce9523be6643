/*
 * Runs the end-of-run quest summary: finished quests are ticked, their XP fills the sliders, a
 * level-up pauses for the new nickname window, and finished quests are swapped for new ones.
 * Activate resets state, binds slots and replacement slots to quests by index, and sums the XP to
 * add. A coroutine then enables skipping and starts the animator. Animation events call LineDone
 * per finished line, whose first call starts the fill in Update, and HandIsDone. When both have
 * counted, BringNewQuests runs, then PrepareToEnd allows leaving, and SkipNextButton_Click commits
 * the XP.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class QuestDoneSlot : MonoBehaviour {
	public Text myText;
	public Image myImage;
	public int lineLength;
	public GameObject newStampGameObject;

	bool isDone;
	public bool IsDone {
		get {
			return isDone;
		}
	}

	/// <summary>
	/// Resets the done flag, so IsDone is true only after ShowImage has run since the last
	/// SetQuest.
	/// </summary>
	public void SetQuest(int questIndex, bool showNewStamp = false) {
		isDone = false;
		myText.text = MathHelper.BreakIntoLines(QuestManager.Instance[questIndex].GetDescriptionText(), lineLength);
		newStampGameObject.SetActive(showNewStamp);
	}

	public void HideImage() {
		myImage.enabled = false;
	}

	public void ShowImage() {
		isDone = true;
		myImage.enabled = true;
	}

	public void ClearQuest() {
		HideImage();
		myText.text = string.Empty;
	}
}

public class QuestsDonePanel : WindowBase {
	public Animator myAnimator;
	public Animator replacementAnimator;
	public QuestDoneSlot[] slots;

	public QuestDoneSlot[] replacementQuests;
	public Slider[] xpSliders;
	public Text[] nicknameTexts;
	public NewNicknameWindow newNicknamewindow;

	public GameObject replacementQuestsGameObject;

	public SpeedPerClickStructure[] animationSpeeds;
	public GameObject nextButtonGameObject;
	public Text newQuestsText;
	public Button skipButton;

	public string newQuestsString;

	float time;
	float addingDuration;
	int addingXp;
	int lastLineIndex;
	int clicks;

	/// <summary>
	/// Two operations have to finish before the new quests come in: the XP fill and the hand
	/// animation. Activate resets the count.
	/// </summary>
	int OperationsDone {
		get {
			return operationsDone;
		}
		set {
			operationsDone = value;
			if (operationsDone == 2) {
                StartCoroutine(BringNewQuests());
			}
		}
	}

	int startAmount, finishAmount;
	bool isAnimating;

	bool isEnded;
	bool xpAdded;
	int operationsDone;

	public void HandIsDone() {
		OperationsDone++;
	}

	/// <summary>
	/// Each finished quest adds its xp and 0.5 s of fill time. Example: two finished quests worth
	/// 30 and 50 give addingXp 80 over 1 s. replacementQuests is indexed alongside slots, so it
	/// needs at least as many entries.
	/// </summary>
	public void Activate(bool quest1Done, bool quest2Done, bool quest3Done) {
		isEnded = false;
		xpAdded = false;
		operationsDone = 0;
		clicks = 0;
		addingXp = 0;
		addingDuration = 0;
		for (int i = 0; i < slots.Length; i++) {
			slots[i].SetQuest(i);
			slots[i].HideImage();
			replacementQuests[i].SetQuest(i);
			replacementQuests[i].HideImage();
			if (QuestManager.Instance[i].Finished) {
				addingXp += QuestManager.Instance[i].xp;
				addingDuration += 0.5f;
				lastLineIndex = i;
			}
		}

		SetNicknamesTexts();
		// The sliders span from the current nickname's points to the next one's and start at the
		// user's stored XP.
		for (int i = 0; i < xpSliders.Length; i++) {
			xpSliders[i].minValue = NickNameSettings.Instance.CurrentNickname.points;
			xpSliders[i].maxValue = NickNameSettings.Instance.NextNickname.points;
			xpSliders[i].value = User.CurrentUser.Xp;
		}
		newNicknamewindow.Deactivate();

		replacementQuestsGameObject.SetActive(true);

		if (nextButtonGameObject != null) {
			nextButtonGameObject.SetActive(false);
		}

		skipButton.interactable = false;

		Activate();
        StartCoroutine(_SetAnimatorParameters(quest1Done, quest2Done, quest3Done));
	}

	void SetNicknamesTexts() {
		string text = "- " + NickNameSettings.Instance.CurrentNickname.title + " -";
		nicknameTexts[1].text = text;
        nicknameTexts[0].text = text;
	}

    IEnumerator _SetAnimatorParameters(bool quest1Done, bool quest2Done, bool quest3Done) {
		// WaitForSeconds uses scaled time, so a speed-up from the skip button also shortens these
		// waits.
		yield return new WaitForSeconds(0.25f);
		skipButton.interactable = true;
		yield return new WaitForSeconds(0.75f);
        myAnimator.SetBool("Q1", quest1Done);
        myAnimator.SetBool("Q2", quest2Done);
        myAnimator.SetBool("Q3", quest3Done);
    }

	public void LineDone(int line) {
		// Only the first finished line starts the XP fill. Later lines just tick their slots.
		if (!xpAdded) {
			xpAdded = true;
			AddXP();
		}
		slots[line].ShowImage();
		replacementQuests[line].ShowImage();
	}

	void AddXP() {
		startAmount = User.CurrentUser.Xp;
		finishAmount = startAmount + addingXp;
		time = 0;
		isAnimating = true;
	}

	void Update() {
		if (isAnimating) {
			time += Time.deltaTime;
			// Example: with addingDuration 1, after 0.25 s per is 0.25 and the sliders sit a
			// quarter of the way. Mathf.Lerp clamps per, so values past 1 stay at finishAmount.
			float per = time / addingDuration;
			if (per >= 1) {
				for (int i = 0; i < xpSliders.Length; i++) {
					xpSliders[i].value = finishAmount;
				}
				isAnimating = false;
				OperationsDone++;
			}
			for (int i = 0; i < xpSliders.Length; i++) {
                xpSliders[i].value = Mathf.Lerp(startAmount, finishAmount, per);
            }

			// Reaching the top of the range disables this component and the main animator until
			// the nickname window closes.
			if (xpSliders[0].value >= xpSliders[0].maxValue) {
				enabled = false;
				myAnimator.enabled = false;
				newNicknamewindow.OnClose += newNicknamewindow_OnClose;
				newNicknamewindow.Activate();
			}
		}
	}

	void newNicknamewindow_OnClose ()
	{
		newNicknamewindow.OnClose -= newNicknamewindow_OnClose;
		// After the level increments, the range moves to the new nickname's bounds. When the
		// component is re-enabled, the fill resumes from its current time.
		User.CurrentUser.Level++;
		SetNicknamesTexts();

		for (int i = 0; i < xpSliders.Length; i++) {
			xpSliders[i].minValue = NickNameSettings.Instance.CurrentNickname.points;
			xpSliders[i].maxValue = NickNameSettings.Instance.NextNickname.points;
			xpSliders[i].value = User.CurrentUser.Xp;
		}
		enabled = true;
		myAnimator.enabled = true;
	}

	IEnumerator BringNewQuests() {

        replacementQuestsGameObject.SetActive(true);

        QuestManager.Instance.MakeNewQuests();

		// Only slots ticked by LineDone take a new quest and the new stamp. The replacement set
		// keeps the quests as they were shown at Activate.
		for (int i = 0; i < slots.Length; i++) {
			if (slots[i].IsDone) {
				slots[i].HideImage();
				slots[i].SetQuest(i, true);
			}
		}

		newQuestsText.text = newQuestsString;
		yield return new WaitForSeconds(0.75f);
		replacementAnimator.SetTrigger("fall");

        Invoke("PrepareToEnd", 1f);
    }

    void PrepareToEnd() {
        isEnded = true;

        if (nextButtonGameObject != null) {
            nextButtonGameObject.SetActive(true);
        }
        Time.timeScale = 1;
    }

	public void SkipNextButton_Click() {
		if (isEnded) {
			Time.timeScale = 1;
			nextButtonGameObject.SetActive(false);
			exitAnimator.SetTrigger("Out");
			User.CurrentUser.Xp = finishAmount;
		}
		else {
			clicks++;
            // Scans from the last entry and uses the first one whose click threshold is met, so
            // entries are expected in ascending click order. Example: entries {1,2} and {3,4} give
            // speed 2 on clicks 1–2 and speed 4 from click 3.
            for (int i = animationSpeeds.Length - 1; i >= 0; i--) {
                if (clicks >= animationSpeeds[i].clicks) {
                    Time.timeScale = animationSpeeds[i].speed;
                    break;
                }
			}
		}
	}

    public Animator exitAnimator;

}

[System.Serializable]
public class SpeedPerClickStructure {
    public int clicks;
    public float speed;
}
