/*
 * Offers an artifact slot extension for 100 rune stones. Init writes the localized labels and the
 * level text, and enables the buy button only when ArtiGem covers the cost. The button opens a
 * confirm popup whose callback spends the gems, raises m_RuneSlotExtendLevel, saves and rebuilds
 * the artifact page.
 */
using UnityEngine;

public class CArtiExtendItem : MonoBehaviour
{
    public GameObject m_LevelLabelObj;
    public GameObject m_BuyBtn;
    public GameObject m_TitleObj;
    public GameObject m_BotObj;

    /// <summary>
    /// The cost in ArtiGem, used by Init's check, the prompt text and the deduction, so all three
    /// stay in step.
    /// </summary>
    private int m_NeedRuneCnt = 100;
    /// <summary>
    /// Shown as the maximum in the level label, for example "LV. 3 / 15"; it is static, so every
    /// instance shares it.
    /// </summary>
    static public int artiExtendCnt = 15;

    public void Init()
    {

        if (CGameData.Instance.m_bIsKorean)
        {
            m_TitleObj.GetComponent<UILabel>().text = "[ffff00]유물 확장권";
            m_BotObj.GetComponent<UILabel>().text = "유물 저장공간";
        }
        else
        {
            m_TitleObj.GetComponent<UILabel>().text = "[ffff00]Artifacts Slot Extend";
            m_BotObj.GetComponent<UILabel>().text = "Artifacts Slot";
        }
        m_LevelLabelObj.GetComponent<UILabel>().text = "LV. " + CGameData.Instance.m_RuneSlotExtendLevel + " / " + artiExtendCnt;
        Visible(CGameData.Instance.ArtiGem >= m_NeedRuneCnt);
    }

    public void Visible(bool bIsVisible)
    {
        // Disabling the UIButton stops clicks, and SetState makes the button's look match.
        m_BuyBtn.GetComponent<UIButton>().enabled = bIsVisible;
        if (!bIsVisible)
        {
            m_BuyBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
        }
        else
        {
            m_BuyBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
        }
    }

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    #region 콜백 함수들
    public void OnExtendBtnClick()
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "룬스톤" + m_NeedRuneCnt + "개를 이용하여\n\r확장 하시겠습니까?", OnArtiExtendCallback);
        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Would you like to expand using the runestone " + m_NeedRuneCnt + "?", OnArtiExtendCallback);
        }
    }

    public void OnArtiExtendCallback(bool bIsResult)
    {
        // Cancel does nothing; on OK the cost is taken through the MinusArtiGem setter before the
        // save, and the artifact page's Init rebuilds it.
        if (bIsResult)
        {
            CGameData.Instance.MinusArtiGem = m_NeedRuneCnt;
            CGameData.Instance.m_RuneSlotExtendLevel++;
            CGameData.Instance.CalAchievement();
            CGameData.Instance.Save();
            CStaticValues.m_ArtiPage.Init();
        }
    }
    #endregion

}
