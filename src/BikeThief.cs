/*
 * Drives a bike-riding thief to the right at a fixed speed each frame, once activation has set its
 * y and z to zero. Each frame's distance also turns the bike's wheels. A crash stops the motion,
 * marks the thief dead and plays the crash animation on both rider and bike. SetBike must run
 * before the first moving Update, because Update and Crash use the bike without a null check.
 */
using UnityEngine;

public class BikeThief : EnvironmentObject
{
    public Animator thiefAnimator;
    public float speed;
    public HeroLaneManager laneManager;
    Bike bike;

    bool isAlive;

    public bool IsAlive
    {
        get
        {
            return isAlive;
        }
    }

    bool isMoving;

    public override void Activated()
    {
        base.Activated();
        isAlive = true;
        isMoving = true;
        Vector3 pos = myTransform.position;
        pos.y = 0;
        pos.z = 0;
        myTransform.position = pos;
    }

    public override void Activate(float positionX, int lane)
    {
        base.Activate(positionX, lane);
    }

    public void SetBike(Bike bike)
    {
        this.bike = bike;
        // The bike is attached under the lane manager's transform at its origin, so it follows the
        // rider's lane changes.
        bike.myTransform.SetParent(laneManager.myTransform);
        bike.myTransform.localPosition = Vector3.zero;
    }

    protected override void Update()
    {
        base.Update();
        if (isMoving)
        {
            // This frame's travel, e.g. speed 4 over 0.02 s gives 0.08 units, which is also passed
            // to the wheel rotation.
            Vector3 speed = Vector3.right * Time.deltaTime * this.speed;
            myTransform.position += speed;
            bike.RotateWheels(speed.x);
        }
    }

    public void Crash()
    {
        isAlive = false;
        isMoving = false;
        thiefAnimator.SetTrigger("Crash");
        bike.Crash();
    }

    public void SetDefaultLane(int lane)
    {
        laneManager.ChangeLaneImmediately(lane);
    }
}
