/*
 * Serializable description of one sound request; SoundEngine orders requests by emergencyLevel and
 * plays each on the source at playerIndex.
 */
using UnityEngine;

[System.Serializable]
public class SoundStructure
{
    public string owner;
    public AudioClip clip;
    public int emergencyLevel;
    public bool repeatIfItnterrupted;
    public float expireTime;
    public int playerIndex;
    public System.Action endAction;
}
