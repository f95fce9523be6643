/*
 * Shows a roadside sign with the next city and the remaining distance in whole TABLET_DISTANCE
 * units. Once the sign is 3 units behind the camera's left edge, it subtracts one unit and moves
 * 1000 ahead with the new figure, or hides when nothing remains.
 */
using UnityEngine;

public class RoadTablet : MonoBehaviour
{
    public const float TABLET_DISTANCE = 1000;
    public GameObject myGameObject;
    public Transform myTransform;
    public TextMesh nextEnvironmentText;
    public TextMesh distanceText;
    public string distanceFormat;
    public string noDistanceLeftString;

    float distance;

    public void Activate(float posX, float distanceRemained, string nextCity)
    {
        distance = distanceRemained;
        Vector3 pos = myTransform.position;
        pos.x = posX;
        myTransform.position = pos;
        nextEnvironmentText.text = nextCity;
        // At 1000 or less the sign shows the no-distance text; above that the distance is rounded,
        // e.g. 2600 shows as 3 in the format.
        if (distanceRemained <= TABLET_DISTANCE)
        {
            distanceText.text = noDistanceLeftString;
        }
        else
        {
            distanceText.text = string.Format(distanceFormat, Mathf.RoundToInt(distanceRemained / TABLET_DISTANCE).ToString());
        }
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    private void Update()
    {
        if (myTransform.position.x + 3 < Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin)
        {
            distance -= TABLET_DISTANCE;
            if (distance > 0)
            {
                Activate(myTransform.position.x + TABLET_DISTANCE, distance, nextEnvironmentText.text);
            }
            else
            {
                Deactivate();
            }
        }
    }
}
