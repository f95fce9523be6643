/*
 * Reports the world x where this element's street surface ends, used for chaining elements.
 */
using UnityEngine;

public class BackgroundElement : MonoBehaviour {

	public Transform myTransform;
	public Rect streetSurface;

	public float LastX {
		get {
			return myTransform.position.x + streetSurface.x + streetSurface.width;
		}
	}
}
