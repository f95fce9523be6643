/*
 * Base for the player hero: holds the counting, acting and alive flags and checks lane changes
 * before applying them, while subclasses decide the lane limits and the hero's horizontal extent
 * and react to changes through LaneChangedTo.
 */
using UnityEngine;

public abstract class HeroController : MonoBehaviour
{
    public Transform myTransform;

    protected bool isAlive=true;
    private bool isCounting;
    protected int lane;
    private bool isActing;

    public abstract Transform HeadTransform { get; }
    public abstract Vector3 CameraFollowPosition { get; }

    public bool IsCounting
    {
        get { return isCounting; }
        set { isCounting = value; }
    }

    public int Lane
    {
        get { return lane; }
        // A change must pass the subclass check and the environment's check for the StartX to EndX
        // span, is then clamped to the environment's lanes, and calls LaneChangedTo only if the
        // lane really changed; with three lanes, a request for lane 3 from lane 2 that passes both
        // checks clamps back to 2 and raises nothing.
        set
        {
            if(!CanChangeLaneTo(value))
            {
                Debug.Log("can't change lane to " + value + ", hero stays at lane " + lane);
                return;
            }

            if(!Environment.Instance.CanChangeLaneTo(value,StartX,EndX))
            {
                Debug.Log("can't change lane to " + value + ", hero stays at lane " + lane);
                return;
            }

            int prevLane = lane;
            lane = Mathf.Clamp(value, 0, Environment.Instance.lanes.Length - 1);
            if(prevLane!=lane)
            {
                LaneChangedTo(lane, prevLane);
            }
        }
    }

    public bool IsAlive
    {
        get { return isAlive; }
    }

    public bool IsActing
    {
        get { return isActing; }
        set { isActing = value; }
    }

    protected abstract bool CanChangeLaneTo(int value);
    public abstract float StartX { get; }
    public abstract float EndX { get; }

    public virtual void LaneChangedTo( int newLane, int prevLane)
    {
        
    }

    protected virtual void Update()
    {
        if (Environment.Instance == null)
        {
            return;
        }
        
    }
}
