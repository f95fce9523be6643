/*
 * Keeps the barber shop's preview character in step with the user's hair and mustache choices:
 * Awake dresses it from the saved selection, and each later selection change in those two
 * categories swaps the worn item.
 */
using UnityEngine;
using UnityEngine.UI;

// This script is controller of BarberShop section in the store
public class BarberShopSection : StoreSectionBase
{
	public HeroDresser dresser;
    public Animator characterAnimator;

    protected override void Awake()
    {
        base.Awake ();

        User.CurrentUser.DressUp(dresser, StoreCategories.Hairs);
        User.CurrentUser.DressUp(dresser, StoreCategories.Mustaches);
    }

    override protected void    CurrentUser_OnSelectedItemChanged    (StoreCategories category, int index)
    {
		if (category == StoreCategories.Hairs || category == StoreCategories.Mustaches)
		{
			// Reads the selection back from User rather than using index; an item without a prefab
			// removes that clothes type instead.
			GameObject go = StoreDB.Instance.GetItemOfCategory(category, User.CurrentUser.GetSelectedItem( category)).prefab;
            if (go != null)
            {
                Clothes clothes = Instantiate(go).GetComponent<Clothes>();
                dresser.Wear(clothes);
            }
            else
            {
				dresser.TakeOut(StoreDB.ConvertStoreCategoryToClothesType(category));
            }
        }
    }
}
