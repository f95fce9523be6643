/*
 * Fills one coin-pack purchase entry with its coin amount, price and icon, and reports its stored
 * index through OnClick when the button calls Clicked. SetInfo must run first, since the index it
 * stores is what Clicked passes on. Extra labels for a discounted price and for bonus coins are
 * shown or hidden from the user's global multipliers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinSlot : MonoBehaviour
{
    public Text coinsText;
    public Text priceText;
    public Image coinsImage;

    public GameObject offSectionGameObject;
    public Text newPriceText;
    public Text newCoinsText;
    
    int index;

    public delegate void coinSlotClicked(int index);
    public event coinSlotClicked OnClick;

    public void Clicked()
    {
        if (OnClick != null)
        {
            OnClick(index);
        }
    }

    public void SetInfo(int coins, string coinsTextFormat, int price, string priceTextFormat, Sprite coinsSprite, int index)
    {
        coinsText.text = string.Format(coinsTextFormat, MathHelper.GetStringWithComma(coins));
        priceText.text = string.Format(priceTextFormat, MathHelper.GetStringWithComma(price));
        coinsImage.sprite = coinsSprite;

        // The discounted price shows only for a factor strictly between 0 and 1; a price of 1000
        // with a factor of 0.8 shows 800, rounded to the nearest integer.
        if (User.PricesK < 1f && User.PricesK > 0f)
        {
            newPriceText.text = string.Format(priceTextFormat, MathHelper.GetStringWithComma(Mathf.RoundToInt(price * User.PricesK)));
            newPriceText.gameObject.SetActive(true);
        }
        else
        {
            newPriceText.gameObject.SetActive(false);
        }

        // Bonus coins show only for a factor above 1; 500 coins with a factor of 1.5 shows 750.
        if (User.CoinsK > 1)
        {
            newCoinsText.text = string.Format(coinsTextFormat, MathHelper.GetStringWithComma(Mathf.RoundToInt(coins * User.CoinsK)));
            newCoinsText.gameObject.SetActive(true);
        }
        else
        {
            newCoinsText.gameObject.SetActive(false);
        }

        this.index = index;
    }
}
