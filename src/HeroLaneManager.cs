/*
 * Animates the hero's move between lanes by easing local y and z position and scale from the
 * current values to the target lane's values taken from Environment.lanes. The component's own
 * enabled flag is the animation state: ChangeLane sets up start and target values and enables it,
 * Update advances one frame per call and disables itself when done or at a requested stop point,
 * and IsChangingLane reports that flag.
 */
using UnityEngine;

public class HeroLaneManager : MonoBehaviour
{
    
    public Transform myTransform;

    public AnimationCurve moveCurve;
    AnimationCurve currentScaleCurve;
    public AnimationCurve scaleCurve;
    public AnimationCurve scaleCurveDown;
    public float laneChangeDuration;
    public float correctionDuration;

    public Vector3 positionOffset;

    private int prevLane;
    private int currentLane;
    private float time;
    private float duration;
    private float startPositionY;
    private float targetPositionY;
    private float startPositionZ;
    private float targetPositionZ;
    private float startScale;
    private float targetScale;
    private float startActualScale;
    private float flow;
    /// <summary>
    /// -1 means no stop point; StopAt sets a fraction of the animation at which Update disables the
    /// component.
    /// </summary>
    private float stopPercent=-1;

    public bool IsChangingLane {
        get { return enabled; }
    }

    public int NextLane {
        get { return currentLane; }
    }
    public int PrevLane {
        get { return prevLane; }
    }

    public float Flow {
        get { return flow; }
    }

    void Start()
    {
        enabled = false;
    }

    public void ChangeLaneImmediately( int lane)
    {
        targetPositionY = Environment.Instance.lanes[lane].y + positionOffset.y;
        targetPositionZ = Environment.Instance.lanes[lane].z + positionOffset.z;
        targetScale = Environment.Instance.lanes[lane].scale;

        myTransform.localScale = new Vector3(targetScale, targetScale, 1);
        myTransform.localPosition = new Vector3(0, targetPositionY, targetPositionZ);
    }

    public void ChangeLane( int prevLane, int currentLane)
    {
        // A zero duration snaps straight to the lane and returns before the lanes are recorded, so
        // NextLane and PrevLane keep their earlier values.
        if(laneChangeDuration==0)
        {
            ChangeLaneImmediately(currentLane);
            return;
        }
        time = 0;
        duration = laneChangeDuration;
        this.prevLane = prevLane;
        this.currentLane = currentLane;

        startPositionY = myTransform.localPosition.y;
        startPositionZ = myTransform.localPosition.z;

        targetPositionY = Environment.Instance.lanes[currentLane].y + positionOffset.y;
        targetPositionZ = Environment.Instance.lanes[currentLane].z + positionOffset.z;
        // If the hero's scale is more than 0.1 off the previous lane's scale, as after an
        // interrupted change, the current scale is kept so Update can blend it back; -1 turns that
        // blend off.
        if (Mathf.Abs(myTransform.localScale.y - Environment.Instance.lanes[prevLane].scale) > 0.1f)
        {
            startActualScale = myTransform.localScale.y;
        } else
        {
            startActualScale = -1;
        }
        startScale = Environment.Instance.lanes[prevLane].scale;
        targetScale = Environment.Instance.lanes[currentLane].scale;
        // Moving to a lower lane index uses scaleCurve, and any other move uses scaleCurveDown.
        currentScaleCurve = prevLane > currentLane ? scaleCurve : scaleCurveDown;
        stopPercent = -1;
        enabled = true;
    }

    public void Stop()
    {
        enabled = false;
    }
    public void StopAt( float percent)
    {
        stopPercent = percent;
    }

    void Update()
    {
        time += Time.deltaTime;
        // For example, 0.2 seconds into a 0.4-second change flow is 0.5.
        flow = time / duration;

        // The stop check does not return, so the frame that reaches stopPercent still applies the
        // interpolation below.
        if(stopPercent!=-1)
        {
            if(flow>=stopPercent)
            {
                enabled = false;
            }
        }

        if (flow >= 1)
        {
            myTransform.localScale = new Vector3(targetScale, targetScale, 1);
            myTransform.localPosition = new Vector3(0, targetPositionY, targetPositionZ);
            enabled = false;
            return;
        }

        float yPos = Mathf.Lerp(startPositionY, targetPositionY, moveCurve.Evaluate(flow));
        float zPos = Mathf.Lerp(startPositionZ, targetPositionZ, moveCurve.Evaluate(flow));
        myTransform.localPosition = new Vector3(0, yPos, zPos);

        float currentStartScale = startScale;
        if(startActualScale>0)
        {
            if (time <= correctionDuration)
            {
                // Over the first correctionDuration seconds the start scale moves from the actual
                // scale to the lane's scale: with 0.8 and 1.0 and a correction of 0.2 seconds, 0.1
                // seconds in it is 0.9.
                currentStartScale = Mathf.Lerp(startActualScale, startScale, (time / correctionDuration));
            }
        }

        float xScale = Mathf.Lerp(currentStartScale, targetScale, moveCurve.Evaluate(flow));
        // Y scale follows its own curve offset from the same start scale, so it can overshoot while
        // x scale moves linearly along moveCurve.
        float yScale = currentStartScale + (((targetScale - currentStartScale)) * currentScaleCurve.Evaluate(flow));
        myTransform.localScale = new Vector3(xScale, yScale, 1);
    }
}
