/*
 * Drives one artifact row. SetData fills the name, option text, price and icon from a
 * CArtifactBase and hides the upgrade button at level 5. Upgrading spends ArtiGem, raises the
 * level and runs SetData again. Selling goes through a confirm popup whose callback removes the
 * artifact, refunds 2 gems and takes the row off the artifact page. Both paths call SetHeroStatus
 * so hero stats follow the change, and CheckHaveEnoughMoney colors the price and turns the button
 * on or off against the current gem count.
 */
using System.Collections.Generic;
using UnityEngine;

public class CArtiFactItemManager : MonoBehaviour
{
    public GameObject m_NameLabelObj;
    public GameObject m_FirstLineLabelObj;
    public GameObject m_SecLineLabelObj;
    public GameObject m_IconBackObj;
    public GameObject m_IconObj;
    public GameObject m_ButtonObj;
    public GameObject m_CoinStrObj;
    /// <summary>
    /// The artifact this row shows; only SetData assigns it, so SetData must run before any button
    /// or money check.
    /// </summary>
    private CArtifactBase m_Aritface;
    

    public string Name
    {
        get
        {
            return m_NameLabelObj.GetComponent<UILabel>().text;
        }
    }	

    public void CheckHaveEnoughMoney()
    {
        int nextprice = m_Aritface.GetNextPrice();

        // With too few gems the button is disabled and the price turns red; a gem count equal to
        // the price counts as enough.
        if (nextprice > CGameData.Instance.ArtiGem)
        {
            m_ButtonObj.GetComponent<UIButton>().enabled = false;
            m_ButtonObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
            m_CoinStrObj.GetComponent<UILabel>().color = Color.red;
        }
        else
        {
            m_ButtonObj.GetComponent<UIButton>().enabled = true;
            m_ButtonObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            m_CoinStrObj.GetComponent<UILabel>().color = new Color(75 / 255.0f, 200 / 255.0f, 65 / 255.0f);
        }
    }

    public string MakeOptionStr(int type, float per)
    {
        // The Korean and English tables share one index order, and type must be 0 to 11; indices 2
        // and 9 both read as gold find. Example: type 3 with per 5 gives the HP label followed by
        // " +5%".
        string[] initStr = new string[12]
        {
            "물약회복량",
            "강인함",
            "골드획득량",
            "체력",
            "방어력",
            "이동속도",
            "크리티컬데미지",
            "보석드랍률",
            "행운",
            "골드획득량",
            "공격력",
            "몬스터리젠시간"
        };

        string[] initStr2 = new string[12]
        {
            "Potion Regeneration",
            "Strong",
            "Gold Find ",
            "HP",
            "Defence",
            "Move Speed",
            "Critical Damage",
            "Gem Find",
            "Lucky",
            "Gold Find",
            "Damage",
            "Mob RegenTime"
        };

        string result;
        if (CGameData.Instance.m_bIsKorean)
        {
            result = "[878CA6]" + initStr[type] +  "[-] +" + per;
        }
        else
        {
            result = "[878CA6]" + initStr2[type] + "[-] +" + per;
        }
       
        result += "%";
        return result;
    }

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void SetData(CArtifactBase data)
    {
        m_Aritface = data;
        m_NameLabelObj.GetComponent<UILabel>().text = data.GetName();
        m_FirstLineLabelObj.GetComponent<UILabel>().text = MakeOptionStr((int)data.m_Type, data.GetAmount());
        m_CoinStrObj.GetComponent<UILabel>().text = data.GetNextPrice().ToString();

        // Sprite names always have two digits: type 7 gives artifact_07 and type 11 gives
        // artifact_11.
        if ((int)data.m_Type < 10)
        {
            m_IconObj.GetComponent<UISprite>().spriteName = "artifact_0" + (int)data.m_Type;
        }
        else
        {
            m_IconObj.GetComponent<UISprite>().spriteName = "artifact_" + (int)data.m_Type;
        }

        
        // Level 5 is also the cap checked in OnUpgradeBtnClick; nothing here turns the button back
        // on.
        if (data.m_Level == 5)
        {
            m_ButtonObj.SetActive(false);
        }
    }
    #region 버튼 콜백 함수들 UpgradeBtn
    public void OnUpgradeBtnClick()
    {        
        if (m_Aritface.m_Level < 5)
        {
            // The price is read before the level rises, so the charge is the price shown for the
            // current level; SetData then shows the next level's price.
            int price = m_Aritface.GetNextPrice();
            if (CGameData.Instance.ArtiGem >= price)
            {
                m_Aritface.m_Level++;
                SetData(m_Aritface);
                CGameData.Instance.MinusArtiGem = price;
                CHeroInfo.Instance.SetHeroStatus(true);
            }
        }
    }

    public void SellCallback(bool result)
    {
        if (result)
        {
            // Runs only after the user confirms in the popup that OnSellClick opens.
            CHeroInfo.Instance.RemoveArtiFact(m_Aritface);
            CGameData.Instance.PlusArtiGem = 2;
            CStaticValues.m_ArtiPage.Remove(this);
            CHeroInfo.Instance.SetHeroStatus(true);
        }
    }

    public void OnSellClick()
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, m_NameLabelObj.GetComponent<UILabel>().text + "\n\r유물을 판매 하시겠습니까?", SellCallback);
        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, m_NameLabelObj.GetComponent<UILabel>().text + "\n\rDo you want o sale Artifact.?", SellCallback);
        }       
    }
    #endregion
}
