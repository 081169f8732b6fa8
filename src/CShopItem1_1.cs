/*
 * Offers a reward box for watching an ad, gated by the BOX timer kept in CGameData. Init binds
 * that timer to the time label and the button with (1, 0, 0) and sets the button from the timer's
 * ready state, while Update ticks the timer every frame. A click while the timer is ready and an
 * ad is available shows the ad. On success, OnCommercialCallback opens the box popup, turns the
 * button off, restarts the timer and schedules notification 6.
 */
using UnityEngine;

public class CShopItem1_1 : MonoBehaviour 
{
    public GameObject m_TimeLabel;
    public GameObject m_BntObj;

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        CGameData.Instance[CGameData.eTimer.BOX].Tick();
	}

	public void OnCommercialCallback(bool bIsVisible)
    {
        if (bIsVisible)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.BOXOPEN].Show();
            Visible(false);
            // Uses the same duration as Init and as the notification scheduled below.
            CGameData.Instance[CGameData.eTimer.BOX].Start(1, 0, 0);
            if (CGameData.Instance.m_bIsKorean)
                CNotiManager.AddNoti(6, "진격의용사", "에픽아이템을 뽑으세요!!", "용사님!!", 1, 0, 0);
            else
                CNotiManager.AddNoti(6, "The Lancer Attack", "Earn your epic items", "Hurry!!", 1, 0, 0);
            
            
            CGoogleAnalyticsManager.Instance.SendEvent("광고보기", "광고상자");
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "실패 하였습니다.", null);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Failed.", null);
        }
    }

    public void Visible(bool bIsVisible)
    {
        m_BntObj.GetComponent<UIButton>().enabled = bIsVisible;
        if (bIsVisible == false)
            m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
        else
            m_BntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);

        m_TimeLabel.SetActive(!bIsVisible);
    }

    public void Init()
    {
        CGameData.Instance[CGameData.eTimer.BOX].Init(m_TimeLabel, m_BntObj, 1, 0, 0);
        // Syncs the button with the timer right after binding, so a ready timer shows an enabled
        // button and otherwise shows the countdown label.
        Visible(CGameData.Instance[CGameData.eTimer.BOX].isReady);
    }

    public void OnFirstBtnClick()
    {
        // Clicks are ignored while the timer is not ready, and no popup explains why.
        if (CGameData.Instance[CGameData.eTimer.BOX].isReady == false)
            return;

        if (CCommercialManager.Instance.bIsReady())
        {
            CCommercialManager.Instance.Show(OnCommercialCallback);
            CGoogleAnalyticsManager.Instance.SendEvent("광고보기", "광고상자");
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "광고가 다 소진 되었거나\n\r네트워크가 불안정합니다.\n\r다음에 다시 시도 하세요.", null);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "spant all advertisement or network is not good. try to again.", null);
        }
    }
}
