/*
 * Runs the restart sequence when this object is tapped. Start looks up the start-screen,
 * unlockable, chest, Facebook and unlockables objects by name. A tap refreshes the current
 * unlockable and chest state, hides the grid, logs the start and plays a sound. Two chained
 * coroutines then slide the menu off, bring in the HUD, hide the banner, load an interstitial and
 * load the "Setup" scene.
 */
using UnityEngine;
using System.Collections;

public class Restart : MonoBehaviour {

	StartScreenUIUpdater UIUpdater;
	UnlockableGrid unlockableGrid;
	TreasureChestManager chestManager;
	UnlockablesManager unlockablesManager;

	/// <summary>
	/// Set on the first tap and never cleared here, so later taps do nothing until the scene
	/// changes.
	/// </summary>
	bool animating;

	FacebookPlugin facebookPlugin;

	// Use this for initialization
	void Start () {
		animating = false;

		UIUpdater = GameObject.Find ("StartScreenUIUpdater").GetComponent<StartScreenUIUpdater>();
		unlockableGrid = GameObject.Find ("Unlockable Grid").GetComponent<UnlockableGrid>();
		chestManager = GameObject.Find ("Treasure Chest").GetComponent<TreasureChestManager>();
		unlockablesManager = GameObject.Find ("Unlockables Manager").GetComponent<UnlockablesManager>();
		facebookPlugin = GameObject.Find ("Facebook Manager").GetComponent<FacebookPlugin> ();
	}
	
	void OnMouseUpAsButton () {

		if (animating == false) {
			animating = true;
			// The current unlockable is updated before its progress is read, so the chest shows
			// the new unlockable's progress.
			unlockablesManager.updateCurrentUnlockable();
			unlockablesManager.updatePreviousProgressForCurrentUnlockable();
			chestManager.updateWithProgress(unlockablesManager.progressForCurrentUnlockable());
			chestManager.setChestToOpen(false);
			chestManager.updateChestSprite();

			if(unlockableGrid.isHidden == false) {
				GameObject.Find("Logo").GetComponent<SpriteRenderer>().enabled = true;
				unlockableGrid.hide();
			}

			facebookPlugin.logEventWithType (FBEventType.GameStarted);

			SoundFXManager.playSound(SFXType.StartGame);
			// Timeline from the tap: 0.25 s menu slides off, 1.0 s HUD and ads, 1.5 s scene load.
			StartCoroutine(startRestartAnimationsAfterDuration(0.25f));
		}
	}


	IEnumerator startRestartAnimationsAfterDuration(float duration) {
		yield return new WaitForSeconds(duration);
		float animationDuration = 0.5f;

		UIUpdater.animateItemsOffScreen(animationDuration);
		unlockableGrid.hide();

		StartCoroutine(loadNewLevelAfterDuration(animationDuration));
	}

	IEnumerator loadNewLevelAfterDuration(float duration) { // need to wait for menu to slide back into place before restarting
		// Waits the 0.5 s slide plus 0.25 s more.
		yield return new WaitForSeconds(duration + 0.25f);

		GetComponent<DummyHUD>().animateInWithDuration(0.5f);
		GameObject.Find("AdMob Camera").GetComponent<AdMobBannerPlugin>().hideBanner();
		GameObject.Find("AdMob Camera").GetComponent<AdMobInterstitialPlugin>().loadInterstitial();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Setup");
	}
}
