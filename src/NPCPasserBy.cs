/*
 * NPC that walks right at a fixed speed. The first scare while it is walking stops it, plays the
 * freakout animation and curses. Later scares only mark it scared.
 */
using UnityEngine;

public class NPCPasserBy : NPC
{
    public float speed;
    public AudioClip[] curseClips;

    bool isWalking;
    int lastCurseIndex = -1;

    public override void Scare()
    {
        base.Scare();
        if (isWalking)
        {
            myAnimator.SetTrigger("freakout");
            isWalking = false;
            Curse();
        }
    }

    public override void Activating()
    {
        base.Activating();
        isWalking = true;   
    }

    protected override void Update()
    {
        if (!IsSayingDialogue)
        {
            base.Update();
        }

        if (isWalking)
        {
            myTransform.position += Vector3.right * Time.deltaTime * speed;
        }
    }

    public void Curse()
    {
        lastCurseIndex = _PlayClip(curseClips, lastCurseIndex);
        // -1 means no clip was played, for example with no curse clips assigned, so no OnCurse is
        // raised.
        if (lastCurseIndex != -1)
        {
            Cursed(curseClips[lastCurseIndex].length);
        }
    }
}
