/*
 * Normal gameplay environment that allows a lane change to any lane at any x.
 */
using UnityEngine;

public class JapanEnvironment : NormalGameplayEnvironment
{
    protected override void Start()
    {
        base.Start();
    }

    public override bool CanChangeLaneTo(int intendedLane, float startX, float endX)
    {
        return true;
    }
}
