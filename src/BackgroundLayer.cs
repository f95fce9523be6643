/*
 * Base for parallax layers: each layer moves by the shared move scaled by its own factor.
 */
using UnityEngine;

public class BackgroundLayer : MonoBehaviour {

	public const float CAUTION_AMOUNT = 2f;
		
	public Transform myTransform;
	public float moveAmount;
	
	public void Move (Vector3 move) {
		if (moveAmount != 0) {
			myTransform.Translate (move * moveAmount);
		}
	}
}
