/*
 * Tunnel over the road's side lanes. Activate registers its top and bottom obstacles with the
 * environment, and Deactivate unregisters them. Like the guard rail, it lays repeating pieces from
 * local x 2, 2.1 apart and each 0.01 further in z, and recycles any piece 4 units behind the
 * camera until its length is covered. startX and endX hold its world span for IsInContactArea,
 * which the environment's lane-change check uses.
 */
using UnityEngine;

public class Tunnel : MonoBehaviour
{
    public GameObject myGameObject;
    public Transform myTransform;
    public Transform[] loopPiecesTransforms;

    public Obstacle topObstacle;
    public Obstacle downObstacle;

    Vector3 mostFrontPiecePosition;
    float startX;
    float endX;
    float length;
    bool isStillOn;
    int pieceIndex;

    /// <summary>
    /// Active state is the game object's own active flag, which Activate and Deactivate set.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return myGameObject.activeSelf;
        }
    }

    public void Activate(float x, float length)
    {
        Environment.Instance.ObstacleActivated(topObstacle);
        Environment.Instance.ObstacleActivated(downObstacle);

        // The rounded x is used both for the position and for startX, so the span matches what is
        // drawn.
        x = MathHelper.RoundToNearestPixel(x);
        this.length = length;
        startX = x;
        endX = startX + length;
        isStillOn = true;
        pieceIndex = 0;
        myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);

        mostFrontPiecePosition = loopPiecesTransforms[0].localPosition;
        mostFrontPiecePosition.x = 2.0f;
        mostFrontPiecePosition.z = 5.0f;
        for (int i = 0; i < loopPiecesTransforms.Length; i++)
        {
            if (PlaceLoopPieceInFront(i))
            {
                break;
            }
        }

        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        Environment.Instance.ObstacleDeactivated(topObstacle);
        Environment.Instance.ObstacleDeactivated(downObstacle);
        myGameObject.SetActive(false);        
    }

    public bool IsInContactArea(float heroStartX, float heroEndX)
    {
        // True when either end of the hero's span lies within the tunnel span, as judged by
        // MathHelper.IsInRange.
        if (MathHelper.IsInRange(heroStartX, startX, endX))
        {
            return true;
        }
        if (MathHelper.IsInRange(heroEndX, startX, endX))
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        // Done once its end is behind the camera, so the road's spawning goes on after it.
        if (endX < Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin)
        {
            Deactivate();
        }
        if (isStillOn)
        {
            if (loopPiecesTransforms[pieceIndex].position.x <= Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin - 4.0f)
            {
                PlaceLoopPieceInFront(pieceIndex);
                pieceIndex++;
                if (pieceIndex >= loopPiecesTransforms.Length)
                {
                    pieceIndex = 0;
                }
            }
        }
    }

    bool PlaceLoopPieceInFront(int index)
    {
        loopPiecesTransforms[index].localPosition = mostFrontPiecePosition;
        mostFrontPiecePosition.x += 2.1f;
        mostFrontPiecePosition.z += 0.01f;
        // Example for length 7: pieces go at 2, 4.1 and 6.2. The front then reaches 8.3 ≥ 7, so
        // placing stops.
        if (mostFrontPiecePosition.x >= length)
        {
            isStillOn = false;
            return true;
        }
        return false;
    }
}
