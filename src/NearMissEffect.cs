/*
 * Fish-based effect that is moved to the given position before base activation and deactivates
 * itself in AnimDone.
 */
using UnityEngine;

public class NearMissEffect : Fish
{
    public Transform myTransform;

    public void Activate(Vector3 position)
    {
        myTransform.position = position;
        base.Activate();
    }

    void AnimDone()
    {
        Deactivate();
    }
}
