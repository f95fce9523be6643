/*
 * Common base for store sections. Awake either reloads through the Store scene when no
 * GameController exists, or moves the section's panel into the store's content area and reports it
 * loaded. OnEnable and OnDisable add and remove CurrentUser_OnSelectedItemChanged on User.
 */
using UnityEngine;

abstract public class StoreSectionBase : MonoBehaviour {

    public StoreSections section;

    public GameObject rootGameObject;
    public Camera cam;
    public RectTransform rectTransform;

    protected bool autoLoad =   true;

    virtual protected void Awake()
    {
        if(GameController.Instance == null)
        {
            StoreController.defaultCategory = StoreController.GetStoreCategoryFromSection(section);
            Scene.LoadGame(Scenes.Store);
            return;
        }

        if (rectTransform != null)
        {
            // The old parent is captured before reparenting and destroyed afterwards, so the panel
            // itself survives while its former container is removed.
            GameObject go   =   rectTransform.parent.gameObject;

            rectTransform.SetParent(StoreController.Instance.contentTransform);

            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, StoreController.Instance.contentTransform.rect.width);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, StoreController.Instance.contentTransform.rect.height);

            rectTransform.anchoredPosition  =   new Vector2(0, 0);
            rectTransform.localScale    =   Vector3.one;

            if (go != null)
            {
                Destroy(go);
            }
        }

        // Subclasses that clear autoLoad before calling base.Awake must call _Loaded themselves.
        if (autoLoad)
        {
            _Loaded();
        }
    }

    abstract protected void    CurrentUser_OnSelectedItemChanged    (StoreCategories category, int index);

    // Event
    virtual public void    BackToStoreMainPage    ()
    {
    }

    virtual public    void    CategoryChanged    (StoreCategories currentCategory)
    {
    }

    virtual protected void OnEnable()
    {
        User.CurrentUser.OnSelectedItemChanged += CurrentUser_OnSelectedItemChanged;
    }

    virtual protected void OnDisable()
    {
        User.CurrentUser.OnSelectedItemChanged -= CurrentUser_OnSelectedItemChanged;
    }

    protected void    _Loaded    ()
    {
        StoreController.Instance.SectionLoaded  (this);
    }

    /// <summary>
    /// Unity's editor Reset message sets rootGameObject to this component's own object by default.
    /// </summary>
    private void Reset()
    {
        rootGameObject  =   gameObject;
    }
}
