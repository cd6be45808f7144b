/*
 * Plays the access-denied sound on click, at most once per 0.3 seconds. The flag is cleared when
 * the sound plays, and a coroutine sets it back after the delay.
 */
using UnityEngine;
using System.Collections;

public class PlayAccessDenied : MonoBehaviour {

	private bool canPlaySound;

	void Awake () {
		canPlaySound = true;
	}

	void OnMouseDown() {
		if (canPlaySound) {
			canPlaySound = false;
			SoundFXManager.playSound(SFXType.AccessDenied);
			StartCoroutine(resetCanPlaySoundAfterDuration(0.3f));
		}
	}

	IEnumerator resetCanPlaySoundAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		canPlaySound = true;
	}
}
