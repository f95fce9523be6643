/*
 * Gives an obstacle that, on its first contact, plays its hit animation and a clip picked at
 * random from its list.
 */
using UnityEngine;

public class Cow : Obstacle
{
    public Animator myAnimator;
    public AudioSource player;

    public AudioClip[] clips;

    protected override void Interact()
    {
        base.Interact();
        myAnimator.SetTrigger("hit");
        player.clip = clips[Random.Range(0, clips.Length)];
        player.Play();
    }
}
