/*
 * Wraps the Google Mobile Ads rewarded video in a lazily created singleton. On first access, Init
 * attaches handlers to the shared RewardBasedVideoAd instance. From then on, each ad lifecycle
 * event except leaving the application opens an OK popup through CStaticValues.m_PopManager with
 * the event's text. ShowRewardBasedVideo plays the video only once the ad reports itself loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class CAdmobRewardVidio{

	private static CAdmobRewardVidio m_Instance = null;

	RewardBasedVideoAd rewardBasedVideo;
	InterstitialAd interstitial;
	
	private readonly string[] validSkus =
	{
				"com.daltatia.pluto15"
	};

	/// <summary>
	/// Init runs only when the instance is first created, so each handler is attached once for the
	/// life of that instance; later accesses return the same object.
	/// </summary>
	public static CAdmobRewardVidio Instance{
		get{
			if (m_Instance == null) {
				m_Instance = new CAdmobRewardVidio();
				m_Instance.Init();			
			}
			return m_Instance;
		}
	}

	void Init(){
		// The handlers are attached to the library's shared RewardBasedVideoAd.Instance, not to an
		// object owned by this class.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
	}

	/// <summary>
	/// The event handlers below only report events, through a popup or a log entry; none of them
	/// changes game state.
	/// </summary>
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "HandleRewardBasedVideoLoaded event received.");

	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		
	}
	
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "HandleRewardBasedVideoOpened event received");
		
	}
	
	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "HandleRewardBasedVideoStarted event received");
		
	}
	
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "HandleRewardBasedVideoClosed event received");

	}
	

	/// <summary>
	/// The reward's amount and type are only put into the popup text; no reward is granted to the
	/// player here.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "HandleRewardBasedVideoRewarded event received for "
						+ amount.ToString() + " " + type );
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		// Leaving the application is only logged, with no popup.
		Debug.Log("HandleRewardBasedVideoLeftApplication event received");
	}

	//리워드비디오 보여주기
	public void ShowRewardBasedVideo()
	{
				
				// If the video is not loaded, a popup tells the player it is not ready instead of
				// calling Show.
				if (rewardBasedVideo.IsLoaded()) {
						rewardBasedVideo.Show ();
			
				} else {
			
			CStaticValues.m_PopManager [CPopupManager.ePopup.NORMAL].Show (CNormalPopup.eType.OK, "Reward based video ad is not ready yet.");
		}
	}
}
