/*
 * Offers a revive by video ad after the hero dies, with a five-second countdown bar. In MAINGAME,
 * letting the countdown run out or cancelling steps m_CurPlayTheme back by one (never below zero),
 * closes all popups and rebuilds the in-game map; cancelling in other modes opens the FAIL popup
 * with the run's stats. Accepting hides the popup and plays a commercial if one is ready. A
 * finished ad revives the hero where they fell, while a missing or failed ad shows a notice whose
 * OK goes through the cancel path.
 */
using UnityEngine;

public class CResurrectionPopup : CPopupBase {

	public GameObject m_ScrollBarObj;
	public GameObject m_ScrollBarForeGroundObj;

	public GameObject m_ResurrectionLabelObj;
	public GameObject m_ExplainLabelObj;
	public GameObject m_CancelObj;
	public GameObject m_ViewAdsObj;

    /// <summary>
    /// Handles Esc by running the cancel path itself, then returns false.
    /// </summary>
    public override bool HideByEscKey()
    {
        OnCancelBtnClick();
        return false;
    }

    void Start () {
    }

	/// <summary>
	/// The countdown only runs in MAINGAME, and a negative m_AutoRegenTime means stopped. Example:
	/// with 2.5 s left the bar fill is 2.5 / 5 = 0.5, and the clamp keeps the fill at 0 once time
	/// passes zero.
	/// </summary>
	void Update () {
		if(CMapManager.m_Type == CMapManager.eMode.MAINGAME)
		{
			if(m_AutoRegenTime > 0)
			{
				m_AutoRegenTime -= Time.deltaTime;
				// Reaching zero triggers the same rebuild as cancelling; the timer then stays at
				// or below zero, so this runs once.
				if(m_AutoRegenTime <= 0)
				{
					CGameData.Instance.m_CurPlayTheme -= 1;
					if(CGameData.Instance.m_CurPlayTheme < 0) CGameData.Instance.m_CurPlayTheme = 0;
					CStaticValues.m_PopManager.HideAll();					
					CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT,true, false);
				}

				if(m_ScrollBarForeGroundObj != null)
				{
					float amount = m_AutoRegenTime;
					if(amount < 0) amount = 0;
					m_ScrollBarForeGroundObj.GetComponent<UISprite>().fillAmount = amount / AUTOREGAMETIME;
				}
			}
		}
	}

	readonly float	AUTOREGAMETIME = 5.0f;
	float m_AutoRegenTime  = -1.0f;

	public override void Show()
	{
		// Restarts the countdown at 5 seconds each time the popup opens.
		m_AutoRegenTime = AUTOREGAMETIME;
		if(m_ScrollBarObj != null)
		{
			m_ScrollBarObj.SetActive(true);
		}
		
		if(CGameData.Instance.m_bIsKorean == true)
		{
			m_ResurrectionLabelObj.GetComponent<UILabel>().text = "부활";
			m_ExplainLabelObj.GetComponent<UILabel>().text = "짧은 비디오를 보시고 계속하시겠습니까?";
			m_CancelObj.GetComponent<UILabel>().text = "취소";
			m_ViewAdsObj.GetComponent<UILabel>().text = "광고보기";
		}
		else
		{
			m_ResurrectionLabelObj.GetComponent<UILabel>().text = "RESURRECTION";
			m_ExplainLabelObj.GetComponent<UILabel>().text = "Are you sure you want to continue to look at a short video?";
			m_CancelObj.GetComponent<UILabel>().text = "CANCEL";
			m_ViewAdsObj.GetComponent<UILabel>().text = "View Ads";
		}
        base.Show();
        // Overrides the origin position that base.Show set.
        transform.localPosition = new Vector3(0f,-176f);
    }

	public void OnCancelBtnClick()
	{
		// Stopping the timer first keeps Update from also firing the rebuild.
		m_AutoRegenTime = -1;
		Hide();

		if(CMapManager.m_Type == CMapManager.eMode.MAINGAME)
		{
			CGameData.Instance.m_CurPlayTheme -= 1;
			if(CGameData.Instance.m_CurPlayTheme < 0) CGameData.Instance.m_CurPlayTheme = 0;
			CStaticValues.m_PopManager.HideAll();					
			CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT,true, false);
		}
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.FAIL].Show(CGameData.Instance.m_GainCoinCnt, CGameData.Instance.m_GainGemCnt, CGameData.Instance.m_KillMobCnt, CHero.m_KillMob);
        }
        CAdmobManager.Instance.Hide();
    }

	public void OnOkBtnClick()
	{
		// The timer is stopped and the popup and banner are hidden before the ad is shown.
		m_AutoRegenTime = -1;
		Hide();
		CAdmobManager.Instance.Hide();

        if (CCommercialManager.Instance.bIsReady())
        {
            CCommercialManager.Instance.Show(OnCommercialCallback);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean == true)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "광고가 다 소진 되었거나\n\r네트워크가 불안정합니다.\n\r다음에 다시 시도 하세요.", OnFailCallback);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "spant all advertisement or network is not good. try to again.", OnFailCallback);
            }
        }
    }
    
    public void OnFailCallback(bool result)
    {
        OnCancelBtnClick();
    }

    /// <summary>
    /// In auto mode, an idle hero is set moving again and the power potion is created 300 ahead
    /// with 300 as the second argument; otherwise it is created 150 ahead with 0. CheckLastMobKill
    /// then runs with the revived hero.
    /// </summary>
    public void OnCommercialCallback(bool bIsVisible)
    {
        if (bIsVisible)
        {
            CStaticValues.m_Hero.ResurrectionFromThisPos();
            if (CGameData.Instance.m_bIsAutoMode && CStaticValues.m_Hero.Action == CObjBase.eAction.IDLE)
            {
                CStaticValues.m_Hero.Action = CObjBase.eAction.MOVE;
            }

            if (CGameData.Instance.m_bIsAutoMode)
            {
                CStaticValues.m_CoinManager.CreatePotion(new Vector2(CStaticValues.m_Hero.CurPos.x + 300, CStaticValues.m_Hero.CurPos.y), 300, CPotions.ePotionType.POWER, CStaticValues.m_Hero);
            }
            else
            {
                CStaticValues.m_CoinManager.CreatePotion(new Vector2(CStaticValues.m_Hero.CurPos.x + 150, CStaticValues.m_Hero.CurPos.y), 0, CPotions.ePotionType.POWER, CStaticValues.m_Hero);
            }

            CStaticValues.m_MapManager.CheckLastMobKill(CStaticValues.m_Hero);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean == true)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "실패 하였습니다.", OnFailCallback);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Failed.", OnFailCallback);
            }
        }
    }
}
