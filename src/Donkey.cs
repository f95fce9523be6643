/*
 * Moves an environment object at a walking or a fast speed, with animator triggers for starting,
 * running fast and crashing. Setting CurrentSpeed also scales animation playback by the reference
 * speed of the current mode, e.g. 6 against a reference of 4 plays at 1.5. StartMoving, GoFast and
 * GoSlow write the field directly, so the animator's speed stays as it was.
 */
using UnityEngine;

public class Donkey : EnvironmentObject
{
    public Animator myAnimator;
    public Transform donkeyBack;

    public float speed;
    public float fastSpeed;

    public float refrenceSpeed;
    public float fastRefrenceSpeed;

    bool isGoingFast;
    float currentSpeed;

    public event RunnerHeroController.playerMoveDelegate OnMove;

    public float CurrentSpeed
    {
        get
        {
            return currentSpeed;
        }
        set
        {
            currentSpeed = value;
            if (isGoingFast)
            {
                myAnimator.speed = currentSpeed / fastRefrenceSpeed;
            }
            else
            {
                myAnimator.speed = currentSpeed / refrenceSpeed;
            }
        }
    }

    public void StartMoving()
    {
        myAnimator.SetTrigger("Start");
        _Move();
    }

    void _Move()
    {
        currentSpeed = speed;
    }

    public void GoFast()
    {
        isGoingFast = true;
        currentSpeed = fastSpeed;
        myAnimator.SetBool("Fast", true);
    }

    public void GoSlow()
    {
        isGoingFast = false;
        currentSpeed = speed;
        myAnimator.SetBool("Fast", false);
    }
    public void Crash()
    {
        myAnimator.SetTrigger("Crash");
    }
}
