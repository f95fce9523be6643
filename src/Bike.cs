/*
 * Drives the bike's animator from gameplay calls and keeps the timing state that wheel spin and
 * ground checks depend on. Move, wheelie, brake, crash and hit calls set animator parameters.
 * Wheelie start and end times back IsOnTheAir and IsGrounded, and braking stops wheel rotation.
 * Editor context menu entries set up renderers and wheel references.
 */
using UnityEngine;

public class Bike : MonoBehaviour {

	public Animator myAnimator;
	public Transform myTransform, rearWheelTransform, frontWheelTransform;
	private int currentMoveNumber;
	private bool isDoingWheelie;
	private float wheelieStartTime, wheelieEndTime;
	private bool isBraking;

	/// <summary>
	/// Editor helper that turns off shadow casting, shadow receiving, light probes and reflection
	/// probes on every child mesh renderer.
	/// </summary>
	[ContextMenu("Set Mesh Rendereres Settings")]
	private void setMeshRenderersSettings () {
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		for(int i=0; i < renderers.Length; i++) {
			renderers[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			renderers[i].receiveShadows = false;
			renderers[i].useLightProbes = false;
			renderers[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		}
		Debug.Log (renderers.Length + " mesh renderer components set");
	}

	[ContextMenu("Test Animator")]
	private void test () {
		var controller = new AnimatorOverrideController ();
		controller.runtimeAnimatorController = null;
		myAnimator.runtimeAnimatorController = controller;
		for (int i=0; i < myAnimator.runtimeAnimatorController.animationClips.Length; i++) {
			Debug.Log ("name=" + controller.animationClips[i].name);
			controller.animationClips[i] = null;
		}
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; it fills the
	/// references and picks each wheel by matching child renderer names in lowercase.
	/// </summary>
	private void Reset () {
		myAnimator = GetComponent<Animator> ();
		myTransform = transform;
		Renderer[] renderers = GetComponentsInChildren<Renderer> ();
		for (int i=0; i < renderers.Length; i++) {
			if (renderers[i].name.ToLower() == "charkh aghab") {
				rearWheelTransform = renderers[i].transform;
			}
			if (renderers[i].name.ToLower() == "charkh jolo") {
				frontWheelTransform = renderers[i].transform;
			}
		}
	}
	
	// Use this for initialization
	protected virtual void Start () {
		rearWheelTransform.name = "-" + rearWheelTransform.name;
		frontWheelTransform.name = "-" + frontWheelTransform.name;
	}

	public int CurrentMoveNumber {
		get {return currentMoveNumber;}
	}

	public bool IsDoingAMove {
		get {return currentMoveNumber != 0;}
	}

	/// <summary>
	/// True once half a second has passed since the last wheelie ended; wheelieEndTime starts at 0,
	/// so before any wheelie this holds after the first 0.5 s of play.
	/// </summary>
	public bool IsGrounded {
		get {
			return Time.time - wheelieEndTime > 0.5f;
		}
	}

	/// <summary>
	/// EndWheelie sets wheelieStartTime to -1, so once a wheelie has ended this reads true.
	/// </summary>
	public bool IsOnTheAir {
		get {
			return Time.time - wheelieStartTime > 0.3f;
		}
	}

	public bool IsDoingWheelie {
		get {return isDoingWheelie;}
	}

	public bool IsBraking {
		get {return isBraking;}
	}

	public virtual void Horn () {
		// we need this to be able to override Horn in the subclasses
	}

	/// <summary>
	/// Spins the wheels 80 degrees per unit of movement, ignoring its sign; e.g. a move of 0.1
	/// gives 8 degrees.
	/// </summary>
	public void RotateWheels (float moveAmount) {
		if (!isBraking) {
			moveAmount = Mathf.Abs (moveAmount);
			float amount = moveAmount * 80;
			// When the bike's grandparent is mirrored on x, the spin is negated to match the
			// mirrored view.
			if (myTransform.parent.parent.localScale.x < 0) {
				amount = -amount;
			}
			rearWheelTransform.Rotate (Vector3.forward, amount);
			// The front wheel keeps turning when no wheelie is active, and during the first 0.5 s
			// of one.
			if (!IsDoingWheelie || (wheelieStartTime > 0 && Time.time - wheelieStartTime < 0.5f)) {
				frontWheelTransform.Rotate (Vector3.forward, amount);
			}
		}
	}

	public void DoMove (int moveNumber) {
		// EndMove only resets the animator parameter, so CurrentMoveNumber and IsDoingAMove keep
		// this value until the next DoMove.
		currentMoveNumber = moveNumber;
		myAnimator.SetInteger ("move", moveNumber);
	}

	public void EndMove () {
		myAnimator.SetInteger ("move", 0);
	}

	public void Wheelie () {
		isDoingWheelie = true;
		myAnimator.SetBool ("wheelie", true);
		wheelieStartTime = Time.time;
	}

	public void EndWheelie () {
		isDoingWheelie = false;
		myAnimator.SetBool ("wheelie", false);
		// A value of -1 marks that no wheelie is running, for the front-wheel check in
		// RotateWheels.
		wheelieStartTime = -1;
		wheelieEndTime = Time.time;
	}

	public void Brake () {
		isBraking = true;
		myAnimator.SetBool ("brake", true);
	}

	public void EndBrake () {
		isBraking = false;
		myAnimator.SetBool ("brake", false);
	}

	public virtual void Crash () {
		myAnimator.SetTrigger ("crash");
	}

	public void GetHit () {
		myAnimator.SetTrigger ("gethit");
	}

	public void PickupPhone () {
		myAnimator.SetTrigger ("phone");
	}

	public void SetMaterial (Material material) {
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i=0; i < renderers.Length; i++) {
			// Assigning sharedMaterial gives every child renderer the same material asset, with no
			// per-renderer copy.
			renderers[i].sharedMaterial = material;
		}
	}

}
