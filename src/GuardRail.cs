/*
 * Builds a roadside guard rail of a requested length from a start cap, a small pool of repeating
 * middle pieces and an end cap. Activate lays the middle pieces forward from local x 5.22, 2.52
 * apart, and sets the obstacle extent from 0 to the length before the base activation. Update
 * moves any piece that has fallen 4 units behind the camera's left edge to the front. This
 * continues until PlaceLoopPieceInFront passes the length, places the end cap and stops the
 * recycling.
 */
using UnityEngine;

public class GuardRail : Obstacle
{
    public Transform[] loopPiecesTransforms;
    public Transform[] startEndTransforms;
    /// <summary>
    /// Local position where the next middle piece goes; each placement pushes it 2.52 forward.
    /// </summary>
    Vector3 mostFrontPiecePosition;
    float length;
    /// <summary>
    /// Stays true until the end cap is placed; while true, Update keeps recycling pieces.
    /// </summary>
    bool isStillOn;
    /// <summary>
    /// Next piece to recycle. Pieces are placed in array order at rising x, so the lowest index is
    /// the first to fall behind the camera.
    /// </summary>
    int pieceIndex;

    public void Activate(float x, int lane, float length)
    {
        leftX = 0.0f;
        rightX = length;

        Lane = lane;

        x = MathHelper.RoundToNearestPixel(x);
        this.length = length;
        isStillOn = true;
        pieceIndex = 0;
        myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);

        startEndTransforms[0].localPosition = new Vector3(0.0f, startEndTransforms[0].localPosition.y, startEndTransforms[0].localPosition.z);
        // The end cap stays hidden until the pieces reach the rail's length.
        startEndTransforms[1].gameObject.SetActive(false);

        mostFrontPiecePosition = loopPiecesTransforms[0].localPosition;
        mostFrontPiecePosition.x = 5.22f;
        for (int i = 0; i < loopPiecesTransforms.Length; i++)
        {
            if (PlaceLoopPieceInFront(i))
            {
                // Pieces a shorter rail leaves unplaced are hidden, not left where the last rail put them.
                for (int j = i + 1; j < loopPiecesTransforms.Length; j++)
                {
                    loopPiecesTransforms[j].gameObject.SetActive(false);
                }
                break;
            }
        }

        base.Activate();
    }

    void Update()
    {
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
        loopPiecesTransforms[index].gameObject.SetActive(true);
        // Example for length 12: pieces go at 5.22, 7.74 and 10.26. After the third, the front is
        // 12.78 ≥ 12, so the end cap goes at 12.58 and placing stops.
        mostFrontPiecePosition.x += 2.52f;
        if (mostFrontPiecePosition.x >= length)
        {
            isStillOn = false;
            startEndTransforms[1].localPosition = new Vector3(mostFrontPiecePosition.x - 0.2f, startEndTransforms[1].localPosition.y, startEndTransforms[1].localPosition.z);
            startEndTransforms[1].gameObject.SetActive(true);
            return true;
        }
        return false;
    }
}
