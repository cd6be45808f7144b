/*
 * Manages a Google Mobile Ads interstitial. loadInterstitial creates a fresh ad and starts loading
 * it. showInterstitial shows it only when it has loaded and a countdown stored in PlayerPrefs has
 * reached zero, so across sessions an ad can appear about every six to eight calls. While the ad
 * is open, music is paused and isShowing is true. Closing the ad undoes both and runs delayed
 * start logic on scene objects.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using AssemblyCSharp;

public class AdMobInterstitialPlugin : MonoBehaviour
{
	// The interstitial ad.
	private InterstitialAd interstitial;

	/// <summary>
	/// Records whether music was on when the ad opened, so closing the ad resumes only music that
	/// this class paused.
	/// </summary>
	private bool shouldResumeMusic;

	public bool isShowing;

	public AdRequest createAdRequest() {
		AdRequest request = new AdRequest.Builder()
			.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
					.AddExtra("color_bg", "9B30FF")
					.Build();
		return request;
	}

	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// A failed load discards this instance and immediately requests a new one, so every
		// failure starts another load attempt.
		interstitial.Destroy();
		RequestInterstitial();
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		GameObject facebook = GameObject.Find("Facebook Manager");
		facebook.GetComponent<FacebookPlugin>().logEventWithType(FBEventType.InterstitialShown);
	}
	
	private void HandleInterstitialClosing(object sender, EventArgs args)
	{
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		isShowing = false;
		if(shouldResumeMusic)
		{
			SoundFXManager.resumeMusic();
		}

		// These objects are looked up by name and null-checked because they may be absent from the
		// current scene. Their executeDelayedStart runs only after the ad is dismissed.
		GameObject unlockableManager = GameObject.Find ("Unlockables Manager");

		if(unlockableManager != null)
		{
			unlockableManager.GetComponent<UnlockablesManager>().executeDelayedStart();
		}

		GameObject startScreenUIUpdater = GameObject.Find ("StartScreenUIUpdater");
		if(startScreenUIUpdater != null)
		{
			startScreenUIUpdater.GetComponent<StartScreenUIUpdater>().executeDelayedStart();
		}

		GameObject facebook = GameObject.Find("Facebook Manager");
		facebook.GetComponent<FacebookPlugin>().logEventWithType(FBEventType.InterstitialShown);
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
	}

	private bool shouldShow()
	{
		return currentCountdown() == 0;
	}

	private int currentCountdown()
	{
		return PlayerPrefs.GetInt("AdMobCountdownForInterstitial",5);
	}

	private void setCurrentCountdown(int countdownValue)
	{
		PlayerPrefs.SetInt("AdMobCountdownForInterstitial", countdownValue);
	}

	private void resetCountdownToShowInterstitial()
	{
		int countdownValue = UnityEngine.Random.Range(5, 8); //inclusive min and exclusive max
		PlayerPrefs.SetInt("AdMobCountdownForInterstitial", countdownValue);
	}

	/// <summary>
	/// At zero or below, the countdown is reset to a random 5, 6 or 7; otherwise it drops by one.
	/// From the default of 5 the stored value goes 5, 4, 3, 2, 1, 0, so the sixth showInterstitial
	/// call is the first that can show an ad.
	/// </summary>
	private void decrementCountdownToShowInterstitial()
	{
		int currentCountdownVal = currentCountdown();
		if(currentCountdownVal <= 0)
		{
			resetCountdownToShowInterstitial();
		}
		else
		{
			setCurrentCountdown(currentCountdownVal - 1);
		}
	}
	#endregion
	
	public void showInterstitial()
	{		
		// loadInterstitial must have created interstitial before this runs. If the countdown is
		// zero but the ad has not loaded, nothing shows, and the decrement below still resets the
		// countdown.
		if(interstitial.IsLoaded() && shouldShow())
		{
			isShowing = true;
			if(SoundFXManager.musicOn())
			{
				shouldResumeMusic = true;
				SoundFXManager.pauseMusic();
			}
			else
			{
				shouldResumeMusic = false;
			}
			interstitial.Show();
		}

		decrementCountdownToShowInterstitial();
	}

	public void loadInterstitial()
	{
		if(interstitial != null)
		{
			interstitial.Destroy();
		}
		RequestInterstitial();
	}
}
