/*
 * Tweens an orthographic camera's size and its transform's local x/y toward targets over a
 * duration, with zoom and move running as independent tweens. ZoomTo and MoveTo record start
 * values, reset their own clock and raise a flag. Update then advances each flagged tween by frame
 * time, interpolates linearly, and snaps to the exact target once the elapsed fraction reaches 1.
 */
using UnityEngine;

public class CameraAnimations : MonoBehaviour {
    public Camera camera;
    public Transform cameraTransform;
    public float defaultDuration = 0.5f;

    float zTime, mTime;
    float startSize, targetSize;
    float flow;
    Vector3 startPos, targetPos;

    float zDuration, mDuration;

    bool isZooming, isMoving;

    /// <summary>
    /// A negative duration (the default -1) means defaultDuration. Zero applies the size at once
    /// without starting a tween.
    /// </summary>
    public void ZoomTo(float size, float duration = -1) {
        if (duration < 0) {
            duration = defaultDuration;
        }
        else if (duration == 0) {
            camera.orthographicSize = size;
            return;
        }
        startSize = camera.orthographicSize;
        targetSize = size;
        zTime = 0;
        zDuration = duration;
        isZooming = true;
    }

    public void MoveTo(Vector3 position, float duration = -1) {
        if (duration < 0) {
            duration = defaultDuration;
        }
        else if (duration == 0) {
            // The camera's current z is kept, so only x and y change, both here and in the tweened
            // path below.
            position.z = cameraTransform.localPosition.z;
            cameraTransform.localPosition = position;
            return;
        }
        startPos = cameraTransform.localPosition;
        targetPos = position;
        targetPos.z = startPos.z;
        mTime = 0;
        mDuration = duration;
        isMoving = true;
    }

	public void MoveAndZoomTo(Vector3 position, float size, float duration = -1) {
		MoveTo(position, duration);
		ZoomTo(size, duration);
	}

	void Update () {
		if (isZooming) {
			zTime += Time.deltaTime;
			// Example: with zDuration 0.5, after 0.2 s flow is 0.4, so the size is 40% of the way
			// from startSize to targetSize.
			flow = zTime / zDuration;
			if (flow >= 1) {
				camera.orthographicSize = targetSize;
				isZooming = false;
			}
			else {
				camera.orthographicSize = Mathf.Lerp(startSize, targetSize, flow);
			}
		}
		if (isMoving) {
			mTime += Time.deltaTime;
			flow = mTime / mDuration;
			if (flow >= 1) {
				cameraTransform.localPosition = targetPos;
				isMoving = false;
			}
			else {
				cameraTransform.localPosition = Vector3.Lerp(startPos, targetPos, flow);
			}
		}
	}
}
