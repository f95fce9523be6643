/*
 * A base for windows: Activate and Deactivate wrap the show or hide step with hooks that run
 * before and after it. The after-hooks raise OnActivate and OnClose, so overrides of Activated or
 * Deactivated must call base to keep those events firing.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour {
    public GameObject myGameObject;
    public RectTransform myTransform;

	public event GameController.generalDelegate OnActivate;
	public event GameController.generalDelegate OnClose;

	public void Activate() {
        Activating();
		myGameObject.SetActive(true);
        Activated();
	}

	public void Deactivate() {
        Deactivating();
		myGameObject.SetActive(false);
        Deactivated();
	}

    protected virtual void Activating() {
    }

    protected virtual void Activated() {
		if (OnActivate != null) {
			OnActivate();
		}
    }

    protected virtual void Deactivating() {
    }

    protected virtual void Deactivated() {
        if (OnClose != null) {
			OnClose();
		}
    }

    public virtual void CloseButton_Click() {
        Deactivate();
    }

}
