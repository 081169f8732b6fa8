/*
 * Drives one gear row on an equipment page. The row shows the gear's name, grade color, sub
 * options, sell and upgrade prices, and three stat bars compared with the gear equipped in that
 * slot. SetData must run first: it stores the gear and the owning CEquipPageBase, looks up the
 * item data and fills the row through SetItem. The button handlers change CHeroInfo and CGameData,
 * then hand back to the parent page. The page removes this row after a sale, rebuilds every row
 * after an equip, or refreshes all rows after an upgrade.
 */
using UnityEngine;

public class CEquipItemManager : MonoBehaviour
{
    public GameObject m_SellMoneyObj;
    public GameObject m_UpgradeMoneyObj;
    public GameObject m_NameObj;
    public GameObject m_OptionObj;
    public GameObject m_UpgradeBtnObj;
    public GameObject m_UpgradeRootObj;
    public GameObject m_EtcBtnsObj;
    public GameObject m_DamageBarObj;
    public GameObject m_PowerBarObj;
    public GameObject m_CirticalBarObj;
    public GameObject m_IconObj;

    /// <summary>
    /// Gear slot of this row; it indexes CHeroInfo's per-slot gear lists.
    /// </summary>
    public CHeroInfo.eGears m_Type;
    public GameObject m_BackObj;

    /// <summary>
    /// The gear instance shown; its m_bIsSelected flag marks the equipped one.
    /// </summary>
    public CGearsInfo m_GearInfo;
    public CEquipPageBase m_Parent;

    /// <summary>
    /// Price and stats of the next upgrade level. SetItem fills it, and the upgrade handler and the
    /// money check read it.
    /// </summary>
    CDataManager.CItemUpgradeInfo m_ItemUpgradeInfo;
    /// <summary>
    /// Item table entry for the gear, looked up by grade, type and index in SetData.
    /// </summary>
    CCSVDataLoader.ItemData m_Item;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Upgrades only when the next level's price is affordable and the upgrade count is below the
    /// maximum; otherwise the click does nothing.
    /// </summary>
    public virtual void OnUpgradeButtonClick()
    {
        if(m_ItemUpgradeInfo.price <= CGameData.Instance.Money &&
            m_GearInfo.m_UpgradeCnt < CCSVDataLoader.MAX_UPGRADE_CNT)
        {
            // A negative amount through PlusMoney deducts the price.
            CGameData.Instance.PlusMoney = -m_ItemUpgradeInfo.price;
            m_GearInfo.m_UpgradeCnt++;
            UpdateItem();
            CHeroInfo.Instance.SetHeroStatus();
            // All rows of the page are refreshed, since the hero's stats and the remaining money
            // have changed.
            m_Parent.GetComponent<CEquipPageBase>().UpdateItem();
        }
    }

