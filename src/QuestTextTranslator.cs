/*
 * Builds a quest description by filling the numbered placeholders of the type's text from the
 * quest's parameters, turning obstacle indices into names for the obstacle quest types.
 */
using UnityEngine;
using System;

public class QuestTextTranslator : MonoBehaviour
{
    public string GetQuestDescText(Quest quest, QuestSettings settings)
    {
        string result = settings.GetDescriptionText(quest.type);
        if (quest.param == null || quest.param.Length == 0)
            return result;
        result = result.Replace("{0}", quest.param[0].ToString());
        if (quest.param.Length == 1)
            return result;
        // For example, CrashObstacle with params 5 and 2 puts "5" into {0} and obstacle 2's name
        // into {1}; CrashObstacleAfter reads three params and names the obstacle given by the
        // third.
        switch (quest.type)
        {
            case QuestType.CrashObstacle:
            case QuestType.NearMissObstacle:
            case QuestType.NearMissObstacleOneGame:
                result = result.Replace("{1}", GetObstacleName(quest.param[1]));
                return result;
            case QuestType.CrashObstacleAfter:
                result = result.Replace("{1}", quest.param[1].ToString()).Replace("{2}", GetObstacleName(quest.param[2]));
                return result;
        }
        for (int i = 0; i < quest.param.Length; i++)
        {
            result = result.Replace("{" + i + "}", quest.param[i].ToString());
        }
        return result;
    }

    public string generalObstacle;

    string GetObstacleName(int index)
    {
        // Without a gameplay environment, the index is put into generalObstacle's {0}.
        if (NormalGameplayEnvironment.Instance == null)
            return generalObstacle.Replace("{0}", index.ToString());
        else
            return NormalGameplayEnvironment.Instance.GetObstacleName(index);
    }
}
