/*
 * Grants a timed active skill for watching an ad, with one component per skill type chosen by
 * m_Type. Update ticks that type's shop timer every frame, and Init binds the timer to the time
 * label and the button. OnFirstBtnClick checks that the timer is ready and that an ad is
 * available, then hands OnCommercialCallback to the ad manager. Only that callback grants the
 * reward: it extends the stored skill time, restarts the cooldown, schedules a reminder and turns
 * the button off through Visible.
 */
using UnityEngine;

public class CShopItem1 : MonoBehaviour 
{
    public GameObject m_TimeLabel;
    public GameObject m_BntObj;
    /// <summary>
    /// Cast to int to index both m_SkillTimerShop and m_SkillTime, so its value must be a valid
    /// index into both arrays.
    /// </summary>
    public CActiveSkillManager.eType m_Type;

    /// <summary>
    /// Holds 1000 only until Init runs, when it is recomputed from opened themes and gold
    /// efficiency.
    /// </summary>
    int m_CommercialGold = 1000;
	// Use this for initialization
	void Start () 
    {	
	}

    // Update is called once per frame
    void Update()
    {
        // The countdown advances only through this call, so it runs only while this component is
        // enabled and its GameObject is active.
        CGameData.Instance.m_SkillTimerShop[(int)m_Type].Tick();
    }

    public void OnCommercialCallback(bool bIsVisible)
    {
        // A true argument is treated as a completed ad and grants the reward; false only shows a
        // localized failure popup and leaves the timers and the button unchanged.
        if (bIsVisible)
        {
            CGoogleAnalyticsManager.Instance.SendEvent("광고보기", m_Type.ToString());
            if (CGameData.Instance.m_bIsKorean)
            {
                switch (m_Type)
                {
                    case CActiveSkillManager.eType.ATTACK:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "공격력 25%스킬 20분 획득", null);
                        } break;
                    case CActiveSkillManager.eType.BLOODSUCKING:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "흡혈 2%스킬 20분 획득", null);
                        } break;
                    case CActiveSkillManager.eType.CRITICAL:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "크리티컬확률 20% 크리맥스20%스킬 20분 획득", null);
                        } break;
                    case CActiveSkillManager.eType.DEFENCE:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "방어 20%스킬 20분 획득", null);
                        } break;
                    case CActiveSkillManager.eType.GOLD:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "골드획득 100%스킬 20분 획득", null);
                        } break;

                }
            }
            else
            {
                switch (m_Type)
                {
                    case CActiveSkillManager.eType.ATTACK:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "20 minutes offense power acquire 25%", null);
                        } break;
                    case CActiveSkillManager.eType.BLOODSUCKING:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "20 minutes bloodsucking acquire 2%", null);
                        } break;
                    case CActiveSkillManager.eType.CRITICAL:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "20 minutes critical and critical max acquire 2 % ", null);
                        } break;
                    case CActiveSkillManager.eType.DEFENCE:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "20 minutes defence power acquire 25%", null);
                        } break;
                    case CActiveSkillManager.eType.GOLD:
                        {
                            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "20 minutes gold chance acquire 25%", null);
                        } break;
                }
            }
            // Adds 1200 to this skill's stored time rather than overwriting it, so repeated
            // rewards stack onto whatever time remains.
            CGameData.Instance.m_SkillTime[(int)m_Type].Time += 1200;
            // Restarts the cooldown with (0, 20, 0), the same duration given to the notification
            // below, whereas Init set up the timer with (0, 10, 0).
            CGameData.Instance.m_SkillTimerShop[(int)m_Type].Start(0, 20, 0);
            // The notification ID is the type value plus 100, which gives each skill type its own
            // slot apart from the ID 6 used by CShopItem1_1.
            if (CGameData.Instance.m_bIsKorean)
                CNotiManager.AddNoti((int)m_Type + 100, "진격의용사", "스킬을 충전하세요", "용사님!!", 0, 20, 0);
            else
                CNotiManager.AddNoti((int)m_Type + 100, "The Lancer Attack", "Charge the  Skills ", "Hurry!!", 0, 20, 0);
            Visible(false);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "실패 하였습니다.", null);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Failed.", null);
        }
    }

	public void OnFirstBtnClick()
    {
        // Clicks during the cooldown are ignored silently, with no popup.
        if (CGameData.Instance.m_SkillTimerShop[(int)m_Type].isReady == false)
            return;
        if (CCommercialManager.Instance.bIsReady())
        {
            // The reward is not granted here; it waits until the ad manager invokes
            // OnCommercialCallback.
            CCommercialManager.Instance.Show(OnCommercialCallback);
            CGoogleAnalyticsManager.Instance.SendEvent("광고보기", m_Type.ToString());
            
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "광고가 다 소진 되었거나\n\r네트워크가 불안정합니다.\n\r다음에 다시 시도 하세요.", null);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "spant all advertisement or network is not good. try to again..", null);
            return;
        }
    }

    /// <summary>
    /// Keeps the button and the time label mutually exclusive, so the label is active exactly when
    /// the button is disabled and painted Disabled.
    /// </summary>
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
        CGameData.Instance.m_SkillTimerShop[(int)m_Type].Init(m_TimeLabel, m_BntObj, 0, 10, 0);
        // For example, 2 opened themes and m_GoldEfficiency 150 give (2*70+70)*150/100 = 315, and
        // the int cast truncates any fraction.
        m_CommercialGold = (int)((CGameData.Instance.m_OpendThemeCnt * 70 + 70) * CHeroInfo.Instance.m_GoldEfficiency / 100.0f);
    }
}
