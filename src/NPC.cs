/*
 * Base for roadside characters. Each one registers with the environment while active, tracks
 * whether it has been scared and plays voice clips through its AudioSource. Subclasses call
 * _PlayClip to pick a random clip other than the previous one. They call Cursed to raise OnCurse
 * with a clip's length, which the normal gameplay environment passes on to the hero as an apology.
 */
using UnityEngine;

public class NPC : EnvironmentObject
{
    public Animator myAnimator;
    public AudioSource player;
    public NPCType type;

    
    #region Audio player
    /// <summary>
    /// Editor context-menu helper: it reuses an AudioSource already on the object or adds one, and
    /// turns off play-on-awake so clips play only when asked.
    /// </summary>
    [ContextMenu("Get Audio Source")]
    public void getAudioSource()
    {
        if (player == null)
        {
            player = gameObject.GetComponent<AudioSource>();
            if (player == null)
            {
                player = gameObject.AddComponent<AudioSource>();
            }

            player.playOnAwake = false;
        }
    }

    /// <summary>
    /// Reads the AudioSource's playing state; the chaser, passer-by and thrower skip the base
    /// Update while it is true.
    /// </summary>
    public bool IsSayingDialogue
    {
        get
        {
            return player.isPlaying;
        }
    }
    #endregion
    bool isScared;
    
    public event System.Action<NPCType, float> OnCurse;

    public override void Activating()
    {
        base.Activating();
        Environment.Instance.NPCActivated(this);
		// Reset on every activation, so an NPC reused after a scare starts calm again.
		isScared = false;
    }

	public override void Deactivating()
	{
		base.Deactivating();
		Environment.Instance.NPCDeactivated(this);
	}

    /// <summary>
    /// Returns the index played, or -1 when nothing was played. Callers pass the previous result
    /// back so the same clip is not picked twice in a row.
    /// </summary>
    protected int _PlayClip(AudioClip[] clips, int lastPlayedClipIndex = -1)
    {
        int randomClipIndex = -1;
        if (clips == null || clips.Length == 0)
        {
            return -1;
        }
        if (clips.Length == 1)
        {
            randomClipIndex = 0;
        }
        else
        {
            // Redraws until the index differs from the last one. With two or more clips this can
            // end, and a last index of -1 never matches.
            int rand;
            do
            {
                rand = Random.Range(0, clips.Length);
            } while (rand == lastPlayedClipIndex);
            randomClipIndex = rand;
        }

        if (randomClipIndex < 0 || randomClipIndex >= clips.Length)
        {
            Debug.Log(name + " random index is out of range. index=" + randomClipIndex + ", clips=" + clips.Length, this);
            return -1;
        }
        player.clip = clips[randomClipIndex];
        player.Play();
        return randomClipIndex;
    }
    
	protected void Cursed(float length)
    {
        if (OnCurse != null)
        {
            OnCurse.Invoke(type, length);
        }
    }

    public bool IsScared
    {
        get
        {
            return isScared;
        }
    }

    /// <summary>
    /// Only marks the NPC scared; subclasses add their reaction on top.
    /// </summary>
    public virtual void Scare()
    {
        isScared = true;
    }
}
