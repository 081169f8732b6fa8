/*
 * Offers two ways to refill energy: watch an ad, which is gated by the shared ENERGY cooldown
 * timer, or spend 50 gems for a full refill after a confirmation dialog. Start binds that timer to
 * the time label. Show sets the ad button's state and the localized texts, and Update re-enables
 * the button once the timer becomes ready. Results and failures are reported through the NORMAL
 * popup of the popup manager. Every reward writes directly into CGameData's energy and cash
 * values.
 */
using UnityEngine;

/*~ def. ~*/

/*~ functions ~*/
public class CBuyEnergyPopup : CPopupBase
{
	/*~ member veriables ~*/
	public GameObject m_TimeLabel;
	public GameObject m_BntObj;
	public GameObject m_ViewAdsObj;
	public GameObject m_TitleLabelObj;
	public GameObject m_FirLineExplainLabelObj;
	public GameObject m_FirLineBotLabelObj;
	public GameObject m_BotLabelObj;

	/*~ functions ~*/
	public void Start()
	{
		// Binds the ENERGY timer to the time label with the same 0, 10, 0 arguments that are
		// passed to Start when an ad reward is granted.
		CGameData.Instance[CGameData.eTimer.ENERGY].Init(m_TimeLabel, 0, 10, 0);
	}
	// on key event
	public override bool HideByEscKey() { return true; }
	/*~ update event function ~*/
	//--------------------------------------------------------------
	private void Update()
	{
		// The timer is ticked every frame so the ad button can unlock while the popup stays open.
		// This method only ever enables the button; disabling happens in Show.
		CGameData.Instance[CGameData.eTimer.ENERGY].Tick();
		if( CGameData.Instance[CGameData.eTimer.ENERGY].isReady )
		{
			m_BntObj.GetComponent<UIButton>().enabled = true;
			m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
		}
	}
	// gem buy button callback
	public void OnBuyGemClick()
	{
		Hide();
	}
	// commercial show callback
	public void OnCommercialCallback(bool bIsVisible)
	{
		if (bIsVisible)		//  활성화이면 then 
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"행동력 3개를 얻었습니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"I got three energy.");
			}
			// Adds three energy but clamps the result to MaxEnergy, so 8 remaining with a max of
			// 10 gives 10, not 11. The cooldown then restarts, so the next ad has to wait again.
			CGameData.Instance.m_RemainEnergy = Mathf.Min(CGameData.Instance.m_RemainEnergy + 3, CGameData.Instance.MaxEnergy);
			CGameData.Instance[CGameData.eTimer.ENERGY].Start(0, 10, 0);
		}
		else				// 실패면 then 
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"실패 하였습니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"failed");
            }
		}
	}
	
	// first buy callback
	public void OnFirstBtnClick()
	{
		// Ignores clicks while the cooldown is still running, whatever state the button was last
		// given.
		if (!CGameData.Instance[CGameData.eTimer.ENERGY].isReady) {
			return;
		}
		// The popup hides before the ad is requested, and the outcome arrives later through
		// OnCommercialCallback.
		Hide(); 
		if (CCommercialManager.Instance.bIsReady())
		{
			CCommercialManager.Instance.Show(OnCommercialCallback);
		}
		else
		{
			// Time.timeScale is set back to 1 before the no-ad message is shown.
			Time.timeScale = 1;
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"광고가 다 소진 되었거나\n\r네트워크가 불안정합니다.\n\r다음에 다시 시도 하세요.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"spant all advertisement or network is not good. try to again.");
			}
			return;
		}
	}
	// second buy callback
	public void OnSecondBtnClick()
	{
		Hide();
		// With less than 50 cash only a message appears. Nothing is deducted until the confirm
		// dialog passes true to BuyByGemCallback.
		if( CGameData.Instance.Cash < 50 )
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "보석이 부족합니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "you need more gem.");
			}
		}
		else
		{
			Time.timeScale = 1;

			if(CGameData.Instance.m_bIsKorean)
			{				
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL,"보석 50개를 이용하여\n\r행동력을 전부 충전하시겠습니까?",BuyByGemCallback);
		            }
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "do you want to charge energe all by use 50ea gem? ", BuyByGemCallback);
			}
		}
	}
	/// <summary>
	/// On true it deducts 50 gems through the MinusCash setter and fills energy to MaxEnergy,
	/// however much was left. Cash is not checked again here; that check happened when the dialog
	/// opened.
	/// </summary>
	public void BuyByGemCallback(bool result)
	{
		if(result)
		{
			CGameData.Instance.MinusCash = 50; // 보석 50 마이너스
			CGameData.Instance.m_RemainEnergy = CGameData.Instance.MaxEnergy;
		}
	}
	public void BuyGemCallback(bool result)
	{
		if(result)
		{
		}
	}
	// close button click callback
	public void OnClose()
	{
		Hide();
	}
	// popup show
	public override void Show()
	{
        base.Show();
		// The ad button's state is set from the timer each time the popup opens; Update only
		// handles the later change to ready.
		if(!CGameData.Instance[CGameData.eTimer.ENERGY].isReady)
		{
			m_BntObj.GetComponent<UIButton>().enabled = false;
			m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
		}
		else
		{
			m_BntObj.GetComponent<UIButton>().enabled = true;
			m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
		}
		if(CGameData.Instance.m_bIsKorean)
		{
			m_ViewAdsObj.GetComponent<UILabel>().text = "광고보기";
			m_TitleLabelObj.GetComponent<UILabel>().text = "행동력 구입";
			m_FirLineExplainLabelObj.GetComponent<UILabel>().text = "짧은 비디오를 보시면 행동력를 획득하실 수 있어요!!";
			m_FirLineBotLabelObj.GetComponent<UILabel>().text = "행동력 + 3";
			m_BotLabelObj.GetComponent<UILabel>().text = "행동력 + MAX";
		}
		else
		{
			m_ViewAdsObj.GetComponent<UILabel>().text = "View Ads";
			m_TitleLabelObj.GetComponent<UILabel>().text = "BUY ENERGY";
			m_FirLineExplainLabelObj.GetComponent<UILabel>().text = "You can also obtain the energy you see a short video";
			m_FirLineBotLabelObj.GetComponent<UILabel>().text = "ENERGY[-] + 3";
			m_BotLabelObj.GetComponent<UILabel>().text = "ENERGY + MAX";
		}	
	}
}
