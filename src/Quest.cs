using UnityEngine;

/// <summary>
/// One of the player's quests. param[0] is always the target (metres, times, games...). The
/// obstacle quests add the obstacle index as param[1] (CrashObstacle, NearMissObstacle,
/// NearMissObstacleOneGame); CrashObstacleAfter adds the metres to cover before the crash as
/// param[1] and the obstacle index as param[2]. Progress counts up to param[0].
/// </summary>
[System.Serializable]
public class Quest {
    public QuestType type;
    public int[] param;
    public int xp;

    private float progress;

    public Quest(QuestType type, int[] param, int xp, float progress = 0) {
        this.type = type;
        this.param = param;
        this.xp = xp;
        this.progress = progress;
    }

    /// <summary>
    /// Whole units done so far; metres are counted in fractions and shown rounded down.
    /// </summary>
    public int Progress {
        get { return Mathf.FloorToInt(progress); }
    }

    public float ProgressPercent {
        get { return Mathf.Clamp01(progress / param[0]); }
    }

    public bool Finished {
        get { return progress >= param[0]; }
    }

    public string GetDescriptionText() {
        return QuestSettings.Instance.textTranslator.GetQuestDescText(this, QuestSettings.Instance);
    }

    /// <summary>
    /// Progress never goes past the target.
    /// </summary>
    public void AddProgress(float amount) {
        progress = Mathf.Min(progress + amount, param[0]);
    }

    public void ResetProgress() {
        progress = 0;
    }

    /// <summary>
    /// True when param[condition.paramIndex] compares to condition.paramValue as the operator says.
    /// </summary>
    public bool IsMatching(ParameterCondition condition) {
        int value = param[condition.paramIndex];

        switch (condition.matchCondition) {
            case MatchingOperators.Equal:
                return value == condition.paramValue;
            case MatchingOperators.Less:
                return value < condition.paramValue;
            case MatchingOperators.Greater:
                return value > condition.paramValue;
            case MatchingOperators.GreaterOrEqual:
                return value >= condition.paramValue;
            case MatchingOperators.LessOrEqual:
                return value <= condition.paramValue;
        }
        return false;
    }

    /// <summary>
    /// Saved with the current player's keys: key_type, key_xp, key_progress and key_param (the
    /// params joined by commas).
    /// </summary>
    public void Save(string key) {
        PlayerData.SetInt(key + "_type", (int)type);
        PlayerData.SetInt(key + "_xp", xp);
        PlayerData.SetFloat(key + "_progress", progress);
        PlayerData.SetString(key + "_param", string.Join(",", param));
    }

    /// <summary>
    /// Returns null when the current player has no quest saved under the key.
    /// </summary>
    public static Quest Load(string key) {
        int type = PlayerData.GetInt(key + "_type", -1);
        if (type < 0) {
            return null;
        }

        string[] values = PlayerData.GetString(key + "_param").Split(',');
        int[] param = new int[values.Length];
        for (int i = 0; i < values.Length; i++) {
            param[i] = int.Parse(values[i]);
        }

        return new Quest((QuestType)type, param, PlayerData.GetInt(key + "_xp"), PlayerData.GetFloat(key + "_progress"));
    }
}
