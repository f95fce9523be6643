/*
 * A single decimal digit with up and down buttons. Changing Number keeps it within 0..9 and raises
 * OnDigitChanged with the box's Index and the wrap flag. Index is set from outside, and either
 * button can be disabled through UpEnabled and DownEnabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DigitBox : MonoBehaviour
{
    public GameObject myGameObject;
    public RectTransform myTransform;

    public Text myText;
    public Button upButton;
    public Button downButton;

    public delegate void digitChanged(int index, bool isRounded);

    public event digitChanged OnDigitChanged;

    private int index;
    /// <summary>
    /// Passed in every OnDigitChanged call; nothing in this class changes it.
    /// </summary>
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return myGameObject.activeSelf;
        }
    }

    private int number;
    public int Number
    {
        get
        {
            return number;
        }
        set
        {
            number = value;
            bool isRounded = false;
            // The value wraps within 0..9: 10 becomes 0 and -1 becomes 9, both flagged as rounded.
            // The rounded flag lets the owner carry or borrow.
            if (number >= 10)
            {
                isRounded = true;
                number = 0;
            }
            else if (number < 0)
            {
                isRounded = true;
                number = 9;
            }
            myText.text = number.ToString();
            if (OnDigitChanged != null)
                OnDigitChanged.Invoke(index, isRounded);
        }
    }

    public bool UpEnabled
    {
        get
        {
            return upButton.interactable;
        }
        set
        {
            upButton.interactable = value;
        }
    }

    public bool DownEnabled
    {
        get
        {
            return downButton.interactable;
        }
        set
        {
            downButton.interactable = value;
        }
    }

    /// <summary>
    /// With Number at 9 this gives 0 and raises the event with isRounded true.
    /// </summary>
    public void UpButton_Click()
    {
        Number++;
    }

    public void DownButton_Click()
    {
        Number--;
    }

    /// <summary>
    /// The Number setter has already raised OnDigitChanged, so listeners receive two calls here,
    /// and the second always has isRounded false.
    /// </summary>
    public void Up_Clicked()
    {
        this.Number++;

        if (OnDigitChanged != null) {
            OnDigitChanged (this.index,false);
        }
    }

    public void Down_Clicked()
    {
        this.Number--;
        if (OnDigitChanged != null) {
            OnDigitChanged (index,false);
        }
    }
}
