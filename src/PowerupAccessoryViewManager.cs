/*
 * Shows a sprite for the active powerup type on this object's SpriteRenderer, makes it blink, or
 * hides it. displayWithPowerupType maps the type to a sprite and falls back to unknownSprite.
 * blink starts a coroutine that flips visibility every 0.2 seconds until hide clears the flag.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class PowerupAccessoryViewManager : MonoBehaviour {

	public Sprite magnetSprite;
	public Sprite invertedSprite;
	public Sprite accelerateSprite;
	public Sprite invinceSprite;
	public Sprite blinkSprite;
	public Sprite jackpotSprite;
	public Sprite smallDragonSprite;
	public Sprite unknownSprite;

	private bool blinking;

	// MARK: Public Interface

	public void displayWithPowerupType(System.Type powerupType) {
		// This does not clear blinking, so a blink that is already running keeps toggling
		// visibility.
		Sprite powerupSprite = spriteForPowerupType (powerupType);
		GetComponent<SpriteRenderer>().sprite = powerupSprite;
		GetComponent<SpriteRenderer>().enabled = true;
	}

	public void blink() {
		// The flag lets only the first call start a coroutine while a blink is running.
		if (!blinking) {
			blinking = true;
			StartCoroutine(blinkCurrentSprite());
		}
	}

	public void hide() {
		// The coroutine sees the cleared flag after its current 0.2-second wait and exits without
		// showing the sprite again.
		blinking = false;
		GetComponent<SpriteRenderer>().enabled = false;
	}

	// MARK: Helpers

	IEnumerator blinkCurrentSprite() {
		// The first loop pass sets enabled to false, so blinking starts by hiding the sprite.
		bool enabledFlag = false;
		while (blinking) {
			enabledFlag = !enabledFlag;
			GetComponent<SpriteRenderer>().enabled = enabledFlag;
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Types must match exactly; a subclass or any other type gets unknownSprite.
	/// </summary>
	private Sprite spriteForPowerupType(System.Type powerupType) {
		Sprite powerupSprite = unknownSprite;
		if (powerupType == typeof(CoinMagnetPowerup)) {
			powerupSprite = magnetSprite;
		}
		if (powerupType == typeof(InvertedPhysicsPowerup)) {
			powerupSprite = invertedSprite;
		}
		if (powerupType == typeof(AcceleratePowerup)) {
			powerupSprite = accelerateSprite;
		}
		if (powerupType == typeof(InvincibilityPowerup)) {
			powerupSprite = invinceSprite;
		}
		if (powerupType == typeof(BlinkPowerup)) {
			powerupSprite = blinkSprite;
		}
		if (powerupType == typeof(JackpotPowerup)) {
			powerupSprite = jackpotSprite;
		}
		if (powerupType == typeof(SmallDragonPowerup)) {
			powerupSprite = smallDragonSprite;
		}
		return powerupSprite;
	}
}
