/*
 * A transition screen that plays one of several random animator states. TurnOn runs its callback
 * after onDuration. TurnOff plays the exit state that matches the last entry state, then after
 * offDuration runs its callback and hides the object. Only one callback is held at a time.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
    public GameObject myGameObject;

    public Animator myAnimator;

    public int states;

    public AudioSource openSound;

    public float onDuration = 0.5f;
    public float offDuration = 1f;

    private int state;

    private System.Action doneMethod;

    private bool isOn;
    public bool IsOn {
        get { return isOn;}
    }

    public delegate void turnOn(Loading sender);
    public event turnOn OnTurnOn;

    /// <summary>
    /// Cancels every pending Invoke, so no queued callback runs.
    /// </summary>
    public void TurnOffImmediately() {
        myGameObject.SetActive(false);
        isOn = false;
        CancelInvoke();
    }

    /// <summary>
    /// Setting offstate to the last entry state lets the animator play the exit that matches that
    /// entry.
    /// </summary>
    public void TurnOff(System.Action doneMethod = null) {
        this.doneMethod = doneMethod;

        myAnimator.SetInteger("state", 0);
        myAnimator.SetInteger("offstate", this.state);

        isOn = false;

        if (openSound != null) {
            openSound.Play();
        }

        Invoke("_ItIsOff", offDuration);
    }

    /// <summary>
    /// Cancelling the pending _ItIsOff first stops an earlier TurnOff from hiding the screen just
    /// after it comes back on.
    /// </summary>
    public void TurnOn(System.Action doneMethod = null) {
        CancelInvoke("_ItIsOff");

        if (OnTurnOn != null) {
            OnTurnOn(this);
        }

        myGameObject.SetActive(true);

        // Random.Range with integers excludes the upper bound, so this picks from 1 to states
        // inclusive.
        state = Random.Range(1, states + 1);

        this.doneMethod = doneMethod;

        myAnimator.SetInteger("state", state);
        myAnimator.SetInteger("offstate", 0);

        if (openSound != null) {
            openSound.Play();
        }

        isOn = true;

        Invoke("_ItIsOn", onDuration);
    }

    private void _ItIsOff() {
        if (doneMethod != null) {
            doneMethod();
        }

        myGameObject.SetActive(false);
    }

    private void _ItIsOn() {
        if (doneMethod != null) {
            doneMethod();
        }
    }
}
