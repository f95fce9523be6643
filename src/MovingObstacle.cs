/*
 * Slides an obstacle along x by its speed every second.
 */
using UnityEngine;

public class MovingObstacle : Obstacle
{
    public float speed;

    protected virtual void Update()
    {
        myTransform.position += new Vector3(Time.deltaTime * speed, 0);
    }
}
