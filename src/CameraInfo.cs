/*
 * Caches an orthographic camera's visible extents in world units and reports them as a rectangle
 * centred on the camera transform. After any change of orthographicSize or aspect, Refresh must
 * run before CameraBounds is right again.
 */
using UnityEngine;

public class CameraInfo : MonoBehaviour
{
    public Camera cam;
    public Transform cameraTransform;

    float halfWidth;
    float halfHeight;
    float width;
    float height;

    void Reset()
    {
        cam = GetComponent<Camera>();
        cameraTransform = transform;
    }

    public Rect CameraBounds
    {
        get
        {
            return new Rect(cameraTransform.position.x - halfWidth, cameraTransform.position.y - halfHeight, width, height);
        }
    }

    void Awake()
    {
        GenerateInfo();
    }

    void GenerateInfo()
    {
        halfHeight = cam.orthographicSize;
        // Size 5 at aspect 1.6 gives a 16 by 10 view.
        halfWidth = cam.aspect * halfHeight;
        width = halfWidth * 2f;
        height = halfHeight * 2f;
    }

    public void Refresh()
    {
        GenerateInfo();
    }
}
