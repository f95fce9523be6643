/*
 * Passes the bike's animation calls on to the rider's animator, and raises OnPhonePickedUp one
 * second after the phone animation is triggered.
 */
using UnityEngine;

public class BikeRider : MonoBehaviour {
	
	public Transform myTransform, headTransform;
	public Animator myAnimator;

	public event GameController.generalDelegate OnPhonePickedUp;
	
	public void DoMove (int moveNumber) {
		myAnimator.SetInteger ("move", moveNumber);
	}
	
	public void EndMove () {
		myAnimator.SetInteger ("move", 0);
	}
	
	public void Wheelie () {
		myAnimator.SetBool ("wheelie", true);
	}
	
	public void EndWheelie () {
		myAnimator.SetBool ("wheelie", false);
	}
	
	public void Brake () {
		myAnimator.SetBool ("brake", true);
	}
	
	public void EndBrake () {
		myAnimator.SetBool ("brake", false);
	}
	
	public void Crash () {
		myAnimator.SetTrigger ("crash");
	}
	
	public void GetHit () {
		myAnimator.SetTrigger ("gethit");
	}

	public void PickupPhone () {
		myAnimator.SetTrigger ("phone");
		// Invoke looks the method up by its name string, so renaming _PickedUpPhone2 stops the
		// delayed event from firing.
		Invoke ("_PickedUpPhone2", 1.0f);
	}

	private void _PickedUpPhone () {
	}

	private void _PickedUpPhone2 () {
		if (OnPhonePickedUp != null) {
			OnPhonePickedUp();
		}
	}
}
