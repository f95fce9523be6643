/*
 * Base for objects placed on environment lanes: it sets them at a lane's height, depth and scale,
 * tracks their horizontal extent, and deactivates them once they leave the camera view by a
 * margin. Activation runs Activating, then the base activation, then Activated, and deactivation
 * mirrors this, giving subclasses hooks on either side of the state change. DoInteract fires
 * Interact once per activation, because Activating clears the flag.
 */
using UnityEngine;

public abstract class EnvironmentObject : Fish
{
    public Transform myTransform;
    /// <summary>
    /// Edges measured from the pivot in unscaled units; RightX and LeftX multiply them by the x
    /// scale, so a flipped object swaps sides.
    /// </summary>
    public float leftX, rightX;
    public Vector3 positionOffset;

    /// <summary>
    /// A margin of zero or less turns off the off-screen check on that side.
    /// </summary>
    public float deactivateFrontMargin;
    public float deactivateBehindMargin = 3;

    bool alreadyInteracted;
    Vector3 defaultScale;

    int lane;

    public bool AlreadyInteracted
    {
        get
        {
            return alreadyInteracted;
        }
    }

    public float RightX
    {
        get { return rightX * myTransform.localScale.x; }
    }
    public float LeftX
    {
        get { return leftX * myTransform.localScale.x; }
    }

    public int Lane
    {
        get
        {
            return lane;
        }
        set
        {
            lane = value;
        }
    }

    /// <summary>
    /// Editor reset: caches its own references and gives a unit-wide extent from -0.5 to 0.5.
    /// </summary>
    private void Reset()
    {
        myGameObject = gameObject;
        myTransform = transform;
        leftX = -0.5f;
        rightX = 0.5f;
    }

    /// <summary>
    /// The lane is set before Activating so the hooks see it. The object is then placed on that
    /// lane, and its right edge is reported to the environment before activation finishes.
    /// </summary>
    public virtual void Activate(float positionX, int lane)
    {
        this.lane = lane;
        Activating();
        Vector3 pos;
        pos = new Vector3();
        pos.x = positionX;
        pos.y = Gameplay.Instance.CurrentEnvironment.lanes[lane].y;
        pos.z = Gameplay.Instance.CurrentEnvironment.lanes[lane].z;

        SetPosition(pos, Gameplay.Instance.CurrentEnvironment.lanes[lane].scale);
        Environment.Instance.ObjectCreatedAt(lane, myTransform.position.x + rightX);

        base.Activate();
        Activated();
    }

    public override void Activate()
    {
        Activating();
        base.Activate();
        Activated();
    }

    public override void Deactivate()
    {
        Deactivating();
        base.Deactivate();
        Deactivated();
    }

    /// <summary>
    /// True when the lane matches and the span from startX to endX overlaps the object's extent,
    /// checked by testing ends of one range against the other.
    /// </summary>
    public bool IsInContactArea(int lane, float startX, float endX)
    {
        if(lane != this.lane)
        {
            return false;
        }
        float objectStart = myTransform.position.x + leftX * myTransform.localScale.x;
        float objectEnd = myTransform.position.x + rightX * myTransform.localScale.x;

        if (MathHelper.IsInRange(startX, objectStart, objectEnd))
        {
            return true;
        }
        if (MathHelper.IsInRange(startX, objectStart, objectEnd))
        {
            return true;
        }
        if (MathHelper.IsInRange(objectStart, startX, endX))
        {
            return true;
        }
        if (MathHelper.IsInRange(objectEnd, startX, endX))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Deactivates the object once it falls behind the camera's left edge, or lies beyond its right
    /// edge, by more than the margin.
    /// </summary>
    protected virtual void Update()
    {
        if(deactivateBehindMargin > 0 && CheckForDeactivateFromBehind(deactivateBehindMargin))
        {
            Deactivate();
        }
        if(deactivateFrontMargin > 0 && CheckForDeactivateFromFront(deactivateFrontMargin))
        {
            Deactivate();
        }
    }

    bool CheckForDeactivateFromFront(float margins = 3f)
    {
        float front = Gameplay.Instance.CurrentEnvironment.cameraManager.cameraInfo.CameraBounds.xMax + margins;
        return myTransform.position.x + leftX > front;
    }

    /// <summary>
    /// E.g. a camera xMin of 10 and a margin of 3 mean the object deactivates when its right edge
    /// is below 7.
    /// </summary>
    protected bool CheckForDeactivateFromBehind(float margins = 3f)
    {
        float behind = Gameplay.Instance.CurrentEnvironment.cameraManager.cameraInfo.CameraBounds.xMin - margins;
        return myTransform.position.x + rightX < behind;
    }

    public virtual void Activating()
    {
        alreadyInteracted = false;
    }

    public virtual void Deactivating()
    {

    }

    public virtual void Activated()
    {
        
    }

    public virtual void Deactivated()
    {

    }

    protected virtual void Interact()
    {

    }

    public void DoInteract()
    {
        if(!alreadyInteracted)
        { 
            alreadyInteracted = true;
            Interact();
        }
    }

    /// <summary>
    /// The first call records the prefab's scale, and later calls scale from it so lane scales do
    /// not compound. The z scale is set to 1.
    /// </summary>
    public void SetPosition(Vector3 position, float scale)
    {
        if (defaultScale == Vector3.zero)
        {
            defaultScale = myTransform.localScale;
        }
        myTransform.localScale = new Vector3(scale * defaultScale.x, scale * defaultScale.y, 1);
        myTransform.position = position + positionOffset;
    }

    /// <summary>
    /// Editor placement uses the scale directly and ignores the stored default.
    /// </summary>
    public void SetPositionEditor(Vector3 position, float scale)
    {
        myTransform.localScale = new Vector3(scale, scale, 1);
        myTransform.position = position + positionOffset;
    }


}
