/*
 * Sells gold for a fixed 400 gems, with the gold amount scaled by the number of opened themes.
 * Init computes the amount, fills both labels and enables the button only if Cash covers the
 * price. OnClicked asks for confirmation through an OK/Cancel popup, and BuyCallback applies the
 * trade.
 */
using UnityEngine;

public class CShopItem2 : MonoBehaviour 
{
    int m_GemCnt = 400;
    int m_GoldCnt;
    public GameObject m_GemLabelObj;
    public GameObject m_BntObj;
    public GameObject m_GoldLabel;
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
        // For example, 3 opened themes give (3+1)*5000 = 20000 gold.
        m_GoldCnt = (CGameData.Instance.m_OpendThemeCnt + 1) * 5000;
        m_GoldLabel.GetComponent<UILabel>().text = "+ "+m_GoldCnt.ToString();
        m_GemLabelObj.GetComponent<UILabel>().text = m_GemCnt.ToString();
        CheckHaveEnoughMoney();
    }
    public void CheckHaveEnoughMoney()
    {
        long m_GemObj = CGameData.Instance.Cash;
        // A balance exactly equal to the price counts as enough.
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
        if (CGameData.Instance.m_bIsKorean)
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, m_GemCnt.ToString()+"개의 보석을 소비하여\n\r"+m_GoldCnt+"골드를 구매하시겠습니까?", BuyCallback);
        else
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Are you sure you want to spend "+ m_GemCnt.ToString()+" to buy "+m_GoldCnt+" Gold Gem?", BuyCallback);
    }
    public void BuyCallback(bool result)
    {
        // Only a true result from the OK/Cancel popup trades; any other result leaves gold and
        // gems untouched.
        if (result == true)
        {
            // Gold is added through PlusMoney and the gem price is removed through MinusCash;
            // PlusCash is then set to 0, the same sequence that GoldCheckCallback in CShopItem3
            // ends with.
            CGameData.Instance.PlusMoney = m_GoldCnt;
            CGameData.Instance.MinusCash = m_GemCnt;
            CGameData.Instance.PlusCash = 0;
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "구매 완료", null);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Purchase completed", null);
            CGoogleAnalyticsManager.Instance.SendEvent("보석상자열기", "골드바꾸기"); 
        }
        
    }
}
