/*
 * Chooses, applies, times and ends the dragon's single active power-up or power-down. Start finds
 * the dragon, the Facebook plugin and the accessory view, then builds one reusable instance of
 * each effect, split into a power-up list and a power-down list. enablePowerupForObject picks an
 * effect through biasedPowerup, logs it, enables it and records its start time. FixedUpdate then
 * compares elapsed time with the effect's duration to start the warning alert and blinking, and
 * finally calls reset, which every path that ends an effect goes through.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using System.Collections.Generic;

public class PowerupManager : MonoBehaviour {

	/// <summary>
	/// The one active effect, or null when none is running; FixedUpdate and Update act only while
	/// it is set.
	/// </summary>
	private Powerup currentPowerup;
	/// <summary>
	/// Time.time at activation, the base for both the blink and the expiry checks.
	/// </summary>
	private float currentPowerupStartTime;

	public float coinMagnetDuration = 5.0f;
	public float invertedPhysicsDuration = 5.0f;
	public float invincibilityDuration = 5.0f;
	public float blinkDuration = 5.0f;
	public float accelerateDuration = 10.0f;
	public float jackpotPowerupDuration = 5.0f;
	public float smallDragonPowerupDuration = 5.0f;
	/// <summary>
	/// Chance from 0 to 1 that a pickup gives a power-up rather than a power-down.
	/// </summary>
	public float powerupPercentage;
	/// <summary>
	/// Seconds before expiry at which the alert sound and blinking begin.
	/// </summary>
	public float alertDuration;

	private PowerupAccessoryViewManager powerupAccessoryViewManager;
	private GameObject dragon;

	private List<Powerup> powerups;
	/// <summary>
	/// Keeps the alert from being restarted on every physics step; reset clears it.
	/// </summary>
	private bool playingWarningSound;

	private List<Powerup> powerupArray;
	private List<Powerup> powerdownArray;

	private FacebookPlugin facebookPlugin;

	// dev test properties
	public System.Type requestedPowerupType;

	// Use this for initialization
	void Start () {

		playingWarningSound = false;

		dragon = GameObject.FindGameObjectWithTag ("Player");

		if (dragon == null) {
			Debug.Log("could not get dragon object from PowerupManager script.");
		}

		facebookPlugin = GameObject.Find ("Facebook Manager").GetComponent<FacebookPlugin> ();

		getPowerupAccessoryViewManager();

		setupPowerupArray ();
		setupPowerdownArray();
	}

	private void setupPowerupArray() {

		// Each effect is created once with the dragon and its duration and then reused for every
		// later pickup of that kind.
		CoinMagnetPowerup coinMagnetPowerup = new CoinMagnetPowerup (dragon, coinMagnetDuration);
		InvincibilityPowerup invincibilityPowerup = new InvincibilityPowerup (dragon, invincibilityDuration);
		SmallDragonPowerup smallDragonPowerup = new SmallDragonPowerup (dragon, smallDragonPowerupDuration);

		powerupArray = new List<Powerup> ();
		powerupArray.Add (coinMagnetPowerup);
		powerupArray.Add (invincibilityPowerup);
		powerupArray.Add(smallDragonPowerup);
	}

	private void setupPowerdownArray() {

		InvertedPhysicsPowerup invertedPhysicsPowerup = new InvertedPhysicsPowerup (dragon, invertedPhysicsDuration);
		BlinkPowerup blinkPowerup = new BlinkPowerup (dragon, blinkDuration);
		AcceleratePowerup accelerateUpPowerup = new AcceleratePowerup (dragon, accelerateDuration);

		powerdownArray = new List<Powerup> ();
		powerdownArray.Add (invertedPhysicsPowerup);
		powerdownArray.Add (blinkPowerup);
		powerdownArray.Add (accelerateUpPowerup);
	}

	private void getPowerupAccessoryViewManager() {
		powerupAccessoryViewManager = GameObject.FindGameObjectWithTag ("PowerupAccessoryViewManager").GetComponent<PowerupAccessoryViewManager> ();

		if (powerupAccessoryViewManager == null) {
			Debug.Log ("could not find accessory view powerup manager script in powerup manager script");
		}
	}

	public void enablePowerupForObject(GameObject gameObject) {
		// A pickup during an active effect first disables it, hides its view and stops the alert.
		if (currentPowerup != null) {
			reset();
		}

		currentPowerup = biasedPowerup();
		// A requested type that matches neither list gives nothing.
		if (currentPowerup == null) {
			return;
		}

		// Anything not in powerupArray is logged as a powerdown.
		if (typeIsPowerup (currentPowerup.GetType ())) {
			facebookPlugin.logPowerupReceivedEvent (currentPowerup.powerupName());
		} else {
			facebookPlugin.logPowerdownReceivedEvent(currentPowerup.powerupName());
		}

		currentPowerup.enable ();
		currentPowerupStartTime = Time.time;
		powerupAccessoryViewManager.displayWithPowerupType (currentPowerup.GetType());
	}
	
	// Update is called once per frame
	void Update () {
		if (dragon == null && currentPowerup != null) {
			reset();
		}
	}

	void FixedUpdate() {
		if (currentPowerup != null) {
			if(shouldBlinkCurrentPowerup()) {
				playWarningSound(alertDuration);
				powerupAccessoryViewManager.blink();
			}

			if(shouldDisableCurrentPowerup()) {
				reset();
			} else {
				// Enable is called again on every physics step while the effect lasts.
				currentPowerup.enable ();
			}
		}
	}

	private Powerup powerupForType(System.Type powerupType) {

		// Power-ups are searched before power-downs, and the first instance whose exact runtime
		// type matches is returned.
		foreach (Powerup powerup in powerupArray) {
			if(powerup.GetType() == powerupType) {
				return powerup;
			}
		}

		foreach (Powerup powerup in powerdownArray) {
			if(powerup.GetType () == powerupType) {
				return powerup;
			}
		}

		return null;
	}

	private bool typeIsPowerup (System.Type powerupType) {
		foreach (Powerup powerup in powerupArray) {
			if(powerup.GetType() == powerupType) {
				return true;
			}
		}

		return false;
	}

	private Powerup biasedPowerup() {
		Powerup biasedPowerup = null;

		// A requested type always plays the power-up sound and is cleared, so the request covers
		// one pickup only.
		if (requestedPowerupType != null) {
			biasedPowerup = powerupForType(requestedPowerupType);
			SoundFXManager.playSound(SFXType.PowerUp);
			requestedPowerupType = null;
			return biasedPowerup;
		}

		float randomPercent = UnityEngine.Random.Range (0.0f, 1.0f);

		// With powerupPercentage 0.7, a roll of 0.8 gives a power-down and a roll of 0.5 a
		// power-up.
		if (randomPercent > powerupPercentage) {
			SoundFXManager.playSound(SFXType.PowerDown);
			// The integer Range excludes its upper bound, so with three entries the index is 0, 1
			// or 2.
			biasedPowerup = powerdownArray [UnityEngine.Random.Range (0, powerdownArray.Count)];
		} else {
			SoundFXManager.playSound(SFXType.PowerUp);
			biasedPowerup = powerupArray [UnityEngine.Random.Range (0, powerupArray.Count)];
		}
		return biasedPowerup;
	}

	void playWarningSound(float duration) {

		// Starts the alert only once per effect and not after the dragon is gone.
		if (!playingWarningSound && dragon != null) {
			playingWarningSound = true;
			GetComponent<AlertSFXManager>().startPlayingAlert();
		}
	}

	private bool shouldBlinkCurrentPowerup() {
		float powerupDuration = Time.time - currentPowerupStartTime;
		float powerupDurationLeft = currentPowerup.duration () - powerupDuration;

		// With duration 5 and alertDuration 1.5, blinking starts once elapsed time passes 3.5,
		// when 1.5 seconds or less remain.
		if (powerupDurationLeft <= alertDuration) {
			return true;
		} else {
			return false;
		}
	}

	bool shouldDisableCurrentPowerup() {
		float powerupDuration = Time.time - currentPowerupStartTime;

		// Checked after the blink test, so the final step can blink and still reset.
		if (powerupDuration >= currentPowerup.duration ()) {
			return true;
		} else {
			return false;
		}
	}

	public Powerup dragonPowerup() {
		return currentPowerup;
	}

	/// <summary>
	/// Safe to call with no active effect; it always hides the view and stops the alert.
	/// </summary>
	public void reset() {
		powerupAccessoryViewManager.hide ();

		if(currentPowerup != null) {
			currentPowerup.disable();
		}

		currentPowerup = null;
		playingWarningSound = false;
		GetComponent<AlertSFXManager>().stopPlayingAlert();
	}
}
