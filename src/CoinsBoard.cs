/*
 * Displays the user's coin count on screen and counts it up or down with an eased animation when
 * the count changes. A floating "+N" label shows the recent change and fades out after a set time.
 * Two badges show a discount and an offer, driven by the user's price and coin multipliers. The
 * board keeps its own copy of the coin count and reacts to the user's coin-change event by
 * animating the difference between that copy and the user's new total.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsBoard : MonoBehaviour {
    private static CoinsBoard _instance;

    public GameObject myGameObject;
    public Text coinsText;
    public Text plusText;
    public float duration;
    public float plusTextStayTime;
    public Color addCoinColor;
    public Color removeCoinColor;
    public GameObject offGameObject;
    public GameObject offerGameObject;
    public Animator offAnimator;
    public Animator offerAnimator;
    public Animator plusTextAnimator;
    public Text offText;
    public string offFormatString;



    /// <summary>
    /// The animation state: elapsed time, the value the count started from, and the total change to
    /// apply.
    /// </summary>
    private float time;
    private float flow;
    private float lasFlow;
    private float plusTextGoOutTime;
    private int startCoins;
    private int diff;
    private bool isCounting;

    private int plusAmount;
    /// <summary>
    /// Changes add up while the label is still showing: +50 followed by +30 shows +80, because
    /// _AddCoins adds to the current value. Setting zero moves the hide time to now, so Update
    /// hides the label on the next frame.
    /// </summary>
    public int PlusAmount {
        get { return plusAmount; }
        set {
            plusAmount = value;
            plusText.text = (plusAmount > 0 ? "+" : string.Empty) 
                + MathHelper.GetStringWithComma(plusAmount);

            if (plusAmount != 0) {
                if (plusAmount > 0) {
                    plusText.color = addCoinColor;
                } else {
                    plusText.color = removeCoinColor;
                }
                plusTextAnimator.SetBool("in", true);
                plusTextGoOutTime = Time.time + plusTextStayTime;
            } else {
                plusTextGoOutTime = Time.time;
            }
        }
    }


    private int coins;
    public int Coins {
        get { return coins; }
    }

    public int maxDisplayingCoins = 999999;

    private int displayingCoins;
    /// <summary>
    /// Only the shown number is capped; the coins field keeps the real total. With the default cap,
    /// 1,200,000 coins show as 999999.
    /// </summary>
    private int DisplayingCoins {
        get { return displayingCoins; }
        set {
            displayingCoins = Mathf.Min(value, maxDisplayingCoins);

            coinsText.text = MathHelper.GetStringWithComma(displayingCoins);
        }
    }

    /// <summary>
    /// The first instance to wake becomes the singleton; later ones leave it unchanged.
    /// </summary>
    private void Awake() {
        if (_instance == null) {
            _instance = this;
        }
    }

    public static CoinsBoard Instance {
        get { return _instance; }
    }

    private void Start() {
        offGameObject.SetActive(false);
        offerGameObject.SetActive(false);
        DisplayingCoins = coins = 0;
        plusText.text = string.Empty;
        isCounting = false;

        // Handles a user that is already loaded when the board starts, in addition to the load
        // event subscribed below.
        if (User.CurrentUser != null) {
            User_OnLoad(User.CurrentUser.Name);
        }

        User.OnPricesChanged += User_OnPricesChanged;
        User.OnLoad += User_OnLoad;
    }

    /// <summary>
    /// Example: PricesK 0.7 gives round(0.3 * 100) = 30, which is written into offFormatString. The
    /// offer badge shows only when CoinsK is above 1.
    /// </summary>
    private void User_OnPricesChanged() {
        if (User.PricesK < 1) {
            offText.text = string.Format(offFormatString,
                Mathf.RoundToInt((1f - User.PricesK) * 100));
            offGameObject.SetActive(true);
        } else {
            offGameObject.SetActive(false);
        }

        if (User.CoinsK > 1) {
            offerGameObject.SetActive(true);
        } else {
            offerGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Jumps straight to the loaded user's total without animating, then follows that user's coin
    /// changes.
    /// </summary>
    private void User_OnLoad(string username) {
        SetCoins(User.CurrentUser.Coins);
        User.CurrentUser.OnCoinsChanged += CurrentUser_OnCoinsChanged;
    }

    /// <summary>
    /// Animates only the difference: a board holding 500 and a user now at 650 gives
    /// _AddCoins(150).
    /// </summary>
    private void CurrentUser_OnCoinsChanged() {
        _AddCoins(User.CurrentUser.Coins - coins, true);
    }

    public void ShowOfferSections() {
        offAnimator.SetBool("in", true);
        offerAnimator.SetBool("in", true);
    }

    public void HideOffSection() {
        offAnimator.SetBool("in", false);
        offerAnimator.SetBool("in", false);
    }

    public void PlusButton_Click() {
        CommonUI.Instance.moreCoinsWindow.Activate();
    }

    /// <summary>
    /// A change of zero does nothing. When animating, the count runs from the number currently
    /// shown, so a change that arrives mid-animation continues from where the display is.
    /// </summary>
    private void _AddCoins(int number, bool animating) {
        if (number == 0) {
            return;
        }

        coins += number;
        PlusAmount += number;

        if (animating) {
            startCoins = DisplayingCoins;
            diff = coins - DisplayingCoins;
            time = 0f;
            isCounting = true;
        } else {
            DisplayingCoins = coins;
        }
    }

    private void SetCoins(int coinsNumber) {
        coins = coinsNumber;
        DisplayingCoins = coins;
    }

    /// <summary>
    /// Unscaled time keeps the count moving while Time.timeScale is 0. Example: diff 150 with flow
    /// 0.5 shows startCoins + 75. The cast truncates toward zero.
    /// </summary>
    private void Update() {
        if (isCounting) {
            time += Time.unscaledDeltaTime;
            float flow = MathHelper.GetEaseFlow(time / duration, GalvelioEaseMode.CubicOut);

            if (flow >= 1f) {
                flow = 1f;
                isCounting = false;
            }
            int currentDiff = (int)(flow * diff);

            DisplayingCoins = startCoins + currentDiff;
        }

        // Only the backing field is reset, so the label text stays as it is while the animator
        // hides it.
        if (Time.time >= plusTextGoOutTime) {
            plusAmount = 0;
            plusTextAnimator.SetBool("in", false);
        }
    }

    public void Show() {
        myGameObject.SetActive(true);
    }

    public void Hide() {
        myGameObject.SetActive(false);
    }
}
