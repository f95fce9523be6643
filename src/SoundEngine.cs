using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Priority queue over a fixed pool of AudioSources; only the head entry is playing.
/// </summary>
public class SoundEngine : MonoBehaviour
{
    public int maxSimultaneousSounds;
    AudioSource[] sources;

    List<SoundStructure> queue = new List<SoundStructure>();

    void Start()
    {
        // One child AudioSource per slot; a negative count yields an empty pool.
        sources = new AudioSource[Mathf.Max(0, maxSimultaneousSounds)];
        for (int i = 0; i < maxSimultaneousSounds; i++)
        {
            GameObject newGameObject = new GameObject(i.ToString());
            sources[i] = newGameObject.AddComponent<AudioSource>();
            newGameObject.transform.SetParent(transform);
        }
    }

    /// <summary>
    /// The queue stays sorted by descending emergencyLevel; a sound goes before the first
    /// lower-priority entry, else at the end, and, if it becomes the head, takes over that source.
    /// </summary>
    public void Play(SoundStructure sound)
    {
        for (int i = 0; i <= queue.Count; i++)
        {
            if (i == queue.Count || sound.emergencyLevel > queue[i].emergencyLevel)
            {
                if (i == 0 && queue.Count > 0)
                    sources[queue[0].playerIndex].Stop();
                queue.Insert(i, sound);
                if (i == 0)
                {
                    sources[queue[0].playerIndex].clip = sound.clip;
                    sources[queue[0].playerIndex].Play();
                }
                break;
            }
        }
    }

    void Update()
    {
        // The head is dropped once its source stops playing, and the next head starts.
        if (queue.Count > 0 && !sources[queue[0].playerIndex].isPlaying)
        {
            queue.RemoveAt(0);
            if (queue.Count > 0)
            {
                sources[queue[0].playerIndex].clip = queue[0].clip;
                sources[queue[0].playerIndex].Play();
            }
        }
    }

}
