/*
 * Drives the bike page of the store: it shows one bike model with its stat board and color slots,
 * and handles buying and picking colors. Awake turns off the base class's automatic load report,
 * so Start can build the board and the first model before calling _Loaded. Selection changes from
 * User rebuild the model, and color-selection changes repaint the material on the current bike.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikesSection : StoreSectionBase
{
	public TechnicalInfoBoard infoBoard;
	public Transform bikeParentTransform;
	public ColoringPanel coloringPanel;

	private int bikeIndex;
	private Bike currentBike;

    /// <summary>
    /// Color awaiting purchase. Buy's confirm callback takes no arguments, so the index is kept
    /// here and reset to -1 once applied.
    /// </summary>
    private int buyingColorIndex;

    public event GameController.intDelegate     OnClick;

    protected override void Awake()
    {
        autoLoad = false;
        base.Awake();
    }

    void    Start   ()
    {
        coloringPanel.OnClick   +=  coloringPanel_OnClick;

        infoBoard.Init();
        _ShowModel(User.CurrentUser.GetSelectedItem(StoreCategories.Bikes));
        _Loaded();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        User.CurrentUser.OnSelectedBikeColorChanged +=  CurrentUser_OnSelectedBikeColorChanged;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        User.CurrentUser.OnSelectedBikeColorChanged -=  CurrentUser_OnSelectedBikeColorChanged;
    }

    void CurrentUser_OnSelectedBikeColorChanged(int bikeIndex, int colorIndex)
    {
        currentBike.SetMaterial(StoreDB.Instance.bikes[bikeIndex].colors[colorIndex].material);
    }

     void    coloringPanel_OnClick (int index)
     {
         // An owned color is simply selected. Otherwise the price is charged through Buy, which is
         // given _BuyConfirmt to record and select the color.
         if (User.CurrentUser.HasBikeColor(bikeIndex, index))
         {
             User.CurrentUser.BikeColorSelected(bikeIndex, index);
         }
         else
         {
             buyingColorIndex    =   index;
             User.CurrentUser.Buy(StoreDB.Instance.bikes[bikeIndex].colors[index].price,
                                    _BuyConfirmt, null);
         }
     }

     void    _BuyConfirmt    ()
     {
         User.CurrentUser.BikeColorBought(bikeIndex, buyingColorIndex);

         User.CurrentUser.BikeColorSelected(bikeIndex, buyingColorIndex);

         buyingColorIndex   =   -1;
     }

    void    _ShowModel  (int index)
    {
        bikeIndex   =   index;

        // The previous model is destroyed immediately, so only one bike stays under
        // bikeParentTransform.
        if (currentBike != null)
        {
            DestroyImmediate(currentBike.gameObject);
        }
        
        infoBoard.Show  (StoreDB.Instance.bikes[index].bikeInfo);

        coloringPanel.Activate  (index);

        currentBike =   Instantiate(StoreDB.Instance.bikes[index].prefab)
                        .GetComponent<Bike>();

        currentBike.myTransform.SetParent   (bikeParentTransform);

        currentBike.myTransform.localPosition   = Vector3.zero;

        currentBike.myTransform.localScale  =   Vector3.one;

        int colorIndex  =   User.CurrentUser.GetSelectedBikeColor(index);

        // Color 0 leaves the prefab's own material in place; any other index swaps in that color's
        // material.
        if (colorIndex != 0)
        {
            currentBike.SetMaterial(StoreDB.Instance.bikes[index].colors[colorIndex].material);
        }
    }

    override protected void    CurrentUser_OnSelectedItemChanged    (StoreCategories category, int index)
    {
        if (category == StoreCategories.Bikes)
        {
            _ShowModel  (index);
        }
    }
}
