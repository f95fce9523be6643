/*
 * Shows cinematic bars by activating their object; GoOut only clears the animator's "in" flag, so
 * the object stays active until Deactivate is called.
 */
using UnityEngine;

public class CinematicLines : MonoBehaviour
{
    public GameObject myGameObject;

    public Animator myAnimator;

    public void ComeIn()
    {
        myGameObject.SetActive(true);
    }

    public void GoOut()
    {
        myAnimator.SetBool("in", false);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }
}
