/*
 * Plays its clips one after another on a single AudioSource. Before starting the next clip it
 * waits that clip's length plus delayBetweenDialogues, counted down in Update. InterruptFor stops
 * playback and, after the given time, restarts the current clip from its beginning. After the last
 * clip the dialogue is recorded for the current user and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class StartingDialogue : MonoBehaviour {

	public AudioSource player;
	public AudioClip[] clips;
	public float delayBetweenDialogues = 0.5f;

	int dialogIndex;

	bool isCounting;
	float time;

	void Reset()
	{
		player = gameObject.AddComponent<AudioSource>();
		player.playOnAwake = false;
	}

	public void Play(float delay = 0, int startIndex = 0)
	{
		dialogIndex = startIndex;

		if (delay > 0f)
		{
			StartCoroutine(_PlayIn(delay));
		}
		else 
		{
			_Play(dialogIndex);
		}
	}

	IEnumerator _PlayIn(float delay)
	{
		yield return new WaitForSeconds(delay);
		_Play(dialogIndex);
	}

	public void Stop()
	{
		player.Stop();
		isCounting = false;
	}

	void _Play(int index)
	{
		player.clip = clips[index];
		player.Play();
		// A 3 s clip with the default 0.5 s gap starts the next one after 3.5 s.
		time = clips[index].length + delayBetweenDialogues;
		isCounting = true;
	}

	void _PlayNext()
	{
		dialogIndex++;
		if (dialogIndex < clips.Length)
		{
			_Play(dialogIndex);
		}
		else
		{
			Debug.Log(name + " ended");
			// Recorded under the prefab's name (this copy's without the "(Clone)" Instantiate adds,
			// as StoryLine looks it up), then the object is destroyed, so the sequence plays only once.
			User.CurrentUser.HeardDialogue(name.Replace("(Clone)", string.Empty));
			Destroy(gameObject);
		}
	}

	void Update () {
		if (isCounting)
		{
			time -= Time.deltaTime;
			if (time <= 0f)
			{
				isCounting = false;
				_PlayNext();
			}
		}
	}

	public void InterruptFor(float time)
	{
		player.Stop();
		isCounting = false;
		Invoke("ResumeAfterInterruption", time);
	}

	void ResumeAfterInterruption()
	{
		_Play(dialogIndex);
	}
}
