/*
 * Holds the rank titles and the point totals that reach them, indexed by the user's Level. It
 * exposes the current rank, the next rank and the points needed for it, and two editor
 * context-menu actions fill the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NickName
{
    public string title;
    public int points;
}

public class NickNameSettings : MonoBehaviour 
{
    private static NickNameSettings _instance;
    public static NickNameSettings Instance { get { return _instance; } }

    public int firstLevelUpPoints;

    public NickName[] nicknames;
    public NickName lastNickname;

    public int[] moveAvailableInLevel;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Reads a title from one line and skips the next, assigning points 0, 30, 45, 67, 100 and so
    /// on, each step 1.5 times the last truncated to an integer; points advance even for empty
    /// titles, which are dropped.
    /// </summary>
    [ContextMenu("Import")]
    void import()
    {
        System.IO.StreamReader reader = new System.IO.StreamReader(@"C:\motori2\nicknames.txt");

        System.Collections.Generic.List<NickName> tempList = new List<NickName>();

        int lastPoints = 0;

        while (!reader.EndOfStream)
        {
            NickName tempNickName = new NickName();

            tempNickName.title = RTLService.RTL.GetText(reader.ReadLine().Trim());
            reader.ReadLine();

            tempNickName.points = lastPoints;
            lastPoints = lastPoints == 0 ? 30 : (int)(lastPoints * 1.5f);

            if (!string.IsNullOrEmpty(tempNickName.title))
                tempList.Add(tempNickName);
            
        }

        reader.Close();

        nicknames = tempList.ToArray();

        Debug.Log(tempList.Count + " nicknames imported.");
    }

    /// <summary>
    /// Rewrites points as triangular multiples of firstLevelUpPoints: with 100, the titles get 0,
    /// 100, 300, 600.
    /// </summary>
    [ContextMenu("Calculate Points")]
    void calculate()
    {
        for (int i = 1; i <= nicknames.Length; i++)
        {
            int tempPoints = 0;

            tempPoints = (i * (i - 1)/2) * firstLevelUpPoints;

            nicknames[i - 1].points = tempPoints;
        }
    }

    public NickName CurrentNickname
    {
        get
        {
            return nicknames[User.CurrentUser.Level];
        }
    }

    public NickName NextNickname
    {
        get
        {
            if (User.CurrentUser.Level + 1 < nicknames.Length)
                return nicknames[User.CurrentUser.Level + 1];
            return lastNickname;

        }
    }

    /// <summary>
    /// Returns -1 when the array has no next title, which marks the top rank.
    /// </summary>
    public int PointsNeededToNextNickname
    {
        get
        {
            if (User.CurrentUser.Level + 1 < nicknames.Length)
                return nicknames[User.CurrentUser.Level + 1].points;
            return -1;
        }
    }
}
