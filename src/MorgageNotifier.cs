/*
 * Shows the rounds left until the next mortgage payment, or an overdue message at zero or below;
 * its button hides the notice and opens the payment window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MorgageNotifier : MonoBehaviour
{
    public GameObject myGameObject;
    public Text roundsText;
    public string morgageFormatString;
    public string overdueMorgageFormatString;

    public void Activate()
    {
        if (User.CurrentUser.RoundsUntilNextPayment > 0)
        {
            roundsText.text = string.Format(morgageFormatString, User.CurrentUser.RoundsUntilNextPayment);
        }
        else
        {
            // The overdue format still receives the count, which is zero or negative here.
            roundsText.text = string.Format(overdueMorgageFormatString, User.CurrentUser.RoundsUntilNextPayment);
        }
        myGameObject.SetActive(true);
    }


    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

    public void Button_Click()
    {
        Deactivate();
        GameplayUI.Instance.payMorgageWindow.Activate();
    }
}
