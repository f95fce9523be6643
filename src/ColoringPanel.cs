/*
 * Shows the color slots for one bike and forwards slot clicks as OnClick. One slot array, sized
 * for the bike with the most colors, is built on first use and reused for every bike. Activate
 * fills the first slots with that bike's colors, hides the rest, sizes the scroll content and
 * scrolls to the selected color. While enabled, the panel listens to User to keep the lock and
 * selection overlays current.
 */
using UnityEngine;
using UnityEngine.UI;

// This script is a controller for Bikes Coloring panel
public class ColoringPanel : MonoBehaviour
{
    /// <summary>
    /// Static, so the largest color count over all bikes is computed once and shared by every
    /// panel.
    /// </summary>
    private static int max = -1;
	
	public GameObject       myGameObject;
	public ColorSlot        sample;
	public GameObject       colorSlotPrefab;

	public RectTransform    contentTransform;

	public event GameController.intDelegate OnClick;

	private ColorSlot[] slots;
    private ColorStruct[] colors;

	private int bikeIndex;

    public void Activate(int bikeIndex)
    {
		this.bikeIndex  =   bikeIndex;

        colors  =    StoreDB.Instance.bikes[bikeIndex].colors;

		if (colors == null || colors.Length == 0)
		{
			Deactivate();
			return;
		}

		if (slots == null)
		{
			_InstantiateSlots();
		}

		int selected    =   User.CurrentUser.GetSelectedBikeColor(bikeIndex);
		for (int i = 0; i < slots.Length; i++)
		{
			if (i < colors.Length)
			{
				// A slot is shown unlocked when its color is free or the user owns it.
				slots[i].Activate(i, colors[i].name, colors[i].price, colors[i].color, colors[i].price == 0 || User.CurrentUser.HasBikeColor(bikeIndex, i), selected == i, false);
			}
			else
			{
				slots[i].Deactivate();
			}
		}

		// Content width is one slot width per color plus the sample's horizontal offset on both
		// sides; for example, 4 colors of width 100 with the sample at x = -40 give 400 + 80 =
		// 480.
		contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, colors.Length * sample.myTransform.rect.width + Mathf.Abs(sample.myTransform.anchoredPosition.x) * 2);
		contentTransform.anchoredPosition   =   new Vector2(-(slots[selected].myTransform.anchoredPosition.x - sample.myTransform.rect.width/2), contentTransform.anchoredPosition.y);

        myGameObject.SetActive(true);
    }

    void    OnEnable()
    {
        User.CurrentUser.OnBuyBikeColor +=  CurrentUser_OnBuyBikeColor;

        User.CurrentUser.OnSelectedBikeColorChanged +=  CurrentUser_OnSelectedBikeColorChanged;
    }

    void    OnDisable   ()
    {
        User.CurrentUser.OnBuyBikeColor -=  CurrentUser_OnBuyBikeColor;

        User.CurrentUser.OnSelectedBikeColorChanged -=  CurrentUser_OnSelectedBikeColorChanged;
    }

    void CurrentUser_OnSelectedBikeColorChanged(int bikeIndex, int colorIndex)
    {
        if (bikeIndex == this.bikeIndex)
		{
			for (int i = 0; i < slots.Length; i++)
			{
				// Activate fills slots from index 0, so the active slots are always the leading
				// ones and the first inactive slot ends the scan.
				if (slots[i].IsActive == false)
				{
					break;
				}
				slots[i].IsSelected =   (i == colorIndex);
			}
        }
    }

    void CurrentUser_OnBuyBikeColor(int bikeIndex, int colorIndex)
    {
        if (bikeIndex == this.bikeIndex)
        {
            slots[colorIndex].IsUnlocked    =  true;
        }
    }

    void    Deactivate  ()
	{
		myGameObject.SetActive(false);
	}
	
    void    _InstantiateSlots   ()
    {
        if(max == -1)
        {
            for (int i = 0; i < StoreDB.Instance.bikes.Length; i++)
            {
                if(StoreDB.Instance.bikes[i].colors != null && StoreDB.Instance.bikes[i].colors.Length > max)
                {
                    max =  StoreDB.Instance.bikes[i].colors.Length;
                }
            }
        }
        
        slots = new ColorSlot[max];

        for (int i = 0; i < max; i++)
        {
            if (i == 0)
            {
                slots[i]    =   sample;
            }
            else
            {
                slots[i]    =   Instantiate(colorSlotPrefab).GetComponent<ColorSlot>();
                slots[i].name    =   sample.name + i;
                slots[i].myTransform.SetParent(contentTransform);
                slots[i].myTransform.localScale =   Vector3.one;
                // Each extra slot sits one slot width to the left of the previous one, starting
                // from the sample.
                slots[i].myTransform.anchoredPosition   =   new Vector2(slots[i-1].myTransform.anchoredPosition.x - slots[i].myTransform.rect.width, slots[i-1].myTransform.anchoredPosition.y);
            }

            slots[i].OnClick    +=  Slot_OnClick;
        }
    }

    void    Slot_OnClick    (int index)
    {
        if (OnClick != null)
        {
            OnClick(index);
        }
    }
}
