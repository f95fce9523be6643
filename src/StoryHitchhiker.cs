/*
 * Story NPC that walks left toward the hero until it is within stopDistance of the hero's head x.
 * It then disables itself, stops the walk animation and raises OnDone 0.5s later. Disabling the
 * component ends Update, so the stop happens only once.
 */
using UnityEngine;

public class StoryHitchhiker : NPC
{
    public event GameController.generalDelegate OnDone;

    public float walkingRefrenceSpeed;
    public float walkingSpeed;
    
    public float stopDistance;

    public override void Activated()
    {
        base.Activating();
        enabled = true;
        Vector3 scale = myTransform.localScale;
        scale.x = -scale.x;
        myTransform.localScale = scale;
        // Example: walkingSpeed 2 against a reference of 1 plays the walk animation at double
        // rate.
        myAnimator.speed = walkingSpeed / walkingRefrenceSpeed;
    }

    protected override void Update()
    {
        base.Update();
        myTransform.position += Vector3.left * walkingSpeed * Time.deltaTime;

        float dis = myTransform.position.x - Gameplay.Instance.baseHero.HeadTransform.position.x;
        if (dis < stopDistance)
        {
            enabled = false;
            myAnimator.speed = 1.0f;
            myAnimator.SetBool("walk", false);
            Invoke("FireEvent", 0.5f);
        }
    }

    void FireEvent()
    {
        if (OnDone != null)
        {
            OnDone();
        }
    }
}
