/*
 * Controls the clothes page: it dresses the preview hero, swaps the worn item when a shirt, pants
 * or shoes selection changes, and moves the camera to a framing for the open category. _GoToState
 * maps a category to one of four CameraState framings and switches the preview button's animator
 * on only for shoes. While held, the preview button returns the camera to the normal framing, and
 * it restores the category framing on release.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

// This script is controller of Clothes section in the store
public class ClothesSection : StoreSectionBase
{
    public HeroDresser dresser;
    public CameraAnimations cameraAnimations;

    #region Camera states and animations (Fields)

    public CameraState normalState;
    public CameraState shirtState;
    public CameraState pantsState;
    public CameraState shoesState;
    public Animator previewButtonAnimator;

    #endregion

    #region Unity Messages
    protected override void Awake()
    {
        base.Awake();

        User.CurrentUser.DressUp(dresser);
    }

    IEnumerator Start()
    {
        // Half a second after the section starts, the camera is moved to whatever category is
        // current at that moment.
        yield return new WaitForSeconds(0.5f);

        _GoToState(StoreController.Instance.CurrentCategory, 0.75f);
    }
    #endregion
    #region Events

    protected override void    CurrentUser_OnSelectedItemChanged    (StoreCategories category, int index)
    {
        if (category == StoreCategories.Shirts || category == StoreCategories.Pants || category == StoreCategories.Shoes)
        {
            // Reads the selection back from User rather than using index, and instantiates a fresh
            // copy of the item's prefab for the dresser to wear.
            GameObject go = StoreDB.Instance.GetItemOfCategory(category, User.CurrentUser.GetSelectedItem( category)).prefab;

            Clothes clothes = Instantiate(go).GetComponent<Clothes>();

            dresser.Wear(clothes);
        }
    }

    public override void BackToStoreMainPage()
    {
        base.BackToStoreMainPage();

        previewButtonAnimator.SetBool("on", false);

        // To set the camera at its default position and zoom
        cameraAnimations.MoveAndZoomTo(normalState.position, normalState.size, -1f);
    }

    public override void CategoryChanged(StoreCategories currentCategory)
    {
        base.CategoryChanged(currentCategory);

        _GoToState(currentCategory);
    }

    void _GoToState(StoreCategories currentCategory, float animationDuration = -1f)
    {
        // Camera animation
        CameraState cameraState = null;

        switch (currentCategory)
        {
            case StoreCategories.Shirts:
                cameraState = shirtState;
                break;
            case StoreCategories.Pants:
                cameraState = pantsState;
                break;
            case StoreCategories.Shoes:
                cameraState = shoesState;
                break;
            // Any category other than shirts, pants or shoes uses the normal framing.
            default:
                cameraState = normalState;
                break;
        }

        cameraAnimations.MoveAndZoomTo(cameraState.position, cameraState.size, -1f);

        if (currentCategory == StoreCategories.Shoes)
        {
            previewButtonAnimator.SetBool("on", true);
        }
        else
        {
            previewButtonAnimator.SetBool("on", false);
        }
    }

    // Event reactions
    public void PreviewButton_Down()
    {
        cameraAnimations.MoveAndZoomTo(normalState.position, normalState.size, -1f);
    }

    public void PreviewButton_Up()
    {
        _GoToState(StoreController.Instance.CurrentCategory);
    }

    #endregion
}
/// <summary>
/// A named camera framing: a position and a size value passed to MoveAndZoomTo.
/// </summary>
[System.Serializable]
public class CameraState
{
    public string name;
    public Vector3 position;
    public float size;
}
