// Stand-in for the Google Mobile Ads plugin: no network and no real ad. Loads succeed at once,
// and showing, hiding and destroying print a line.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public List<string> Keywords { get; } = new List<string>();
		public Gender? Gender { get; private set; }
		public DateTime? Birthday { get; private set; }
		public bool? ChildDirected { get; private set; }
		public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
			public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
			public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { request.ChildDirected = tag; return this; }
			public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class AdSize
	{
		public int Width { get; }
		public int Height { get; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public static readonly AdSize SmartBanner = new AdSize(0, 0);
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd : IAdListener
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId)
		{
			client = new AdClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }

		void IAdListener.FireAdLoaded() { AdLoaded?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdFailedToLoad(string message) { AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message }); }
		void IAdListener.FireAdOpened() { AdOpened?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdClosing() { AdClosing?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdClosed() { AdClosed?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdLeftApplication() { AdLeftApplication?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new AdClient(null);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	/// <summary>
	/// The stand-in's client for both ad kinds: a load succeeds at once and a shown interstitial is
	/// opened and closed straight away.
	/// </summary>
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		string kind = "banner";
		bool loaded;

		public AdClient(IAdListener listener)
		{
			this.listener = listener;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Debug.Log("ad: banner created at the " + position.ToString().ToLowerInvariant());
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			kind = "interstitial";
		}

		public void LoadAd(AdRequest request)
		{
			// Every load succeeds at once, inside this call, and AdFailedToLoad is never raised;
			// the real plugin loads over the network, reports later and can fail.
			loaded = true;
			Debug.Log("ad: " + kind + " loaded (keywords: " + string.Join(", ", request.Keywords) + ")");
			listener?.FireAdLoaded();
		}

		public bool IsLoaded() { return loaded; }

		public void ShowBannerView() { Debug.Log("ad: banner shown"); }
		public void HideBannerView() { Debug.Log("ad: banner hidden"); }
		public void DestroyBannerView() { Debug.Log("ad: banner destroyed"); }

		public void ShowInterstitial()
		{
			Debug.Log("ad: interstitial shown");
			// All three events fire in one call, so the ad has closed before Show returns; with
			// the real plugin, AdClosing and AdClosed wait until the user dismisses the ad.
			listener?.FireAdOpened();
			listener?.FireAdClosing();
			listener?.FireAdClosed();
		}

		public void DestroyInterstitial()
		{
			loaded = false;
			Debug.Log("ad: interstitial destroyed");
		}
	}
}
