/*
 * Plays voice clips through one audio source. Normal clips wait in a queue with an expiry time and
 * play in order whenever the source is idle, while emergency clips cut in at once. Callers use the
 * static AddClip, which does nothing when no instance is alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueEngine : MonoBehaviour {

	private static DialogueEngine _instance;

	public AudioSource player;
	private List<Dialogue> dialogues = new List<Dialogue> ();

	public static DialogueEngine Instance {
		get {return _instance;}
	}

	[System.Serializable]
	public class Dialogue {
		public AudioClip clip;
		public bool isEmergency;
		public float expireTime;

		public Dialogue (AudioClip clip, bool isEmergency, float expireTime) {
			this.clip = clip;
			this.isEmergency = isEmergency;
			this.expireTime = expireTime;
		}
	}

	private void Awake () {
		_instance = this;
	}

	private void OnDestroy () {
		_instance = null;
	}
	
	public static void AddClip (AudioClip clip, bool isEmergency, float expireAfter = 2.5f) {
		if (Instance != null) {
			Instance.Add (clip, isEmergency, expireAfter);
		}
	}

	private void Add (AudioClip clip, bool isEmergency, float expireAfter = 2.5f) {
		if (isEmergency) {
			// An emergency clip removes the queue head only while something is playing, treating
			// that head as the clip being cut off.
			if (player.isPlaying && dialogues.Count > 0) {
				dialogues.RemoveAt (0);
			}
			player.Stop ();
			player.clip = clip;
			player.Play ();
		} else {
			// With the default expiry of 2.5 s, a clip added at 10.0 that has not started by 12.5
			// is dropped.
			dialogues.Add (new Dialogue (clip, isEmergency, Time.time + expireAfter));
		}
	}

	private void Update () {
		if (!player.isPlaying && dialogues.Count > 0) {
			// The head that just finished playing is removed before the next one is chosen; the
			// clip is cleared so the same line queued again later is not taken for it.
			if (player.clip == dialogues[0].clip) {
				dialogues.RemoveAt (0);
				player.clip = null;
			}

			if (dialogues.Count > 0) {
				// An expired head is dropped without playing, and the next one is checked on a
				// later frame.
				if (dialogues[0].expireTime < Time.time) {
					dialogues.RemoveAt (0);
				} else {
					player.clip = dialogues[0].clip;
					player.Play ();
				}
			}
		}
	}
}
