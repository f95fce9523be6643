/*
 * Builds and runs the free-coins list. Awake keeps only the inspector items marked available, and
 * Refresh lays out one FreeCoinSlot per kept item and updates each row's availability; clicks open
 * a link or an ad. Rewards arrive later from the ad callback, from the app resuming after a link
 * was opened, or from GameUpdated. Each path stores the reward in addingCoins and shows a
 * thank-you message whose callback, _GiveCoins, adds those coins to the user.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FreeCoinItem
{
    public string line;
    [Multiline]
    public string thankyouLine;
    public FreeCoinItemType type;
    public int rewardCoins;
    public Sprite icon;
    public Sprite deactiveIcon;    
    public bool isAvailable;

}

public class FreeCoinsMenu : MonoBehaviour
{
    public GameObject myGameObject;

    public FreeCoinSlot sample;
    public GameObject freeCoinSlotPrefab;

    public FreeCoinItem[] items;
    FreeCoinItem[] mitems;

    public RectTransform contentTransform;

    public float space;
    public string alreadyGetPaidMessage;

    int addingCoins = 0;

    //our list of items
    FreeCoinSlot[] slots;

    /// <summary>
    /// Two passes, one to count and one to copy, so mitems is sized exactly; its order follows
    /// items and matches the slot indices.
    /// </summary>
    void Awake()
    {
        int tempCount = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].isAvailable)
                tempCount++;
        }

        mitems = new FreeCoinItem[tempCount];

        int j = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].isAvailable)
            {
                mitems[j] = items[i];
                j++;
            }
        }
    }

    void Start()
    {
        Refresh();
    }

    void OnEnable()
    {
        Refresh();
    }

	public void Refresh () 
    {
        if (mitems == null)
            return;

		// Slots are built only on the first call. The scene's sample becomes slot 0, and each
		// further slot is instantiated from the prefab, parented beside the sample, stretched
		// across the parent's width with top anchors and placed at currentY.
		if(slots == null || slots.Length == 0)
        {
            float currentY = sample.myTransform.anchoredPosition.y;

            slots = new FreeCoinSlot[mitems.Length];
            for (int i = 0; i < slots.Length; i++)
            {
                if (i == 0)
                    slots[i] = sample;
                else
                {
                    slots[i] = MonoBehaviour.Instantiate(freeCoinSlotPrefab).GetComponent<FreeCoinSlot>();
                    slots[i].myTransform.SetParent(slots[0].myTransform.parent);
                    slots[i].myTransform.localScale = Vector3.one;

                    Vector2 aPos = slots[i].myTransform.anchoredPosition;
                    aPos.y = currentY;
                    slots[i].myTransform.anchoredPosition = aPos;
                    slots[i].myTransform.localPosition = new Vector3(slots[i].myTransform.localPosition.x, slots[i].myTransform.localPosition.y, 0);
                    slots[i].myTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
                    slots[i].myTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
                    
                    slots[i].myTransform.anchorMin = new Vector2(0, 1);
                    slots[i].myTransform.anchorMax = new Vector2(1, 1);
                }

                // Each row moves the next one down by its own height plus space.
                currentY -= slots[i].myTransform.rect.height + space;

                slots[i].enabledIcon.sprite = mitems[i].icon;
                slots[i].disabledIcon.sprite = mitems[i].deactiveIcon;

                slots[i].name = "Free Coin Slot " + i;

                slots[i].OnClick += FreeCoinsMenu_OnClick;
            }

            // Content height is one row pitch per slot plus two extra spaces; rows 100 high with
            // space 10 give (100 + 10) * 3 + 20 = 350 for three slots.
            contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (slots[0].myTransform.rect.height + space) * slots.Length + space * 2);
        }

        for (int i = 0; i < mitems.Length; i++)
        {
            slots[i].Activate(mitems[i].line, mitems[i].rewardCoins,IsFreeCoinAvailable(mitems[i].type) ,mitems[i].type);
        }
	}

    bool isRequestValid;
    FreeCoinItemType requestedItem;

    /// <summary>
    /// Remembers the request before opening anything, because the reward for link items is granted
    /// in OnApplicationPause when the app returns to the foreground; the share and vote cases open
    /// nothing but are still remembered.
    /// </summary>
    void FreeCoinsMenu_OnClick(FreeCoinItemType type)
    {
        isRequestValid = true;
        requestedItem = type;
        switch (type)
        {
            case FreeCoinItemType.ShareInstagram:
                break;
            case FreeCoinItemType.FollowInstagram:
                Application.OpenURL(GeneralSettings.Instance.instagramUrl);
                break;
            case FreeCoinItemType.LikeFacebook:
                Application.OpenURL(GeneralSettings.Instance.facebookUrl);
                break;
            case FreeCoinItemType.VisitOurGames:
                Application.OpenURL(GeneralSettings.Instance.StoreSpecificSetting.visitOurGamesUrl);
                break;
            case FreeCoinItemType.VideoAd:
                InterestialAdManager.Instance.ShowAd(_VideoAdComplete);
                break;
            case FreeCoinItemType.VoteUs:
                break;
            case FreeCoinItemType.UpdateTheGame:
                Application.OpenURL(GeneralSettings.Instance.StoreSpecificSetting.storeUrl); break;                
            case FreeCoinItemType.JoinTelegram:
                Application.OpenURL(GeneralSettings.Instance.telegramUrl); break;                
        }
    }

    void _VideoAdComplete(AdShowResult result)
    {
        if (result == AdShowResult.Showed || result == AdShowResult.Installed)
        {
            SuccessfullyDone(FreeCoinItemType.VideoAd);
        }
    }

    /// <summary>
    /// Runs on resume; the flag is cleared first so one request rewards only once. The video ad is
    /// rewarded by its ad callback and the update item by GameUpdated, so both are skipped here.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (!paused && isRequestValid)
        {
            isRequestValid = false;
            if (requestedItem != FreeCoinItemType.VideoAd && requestedItem != FreeCoinItemType.UpdateTheGame)
                SuccessfullyDone (requestedItem);
        }
    }

    /// <summary>
    /// The video ad skips the availability check, since it is never marked collected and a finished
    /// ad already proves the action; other items pay once and afterwards get alreadyGetPaidMessage.
    /// </summary>
    public void SuccessfullyDone(FreeCoinItemType item)
    {
        if (item == FreeCoinItemType.VideoAd || IsFreeCoinAvailable(item))
        {
            string thankyouLine = string.Empty;

            for (int i = 0; i < mitems.Length; i++)
            {
                if (mitems[i].type == item)
                {
                    addingCoins = mitems[i].rewardCoins;
                    thankyouLine = mitems[i].thankyouLine;
                    break;
                }
            }

            FreeCoinCollected (item);
            Refresh();

            // Coins are not added here: _GiveCoins adds the stored addingCoins when the message
            // box invokes it.
            CommonUI.Instance.messageBox.Show(thankyouLine, _GiveCoins);
        }
        else
        {
            CommonUI.Instance.messageBox.Show(alreadyGetPaidMessage, null);
        }
        
        Refresh();
    }
    
    void _GiveCoins()
    {
        User.CurrentUser.Coins += addingCoins;

        GameController.Instance.kachingSound.Play();
    }

    void _AddCoins() 
    {
    }

    void _ActivateAgain()
    {
        Refresh();
    }

    public void Activate()
    {
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }
    
    /// <summary>
    /// The update item counts as available only when both version numbers are positive and the
    /// online one is higher; all other non-ad items defer to the user's saved record.
    /// </summary>
    public static bool IsFreeCoinAvailable(FreeCoinItemType item)
    {
        if (item == FreeCoinItemType.VideoAd)
        {
            return InterestialAdManager.Instance.IsAdAvailable;
        }
        else if (item == FreeCoinItemType.UpdateTheGame)
        {
            if (GameController.Instance.CurrentOnlineVersionF > 0 && GameController.Instance.CurrentVersion > 0)
            {
                return GameController.Instance.CurrentOnlineVersionF > GameController.Instance.CurrentVersion;
            }
            return false;
        }
        
        return User.CurrentUser.IsFreeCoinAvailable(item);
    }

    /// <summary>
    /// The video ad is never recorded, so it can be earned repeatedly while ads are available.
    /// </summary>
    public static void FreeCoinCollected (FreeCoinItemType item)
    {
        if (item != FreeCoinItemType.VideoAd)
        {
            User.CurrentUser.FreeCoinCollected(item);
        }
    }

    /// <summary>
    /// Searches the full items array rather than the filtered one, so the update reward is found
    /// even when that item is not marked available.
    /// </summary>
    public void GameUpdated()
    {
        string thankyouLine = string.Empty;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == FreeCoinItemType.UpdateTheGame)
            {
                addingCoins = items[i].rewardCoins;
                thankyouLine = items[i].thankyouLine;
                break;
            }
        }

        CommonUI.Instance.messageBox.Show(thankyouLine, _GiveCoins);
    }
}
