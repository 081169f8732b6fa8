// Stand-in for Google Mobile Ads (AdMob, GoogleMobileAds.Api): the banner prints when shown or hidden; the
// reward video prints when shown and raises its events at once. A test may set RewardBasedVideoAd.Instance.Loaded.
using System;
using UnityEngine;

#pragma warning disable 67 // events the stand-in never raises (load, failure, leaving)

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);
		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public class BannerView
	{
		public string AdUnitId { get; private set; }
		public bool IsShown { get; private set; }

		/// <summary>
		/// Size and position are ignored here, unlike the real banner, which is created with them.
		/// </summary>
		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId;
		}

		/// <summary>
		/// Requests nothing, unlike the real call, which fetches an ad.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
		}

		public void Show()
		{
			IsShown = true;
			Engine.Print("[admob] banner shown");
		}

		public void Hide()
		{
			IsShown = false;
			Engine.Print("[admob] banner hidden");
		}

		public void Destroy()
		{
			if (IsShown)
				Hide();
		}
	}

	public class InterstitialAd
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		public bool Loaded = true;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public bool IsLoaded()
		{
			return Loaded;
		}

		/// <summary>
		/// Raises opening, started, rewarded and closed all at once inside this call; the real ad
		/// raises them over the video's life.
		/// </summary>
		public void Show()
		{
			if (!Loaded)
				return;
			Engine.Print("[admob] reward video shown");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
