/*
 * Marks the current user's story as ended at start, and lets the button open the credits only
 * after minWaitTime seconds have passed.
 */
using UnityEngine;

public class EndingSceneController : SceneBase
{
    public float minWaitTime;
    private float startTime;
    protected override void Start()
    {
        base.Start();
        User.CurrentUser.IsStoryEnded = true;
        startTime = Time.time;
    }

    public void Button_Click()
    {
        if (Time.time >= startTime + minWaitTime)
            Scene.Load(Scenes.Credits);
    }
}
