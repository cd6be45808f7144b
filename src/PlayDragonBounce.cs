/*
 * Plays the dragon bounce sound when a collider tagged Player hits this object, passing 0.4 to
 * playSound. A flag blocks repeats until a coroutine resets it 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PlayDragonBounce : MonoBehaviour {

	private bool canPlaySound;
	
	void Awake () {
		canPlaySound = true;
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		if(other.collider.tag.Equals("Player") && canPlaySound) {
			canPlaySound = false;
			StartCoroutine(resetCanPlaySound(0.1f));
			SoundFXManager.playSound(SFXType.DragonBounce, 0.4f);
		}
	}

	IEnumerator resetCanPlaySound(float duration)
	{
		yield return new WaitForSeconds(duration);
		canPlaySound = true;
	}
}
