/*
 * Keeps one Facebook analytics object alive across scene loads and forwards game events to
 * Facebook App Events. Awake keeps the first instance, destroys later copies and starts SDK
 * initialisation. The init callback sets a flag and activates the app. Every logging method checks
 * that flag, so events raised before init completes are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookPlugin : MonoBehaviour {
	private static FacebookPlugin instance = null;

	public static FacebookPlugin Instance {
		get {
			return instance;
		}
	}

	// This call happens before Start()
	void Awake() {
		// A later copy destroys its own GameObject and returns before reaching FB.Init, so the SDK
		// is initialised once.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		
		DontDestroyOnLoad(this.gameObject);
		
		FB.Init(FBDidInit); // Connect to Facebook
	}

	/// <summary>
	/// Stays false until FBDidInit runs; while false, each log call below does nothing.
	/// </summary>
	private bool facebookDidInit = false;
	public void FBDidInit() {
		this.facebookDidInit = true;
		FB.ActivateApp();
	}

	public void logEventWithType(FBEventType eventType) {
		if (this.facebookDidInit)
			switch(eventType) {
				case FBEventType.GameStarted:
					// GameStarted is reported under the name "Restart Button Pressed".
					FB.AppEvents.LogEvent("Restart Button Pressed", 1);
					break;
				case FBEventType.DragonDeath:
					FB.AppEvents.LogEvent("Dragon Death", 1);
					break;
				case FBEventType.InterstitialShown:
					FB.AppEvents.LogEvent("Interstitial Shown", 1);
					break;
				// InterstitialClicked and CoinCollected are accepted but log nothing.
				case FBEventType.InterstitialClicked:
					break;
				case FBEventType.CoinCollected:
					break;
			}
	}

	public void logPowerupReceivedEvent(string powerupName) {
		if (this.facebookDidInit) {
			Dictionary<string,object> parameters = new Dictionary<string,object>();
			parameters["Powerup Name"] = powerupName;
			FB.AppEvents.LogEvent("Powerup Received", 1.0f, parameters);
		}
	}

	public void logPowerdownReceivedEvent(string powerdownName) {
		if (this.facebookDidInit) {
			Dictionary<string,object> parameters = new Dictionary<string,object>();
			parameters["Powerdown Name"] = powerdownName;
			FB.AppEvents.LogEvent("Powerdown Received", 1.0f, parameters);
		}
	}

	public void logItemUnlockedEvent(string itemName) {
		if (this.facebookDidInit) {
			Dictionary<string,object> parameters = new Dictionary<string,object>();
			parameters["Unlockable Name"] = itemName;
			FB.AppEvents.LogEvent("Item Unlocked", 1.0f, parameters);
		}
	}

	public void logLevelAchievedEvent(int levelNumber) {
		if (this.facebookDidInit) {
			Dictionary<string,object> parameters = new Dictionary<string,object>();
			// Stored as an int, while the other parameters hold strings.
			parameters["Level Number"] = levelNumber;
			FB.AppEvents.LogEvent("fb_mobile_level_achieved", 1.0f, parameters);
		}
	}

}
