using UnityEngine;
using GoogleMobileAds.Api;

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

	private void RequestBanner()
	{
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// The request is built as the interstitial beside it builds its own.
		bannerView.LoadAd(GetComponent<AdMobInterstitialPlugin>().createAdRequest());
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
