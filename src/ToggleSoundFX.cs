/*
 * Shows the sound-effect on or off sprite from SoundFXManager's setting at Awake; each click flips
 * the setting and the sprite.
 */
using UnityEngine;

public class ToggleSoundFX : MonoBehaviour {

	public Sprite onSprite;
	public Sprite offSprite;
	
	void Awake () {

		Sprite sprite = SoundFXManager.soundFXOn() ? onSprite : offSprite;
		
		GetComponent<SpriteRenderer>().sprite = sprite;
	}
	
	void OnMouseUpAsButton () {

		toggleSoundFX();
	}

	public void toggleSoundFX() {

		// The current setting is read fresh on each click, so the button stays correct even if the
		// sound-effect state was changed somewhere else.
		bool isOn = SoundFXManager.soundFXOn() ? false : true;

		SoundFXManager.setSoundFXOn(isOn);

		Sprite sprite = isOn ? onSprite : offSprite;

		GetComponent<SpriteRenderer>().sprite = sprite;
	}
}
