/*
 * Forwards UI drag callbacks as one OnTouch event carrying the pointer's screen position and a
 * Touched, Moved or Detouched phase. Unity sends these only once a drag passes the event system's
 * drag threshold, so a tap without movement raises nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPad : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public delegate void touchDelegate(Vector2 position, TouchEvent touchEvent);
	public event touchDelegate OnTouch;

	public RectTransform myTransform;

	
	public void OnBeginDrag(PointerEventData data)
	{
		if (OnTouch != null) {
            OnTouch(data.position, TouchEvent.Touched);
		}
	}
	
	public void OnDrag(PointerEventData data)
	{
        if (OnTouch != null) {
            OnTouch(data.position, TouchEvent.Moved);
        }
    }
	
	public void OnEndDrag(PointerEventData data)
	{
        if (OnTouch != null) {
            OnTouch(data.position, TouchEvent.Detouched);
        }
    }

}
