/*
 * Holds the running statistics of one round: counters and metre and time totals that other code
 * adds to through the properties. Every setter ignores writes until StartCount has been called, so
 * nothing is recorded before the round begins, while getters always return the stored value.
 * Restart zeroes the float totals plus coins, harassments and honks, and leaves the counting flag
 * as it is.
 */
using UnityEngine;

public class GameSession
{

    private int coins;
    private int harassments;
    private int honks;
    private int quests;
    private int nearmisses;
    private float distance;
    private float time;
    private float wheelieMeters;
    private float brakeMeters;
    private float moveTime;
    /// <summary>
    /// Gate for every setter below; false from construction until StartCount sets it, and nothing
    /// in this class sets it back.
    /// </summary>
    private bool isCounting;

    public GameSession()
    {

    }

    public int Nearmisses
    {
        get { return nearmisses; }
        set { if(isCounting) nearmisses = value; }
    }


    public int Quests
    {
        get { return quests; }
        set { if (isCounting) quests = value; }
    }



    public float BrakeMeters
    {
        get { return brakeMeters; }
        set { if (isCounting) brakeMeters = value; }
    }


    public int Honks
    {
        get { return honks; }
        set { if (isCounting) honks = value; }
    }


    public int Harassments
    {
        get { return harassments; }
        set { if (isCounting) harassments = value; }
    }


    public int Coins
    {
        get { return coins; }
        set { if (isCounting) coins = value; }
    }

    public float MoveTime
    {
        get { return moveTime; }
        set { if (isCounting) moveTime = value; }
    }

    public float WheelieMeters
    {
        get { return wheelieMeters; }
        set { if (isCounting) wheelieMeters = value; }
    }

    public float Time
    {
        get { return time; }
        set { if (isCounting) time = value; }
    }

    public float Distance
    {
        get { return distance; }
        set { if (isCounting) distance = value; }
    }

    public void StartCount()
    {
        isCounting = true;
    }

    public void Restart()
    {
        time = distance = wheelieMeters = moveTime = brakeMeters = 0;
        coins = harassments = honks = 0;
    }
}
