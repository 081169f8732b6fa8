/*
 * Offers gold for watching an ad, limited by the shared COIN cooldown timer. Show computes the
 * reward as MobLevel times 100 and sets the ad button's state from the timer. The ad callback then
 * pays out that amount. The second and third purchase buttons and the gem button only hide the
 * popup.
 */
using UnityEngine;

/*~ def. ~*/

/*~ functions ~*/
public class CBuyGoldPopup : CPopupBase
{    	
	/*~ member veriable ~*/
	public GameObject m_TimeLabel;
	public GameObject m_BntObj;
	public GameObject m_TopLabelObj;
	public GameObject m_CenterLabelObj;
	public GameObject m_BotLabelObj;
	/// <summary>
	/// Gold paid for one ad. Show overwrites the starting 1000, so the callback pays whatever Show
	/// last computed.
	/// </summary>
	private int m_CommercialGold = 1000;

	/*~ functions ~*/
	//--------------------------------------------------------------
	public void Start()
	{
		
	}
	//--------------------------------------------------------------
	public void Update()
	{
		
	}
	// on key event
	public override bool HideByEscKey() { return true; }
	// commercial show callback
	public void OnCommercialCallback(bool bIsVisible)
	{
		if (bIsVisible)
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"골드 "+m_CommercialGold + "을 획득 하였습니다");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"It has earned"+ m_CommercialGold + " gold");
			}	
			// The gold is credited through the PlusMoney setter after the message has been shown.
			CGameData.Instance.PlusMoney = m_CommercialGold;
        }
        else             // 실패면 then 
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"실패 하였습니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"Failed.");
			}
		}
	}	
	/*~ buy gold button click callback ~*/
	public void OnBuyGemBtnClick()
	{
		Hide();
	}
	// first buy callback
	public void OnFirstBtnClick()
	{
        // Clicks are ignored while the COIN cooldown is running.
        if ( CGameData.Instance[CGameData.eTimer.COIN].isReady == false ) { return; }

        Hide();

        if (CCommercialManager.Instance.bIsReady())
        {
            CCommercialManager.Instance.Show(OnCommercialCallback);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"광고가 다 소진 되었거나\n\r네트워크가 불안정합니다.\n\r다음에 다시 시도 하세요.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"spant all advertisement or network is not good. try to again.");
			}
			// Returning here skips the cooldown restart below, so when no ad is available the
			// timer is not used up.
			return;
        }

        // The cooldown restarts as soon as the ad is requested, regardless of the result the
        // callback reports later.
        CGameData.Instance[CGameData.eTimer.COIN].Start(0, 5, 0);
    }
	// second buy callback
	public void OnSecondBtnClick()
	{
		Hide();
	}
	// third buy callback
	public void OnThirdBtnClick()
	{
		Hide();
	}
	// popup show
	public override void Show()
	{
        base.Show();
		// For example, MobLevel 7 gives 700, and this is the value OnCommercialCallback later pays
		// out.
		m_CommercialGold = CGameData.Instance.MobLevel*100;
		m_TopLabelObj.GetComponent<UILabel>().text =" + "+m_CommercialGold;

        // This popup has no timer tick in Update, so the button state is only refreshed when Show
        // runs.
        if ( !CGameData.Instance[CGameData.eTimer.COIN].isReady )
        {
			m_BntObj.GetComponent<UIButton>().enabled = false;
			m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
		}
		else
		{
			m_BntObj.GetComponent<UIButton>().enabled = true;
			m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
		}
	}
}
