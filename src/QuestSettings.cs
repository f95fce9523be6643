using UnityEngine;

/// <summary>
/// Quest data held by the Loader scene: the texts of every QuestType and what a new quest of each
/// type is made of. Every array is indexed by the number of the QuestType.
/// </summary>
public class QuestSettings : MonoBehaviour {
    private static QuestSettings _instance;
    public static QuestSettings Instance {
        get { return _instance; }
    }

    public QuestTextTranslator textTranslator;

    /// <summary>
    /// Description templates; QuestTextTranslator fills {0}, {1} and {2} from the quest's param.
    /// </summary>
    public string[] descText;

    /// <summary>
    /// "To go" templates; {0} is what is still left to do.
    /// </summary>
    public string[] toGoText;

    /// <summary>
    /// Range of the target (param[0]) of a new quest, both ends included.
    /// </summary>
    public int[] minTarget;
    public int[] maxTarget;

    /// <summary>
    /// XP a finished quest gives.
    /// </summary>
    public int[] xp;

    /// <summary>
    /// Obstacle quests pick an obstacle index from 0 to obstaclesCount - 1.
    /// </summary>
    public int obstaclesCount;

    /// <summary>
    /// Range of the metres to cover before the crash of a CrashObstacleAfter quest (param[1]), both
    /// ends included.
    /// </summary>
    public int minCrashAfterDistance;
    public int maxCrashAfterDistance;

    private void Awake() {
        _instance = this;
    }

    public string GetDescriptionText(QuestType type) {
        return descText[(int)type];
    }
}
