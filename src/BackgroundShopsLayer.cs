/*
 * Lays variable-width elements end to end from the camera's left edge. It then moves each element
 * that falls off the left to after the last placed one, cycling in array order.
 */
using UnityEngine;

public class BackgroundShopsLayer : BackgroundLayer {
	
	public BackgroundElement[] elements;
	
	/// <summary>
	/// lastPoint holds the world x where the most recently placed element ends; the next element
	/// starts there.
	/// </summary>
	private float lastPoint;
	private int index;

	private void Start () {
		float x = 0;
		for (int i=0; i < elements.Length; i++) {
			if (i == 0) {
				x = Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin;
			} else {
				x = lastPoint;
			}
			
			// Offsetting by streetSurface.xMin puts the surface's left edge, not the pivot, at x.
			elements[i].myTransform.position = new Vector3 (x - elements[i].streetSurface.xMin, elements[i].myTransform.position.y, elements[i].myTransform.position.z);
			
			lastPoint = elements[i].LastX;
		}
	}

	private void Update () {
		if (elements[index].LastX + CAUTION_AMOUNT < Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin) {
			elements[index].myTransform.position = new Vector3 (lastPoint - elements[index].streetSurface.xMin, elements[index].myTransform.position.y, elements[index].myTransform.position.z);
			
			lastPoint = elements[index].LastX;
			
			index++;
			if (index >= elements.Length) {
				index = 0;
			}
		}
	}
}
