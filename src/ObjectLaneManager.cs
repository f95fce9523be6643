/*
 * Moves an environment object between lanes by easing its local y, z and scale from the old lane's
 * values to the new lane's over laneChangeDuration. ChangeLane sets up the animation and Update
 * advances it, slowed by the Brake value the owner supplies. At 30% progress the object's lane
 * index switches and IsLaneChangedYet turns true. The sign of the x scale follows whether the
 * target lane runs in reverse. Stop halts an animation midway without snapping to the target.
 */
using UnityEngine;

public class ObjectLaneManager : MonoBehaviour
{
    /// <summary>
    /// The object being moved, set by the Collect Info menu action or in the inspector.
    /// </summary>
    public EnvironmentObject car;
    public float laneChangeDuration;

    /// <summary>
    /// NextLane and PrevLane expose the two ends of the latest animated change.
    /// </summary>
    int prevLane;
    int currentLane;

    float time;
    float duration;

    float startPositionY;
    float targetPositionY;
    float startPositionZ;
    float targetPositionZ;
    float startScale;
    float targetScale;
    float startActualScale;

    float flow;
    float brake;

    public float Brake
    {
        get { return brake; }
        set { brake = value; }
    }

    [ContextMenu("Collect Info")]
    void collectinfo()
    {
        car = GetComponent<EnvironmentObject>();
    }

    bool isChangingLane;
    bool laneChanged;
    
    public bool IsChangingLane
    {
        get
        {
            return isChangingLane;
        }
    }

    public int NextLane
    {
        get
        {
            return currentLane;
        }
    }
    public int PrevLane
    {
        get
        {
            return prevLane;
        }
    }
    public float Flow
    {
        get
        {
            return flow;
        }
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Places the object on a lane at once and keeps its facing, so a negative x scale stays
    /// negative. No position offset is added here.
    /// </summary>
    public void ChangeLaneImmediately(int lane)
    {
        targetPositionY = Environment.Instance.lanes[lane].y;
        targetPositionZ = Environment.Instance.lanes[lane].z;
        targetScale = Environment.Instance.lanes[lane].scale;
        int factor = 1;
        if (car.myTransform.localScale.x < 0)
        {
            factor = -1;
        }
        car.myTransform.localScale = new Vector3(targetScale * factor, targetScale, 1);
        car.myTransform.localPosition = new Vector3(car.myTransform.localPosition.x, targetPositionY, targetPositionZ);
        car.Lane = lane;
    }

    public void ChangeLane(int prevLane, int currentLane)
    {
        // A zero duration falls back to an immediate move; otherwise the targets include the
        // object's position offset.
        if(laneChangeDuration == 0)
        {
            ChangeLaneImmediately(currentLane);
        }
        else { 
            time = 0;
            duration = laneChangeDuration;
            this.prevLane = prevLane;
            this.currentLane = currentLane;

            startPositionY = car.myTransform.localPosition.y;
            startPositionZ = car.myTransform.localPosition.z;
            targetPositionY = Environment.Instance.lanes[currentLane].y + car.positionOffset.y;
            targetPositionZ = Environment.Instance.lanes[currentLane].z + car.positionOffset.z;

            // A scale that differs from the old lane's by more than 0.1 is recorded here, else -1
            // is stored; the lerp then starts from it.
            if (Mathf.Abs(car.myTransform.localScale.y - Environment.Instance.lanes[prevLane].scale) > 0.1f)
            {
                startActualScale = car.myTransform.localScale.y;
            }
            else
            {
                startActualScale = -1;
            }

            // The scale eases from the recorded value, or from the old lane's scale when -1 was
            // stored, e.g. moving from a 0.8 lane to a 1.0 lane with the car at 0.8 starts from
            // 0.8.
            startScale = startActualScale > 0 ? startActualScale : Environment.Instance.lanes[prevLane].scale;
            targetScale = Environment.Instance.lanes[currentLane].scale;

        
            laneChanged = false;
            isChangingLane = true;
        }
    }

    public bool IsLaneChangedYet
    {
        get
        {
            return laneChanged;
        }
    }

    public void Stop()
    {
        isChangingLane = false;
    }

	void Update ()
    {
	    if(isChangingLane)
        {
            // Progress slows with the brake: a brake of 0.5 doubles the change time and a brake of
            // 1 freezes it.
            time += Time.deltaTime * (1 - Brake);
            flow = time / duration;
            // The lane index switches early, so traffic checks treat the car as being in its new
            // lane before it arrives.
            if(!laneChanged && flow > 0.3f)
            {
                car.Lane = currentLane;
                laneChanged = true;
            }
            // At the end the object snaps to the exact targets, so no leftover from the last lerp
            // step remains.
            if(flow >= 1)
            {
                float scale = Environment.Instance.lanes[currentLane].isReverseLane ? -targetScale : targetScale;
                car.myTransform.localScale = new Vector3(scale, targetScale, 1);
                car.myTransform.localPosition = new Vector3(car.myTransform.localPosition.x, targetPositionY, targetPositionZ);
                isChangingLane = false;
            }
            else
            {
                float yPos = Mathf.Lerp(startPositionY, targetPositionY, flow);
                float zPos = Mathf.Lerp(startPositionZ, targetPositionZ, flow);
                car.myTransform.localPosition = new Vector3(car.myTransform.localPosition.x, yPos, zPos);
                float scaleX = Mathf.Lerp(startScale, targetScale, flow);
                float scaleY = Mathf.Lerp(startScale, targetScale, flow);
                // Reverse lanes mirror the x scale during the move as well.
                if (Environment.Instance.lanes[currentLane].isReverseLane)
                {
                    scaleX = -scaleX;
                }
                car.myTransform.localScale = new Vector3(scaleX, scaleY, 1);
            }

            
        }
	}
}
