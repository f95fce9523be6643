/*
 * Watches the vertical scroll of a content rectangle. When a move or drag ends while the content
 * is still moving, it fires the "move" trigger on every button animator, at most once per
 * waitBetween seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoriesPanel : MonoBehaviour
{
    public Animator[] buttonAnimators;

    public RectTransform contentTransform;
    public float waitBetween;

    private float lastAnimateButtonsTime;

    private float lastY;
    private float move;
	
    public void MoveEnded()
    {
        if (Mathf.Abs(move) >= 1)
        {
            AnimateButtons();
        }
    }

    public void DragEnded()
    {
        if (Mathf.Abs(move) >= 1)
        {
            AnimateButtons();
        }
    }

    private void AnimateButtons()
    {
        if (Time.time - lastAnimateButtonsTime >= waitBetween)
        {
            lastAnimateButtonsTime = Time.time;
            for (int i = 0; i < buttonAnimators.Length; i++)
                buttonAnimators[i].SetTrigger("move");
        }
    }

    void Update()
    {
        // This is the change in y since the last frame; MoveEnded and DragEnded need at least 1
        // unit of it before they animate.
        move = contentTransform.anchoredPosition.y - lastY;
        lastY = contentTransform.anchoredPosition.y;
    }
}
