/*
 * Moves and zooms an orthographic camera that sits under a parent transform. SyncPosition makes
 * the parent follow the player on x. Zoom and Move set up tweens of the camera's size and local
 * position, which Update advances each frame with cubic in-out easing. Start records the default
 * size, the view's starting bottom edge and a player offset, and Zoom runs Start first if needed.
 * Every tweened position passes through MakeCorrection, which keeps the view's bottom edge from
 * going below that starting edge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public Transform parentTransform;
    public CameraInfo cameraInfo;

    float moveKoefficent;
    bool doMultiply;

    float defaultSize;

    float startSize;
    float targetSize;
    float diffSize;
    float zoomTime;
    float zoomDuration;
    float zoomFlow;

    float startK;
    float targetK;
    float kDuration;
    float kTime;
    float kFlow;

    Vector3 startPos;
    Vector3 targetPos;
    Vector3 diffPos;
    Vector3 offset;
    float moveTime;
    float moveDuration;
    float moveFlow;

    float originalYMin;

    bool isZooming;
    bool isMoving;
    bool isChangingK;
    bool inited;

    Vector3 lastPosition;

    public Vector3 Offset
    {
        get
        {
            return offset;
        }
        set
        {
            offset = value;
        }
    }

    void Start()
    {
        // Zoom may call Start early, so this guard keeps a later run from recording an already
        // zoomed size.
        if (inited) return;

        inited = true;

        defaultSize = cameraInfo.cam.orthographicSize;
        // Bottom edge of the view at start, used as the floor in MakeCorrection.
        originalYMin = cameraInfo.cameraTransform.parent.localPosition.y - cameraInfo.cam.orthographicSize;
        // The follow point is placed a quarter of the view width ahead of the player on x, so a
        // 16-unit-wide view gives 4.
        offset = new Vector3(cameraInfo.CameraBounds.width * 0.25f, 0);
        offset.x = MathHelper.RoundToNearestPixel(offset.x);
    }

    public void Zoom(float size, float duration)
    {
        if (!inited) Start();

        // size is a multiple of the default size. A non-positive duration applies it at once and
        // cancels any running zoom.
        if (duration <= 0f)
        {
            cameraInfo.cam.orthographicSize = size * defaultSize; 
            isZooming = false;
            cameraInfo.Refresh();
        }
        else
        {
            startSize = cameraInfo.cam.orthographicSize;
            targetSize = size * defaultSize;
            diffSize = targetSize - startSize;
            zoomDuration = duration;
            zoomTime = 0;
            isZooming = true;
        }
    }

    public void Move(Vector3 localPosition, float duration)
    {
        if (duration <= 0f)
        {
            targetPos = localPosition;
            targetPos.z = cameraInfo.cameraTransform.localPosition.z;
            cameraInfo.cameraTransform.localPosition = targetPos;
        }
        else
        {
            startPos = cameraInfo.cameraTransform.localPosition;
            targetPos = localPosition;
            diffPos = targetPos - startPos;
            startPos.z = targetPos.z = cameraInfo.cameraTransform.localPosition.z;
            diffPos.z = 0;
            moveDuration = duration;
            moveTime = 0;
            isMoving = true;
        }
    }

    public void SetCameraKoefficent(float koefficent, float duration)
    {
        // The ramp always starts at 1, not at the factor in use, and reaches koefficent after
        // duration seconds.
        startK = 1f;
        targetK = koefficent;
        kDuration = duration;
        kTime = 0;
        isChangingK = true;
    }

    void Update()
    {
        if (isChangingK)
        {
            kTime += Time.deltaTime;
            kFlow = kTime / kDuration;
            if (kFlow >= 1)
            {
                Environment.Instance.cameraManager.SetMoveKoefficent(targetK);
                isChangingK = false;
            }
            else
            {
                Environment.Instance.cameraManager.SetMoveKoefficent(Mathf.Lerp(startK, targetK, kFlow));
            }
        }


        if (isZooming)
        {
            zoomTime += Time.deltaTime;
            zoomFlow = zoomTime / zoomDuration;
            zoomFlow = MathHelper.GetEaseFlow(zoomFlow, GalvelioEaseMode.CubicInOut);
            if (zoomFlow >= 1)
            {
                isZooming = false;
                cameraInfo.cam.orthographicSize = targetSize;
            }
            else
            {
                cameraInfo.cam.orthographicSize = startSize + diffSize * zoomFlow;
            }
            cameraInfo.Refresh();
        }

        if (isMoving)
        {
            moveTime += Time.deltaTime;
            moveFlow = moveTime / moveDuration;
            moveFlow = MathHelper.GetEaseFlow(moveFlow, GalvelioEaseMode.CubicInOut);
            if (moveFlow >= 1)
            {
                isMoving = false;
                MakeCorrection(ref targetPos);
                cameraInfo.cameraTransform.localPosition = targetPos;
            }
            else
            {
                targetPos = startPos + moveFlow * diffPos;
                MakeCorrection(ref targetPos);
                cameraInfo.cameraTransform.localPosition = targetPos;
            }
        }
    }

    /// <summary>
    /// Moves the parent to follow the player on x only, keeping its y and z, and returns the
    /// displacement applied. After SetMoveKoefficent, only the x change since the last call is
    /// applied, scaled: with factor 0.5, a 2-unit step moves the parent 1.
    /// </summary>
    public Vector3 SyncPosition(Vector3 playerPosition)
    {
        Vector3 newP = playerPosition + offset;
        newP.y = parentTransform.position.y;
        newP.z = parentTransform.position.z;
        if (doMultiply)
        {
            float diff = newP.x - lastPosition.x;
            lastPosition = newP;
            diff *= moveKoefficent;
            Vector3 difP = new Vector3(diff, 0);
            parentTransform.position += difP;
            return difP;
        }
        else
        {
            Vector3 difP = newP - parentTransform.position;
            parentTransform.position = lastPosition = newP;
            return difP;
        }
    }

    public void SetMoveKoefficent(float k)
    {
        moveKoefficent = k;
        doMultiply = true;
    }

    /// <summary>
    /// Raises targetPos.y by the amount the view's bottom edge (camera local y plus parent world y
    /// minus size) falls below originalYMin. With floor -5, size 6 and both y values 0, the edge is
    /// -6, so y becomes 1.
    /// </summary>
    void MakeCorrection(ref Vector3 targetPos)
    {
        float newY = targetPos.y + cameraInfo.cameraTransform.parent.position.y - cameraInfo.cam.orthographicSize;
        float diff = newY - originalYMin;
        if (diff < 0f)
        {
            targetPos.y -= diff;
        }
    }

    public void SetStartPosition()
    {
        cameraInfo.cameraTransform.localPosition = new Vector3(0, 6, cameraInfo.cameraTransform.localPosition.z);
    }

    public void ZoomOut(float delay, float size, float duration)
    {
        // The camera is lifted to local y equal to twice the zoom multiple, over the zoom's
        // duration; size 1.5 moves it to y 3.
        StartCoroutine(ZoomAfter(delay, size, duration, new Vector3(0, size * 2), duration));
    }

    public void ZoomBackToDefault(float delay, float duration)
    {
        StartCoroutine(ZoomAfter(delay, 1f, duration, new Vector3(0, 0), duration));
    }

    IEnumerator ZoomAfter(float delay, float zoom, float zoomTime, Vector3 move, float moveTime)
    {
        // With no delay, the zoom and the move start within the StartCoroutine call itself.
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        Zoom(zoom, zoomTime);
        Move(move, moveTime);
    }

    public void SetBlurEffect(bool enabled)
    {
    }

    /// <summary>
    /// Start replaces offset on its first run, so a value set before that is lost.
    /// </summary>
    public void SetOffsetX(float x)
    {
        offset.x = x;
    }
}
