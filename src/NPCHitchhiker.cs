/*
 * NPC the hero can pick up as a companion. Interaction goes ahead only when the hero is ready. If
 * SetCompanion accepts, the arrow is hidden, the sprite is turned to positive x scale and Update
 * is disabled. When the companion takes off, the hitchhiker is re-enabled and placed at its own x
 * in the hero's current lane, with that lane's y, z and scale.
 */
using UnityEngine;

public class NPCHitchhiker : NPC
{
    public Vector3 onTheBikeOffset;
    public Companion companion;
    public GameObject arrowGameObject;


    void Start()
    {
        // Subscribed once, for the life of the object.
        companion.OnTakeOff += new GameController.generalDelegate(companion_OnTakeOff);
    }

    void companion_OnTakeOff()
    {
        enabled = true;
        Vector3 pos = new Vector3();
        pos.x = myTransform.position.x;
        pos.y = Gameplay.Instance.CurrentEnvironment.lanes[NormalGamePlay.Instance.heroController.Lane].y;
        pos.z = Gameplay.Instance.CurrentEnvironment.lanes[NormalGamePlay.Instance.heroController.Lane].z;
        SetPosition(pos, Gameplay.Instance.CurrentEnvironment.lanes[NormalGamePlay.Instance.heroController.Lane].scale);
    }

    public override void Activating()
    {
        base.Activating();
        arrowGameObject.SetActive(true);
        Vector3 scale = myTransform.localScale;
        // Forces a negative x scale, so the facing is the same however a previous pickup left it.
        scale.x = -Mathf.Abs(scale.x);
        myTransform.localScale = scale;
        enabled = true;
    }

    public override void Activate(float positionX, int lane)
    {
        base.Activate(positionX, lane);
    }

    protected override void Interact()
    {
        if (NormalGamePlay.Instance.heroController.IsReadyForTakingCompanion)
        {
            base.Interact();
            if (NormalGamePlay.Instance.heroController.SetCompanion(companion))
            {
                arrowGameObject.SetActive(false);
                Vector3 scale = myTransform.localScale;
                scale.x = Mathf.Abs(scale.x);
                myTransform.localScale = scale;
                enabled = false;
            }
        }
    }
}
