/*
 * Recycles evenly spaced layer items: each item that scrolls past the camera's left edge moves
 * forward by the row's full width, in array order.
 */
using UnityEngine;

public class BackgroundEqualLayer : BackgroundLayer {
	
	public Transform[] items;
	
	private int index;
	private float width;
	
	private void Awake () {
		index = 0;
		float minX = float.MaxValue;
		float maxX = float.MinValue;
		for (int i=0; i < items.Length; i++) {
			if (items[i].localPosition.x < minX) {
				minX = items[i].localPosition.x;
			}
			if (items[i].localPosition.x > maxX) {
				maxX = items[i].localPosition.x;
			}
		}
		// The width spans first to last item plus one spacing; e.g. items at 0, 10 and 20 give 20
		// + 10 = 30.
		width = maxX - minX;
		float widthPerItem = width / (items.Length - 1);
		width = width + widthPerItem;
	}

	private void Update () {
		if (items[index].position.x + CAUTION_AMOUNT < Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMin) {
			items[index].localPosition += new Vector3 (width, 0, 0);
			index++;
			if (index >= items.Length) {
				index = 0;
			}
		}
	}

}
