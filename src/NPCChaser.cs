/*
 * NPC that walks along, freaks out when scared and then chases the hero, crashing it on contact.
 * Its state goes Walking, then FreakOut on Scare, then Chasing 1.4s later through DoneFreakingOut,
 * then Hit. HitDone crashes the hero 0.2s after the hit. Chase speed is midway between the hero's
 * normal and wheelie speeds, plus the hero's current additional speed.
 */
using UnityEngine;

public class NPCChaser : NPC
{
    public float speed;
    public float chasingSpeed;
    public float hitDistance;
    public float delayAfterFreakOut;
    public float deactivateDistance;

    public AudioClip[] curseClips;
    public AudioClip[] revengeClips;
    public ObjectLaneManager laneManager;
    public Sprite Thumbnail;

    /// <summary>
    /// Set once CheckForDeactivateFromBehind first returns false during the chase. Before that, a
    /// true result doubles the speed so the chaser catches up. After it, a true result deactivates
    /// the chaser.
    /// </summary>
    bool isInArea;
    float mainChasingSpeed;
    protected NPCChaserState state;
    
    /// <summary>
    /// Previous clip indices, passed back into _PlayClip to avoid repeats.
    /// </summary>
    int lastCurseIndex = -1;
    int lastRevengeIndex = -1;

    void SetSpeed()
    {
        mainChasingSpeed = NormalGamePlay.Instance.heroController.normalSpeed;
        // Example: normal speed 6 and wheelie speed 10 give 6 + (10 - 6) * 0.5 = 8.
        mainChasingSpeed += (NormalGamePlay.Instance.heroController.wheelieSpeed - NormalGamePlay.Instance.heroController.normalSpeed) * 0.5f;
    }

    public override void Activating()
    {
        base.Activating();
        SetSpeed();
        state = NPCChaserState.Walking;
        myAnimator.speed = 1.0f;
        isInArea = false;
    }

    void DoneFreakingOut()
    {
        state = NPCChaserState.Chasing;
        myAnimator.SetTrigger("chase");
    }

    protected override void Update()
    {
        // The base Update is skipped while a curse or revenge line is playing.
        if (!IsSayingDialogue)
        {
            base.Update();
        }

        switch (state)
        {
            case NPCChaserState.Walking:
                myTransform.position += Vector3.right * Time.deltaTime * speed;
                break;
            case NPCChaserState.FreakOut:
                break;
            case NPCChaserState.Chasing:
                // While the hero is dead, the chaser stops moving in place.
                if (!Gameplay.Instance.baseHero.IsAlive)
                {
                    return;
                }
                float currentChasingSpeed = mainChasingSpeed + NormalGamePlay.Instance.heroController.AdditionalSpeed;
                if (CheckForDeactivateFromBehind(deactivateDistance))
                {
                    if (isInArea)
                    {
                        Deactivate();
                    }
                    else
                    {
                        currentChasingSpeed *= 2.0f;
                    }
                }
                else
                {
                    isInArea = true;
                }

                if (Lane != NormalGamePlay.Instance.heroController.Lane)
                {
                    // Follows the hero into its lane through the lane manager.
                    laneManager.ChangeLane(Lane, NormalGamePlay.Instance.heroController.Lane);
                }

                myTransform.position += Vector3.right * Time.deltaTime * currentChasingSpeed;
                // The animation runs at rate 1 when moving at chasingSpeed and scales with the
                // actual speed.
                myAnimator.speed = currentChasingSpeed / chasingSpeed;
                float dis = Gameplay.Instance.baseHero.myTransform.position.x - myTransform.position.x;
                // dis is hero x minus chaser x, so it also counts as a hit once the chaser draws
                // level or passes. Switching to Hit stops these checks, so the revenge and crash
                // fire only once.
                if (dis < hitDistance)
                {
                    myAnimator.speed = 1.0f;
                    myAnimator.SetTrigger("hit");
                    state = NPCChaserState.Hit;
                    Revenge();
                    Invoke("HitDone", 0.2f);
                }
                break;
            case NPCChaserState.Hit:
                break;
        }
    }

    void HitDone()
    {
        NormalGamePlay.Instance.heroController.Crash(null);
    }

    public void Curse()
    {
        lastCurseIndex = _PlayClip(curseClips, lastCurseIndex);
    }

    public void Revenge()
    {
        lastRevengeIndex = _PlayClip(revengeClips, lastRevengeIndex);
    }

    public override void Scare()
    {
        base.Scare();
        myAnimator.SetTrigger("freakout");
        state = NPCChaserState.FreakOut;
        GameplayUI.Instance.dangerIndicator.Activate(this);
        Curse();
        deactivateBehindMargin = 0.0f;
        Invoke("DoneFreakingOut", 1.4f);
    }
}
