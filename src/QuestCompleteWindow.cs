/*
 * Shows one quest-completion text at a time, and texts arriving while it is visible are queued in
 * order. After waitTime seconds the animator's "goout" trigger fires, and Deactivate hides the
 * window and then shows the oldest queued text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestCompleteWindow : MonoBehaviour
{
    public GameObject myGameObject;
    public Animator myAnimator;
    public Text descText;

    public float waitTime;

    private List<string> queue = new List<string>();
    
    public bool IsActive
    {
        get
        {
            return myGameObject.activeInHierarchy;
        }
    }

    public void Activate(string text)
    {
        if (IsActive)
        {
            queue.Add(text);
            return;
        }
        descText.text = text;
        myGameObject.SetActive(true);
        StartCoroutine(GoOutAfter(waitTime));
    }

    IEnumerator GoOutAfter(float wait)
    {
        yield return new WaitForSeconds(wait);
        myAnimator.SetTrigger("goout");
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
        if (queue.Count > 0)
        {
            // The window has just been made inactive, so Activate shows this text instead of
            // queueing it again.
            Activate(queue[0]);
            queue.RemoveAt(0);
        }
    }
}
