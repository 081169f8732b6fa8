/*
 * Home screen page, reached through a lazy singleton, whose button handlers open popups from
 * CStaticValues.m_PopManager or external pages. The coupon, cloud, achievement and leaderboard
 * actions first check CGoogleManager.bIsConnected and show a login-required message in Korean or
 * English when it is false. GoogleCallback starts CGoogleManager.Login only on success.
 * GoogleLoginCallback then stores the login result in bIsConnected, the flag those checks read.
 * Init runs the base Init and then SetLanguage, both empty here.
 */
using UnityEngine;

public class CHomePage : CBasePage 
{
	enum elabelType
	{
		DAMAGE,
		DEFENCE,
		CRI,
		CRIDAMAGE,
		DODGE,
		BLOCK,
		SPEED,
		LUCK,
		HP,
		STRONG,
		REGENTIME,
		GEM,
		RUNE,
		POWER,

		MAX
	}

	private static CHomePage m_Instance;       //싱글톤 
	/// <summary>
	/// Finds the GameObject named "homePage" on first use and caches its CHomePage. If no such
	/// object exists it returns null without caching, so the next call searches again.
	/// </summary>
	public static CHomePage Instance
	{
		get
		{
			if (m_Instance == null)
			{
				GameObject go = GameObject.Find("homePage");

				if (go == null)
				{				
					return null;
				}
				m_Instance = go.GetComponent<CHomePage>();                                                 //new 키워드를 사용하지 않고
			}
			return m_Instance;
		}

	}


	/// <summary>
	/// One slot per elabelType value before MAX, giving 14 entries indexed by that enum.
	/// </summary>
	public GameObject[] m_LabelObjects = new GameObject[(int)elabelType.MAX];


	public GameObject	m_TalkSprObj		= null;

	public CHomePage()
	{

	}

	// Use this for initialization
	void Start () 
	{
	}	

	public override void SetLanguage ()
	{
	}

	public override void Init ()
	{
		base.Init ();

		SetLanguage ();
	}

	void Update () 
	{
	}

	/// <summary>
	/// Shows a message only when login failed; a successful result produces no popup.
	/// </summary>
	public void FacebookLoginCallback(bool result)
	{
		if(result == false)
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "로그인에 실패하였습니다.\n\r다음에 다시 시도 하세요", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "fail logein.\n\rtry to again next time", null);
			}
		}
	}

	/// <summary>
	/// Reports both success and failure, each in the current language.
	/// </summary>
	public void SendScreenShotCallback(bool result)
	{
		if(result) 
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "성공하였습니다.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "It was successful.", null);
			}

		}
		else
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "실패하였습니다.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Failed.", null);
			}
		}
	}
	
	/// <summary>
	/// The coupon popup requires a Google connection. Otherwise the login-required message is
	/// shown, and its Korean text also gives cache-clearing steps.
	/// </summary>
	public void OnCouponBtnClick()
	{
		if(CGoogleManager.Instance.bIsConnected)
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.COUPON].Show();
		}
		else 
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "구글 로그인이 필요합니다.\n\r이미 로그인이 된경우 폰>>옵션>>어플리케이션>>Google Play 서비스>>캐시지우기를 실행한후 게임을 다시 실행해주십시오.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Google login is required..", null);
			}
		}
	}

	/// <summary>
	/// The flag is set before any popup, so later button checks see the new state even while the
	/// message is still open.
	/// </summary>
	public void GoogleLoginCallback(bool result)
	{
		CGoogleManager.Instance.bIsConnected = result;

		if(result == true)
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "구글 로그인에 성공하였습니다.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Google Login succeeded.", null);
			}
		}
		else
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "구글 로그인에 실패하였습니다.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Google Login failed.", null);
			}
		}
	}


	/// <summary>
	/// Only a true result leads to a Login attempt, whose outcome arrives in GoogleLoginCallback;
	/// false is ignored.
	/// </summary>
	public void GoogleCallback(bool result)
	{
		if (result)
		{
			CGoogleManager.Instance.Login(GoogleLoginCallback);
		}
	}

	/// <summary>
	/// Opens a different external page depending on the language flag.
	/// </summary>
	public void OnRateBtnClick()
	{
		if (CGameData.Instance.m_bIsKorean)
		{
			Application.OpenURL("https://chat.example/lancerattack");
		}
		else
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.lancerattack");
		}
	}

	public void OnCreditBtnClick()
	{
		CStaticValues.m_PopManager[CPopupManager.ePopup.CREDIT].Show();
	}

	public void OnCloudBtnClick()
	{
		if(CGoogleManager.Instance.bIsConnected)
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.CLOUD].Show();
		}
		else
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "구글 로그인이 필요합니다.\n\r이미 로그인이 된경우 폰>>옵션>>어플리케이션>>Google Play 서비스>>캐시지우기를 실행한후 게임을 다시 실행해주십시오.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Google login is required..", null);
			}
		}
	}

	public void OnOcBtnClick()
	{
		Application.OpenURL("http://social.example/lancerattack");
	}

	public void OnAchievementBtnclick()
	{
		if(!CGoogleManager.Instance.bIsConnected)
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "구글 로그인이 필요합니다.\n\r이미 로그인이 된경우 폰>>옵션>>어플리케이션>>Google Play 서비스>>캐시지우기를 실행한후 게임을 다시 실행해주십시오.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Google login is required..", null);
			}
		}
		else
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.ACHIEVEMENT].Show();
		}
	}

	/// <summary>
	/// Opens without the Google connection check that the other social popups use.
	/// </summary>
	public void OnMadangClick()
	{
		CStaticValues.m_PopManager[CPopupManager.ePopup.MADANG].Show();
	}

	public void OnHightScoreClick()
	{
		if(!CGoogleManager.Instance.bIsConnected)
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "구글 로그인이 필요합니다.\n\r이미 로그인이 된경우 폰>>옵션>>어플리케이션>>Google Play 서비스>>캐시지우기를 실행한후 게임을 다시 실행해주십시오.", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Google login is required..", null);
			}
		}
		else
		{
			CGoogleManager.Instance.ShowLeaderboardUI();
		}
	}
}
