/*
 * Shows a paged intro window whose pages come from Alraren.introText. Activate stores a completion
 * callback, resets to page 0 and shows either the normal or the 48-hour button. Setting PageIndex
 * only fires the animator's "flip" trigger, and ActuallyChangeThePage swaps the text and layouts
 * as a separate step. Next on the last page starts Alraren's subscription, and Alraren calls
 * UserRegistered to run the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using VelmeRel;

#region Alraren

namespace VelmeRel
{
    public class IntroWindow : MonoBehaviour
    {

        private static IntroWindow _instance;

        public Text text;

        public Text inviteButtonText;

        public GameObject myGameObject;

        public GameObject lastPageLayout;

        public GameObject otherPagesLayout;

        public GameObject normalVersionButton;

        public GameObject limitedTimeVersionButton;

        public Animator windowAnimator;

        public GetPhoneSceneController controller;

        public static IntroWindow Instance
        {
            get
            {
                return _instance;
            }
        }

        private int pageIndex;

        private System.Action OnDone;

        private void OnDestroy()
        {
            _instance = null;
        }

        void Start()
        {
            myGameObject.SetActive(true);
        }


        /// <summary>
        /// The setter fires "flip" on every assignment, including the reset to 0 in Activate.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
            private set
            {
                pageIndex = value;

                windowAnimator.SetTrigger("flip");
            }
        }

        /// <summary>
        /// With 3 intro texts, index 2 is the last page and shows lastPageLayout instead of
        /// otherPagesLayout.
        /// </summary>
        private void ActuallyChangeThePage()
        {
            text.text = Alraren.Instance.introText[pageIndex];

            bool isLastPage = pageIndex == (Alraren.Instance.introText.Length - 1);
            lastPageLayout.SetActive(isLastPage);
            otherPagesLayout.SetActive(!isLastPage);
        }

        public void Activate(System.Action OnDone)
        {
            this.OnDone = OnDone;

            PageIndex = 0;

            normalVersionButton.SetActive(!Alraren.Instance.IsFreeFor48Hours);
            limitedTimeVersionButton.SetActive(Alraren.Instance.IsFreeFor48Hours);
            inviteButtonText.text = Alraren.Instance.inviteText;

            // Instance stays null until Activate runs, which BuyedChance and _RegisteredViaStore
            // depend on.
            _instance = this;
            myGameObject.SetActive(true);
        }

        public void NextPage_Click()
        {
            if (PageIndex < Alraren.Instance.introText.Length - 1)
            {
                PageIndex++;
            }
            else
            {
                OkButton_Clicked();
            }
        }

        /// <summary>
        /// In 48-hour mode the window cannot simply close and asks the scene controller to confirm
        /// quitting; otherwise it hides and runs the callback.
        /// </summary>
        public void CloseButton_Click()
        {
            if (Alraren.Instance.IsFreeFor48Hours)
            {
                controller.GetQuitConfirm();
            }
            else
            {
                myGameObject.SetActive(false);

                if (OnDone != null)
                    OnDone();
            }
        }

        public void OkButton_Clicked()
        {
            Alraren.Instance.Subscribe();
        }

        public void UserRegistered()
        {
            if (OnDone != null)
                OnDone();
        }

        /// <summary>
        /// Stores the token, congratulates and grants one reward only when successful.
        /// </summary>
        private void _Subscribed(int index, bool successful,string token )
        {
            if (successful)
            {
                Alraren.RegisteredViaStore(token);
                Alraren.Instance.ShowMessage(Messages.CongratsOnSubscribe);
                Alraren.GiveReward();
            }
        }

        public void Deactivate()
        {
            myGameObject.SetActive(false);
        }
    }
}
#endregion
