/*
 * Plays coinSound once on the object's AudioSource whenever playSoundEffect is called.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public AudioClip coinSound;

	public void playSoundEffect() {
		audio.PlayOneShot(coinSound);
	}
}
