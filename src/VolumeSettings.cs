/*
 * Stores mute and three volume levels in PlayerPrefs and applies them. Mute sets the global
 * listener volume, and each level is mapped onto an exposed AudioMixer parameter. Start reassigns
 * every property to its own saved value so the setters apply the stored settings.
 */
using UnityEngine;
using UnityEngine.Audio;



public class VolumeSettings : MonoBehaviour 
{
    private static VolumeSettings _instance;
    public static VolumeSettings Instance {get{return _instance;}}

    public AudioMixer masterMixer;
    public AudioMixer sfxMixer;

    public float minVolume;
    public float maxVolume;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        LoadValues();
    }

    void LoadValues()
    {
        Mute = Mute;
        MusicVolume = MusicVolume;
        DialogueVolume = DialogueVolume;
        OtherSFXVolume = OtherSFXVolume;
    }


    public bool Mute
    {
        get
        {
            return PlayerPrefs.GetInt("mute",0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("mute", value ? 1 : 0);

            if (value)
                AudioListener.volume = 0;
            else
                AudioListener.volume = 1;            
        }
    }

    public float MusicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("motmusicV", 1);
        }
        set
        {
            // Input is clamped to 0..1 and mapped linearly between minVolume and maxVolume; with
            // -80 and 0, a level of 0.5 gives -40.
            float tempValue = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("motmusicV", tempValue);

            // The string must match the exposed parameter name on the mixer; the same holds for
            // the dialogue and other-sound setters.
            masterMixer.SetFloat("musicVol", Mathf.Lerp(minVolume, maxVolume, tempValue));
        }
    }

    public float DialogueVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("motdialV", 1);
        }
        set
        {
            float tempValue = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("motdialV", tempValue);

            sfxMixer.SetFloat("dialogVol", Mathf.Lerp(minVolume, maxVolume, tempValue));
        }
    }

    public float OtherSFXVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("motothersfxV", 1);
        }
        set
        {
            float tempValue = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("motothersfxV", tempValue);

            sfxMixer.SetFloat("otherVol", Mathf.Lerp(minVolume, maxVolume, tempValue));
        }
    }

}
