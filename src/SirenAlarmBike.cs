/*
 * Adds a siren that the horn toggles and a crash switches off.
 */
using UnityEngine;

public class SirenAlarmBike : Bike {

	public GameObject sirenAlarmGameObject;
	public AudioSource sirenAudio;

	private float time;

	public bool IsSirenAlarmOn {
		get {return sirenAlarmGameObject.activeSelf;}
		set {
			if (value) {
				sirenAlarmGameObject.SetActive (true);
				sirenAudio.Play();
				time = 0;
				// The component is enabled only while the siren is on, so Update runs only then.
				enabled = true;
			} else {
				sirenAlarmGameObject.SetActive (false);
				sirenAudio.Stop();
				enabled = false;
			}
		}
	}

	protected override void Start () {
		base.Start ();

		sirenAlarmGameObject.SetActive (false);
	}

	public override void Horn () {
		base.Horn ();

		IsSirenAlarmOn = !IsSirenAlarmOn;
	}

	public override void Crash () {
		base.Crash ();

		if (IsSirenAlarmOn) {
			IsSirenAlarmOn = false;
		}
	}

	private void Update () {
		if (IsSirenAlarmOn) {
			time += Time.deltaTime;
			// Every tenth of a second while the siren is on, the hero controller is asked for a
			// line about the car ahead.
			if (time >= 0.1) {
				time = 0;
				NormalGamePlay.Instance.heroController.SayDialogueRegardingForwardCar ();
			}
		}
	}
}
