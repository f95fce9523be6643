/*
 * Shows one quest-done message at a time and queues the rest. A shown message triggers the
 * animator's exit after waitTime, Deactivate hides it, and 0.1 seconds later the oldest queued
 * text is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestDoneNotifier : MonoBehaviour 
{
    public GameObject myGameObject;

    public Animator myAnimator;
    public Text descText;

    public float waitTime;

    List<string> queue = new List<string>();

    public bool IsActive { get { return myGameObject.activeInHierarchy; } }

    public void Activate(string text)
    {
        if (IsActive)
        {
            queue.Add(text);
        }
        else
        {
            descText.text = text;
            myGameObject.SetActive(true);

            StartCoroutine(GoOutAfter(waitTime));
        }
    }

    IEnumerator GoOutAfter(float wait)
    {
        yield return new WaitForSeconds(wait);

        myAnimator.SetTrigger("goout");
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);

        // Invoke finds the method by its name string, so renaming _CheckQueue breaks the queue.
        Invoke("_CheckQueue", 0.1f);
    }

    void _CheckQueue()
    {
        if (queue.Count > 0)
        {
            Activate(queue[0]);
            queue.RemoveAt(0);
        }
    }


}
