/*
 * One row of the free-coins list. Activate fills its text and shows it, Refresh only changes its
 * enabled look, and Click raises OnClick with the item type stored by Activate. When disabled, a
 * tick is shown for every type except the video ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinSlot : MonoBehaviour 
{
    public GameObject myGameObject;

    public Image backImage;
    public RectTransform myTransform;

    public Image enabledIcon;
    public Image disabledIcon;
    public Image tikSprite;

    public Text line1;
    public Text line2;
    public string line2Format;

    public Color enabledColor;
    public Color disabledColor;

    bool isEnabled;

    FreeCoinItemType type;

    public delegate void coinSlotClicked(FreeCoinItemType type);
    public event coinSlotClicked OnClick;

    /// <summary>
    /// type is stored before _SetEnabled runs because the tick decision reads it; reward is
    /// formatted into line2Format as its first argument.
    /// </summary>
    public void Activate(string line,float reward, bool isEnabled,FreeCoinItemType type)
    {
        this.type = type;

        line1.text = line;
        line2.text = string.Format(line2Format, reward);

        this.isEnabled = isEnabled;
        _SetEnabled();

        myGameObject.SetActive(true);
    }

    public void Click()
    {
        if (OnClick != null)
            OnClick(type);
    }

    public void Refresh(bool enabled)
    {
        isEnabled = enabled;
        _SetEnabled();
    }

    void _SetEnabled()
    {
        if (isEnabled)
        {
            tikSprite.enabled = false; 
            disabledIcon.enabled = false;
            enabledIcon.enabled = true;
            backImage.color = enabledColor;
        }
        else
        {
            if (type != FreeCoinItemType.VideoAd)
                tikSprite.enabled = true;
            else tikSprite.enabled = false;
            disabledIcon.enabled = true;
            enabledIcon.enabled = false;
            backImage.color = disabledColor;
        }
    }

}
