/*
 * Passer-by that, once scared, throws the environment's single shared projectile from its own x
 * and lane after delayBeforeThrow seconds. The behind-margin is 3 while active, 0 during the delay
 * and 3 again at the throw. The throw happens only if the hero is alive and
 * CheckForDeactivateFromBehind(3) holds.
 */
using UnityEngine;

public class NPCThrower : NPCPasserBy
{
    public float delayBeforeThrow;
    bool throwProjectile;
    int lastCursePlayed = -1;

    public Sprite projectileSprite;
    public Sprite projectileThumbnail;

    public override void Activating()
    {
        base.Activating();
        throwProjectile = false;
        deactivateBehindMargin = 3.0f;
    }

    protected override void Interact()
    {
        base.Interact();
    }

    public override void Scare()
    {
        base.Scare();
        Invoke("ThrowProjectile", delayBeforeThrow);
        deactivateBehindMargin = 0.0f;
        lastCursePlayed = _PlayClip(curseClips, lastCursePlayed);
    }

    void ThrowProjectile()
    {
        deactivateBehindMargin = 3.0f;
        Debug.Log(name + " throw projectile, is alive=" + Gameplay.Instance.baseHero.IsAlive + ", check for margin=" + CheckForDeactivateFromBehind(3.0f), this);
        if (Gameplay.Instance.baseHero.IsAlive && CheckForDeactivateFromBehind(3.0f))
        {
            // Every thrower uses the same projectile object, so a new throw reactivates it.
            NormalGamePlay.Instance.NormalGameplayEnvironment.projectile.Activate(myTransform.position.x, Lane, projectileSprite, projectileThumbnail);
        }
    }

    protected override void Update()
    {
        if (!IsSayingDialogue)
        {
            base.Update();
        }
    }
}
