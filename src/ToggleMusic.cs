/*
 * Shows the music on or off sprite from SoundFXManager's setting at Awake; each click flips the
 * setting and the sprite.
 */
using UnityEngine;

public class ToggleMusic : MonoBehaviour {

	public Sprite onSprite;
	public Sprite offSprite;

	void Awake () {

		Sprite sprite = SoundFXManager.musicOn() ? onSprite : offSprite;

		GetComponent<SpriteRenderer>().sprite = sprite;
	}

	void OnMouseUpAsButton () {

		toggleMusic();
	} 

	public void toggleMusic() {

		// The current setting is read fresh on each click, so the button stays correct even if the
		// music state was changed somewhere else.
		bool isOn = SoundFXManager.musicOn() ? false : true;
		
		SoundFXManager.setMusicOn(isOn);

		Sprite sprite = isOn ? onSprite : offSprite;

		GetComponent<SpriteRenderer>().sprite = sprite;
	}
}
