/*
 * Tiles variable-width elements end to end from the camera's left edge and recycles each one that
 * leaves on the left. A recycled element is placed after whichever element is rightmost, reading
 * that element's current LastX at the moment of placement.
 */
using UnityEngine;

public class BackgroundUnequalLayer : BackgroundLayer {

	public BackgroundElement[] elements;

	/// <summary>
	/// Index of the element currently furthest right; the next recycled element is placed after it.
	/// </summary>
	private int lastItemIndex;
	private int index;

	private void Start () {
		float x = 0, lastElementX = 0;
		for (int i=0; i < elements.Length; i++) {
			if (i == 0) {
				x = Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin;
			} else {
				x = lastElementX;
			}
			
			elements[i].myTransform.position = new Vector3 (x - elements[i].streetSurface.xMin, elements[i].myTransform.position.y, elements[i].myTransform.position.z);
			
			lastElementX = elements[i].LastX;
		}

		lastItemIndex = elements.Length - 1;
	}

	private void Update () {
		if (elements[index].LastX + CAUTION_AMOUNT < Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin) {
			float lastElementX = elements[lastItemIndex].LastX;

			elements[index].myTransform.position = new Vector3 (lastElementX - elements[index].streetSurface.xMin, elements[index].myTransform.position.y, elements[index].myTransform.position.z);

			// The recycled element is now the rightmost, so it becomes the anchor for the next
			// one.
			lastItemIndex = index;

			index++;
			if (index >= elements.Length) {
				index = 0;
			}
		}
	}

}
