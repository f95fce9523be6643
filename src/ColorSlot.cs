/*
 * One tappable color entry in the bike coloring list. Activate fills its title, price and swatch,
 * records its index and shows it, and a click is reported as OnClick with that index. The lock and
 * selected overlays follow IsUnlocked and IsSelected through their setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSlot : MonoBehaviour
{
    public GameObject       myGameObject;
    public GameObject       lockOverlay;
    public GameObject       selectedOverlay;
    public RectTransform    myTransform;
    public Text             titleText;
    public Text             priceText;
    public Image            image;

    public event GameController.intDelegate OnClick;

    int index;
    bool isUnlocked;
    bool isSelected;
    float offPercent;
    bool isNotAvailable;

    public int Index
    {
        get
        {
            return index;
        }
    }

    public bool IsActive
    {
        get
        {
            return myGameObject.activeSelf;
        }
    }

    public bool IsUnlocked
    {
        get
        {
            return isUnlocked;
        }
        set
        {
            // The lock overlay is visible exactly when the slot is locked.
            isUnlocked  =   value;
            lockOverlay.SetActive(!isUnlocked);
        }
    }

    public bool IsSelected
    {
        get
        {
            return isSelected;
        }
        set
        {
            isSelected  =   value;
            selectedOverlay.SetActive(isSelected);
        }
    }

    /// <summary>
    /// IsNotAvailable and OffPercent only store their values; nothing in this class displays them.
    /// </summary>
    public bool IsNotAvailable
    {
        get
        {
            return isNotAvailable;
        }
        set
        {
            isNotAvailable = value;
        }
    }

    public float OffPercent
    {
        get
        {
            return offPercent;
        }
        set
        {
            offPercent   =   value;
        }
    }

    public void Activate(int index, string title, int price, Color color, bool isUnlocked, bool isSelected, bool isNotAvailable)
    {
        this.index            =    index;
        // The price is comma-grouped by MathHelper and then placed into the coins format string.
        priceText.text        =    string.Format(Formats.Instance.coinsFormat, MathHelper.GetStringWithComma(price));
        titleText.text        =    title;
        image.color           =    color;
        // Assigned through the properties rather than the fields, so both overlays are refreshed.
        IsUnlocked             =   isUnlocked;
        IsSelected             =   isSelected;
        IsNotAvailable        =    isNotAvailable;

        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    public void Button_Clicked()
    {
        // Does nothing if no listener is subscribed.
        if (OnClick != null)
        {
            OnClick(index);
        }
    }
}
