/*
 * Base for poolable objects: it reports and toggles the active state of myGameObject, which falls
 * back to the component's own GameObject when unset.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{

    public GameObject myGameObject;

    public bool IsActive
    {
        get
        {
            return myGameObject.activeSelf;
        }
    }

    /// <summary>
    /// Unity editor callback that fills the field when the component is added or reset.
    /// </summary>
    void Reset()
    {
        myGameObject = gameObject;
    }

    public virtual void Activate()
    {
        if (myGameObject == null)
            myGameObject = gameObject;
        myGameObject.SetActive(true);
    }

    public virtual void Deactivate()
    {
        if (myGameObject == null)
            myGameObject = gameObject;
        myGameObject.SetActive(false);
    }

}
