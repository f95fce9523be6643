using UnityEngine;

public class Companion : MonoBehaviour {
	
	public GameObject myGameObject;
	public Transform myTransform;
	public Transform topOfHeadTransform;
	public Animator myAnimator;

	// information
	public Companions type;
	public Vector3 positionOffset;
	/// <summary>
	/// A move index beyond this array, or a null array, counts as allowed.
	/// </summary>
	public bool[] availableMoves;

	private bool donotCountMeters;

	public AudioClip[] hopOnDialogues, nearmissDialogues, crashDialogues, takeOffDialogues;
	private int lastHopOnPlayed = -1, lastNearMissPlayed = -1, lastTakeOffPlayed = -1, lastCrashPlayed = -1;

	private int coins;
	private CompanionState state;
	private int totalMeters, remainingMeters, startOffMeter;
	public Transform defaultParent;

	private bool isOnTheBike;

	public event GameController.generalDelegate OnTakeOff;

	public bool DonotCountMeters {
		get {
			return donotCountMeters;
		} set {
			donotCountMeters = value;
		}
	}

	public CompanionState State {
		get {return state;}
	}

	public int TotalMeters {
		get {return totalMeters;}
		set {totalMeters = value;}
	}

	public int RemainingMeters {
		get {return remainingMeters;}
		set {remainingMeters = value;}
	}

	/// <summary>
	/// Meters travelled since HopOn recorded startOffMeter from the HUD.
	/// </summary>
	public int DistanceCovered {
		get {return (int)(GameplayUI.Instance.hud.DistanceCovered - startOffMeter);}
	}

	public bool IsMoveAllowed (int move) {
		if (availableMoves == null || availableMoves.Length <= move) {
			return true;
		} else {
			return availableMoves[move];
		}
	}
	
	public virtual void DoMove (int moveNumber) {
		
	}
	
	public virtual void EndMove () {
		
	}
	
	public virtual void Wheelie () {
		
	}
	
	public virtual void EndWheelie () {
		
	}
	
	public virtual void Brake () {
		
	}
	
	public virtual void EndBrake () {
		
	}

	public virtual void NearMiss () {
		if (state == CompanionState.OnTheBike) {
			lastNearMissPlayed = _PlayClip (nearmissDialogues, lastNearMissPlayed);
		}
	}

	public virtual void Crash () {
		myTransform.SetParent (null);
		myTransform.localRotation = Quaternion.identity;
		myAnimator.SetTrigger ("crash");

		if (state == CompanionState.OnTheBike) {
			lastCrashPlayed = _PlayClip (crashDialogues, lastCrashPlayed);
		}

		// we do not disable the component because we need the event OnHit to disable the companion when touched again
	}

	public virtual void GetHit () {
		
	}
	
	/// <summary>
	/// The hop-on line plays only when boarding from the Walking state, not on a repeated HopOn.
	/// </summary>
	public virtual void HopOn (NormalHeroController hero) {
		if (state == CompanionState.Walking) {
			lastHopOnPlayed = _PlayClip (hopOnDialogues, lastHopOnPlayed);
		}

		isOnTheBike = true;

		// The first parent is kept so TakeOff can return the companion to it.
		if (defaultParent == null) {
			defaultParent = myTransform.parent;
		}

		state = CompanionState.OnTheBike;

		myTransform.position = hero.bike.myTransform.position + positionOffset;
		myTransform.SetParent (hero.bike.rearWheelTransform.parent);
		myTransform.rotation = Quaternion.identity;
		myTransform.localScale = Vector3.one;

		myAnimator.SetTrigger ("HopOn");

		// without a gameplay UI there is no distance to start counting from
		if (GameplayUI.Instance == null) {
			startOffMeter = 0;
		} else {
			startOffMeter = (int)GameplayUI.Instance.hud.DistanceCovered;
		}

		// A fresh ride gets 200 to 399 meters and one coin per 10 meters. Example: 357 meters
		// gives 35 coins, because the integer division truncates before rounding.
		if (RemainingMeters == 0) {
			TotalMeters = RemainingMeters = UnityEngine.Random.Range (200, 400);
			coins = Mathf.RoundToInt (RemainingMeters / 10);
		}
	}

	private void Update () {
		if (!DonotCountMeters && GameplayUI.Instance != null) {
			// if the distance that the companion has traveled is more than or equal to how much he must travel
			if (state == CompanionState.OnTheBike && DistanceCovered >= RemainingMeters) {
				// Coins are paid before the drop-off call, which is what ends the OnTheBike state.
				if (coins > 0) {
					User.CurrentUser.Coins += coins;
					NormalGamePlay.Instance.ShowCoinsInEnvironment (coins, myTransform.position, 0.75f);
				}
				NormalGamePlay.Instance.heroController.DropOffCompanion ();
			}

			// we wait until one frame after the OnTakeOff method so that the QuestManager can call the
			// CustomCheckerOnTheFly if there is any, and so checkers can then nullify the event.
			// we should also send this event for companions who didn't have a destination, because it
			// may have OnTakeOff event
			if (state == CompanionState.TakeOff && OnTakeOff != null) {
				OnTakeOff ();
			}
		}
	}
	
	public virtual void TakeOff () {
		QuestManager.Instance.TakePassengersToDestination ();
		myAnimator.SetTrigger ("takeoff");
		myTransform.SetParent (defaultParent);
		myTransform.localRotation = Quaternion.identity;
		// Negative x scale mirrors the companion so it faces the other way after getting off.
		myTransform.localScale = new Vector3 (-1, 1, 1);

		isOnTheBike = false;

		lastTakeOffPlayed = _PlayClip (takeOffDialogues, lastTakeOffPlayed);

		state = CompanionState.TakeOff;
	}

	/// <summary>
	/// Picks a random clip that differs from the last one played when there are two or more, and
	/// returns its index so the caller can store it. It returns -1 when there is nothing to play.
	/// </summary>
	protected int _PlayClip (AudioClip[] clips, int lastPlayedClipIndex = -1) {
		int nextIndex = -1;
		if (clips == null || clips.Length == 0) {
			return -1;
		} else if (clips.Length == 1) {
			nextIndex = 0;
		} else {
			do {
				nextIndex = Random.Range (0, clips.Length);
			} while (nextIndex == lastPlayedClipIndex);
		}
		
		if (nextIndex < 0 || nextIndex >= clips.Length) {
			Debug.Log (name + " random index is out of range. index=" + nextIndex + ", clips=" + clips.Length, this);
			return -1;
		}
		
		DialogueEngine.AddClip (clips[nextIndex], false);
		
		return nextIndex;
	}
}
