/*
 * A window with tabbed coin pages that pauses the game while open: opening shows page 0 and stops
 * everything, and closing resumes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreCoinsWindow : WindowBase
{
    public GameObject[] pages;
    public RectTransform[] tabButtonTransforms;
    public Image[] tabButtons;
    public Color selectedTabColor;
    public Color normalTabColor;

    public Text[] tabText;
    public Color selectedTextColor;
    public Color normalTextColor;

    public BuyCoinMenu buyCoinsMenu;
    public FreeCoinsMenu freeCoinsMenu;


    public void TabButton_Click (int index)
    {
        ShowPage(index);
    }

    /// <summary>
    /// pages, tabButtons, tabText and tabButtonTransforms are parallel arrays indexed by page. Only
    /// the matching page is active, and the selected tab is moved to a higher sibling index than
    /// the others so it draws on top of them.
    /// </summary>
    void ShowPage(int index)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == index);

            if (i == index)
            {
                tabButtons[i].color = selectedTabColor;
                tabText[i].color = selectedTextColor;
                tabButtonTransforms[i].SetSiblingIndex(4);
            }
            else 
            {
                tabButtons[i].color = normalTabColor;
                tabText[i].color = normalTextColor;
                tabButtonTransforms[i].SetSiblingIndex(1);
            }
        }
    }

    protected override void Activating()
    {
        base.Activating();

        Activate(0);
    }

    public void Activate(int defaultPage)
    {
        GameController.Instance.StopEverything();

        myGameObject.SetActive (true);
        ShowPage(defaultPage);
    }

    protected override void Deactivating()
    {
        base.Deactivating();

        GameController.Instance.ResumeEverything();
    }
}
