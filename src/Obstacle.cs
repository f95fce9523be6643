/*
 * Carries an obstacle's collision and type data and registers it with the environment while it is
 * active. Activate moves it to the nearest allowed lane when canShowInLanes forbids the one
 * requested. Activating and Deactivating report the obstacle to the environment in addition to
 * running the base hooks.
 */
using UnityEngine;

public class Obstacle : EnvironmentObject
{
    public ObstacleCollidingType collidingType;
    public ObstacleType type;

    public bool[] canShowInLanes;

    public string Text;

    int index;

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    public override void Activate(float positionX, int lane)
    {
        // A search runs only for a forbidden lane inside the array; lanes past its length are used
        // as given. The closest allowed lane wins and a tie keeps the lower index, e.g. a request
        // for 2 with lanes 1 and 3 allowed gives 1. With no lane allowed, the requested lane
        // stays.
        if(canShowInLanes != null && canShowInLanes.Length > lane && !canShowInLanes[lane])
        {
            int laneIndex = -1;
            
            for(int i = 0; i < canShowInLanes.Length; i++)
            {
                if(canShowInLanes[i])
                { 
                    if (laneIndex == -1)
                    {
                        laneIndex = i;
                    }
                    else
                    {
                        int thisLaneDistance = Mathf.Abs(i - lane);
                        int lastLaneDistance = Mathf.Abs(laneIndex - lane);
                        if(thisLaneDistance < lastLaneDistance)
                        {
                            laneIndex = i;
                        }
                    }
                }
            }

            if(laneIndex == -1)
                base.Activate(positionX, lane);
            else
            {
                base.Activate(positionX, laneIndex);
            }
        }
        else
        {
            base.Activate(positionX, lane);
        }
    }

    public override void Activating()
    {
        base.Activating();
        Environment.Instance.ObstacleActivated(this);
    }

    public override void Deactivating()
    {
        base.Deactivating();
        Environment.Instance.ObstacleDeactivated(this);
    }
}
