/*
 * Drives a UI button with a charge meter, brakeAmount, that runs from 0 to 1. While the button is
 * held the meter rises toward 1 over brakeDuration seconds, and after release it drains back to 0
 * over brakeAvailablityTime seconds. When the meter fills, the button forces its own release and
 * locks itself until the meter has fully drained. That internal lock and the public IsInteractable
 * flag are combined in _SetButtonEnablity, so either one can disable the Button. OnPressed and
 * OnRelease let listeners such as HUD react, and Reset must run after type is set, which Start
 * does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChargingButton : MonoBehaviour
{
    bool isBraking;
    public Button backButton;
    public Image enabledOverlay;

    float brakeAmount;
    float brakeTime;
    float brakeDuration;
    float brakeAvailablityTime;

    public ChargingButtonType type;
    Color imageColor;

    public event GameController.generalDelegate OnPressed;
    public event GameController.generalDelegate OnRelease;

    /// <summary>
    /// Two separate flags: this one is the charge lock set from Update, and isInteractable is for
    /// outside callers; the Button is usable only while both are true.
    /// </summary>
    bool isInteractableInternal = true;
    bool isInteractable = true;

    public bool IsBraking { get { return isBraking; } }

    public float BrakeAmount { get { return brakeAmount; } }

    bool IsInteractableInternal
    {
        get
        {
            return isInteractableInternal;
        }

        set
        {
            isInteractableInternal = value;
            _SetButtonEnablity();
        }
    }

    public bool IsInteractable
    {
        get
        {
            return isInteractable;
        }

        set
        {
            isInteractable = value;
            _SetButtonEnablity();
        }
    }

    void Start()
    {
        // Keeps the overlay's original color so Update can change only its alpha.
        imageColor = enabledOverlay.color;

        Reset();
    }

    public void Reset()
    {
        switch (type)
        {
            case ChargingButtonType.Brake:
                // Brake timings come from the bike the current user has selected; the hold
                // duration gets an extra half second.
                brakeAvailablityTime = StoreDB.Instance.bikes[User.CurrentUser.GetSelectedItem(StoreCategories.Bikes)].bikeInfo.GetBrakeAvailabilityDuration();
                brakeDuration = StoreDB.Instance.bikes[User.CurrentUser.GetSelectedItem(StoreCategories.Bikes)].bikeInfo.GetBrakeDuration() + .5f;
                break;
            case ChargingButtonType.SirenAlarm:
                // SirenAlarm uses fixed timings: 30 seconds to fill and 20 seconds to drain from
                // full.
                brakeAvailablityTime =20;
                brakeDuration = 30;
                break;
        }
    }

    public void BrakeButton_Hold()
    {
        // The Button is non-interactable while the charge lock is on, so holds are ignored until
        // the meter has drained to 0.
        if (!backButton.interactable)
        {
            return;
        }

        isBraking = true;
        // Rebuilds elapsed time from the current meter so charging resumes where it was, for
        // example amount 0.4 with duration 5 gives brakeTime 2.
        brakeTime = brakeAmount * brakeDuration;
        if (OnPressed != null)
        {
            OnPressed();
        }
    }

    public void BrakeButton_Release()
    {
        isBraking = false;
        if (OnRelease != null)
        {
            OnRelease();
        }
    }

    void Update()
    {
        if (isBraking)
        {
            brakeTime += Time.deltaTime;
            brakeAmount = brakeTime / brakeDuration;
            if (brakeAmount >= 1f)
            {
                brakeAmount = 1f;
                // Locks the button before the forced release so that a full charge cannot be
                // restarted at once.
                IsInteractableInternal = false;
                BrakeButton_Release();
            }
        }
        else if (brakeAmount>0)
        {
            // Drains linearly; with brakeAvailablityTime 20, a full meter empties in 20 seconds.
            brakeAmount -= Time.deltaTime / brakeAvailablityTime;
            if (brakeAmount <= 0)
            {
                // Unlocks only once the meter reaches 0, not partway through the drain.
                IsInteractableInternal = true;
                brakeAmount = 0;
            }
        }

        enabledOverlay.fillAmount = brakeAmount;
        if (type == ChargingButtonType.Brake)
        {
            // Only the Brake type fades the overlay's alpha with the charge; other types change
            // only the fill.
            imageColor.a = brakeAmount;
            enabledOverlay.color = imageColor;
        }
    }

    private void _SetButtonEnablity()
    {
        backButton.interactable = isInteractable && isInteractableInternal;           
    }
}
