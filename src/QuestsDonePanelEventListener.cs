using UnityEngine;

/// <summary>
/// Gets animation events for the quest-done panel.
/// </summary>
public class QuestsDonePanelEventListener : MonoBehaviour {
	public QuestsDonePanel panel;

	int doneCount;

	void AnimDone(int line) {
		panel.LineDone(line);
	}

	void HandIsDone() {
		doneCount++;
		// The panel is told on the second hand event, and the count starts again for the next showing.
		if (doneCount == 2) {
			doneCount = 0;
			panel.HandIsDone();
		}
	}
}
