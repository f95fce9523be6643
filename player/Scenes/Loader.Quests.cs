namespace Player
{
    /// <summary>
    /// The Loader scene's quests part: a description template, a to-go text, a target range and
    /// the XP of each QuestType (in its order), the obstacles the obstacle quests pick from (as
    /// many as the cities' obstacle arrays hold), and the nicknames with the points of each level.
    /// </summary>
    static partial class Loader
    {
        static partial void FillQuests(QuestSettings settings, NickNameSettings nicknames)
        {
            settings.textTranslator = Build.Add<QuestTextTranslator>(settings.gameObject);
            settings.textTranslator.generalObstacle = "obstacle {0}";
            // One a QuestType: description, to go, least and most target, XP. The two types
            // nothing in the game counts (a just-married car, an ambulance) get no target.
            (string desc, string toGo, int min, int max, int xp)[] types =
            {
                ("Ride {0} m", "{0} m to go", 1000, 3000, 50),
                ("Ride {0} m in one game", "{0} m to go", 500, 1500, 50),
                ("Brake for {0} m", "{0} m to go", 20, 60, 50),
                ("Ride {0} m on the back wheel", "{0} m to go", 50, 200, 50),
                ("Ride {0} m on the back wheel on the sidewalk or against the traffic", "{0} m to go", 20, 100, 75),
                ("Near miss {0} times", "{0} to go", 5, 15, 50),
                ("Near miss {0} times in one game", "{0} to go", 3, 8, 75),
                ("Near miss {1} {0} times", "{0} to go", 2, 5, 75),
                ("Near miss {1} {0} times in one game", "{0} to go", 1, 3, 100),
                ("Crash {0} times", "{0} to go", 2, 5, 50),
                ("Crash into {1} {0} times", "{0} to go", 1, 3, 50),
                ("Crash into {2} {0} times after {1} m", "{0} to go", 1, 2, 100),
                ("Horn {0} times", "{0} to go", 3, 10, 50),
                ("Horn {0} times at a just-married car", "{0} to go", 0, 0, 0),
                ("Play {0} games", "{0} to go", 2, 5, 50),
                ("Buy {0} things from the store", "{0} to go", 1, 2, 50),
                ("Take {0} passengers where they go", "{0} to go", 1, 3, 100),
                ("Make way for the ambulance {0} times", "{0} to go", 0, 0, 0),
            };
            settings.descText = new string[types.Length];
            settings.toGoText = new string[types.Length];
            settings.minTarget = new int[types.Length];
            settings.maxTarget = new int[types.Length];
            settings.xp = new int[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                settings.descText[i] = types[i].desc;
                settings.toGoText[i] = types[i].toGo;
                settings.minTarget[i] = types[i].min;
                settings.maxTarget[i] = types[i].max;
                settings.xp[i] = types[i].xp;
            }
            // Each city has three obstacles (Tehran: barrier, trash can, pothole).
            settings.obstaclesCount = 3;
            settings.minCrashAfterDistance = 200;
            settings.maxCrashAfterDistance = 1000;

            // Level i needs i(i-1)/2 times the first level-up points, as the settings' own
            // "Calculate Points" gives them; the last nickname is never reached.
            nicknames.firstLevelUpPoints = 50;
            string[] titles = { "Learner", "Rider", "Street rider", "Road king", "Legend" };
            nicknames.nicknames = new NickName[titles.Length];
            for (int i = 0; i < titles.Length; i++)
            {
                nicknames.nicknames[i] = new NickName { title = titles[i], points = i * (i + 1) / 2 * nicknames.firstLevelUpPoints };
            }
            nicknames.lastNickname = new NickName { title = "Legend", points = int.MaxValue };
            // The level each stunt move (1 to 9) opens at; entry 0 is no move.
            nicknames.moveAvailableInLevel = new[] { 0, 0, 0, 0, 1, 1, 2, 2, 3, 4 };
        }
    }
}
