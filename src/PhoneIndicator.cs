/*
 * Shows an incoming-call indicator with a caller name. The button stays non-interactive for one
 * second of scaled time after showing, and a click hides the indicator before raising OnDone.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneIndicator : MonoBehaviour {

	public GameObject myGameObject;
	public Button myButton;

	public Text callerIDText;

	public event GameController.generalDelegate OnDone;

	public void Activate(string callerName) {
		callerIDText.text = callerName;
		myButton.interactable = false;
		myGameObject.SetActive(true);
		Invoke("EnableButton", 1);
	}

	void EnableButton() {
		myButton.interactable = true;
	}

	public void Phone_Click() {
		Deactivate();
		if (OnDone != null) {
			OnDone();
		}
	}

	public void Deactivate() {
		myGameObject.SetActive(false);
	}

}
