/*
 * Keeps a slider, a percentage label and the volume value in step, raising OnVolumeChanged unless
 * the static dontBother flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public Slider volumeSlider;
    public Text volumeText;

    /// <summary>
    /// Static, so setting it silences every VolumeSlider at once.
    /// </summary>
    public static bool dontBother;

    private float volume;

    public event GameController.generalDelegate OnVolumeChanged;

    public float Volume
    {
        get
        {
            return volume;
        }
        set
        {
            volumeSlider.value = volume = value;
            // Truncated, not rounded: 0.756 shows as "75%".
            volumeText.text = ((int)(volumeSlider.value * 100)).ToString() + "%";

            if (!dontBother && OnVolumeChanged != null)
                OnVolumeChanged();
        }

    }

    public void SliderValue_Change()
    {
        if (dontBother)
            return;

        Volume = volumeSlider.value;
    }
}
