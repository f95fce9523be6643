/*
 * Coin effect that is placed at a given position and plays its sound when activated. It
 * deactivates 0.5s after AnimDone, or as soon as it is more than 3 units left of the camera's left
 * edge.
 */
using UnityEngine;

public class ShowingCoin : Fish
{
    public Transform myTransform;
    public int value;
    public AudioSource sound;


    public void AnimDone()
    {
        Invoke("Deactivate", 0.5f);
    }

    public void Activate(Vector3 position)
    {
        myTransform.position = position;
        Activate();
        sound.Play();
    }

    void Update()
    {
        float margins = 3.0f;
        float leftMost = Gameplay.Instance.CurrentEnvironment.cameraManager.cameraInfo.CameraBounds.xMin - margins;
        if (myTransform.position.x < leftMost)
        {
            Deactivate();
        }
    }
}
