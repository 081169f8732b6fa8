/*
 * Runs rewarded ads through Unity Ads and sets up Vungle as a second network, as a lazily created
 * singleton. Show stores the caller's callback, starts a Unity Ads placement if one is ready, and
 * freezes the game by setting Time.timeScale to 0. The result handlers set the time scale back to
 * 1 and report success or failure through the stored callback. A finished Unity ad also adds a
 * super potion, and a completed Vungle view adds an ads point.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class CCommercialManager  {

	private static CCommercialManager m_Instance = null;
	/// <summary>
	/// Holds only the callback from the latest Show call; both result handlers read it, so an
	/// earlier callback is replaced.
	/// </summary>
	private Action<bool> m_FinishedCallback;
	private string m_VungleAndroidID = "YOUR_VUNGLE_APP_ID";
	private Dictionary<string,object> m_VungleOption = new Dictionary<string,object>();

	private ShowOptions m_ShowOpt = new ShowOptions();
        public static CCommercialManager Instance
        {
                  get
                  {
               			if (m_Instance == null)
               			{
               				m_Instance = new CCommercialManager();
							m_Instance.Init ();
               			}
               			return m_Instance;
                  }
        }

		public void Init()
		{
				// The result callback must be attached to m_ShowOpt before Show passes those
				// options to Advertisement.Show.
				m_ShowOpt.resultCallback = OnAdsShowResultCallBack;
				Vungle.init (m_VungleAndroidID, "Test_iOS", string.Empty);
				Vungle.onAdFinishedEvent += OnVungleEndEvent;
				Vungle.onAdStartedEvent += OnVungleStartEvent;
				m_VungleOption.Add ("orientation", VungleAdOrientation.AutoRotate);
		}

		private void OnVungleEndEvent(AdFinishedEventArgs result)
		{
				Time.timeScale = 1f;
				// A fully watched Vungle ad increments m_AdsPoint before the callback receives
				// true; any other outcome sends false.
				if (result.IsCompletedView)
				{
						CGameData.Instance.m_AdsPoint ++;
						if (m_FinishedCallback != null)
						{
								m_FinishedCallback (true);
						}
				}
				else
				{
						if (m_FinishedCallback != null)
						{
								m_FinishedCallback (false);
						}
				}

		}

		private void OnVungleEndEvent()
		{
				Debug.Log ("end");
		}

		private void OnVungleStartEvent()
		{
				Debug.Log ("start");
		}

		private void OnAdsShowResultCallBack(ShowResult result)
		{
				Time.timeScale = 1f;
				// A finished ad runs the callback before SuperPoitonCount is raised. A skipped
				// result only restores the time scale and never calls the callback.
				if (result == ShowResult.Finished)
				{
						if (m_FinishedCallback != null)
						{
								m_FinishedCallback (true);
						}
						CGameData.Instance.SuperPoitonCount++;
				}
				else if(result == ShowResult.Failed)
				{
						if (m_FinishedCallback != null)
						{
								m_FinishedCallback (false);
						}
				}
		}

		public bool bIsReady()
		{
				if (Advertisement.IsReady ())
				{
						return true;
				}
				else
						return false;
		}
		public void Show(Action<bool> FinishCallback)
		{
				m_FinishedCallback = FinishCallback;
				// When no ad is ready, Show returns before pausing, so the game keeps running and
				// the stored callback is never called for this request.
				if (Advertisement.IsReady ())
				{
						Advertisement.Show (null, m_ShowOpt);
				}
				else
				{
						return;
				}
				Time.timeScale = 0f;
		}

}
