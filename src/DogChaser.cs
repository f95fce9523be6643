/*
 * Adds a chase sound to the chaser. It starts on interaction and is restarted whenever it stops
 * during a chase. Its volume falls as the dog drops behind the hero, and it stops when the hero
 * dies or the dog reaches the hit state.
 */
using UnityEngine;

public class DogChaser : NPCChaser
{
    public AudioSource chasingSound;

    protected override void Interact()
    {
        base.Interact();
        chasingSound.Play();
    }

    protected override void Update()
    {
        base.Update();

        if (state == NPCChaserState.Chasing)
        {
            if (!Gameplay.Instance.baseHero.IsAlive)
            {
                chasingSound.Stop();
            }
            else if (!chasingSound.isPlaying)
            {
                chasingSound.Play();
            }
            else
            {
                // dis is negative while the dog trails the hero. With deactivateDistance 10 and
                // the dog 4 units behind, 4/10 = 0.4, so the volume is 0.6. At 10 or more units
                // behind it is 0, and when the dog is ahead it is 1.
                float dis = myTransform.position.x - Gameplay.Instance.baseHero.myTransform.position.x;
                float volume = Mathf.Clamp01( - dis / deactivateDistance    );
                volume = 1 - volume;
                chasingSound.volume = volume;
            }
        }

        if (state == NPCChaserState.Hit)
        {
            if (chasingSound.isPlaying)
            {
                chasingSound.Stop();
            }
        }
    }
}
