using UnityEngine;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// Sits on the AdMob Camera beside AdMobInterstitialPlugin. One camera is kept across level loads,
/// so the interstitial loaded on the start screen is the one shown at game over.
/// </summary>
public class AdMobBannerPlugin : MonoBehaviour
{
	private static AdMobBannerPlugin instance;

	private BannerView bannerView;

	public bool isShowing;

	void Awake()
	{
		// A later copy destroys its own GameObject, interstitial plugin included.
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		RequestBanner();
	}

	private AdRequest createAdRequest() {
		AdRequest request = new AdRequest.Builder()
			.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
					.AddExtra("color_bg", "9B30FF")
					.Build();
		return request;
	}

	private void RequestBanner()
	{
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(createAdRequest());
		// The banner waits hidden until the game asks for it.
		bannerView.Hide();
	}

	public void showBanner()
	{
		bannerView.Show();
		isShowing = true;
	}

	public void hideBanner()
	{
		bannerView.Hide();
		isShowing = false;
	}
}
