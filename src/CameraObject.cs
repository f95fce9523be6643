/*
 * Serializable pairing of a transform with a 2D position offset.
 */
using UnityEngine;

[System.Serializable]
public class CameraObject
{
    public Transform myTransform;
    public Vector2 positionOffset;
}
