using UnityEngine;
using UnityEngine.UI;

// This script is controller of Extras section in the store
public class ExtraSection : StoreSectionBase
{
    /// <summary>
    /// Extras have no preview to update when a selection changes.
    /// </summary>
    protected override void    CurrentUser_OnSelectedItemChanged    (StoreCategories category, int index)
    {
    }
}