    /// <summary>
    /// Unique-grade gear needs confirmation through DeleteCallback; other grades are sold at once.
    /// </summary>
    public virtual void OnSellButtonClick()
    {
        if (m_GearInfo.m_Grade == CCSVDataLoader.eItemGrade.UNIQUE)
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "[35c4ff]" + m_NameObj.GetComponent<UILabel>().text + "[ffffff]\n\r장비를 판매 하시겠습니까?",
                   DeleteCallback);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "[35c4ff]" + m_NameObj.GetComponent<UILabel>().text + "[ffffff]\n\rDo you want to sale equipment.?",
                   DeleteCallback);
        }
        else
        {
            // A sale removes the gear from this slot's list, credits the item price and has the
            // parent drop this row.
            CHeroInfo.Instance.m_GearsList[(int)m_Type].Remove(m_GearInfo);
            CGameData.Instance.PlusMoney = m_Item.price;
            m_Parent.RemoveItem(this);
        }
    }

    public virtual void DeleteCallback(bool result)
    {
        if (result)
        {
            CHeroInfo.Instance.m_GearsList[(int)m_Type].Remove(m_GearInfo);
            CGameData.Instance.PlusMoney = m_Item.price;
            m_Parent.RemoveItem(this);
        }
    }

    /// <summary>
    /// Equipping rebuilds the whole page through the parent's Init, which destroys and recreates
    /// every row, this one included.
    /// </summary>
    public virtual void OnEquipButtonClick()
    {
        CHeroInfo.Instance.SetGearChange(m_Type, m_GearInfo);
        m_Parent.Init();
    }

    public virtual void UpdateItem()
    {
        if(m_GearInfo.m_UpgradeCnt == CCSVDataLoader.MAX_UPGRADE_CNT)
            m_UpgradeBtnObj.SetActive(false);

        SetItem();
        CHeroInfo.Instance.SetHeroStatus();
    }

    public virtual void SetItem()
    {
        // 다음 강화 가격 - 강화 정보 표시
        m_ItemUpgradeInfo = CDataManager.Instance.GetNextItemInfo(m_Item, m_GearInfo.m_UpgradeCnt);

        m_UpgradeMoneyObj.GetComponent<UILabel>().text = m_ItemUpgradeInfo.price.ToString();
        m_SellMoneyObj.GetComponent<UILabel>().text = m_Item.price.ToString();

        // The grade enum value indexes this array, so it covers three grades (values 0 to 2).
        Color[] gradeColor = { Color.white, new Color(144 / 255.0f, 1, 0), new Color(53 / 255.0f, 196 / 255.0f, 1) };
        m_NameObj.GetComponent<UILabel>().color = gradeColor[(int)m_GearInfo.m_Grade];

        // Upgraded gear shows its level after the name, for example "name + 3".
        if (m_GearInfo.m_UpgradeCnt > 0)
            m_NameObj.GetComponent<UILabel>().text = m_Item.name + " + " + m_GearInfo.m_UpgradeCnt;
        else
            m_NameObj.GetComponent<UILabel>().text = m_Item.name;

        int heroDamage = 0;
        int heroPower = 0;
        int heroCri = 0;

        CDataManager.CItemUpgradeInfo myItemInfo = CDataManager.Instance.GetCurItemInfo(m_Item, m_GearInfo.m_UpgradeCnt);
        // The bars are scaled to the largest upgrade entry of this item type.
        CDataManager.CItemUpgradeInfo maxItemInfo = CDataManager.Instance[m_Item.type].GetMaxElement();
        CGearsInfo heroGear = CHeroInfo.Instance.GetEquipedGear(m_Type);

        m_OptionObj.GetComponent<UILabel>().text = m_GearInfo.GetSubOptionStr();
        m_OptionObj.GetComponent<UILabel>().color = gradeColor[(int)m_GearInfo.m_Grade];

        // Sets the baseline the bars compare against. For the equipped gear the baseline is
        // itself, so no arrows appear; otherwise it is the equipped gear of this slot, or zero
        // when that slot is empty.
        if (m_GearInfo.m_bIsSelected)
        {
            heroDamage = myItemInfo.firstValue;
            heroPower = myItemInfo.secValue;
            heroCri = myItemInfo.thirdValue;
        }
        else
        {
            if(heroGear != null)
            {
                CDataManager.CItemUpgradeInfo heroItemInfo = CDataManager.Instance.GetCurItemInfo(CDataManager.Instance.GetItemByIdx(heroGear.m_Grade, heroGear.m_Type, heroGear.m_Idx), heroGear.m_UpgradeCnt);
                heroDamage = heroItemInfo.firstValue;
                heroPower = heroItemInfo.secValue;
                heroCri = heroItemInfo.thirdValue;
            }
        }

        //데미지, 파워, 치명타
        m_DamageBarObj.GetComponent<CEquipScrollBar>().SetData(heroDamage, myItemInfo.firstValue, maxItemInfo.firstValue);
        m_PowerBarObj.GetComponent<CEquipScrollBar>().SetData(heroPower, myItemInfo.secValue, maxItemInfo.secValue);
        m_CirticalBarObj.GetComponent<CEquipScrollBar>().SetData(heroCri, myItemInfo.thirdValue, maxItemInfo.thirdValue);

        if (m_GearInfo.m_UpgradeCnt == CCSVDataLoader.MAX_UPGRADE_CNT)
            m_UpgradeBtnObj.SetActive(false);

        // Refreshes the upgrade button for the price just looked up.
        CheckEnoughtMoneyForUpgrade();
    }

    /// <summary>
    /// Disables the upgrade button and turns its price red when money is below the next upgrade
    /// price; otherwise enables it with a green price.
    /// </summary>
    public virtual void CheckEnoughtMoneyForUpgrade()
    {
        if(m_ItemUpgradeInfo.price > CGameData.Instance.Money)
        {
            m_UpgradeBtnObj.GetComponent<UIButton>().enabled = false;
            m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
            m_UpgradeMoneyObj.GetComponent<UILabel>().color = Color.red;
        }
        else
        {
            m_UpgradeBtnObj.GetComponent<UIButton>().enabled = true;
            m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            m_UpgradeMoneyObj.GetComponent<UILabel>().color = new Color(75 / 255.0f, 200 / 255.0f, 65 / 255.0f);
        }
    }

    /// <summary>
    /// Must run before the other methods, since they read m_Item, m_GearInfo and m_Parent.
    /// </summary>
    public void SetData(CGearsInfo gi, CEquipPageBase pa)
    {
        m_Parent = pa; 

        m_GearInfo = gi;

        // Rows for unequipped gear hide the upgrade controls and show the other buttons instead.
        if(!gi.m_bIsSelected)
        {
            m_UpgradeRootObj.SetActive(false);
            m_EtcBtnsObj.SetActive(true);
            
        }

        m_Item = CDataManager.Instance.GetItemByIdx(gi.m_Grade, gi.m_Type, gi.m_Idx);
        SetItem();

        // The icon sprite name is a per-type prefix plus the item's costume index; a type outside
        // these four leaves the sprite unchanged.
        switch((CHeroInfo.eGears)m_Item.type)
        {
            case CHeroInfo.eGears.WEAPON:
                m_IconObj.GetComponent<UISprite>().spriteName = "weapon_" + m_Item.costumeIdx;
                break;
            case CHeroInfo.eGears.AROMR:
                m_IconObj.GetComponent<UISprite>().spriteName = "armor_" + m_Item.costumeIdx;
                break;

            case CHeroInfo.eGears.HELMET:
                m_IconObj.GetComponent<UISprite>().spriteName = "helmet_" + m_Item.costumeIdx;
                break;

            case CHeroInfo.eGears.SHIELD:
                m_IconObj.GetComponent<UISprite>().spriteName = "shiled_" + m_Item.costumeIdx;
                break;
        }
    }
}
