/*
 * Cycles through a fixed set of obstacles: all are deactivated at start, then every duration
 * seconds the next one is activated 5 units past the camera's right edge in a random lane.
 */
using UnityEngine;

public class ObstaclesManager : MonoBehaviour
{
    public Obstacle[] obstacles;

    public float duration;

    int index;

    float time;

	void Start ()
    {
        for(int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i].Deactivate();
        }
	}
	
	void Update ()
    {
        time += Time.deltaTime;
        if(time >= duration)
        {
            // Wraps back to the start; the first spawn uses index 1, since index starts at 0 and
            // is incremented first.
            index++;
            if(index >= obstacles.Length)
            {
                index = 0;
            }
            time = 0;
            obstacles[index].Activate(Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax + 5, Random.Range(0, Environment.Instance.lanes.Length));
        }
	}

    [ContextMenu("Collect Obstacles")]
    void CollectObstacles()
    {
        obstacles = GetComponentsInChildren<Obstacle>(true);
    }
}
