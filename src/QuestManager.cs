using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the current player's three quests and counts the game's events into them. It sits on the
/// Loader under the GameController object, which keeps it for the whole run. Each feed counts only
/// the unfinished quests of its types; a quest that reaches its target raises OnQuestDone once and
/// counts no more until MakeNewQuests replaces it. The quests are saved with the player's keys when
/// one is done, when a game starts or finishes, on a purchase and when new ones are made, and are
/// loaded again for every player that User loads.
/// </summary>
public class QuestManager : MonoBehaviour {
    private static QuestManager _instance;
    public static QuestManager Instance {
        get { return _instance; }
    }

    public QuestSettings settings;

    public event System.Action<Quest> OnQuestDone;

    Quest[] quests = new Quest[3];

    public Quest this[int index] {
        get { return quests[index]; }
    }

    private void Awake() {
        _instance = this;
    }

    private void Start() {
        if (User.CurrentUser != null) {
            User_OnLoad(User.CurrentUser.Name);
        }
        User.OnLoad += User_OnLoad;
    }

    /// <summary>
    /// Loads the player's saved quests; any slot without one gets a new quest.
    /// </summary>
    private void User_OnLoad(string username) {
        for (int i = 0; i < quests.Length; i++) {
            quests[i] = Quest.Load(_GetKey(i));
        }
        for (int i = 0; i < quests.Length; i++) {
            if (quests[i] == null) {
                quests[i] = _MakeNewQuest(i);
            }
        }
        _Save();
    }

    public bool HasCompletedQuest() {
        for (int i = 0; i < quests.Length; i++) {
            if (quests[i].Finished) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces every finished quest in its own slot; unfinished quests stay.
    /// </summary>
    public void MakeNewQuests() {
        for (int i = 0; i < quests.Length; i++) {
            if (quests[i].Finished) {
                quests[i] = _MakeNewQuest(i);
            }
        }
        _Save();
    }

    #region Feeds
    public void DistanceCovered(float distance) {
        _Count(QuestType.Distance, distance);
        _Count(QuestType.DistanceOneGame, distance);
    }

    public void Brake(float distance) {
        _Count(QuestType.Brake, distance);
    }

    public void Wheelie(float distance, bool isInSideWalkOrReverseLane) {
        _Count(QuestType.Wheelie, distance);
        if (isInSideWalkOrReverseLane) {
            _Count(QuestType.WheelieInSideWalkOrReverseLane, distance);
        }
    }

    /// <summary>
    /// obstacleIndexes holds every index of the obstacles sharing the passed obstacle's name.
    /// </summary>
    public void NearMiss(int[] obstacleIndexes) {
        _Count(QuestType.NearMiss, 1);
        _Count(QuestType.NearMissOneGame, 1);
        for (int i = 0; i < obstacleIndexes.Length; i++) {
            _Count(QuestType.NearMissObstacle, 1, new ParameterCondition(1, MatchingOperators.Equal, obstacleIndexes[i]));
            _Count(QuestType.NearMissObstacleOneGame, 1, new ParameterCondition(1, MatchingOperators.Equal, obstacleIndexes[i]));
        }
    }

    /// <summary>
    /// distance is how far this game went before the crash; crashedObstacleIndexes is empty when
    /// the crash was into no obstacle.
    /// </summary>
    public void Crash(int distance, int[] crashedObstacleIndexes) {
        _Count(QuestType.Crash, 1);
        for (int i = 0; i < crashedObstacleIndexes.Length; i++) {
            _Count(QuestType.CrashObstacle, 1, new ParameterCondition(1, MatchingOperators.Equal, crashedObstacleIndexes[i]));
            _Count(QuestType.CrashObstacleAfter, 1, new ParameterCondition(1, MatchingOperators.LessOrEqual, distance),
                new ParameterCondition(2, MatchingOperators.Equal, crashedObstacleIndexes[i]));
        }
    }

    public void Horn(bool isNearJustMarriedCar = false) {
        _Count(QuestType.Horn, 1);
        if (isNearJustMarriedCar) {
            _Count(QuestType.HornNearJustMarriedCar, 1);
        }
    }

    /// <summary>
    /// The "one game" quests start again from zero unless they are already done.
    /// </summary>
    public void GameStarted() {
        for (int i = 0; i < quests.Length; i++) {
            if (!quests[i].Finished && _IsOneGameType(quests[i].type)) {
                quests[i].ResetProgress();
            }
        }
        _Save();
    }

    public void GameFinished() {
        _Count(QuestType.PlayGames, 1);
        _Save();
    }

    public void BuySomethingFromStore() {
        _Count(QuestType.BuySomethingFromStore, 1);
        _Save();
    }

    public void TakePassengersToDestination() {
        _Count(QuestType.TakePassengersToDestination, 1);
    }

    public void AvoidAmbulance() {
        _Count(QuestType.AvoidAmbulance, 1);
    }
    #endregion

    /// <summary>
    /// Adds amount to every unfinished quest of the type whose params meet all the conditions.
    /// </summary>
    void _Count(QuestType type, float amount, params ParameterCondition[] conditions) {
        for (int i = 0; i < quests.Length; i++) {
            Quest quest = quests[i];
            if (quest.type == type && !quest.Finished && _IsMatching(quest, conditions)) {
                quest.AddProgress(amount);
                if (quest.Finished) {
                    _Save();
                    if (OnQuestDone != null) {
                        OnQuestDone(quest);
                    }
                }
            }
        }
    }

    static bool _IsMatching(Quest quest, ParameterCondition[] conditions) {
        for (int i = 0; i < conditions.Length; i++) {
            if (!quest.IsMatching(conditions[i])) {
                return false;
            }
        }
        return true;
    }

    static bool _IsOneGameType(QuestType type) {
        return type == QuestType.DistanceOneGame || type == QuestType.NearMissOneGame
            || type == QuestType.NearMissObstacleOneGame;
    }

    /// <summary>
    /// A new quest of a type none of the other slots holds and the settings give a target (a type
    /// they give none is not offered), its target, obstacle and metres picked from their ranges.
    /// </summary>
    Quest _MakeNewQuest(int index) {
        List<QuestType> types = new List<QuestType>();
        foreach (QuestType type in System.Enum.GetValues(typeof(QuestType))) {
            if (!_IsTypeInOtherSlots(type, index) && settings.maxTarget[(int)type] > 0) {
                types.Add(type);
            }
        }

        QuestType newType = types[Random.Range(0, types.Count)];
        int t = (int)newType;
        int target = Random.Range(settings.minTarget[t], settings.maxTarget[t] + 1);
        int[] param;

        switch (newType) {
            case QuestType.CrashObstacle:
            case QuestType.NearMissObstacle:
            case QuestType.NearMissObstacleOneGame:
                param = new int[] { target, Random.Range(0, settings.obstaclesCount) };
                break;
            case QuestType.CrashObstacleAfter:
                param = new int[] { target, Random.Range(settings.minCrashAfterDistance, settings.maxCrashAfterDistance + 1),
                    Random.Range(0, settings.obstaclesCount) };
                break;
            default:
                param = new int[] { target };
                break;
        }

        return new Quest(newType, param, settings.xp[t]);
    }

    bool _IsTypeInOtherSlots(QuestType type, int index) {
        for (int i = 0; i < quests.Length; i++) {
            if (i != index && quests[i] != null && quests[i].type == type) {
                return true;
            }
        }
        return false;
    }

    void _Save() {
        for (int i = 0; i < quests.Length; i++) {
            quests[i].Save(_GetKey(i));
        }
    }

    static string _GetKey(int index) {
        return "quest" + index;
    }
}
