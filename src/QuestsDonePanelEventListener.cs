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
		// The panel is told only once, on the second hand event; later events are ignored.
		if (doneCount == 2) {
			panel.HandIsDone();
		}
	}
}
