/*
 * Collectible coin that registers with the environment while active, plays a collect animation and
 * sound when touched, and deactivates itself from AnimDone. The last sound time and the added
 * pitch are static, so every coin shares them.
 */
using UnityEngine;

public class Coin : EnvironmentObject
{
    public static float lastCoinSoundTime;
    public static float addingPitch;

    public Animator myAnimator;
    public AudioSource coinSound;

    public int value;

    bool alreadyTaken;

    public bool AlreadyTaken
    {
        get
        {
            return alreadyTaken;
        }
    }

    public override void Activating()
    {
        base.Activating();
        Environment.Instance.CoinActivated(this);
        alreadyTaken = false;
    }

    public override void Deactivating()
    {
        base.Deactivating();
        if (Environment.Instance != null)
        {
            Environment.Instance.CoinDeactivated(this);
        }
    }

    protected override void Interact()
    {
        base.Interact();
        alreadyTaken = true;
        myAnimator.SetTrigger("collect");
        // Pitch rises across coins taken in quick succession. For example, three coins each under
        // 0.5s apart play at 1.0, 1.1 and 1.2, and a gap over 0.5s drops it back to 1.0.
        float delta = Time.time - lastCoinSoundTime;
        if (delta > 0.5f)
        {
            addingPitch = 0;
        }
        else
        {
            addingPitch += 0.1f;
        }
        coinSound.pitch = 1.0f + addingPitch;
        coinSound.Play();
        lastCoinSoundTime = Time.time;
    }

    void AnimDone()
    {
        Deactivate();
    }
}
