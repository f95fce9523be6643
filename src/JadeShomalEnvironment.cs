/*
 * Road environment that, on top of the normal spawning, rolls every few hundred units of distance
 * to send either a tunnel or a guard rail just past the camera. While a tunnel is active,
 * obstacles, people and move places are held back, but cars and coins still spawn. Lane changes
 * into the side lanes are refused where a tunnel lies.
 */
using UnityEngine;

public class JadeShomalEnvironment : NormalGameplayEnvironment
{
    public Tunnel tunnel;
    public int tunnelLengthMin;
    public int tunnelLengthMax;

    public GuardRail guardRail;
    public int guardRailLengthMin;
    public int guardRailLengthMax;

    /// <summary>
    /// Distance at which the next tunnel or rail roll happens; the first roll is at 200.
    /// </summary>
    float nextObjectMeter;

    protected override void Start()
    {
        base.Start();
        nextObjectMeter = 200.0f;
        guardRail.Deactivate();
        tunnel.Deactivate();
    }

    public override bool CanChangeLaneTo(int intendedLane, float startX, float endX)
    {
        // Lanes 1 and 2 are always allowed; only the other lane indices are checked against the
        // tunnel span.
        if (intendedLane > 0 && intendedLane < 3)
        {
            //can change in the middle of the road (there is no tunnel there)
            return true;
        }
        if (tunnel.IsActive && tunnel.IsInContactArea(startX, endX))
        {
            //there is a tunnel, but in a side of the street
            return false;
        }
        return true;
    }

    protected override void Update()
    {
        if (!tunnel.IsActive)
        {
            CheckForObstacles();
            CheckForPeople();
            CheckForMove();
        }
        CheckForCars();
        CheckForCoins();

        if (GameplayUI.Instance.hud.DistanceCovered >= nextObjectMeter)
        {
            // Below 0.3 sends a tunnel and 0.3 to 0.6 sends a guard rail, so each has a 30%
            // chance. Otherwise nothing is sent for another 300 to 399 units.
            float value = Random.value;
            if (value < 0.3f)
            {
                //send tunnel
                int tunnelLength = Random.Range(tunnelLengthMin, tunnelLengthMax);
                float tunnelPosition = cameraManager.cameraInfo.CameraBounds.xMax + 5.0f;
                tunnel.Activate(tunnelPosition, tunnelLength);
                // The next roll is held until 300 past the tunnel's end position.
                nextObjectMeter = tunnelPosition + tunnelLength + 300.0f;
            }
            else if (value < 0.6f)
            {
                //send guard rail
                int length = Random.Range(guardRailLengthMin, guardRailLengthMax);
                float position = cameraManager.cameraInfo.CameraBounds.xMax + 5.0f;
                guardRail.Activate(position, -1, length);
                nextObjectMeter = position + length + 300.0f;
            }
            else
            {
                //dont send anything
                nextObjectMeter = GameplayUI.Instance.hud.DistanceCovered + Random.Range(300, 400);
            }
        }
    }
}
