/*
 * One gem-priced shop entry that is either a super potion pack or an advanced box, depending on
 * m_bIsNormal. Init settles the price and calls CheckHaveEnoughMoney, which enables the button
 * only when Cash is at least that price. OnClicked shows an OK/Cancel prompt, and the chosen
 * callback deducts gems and grants the goods.
 */
using UnityEngine;

public class CShopItem3 : MonoBehaviour 
{
    /// <summary>
    /// In the shown code this is used only as text for analytics events, through m_Type.
    /// </summary>
    public enum eboxType : int
    {
        NORMAL=0,
        WEAPON,
        SHIELD,
        HEAD,
        ARMOR
    }
    /// <summary>
    /// Price of the potion pack; Init copies it into m_GemCnt when m_bIsNormal is set, so m_GemCnt
    /// keeps 300 only for the box.
    /// </summary>
    int gem = 100;
    public bool m_bIsNormal = true;
    int m_GemCnt = 300;
    public GameObject m_GemLabelObj;
    public GameObject m_BntObj;
    public eboxType m_Type;
    // Use this for initialization
	void Start () 
    {
	}

    // Update is called once per frame
	void Update () 
    {
    }

    public void Init()
    {
        if(m_bIsNormal)
        {
            m_GemCnt = gem;
        }
        m_GemLabelObj.GetComponent<UILabel>().text = m_GemCnt.ToString();
        CheckHaveEnoughMoney();
    }
    public void CheckHaveEnoughMoney()
    {
        long m_GemObj;
        m_GemObj = CGameData.Instance.Cash;

        // A balance exactly equal to the price counts as affordable.
        if (m_GemObj < m_GemCnt)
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

    public void OnClicked()
    {
        if (m_bIsNormal == true)
        {
            // The prompt writes the literal 100, which equals gem, rather than m_GemCnt.
            if (!CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Using the" + 100 + "Do you want to buy the 10 Super Potion?", NormalCheckCallback);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "보석" + 100 + "개를 이용하여 슈퍼물약 10개를 구입하시겠습니까?", NormalCheckCallback);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "보석 " + m_GemCnt.ToString()+"개를 사용하여\n\r[27bdfc]고급 상자[ffffff]를 열겠습니까?", GoldCheckCallback);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Would you open the Advanced Box using a "+m_GemCnt+"Gem?", GoldCheckCallback);
        }
    }

    public void NormalCheckCallback(bool result)
    {
        if (result == false)
            return;
        // Deducts the literal 100 rather than m_GemCnt, then grants 10 potions, rechecks the
        // button against the lowered balance and saves.
        CGameData.Instance.MinusCash = 100;
        CGameData.Instance.SuperPoitonCount += 10;
        CheckHaveEnoughMoney();
        CGameData.Instance.Save();
        CGoogleAnalyticsManager.Instance.SendEvent("슈퍼물약 구매", m_Type.ToString());
        if (CGameData.Instance.m_bIsKorean)
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "슈퍼물약 10개획득", null);
        else
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "gain 10 Super Potion", null);
    }

    public void GoldCheckCallback(bool result)
    {
        if (result == false)
            return;
        // Gems are taken before the box popup opens, and the popup is shown with false.
        CGameData.Instance.MinusCash = m_GemCnt;
        CGameData.Instance.PlusCash = 0;
        CStaticValues.m_PopManager[CPopupManager.ePopup.BOXOPEN].Show(false);   
        
        CGoogleAnalyticsManager.Instance.SendEvent("보석상자열기", m_Type.ToString()); 
    }
}
