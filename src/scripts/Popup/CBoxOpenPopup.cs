/*
 * Shows a gear item rolled from a box. Each Show overload sets the title, asks
 * CDataManager.GetItem for a UNIQUE-grade item at the current MobLevel, then fills in the name,
 * the three stat labels, the icon, the sub-option text and three comparison bars. Each bar shows
 * the stat of the equipped gear of the same type, the new item's stat and the largest value for
 * that type. The bool overload picks a normal or advanced title and a random gear type. The int
 * overload fixes the type from its index. The parameterless overload uses the advertising title
 * and a random type. Start caches the label components that every Show overload writes to, so Show
 * must not run before Start.
 */
using UnityEngine;

public class CBoxOpenPopup : CPopupBase {
    public GameObject m_OkObj;
    public GameObject m_NameObj;
    /// <summary>
    /// One object per gear type, indexed by data.type in eGears order; only the entry for the
    /// rolled type stays active.
    /// </summary>
    public GameObject[] m_IconObj;
    /// <summary>
    /// Needs at least three entries, because every Show overload writes indices 0, 1 and 2.
    /// </summary>
    public GameObject[] m_LeftLabelObj;
    public GameObject m_DamageBarObj, m_PowerBarObj, m_CirticalBarObj;
    public GameObject m_BotLabelObj;

    public GameObject m_TitleLabelObj;

    UILabel m_Name;
    UILabel[] m_LeftLabel;
    UISprite[] m_Icon;

    /// <summary>
    /// Entry 0 is shown for normal, per-type and advertising boxes, and entry 1 only for advanced
    /// boxes.
    /// </summary>
    public GameObject[] m_TopIcon = new GameObject[2];

    /// <summary>
    /// m_Name and m_LeftLabel are assigned only here, so a Show call before Start would dereference
    /// null fields.
    /// </summary>
    void Start()
    {
        m_Name = m_NameObj.GetComponent<UILabel>();
        m_Icon = new UISprite[m_IconObj.Length];

        for (int i = 0; i < m_IconObj.Length; ++i)
            m_Icon[i] = m_IconObj[i].GetComponent<UISprite>();

        m_LeftLabel = new UILabel[m_LeftLabelObj.Length];

        for (int i = 0; i < m_LeftLabelObj.Length; ++i)
            m_LeftLabel[i] = m_LeftLabelObj[i].GetComponent<UILabel>();
    }

    public override bool HideByEscKey()
    {
        return true;
    }

    void Update()
    {

    }

    public void OnClose()
    {
        Hide();
    }

    /// <summary>
    /// Unlike the other overloads, this one also sets the OK button text and moves the popup to y =
    /// -124. The other overloads keep whatever position was last set.
    /// </summary>
    public override void Show(bool bIsNormal)
    {
        if (CGameData.Instance.m_bIsKorean == true)
        {
            m_OkObj.GetComponent<UILabel>().text = "확인";
        }
        else
        {
            m_OkObj.GetComponent<UILabel>().text = "Ok";
        }

        base.Show();
        transform.localPosition = new Vector3(0, -124);

        int fProb = Random.Range(0, 10001);

        CCSVDataLoader.ItemData data;
        CGearsInfo gear = new CGearsInfo();

        if (bIsNormal)
        {
            m_TopIcon[0].SetActive(true);
            m_TopIcon[1].SetActive(false);

            if (CGameData.Instance.m_bIsKorean == true)
                m_TitleLabelObj.GetComponent<UILabel>().text = "일반상자";
            else
                m_TitleLabelObj.GetComponent<UILabel>().text = "Normal Box";
        }
        else
        {
            m_TopIcon[1].SetActive(true);
            m_TopIcon[0].SetActive(false);

            if (CGameData.Instance.m_bIsKorean == true)
                m_TitleLabelObj.GetComponent<UILabel>().text = "고급상자";
            else
                m_TitleLabelObj.GetComponent<UILabel>().text = "Advanced box";
        }

        // Random.Range(0, 4) with int arguments excludes the max, so the type is one of 0..3.
        // GetItem fills gear through ref, including the grade and the sub-options used further
        // down.
        data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel, ref gear, true);//트루면 고정

        // Indexed by the integer value of gear.m_Grade, giving white, green and light blue for 0,
        // 1 and 2. Any grade value above 2 would throw IndexOutOfRangeException.
        Color[] colors = { Color.white, new Color(144.0f / 255.0f, 1.0f, 00.0f / 255.0f), new Color(53.0f / 255.0f, 196.0f / 255.0f, 1.0f) };

        // Colours by the grade GetItem wrote into gear, not by the UNIQUE constant that was
        // requested.
        m_Name.color = colors[(int)gear.m_Grade];

        m_Name.text = data.name;

        // Sets the three stat captions and builds the sprite name as prefix plus costume index;
        // for example a weapon with costumeIdx 3 becomes "weapon_3". A type outside these four
        // cases leaves the captions and sprite from the previous showing.
        switch ((CHeroInfo.eGears)data.type)
        {
            case CHeroInfo.eGears.WEAPON:
                m_LeftLabel[0].text = "DAMAGE";
                m_LeftLabel[1].text = "POWER";
                m_LeftLabel[2].text = "CRITICAL";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "weapon_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.AROMR:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "STRONG";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName =  "armor_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.HELMET:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "AGILITY";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "helmet_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.SHIELD:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "BLOCK";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "shiled_" + data.costumeIdx;
                break;
        }

        // For example, type 2 activates m_IconObj[2] and deactivates every other icon.
        for (int i = 0; i < m_IconObj.Length; ++i)
        {
            m_IconObj[i].SetActive(data.type == i);
        }

        // Looks up the equipped gear of the same type for comparison. When it is null, all three
        // "before" values stay 0, so the bars compare against nothing.
        CGearsInfo curItem = CHeroInfo.Instance.GetEquipedGear((CHeroInfo.eGears)data.type);

        int preDamage = 0, preAttack = 0, preCritical = 0;

        if (curItem != null)
        {
            // Finds the equipped item's base data by grade, type and index, then applies its
            // upgrade count to get its current three stat values.
            CDataManager.CItemUpgradeInfo curInfo = CDataManager.Instance.GetCurItemInfo(CDataManager.Instance.GetItemByIdx(curItem.m_Grade, curItem.m_Type, curItem.m_Idx), curItem.m_UpgradeCnt);

            preDamage = curInfo.firstValue;
            preAttack = curInfo.secValue;
            preCritical = curInfo.thirdValue;
        }

        m_BotLabelObj.GetComponent<UILabel>().text = gear.GetSubOptionStr();
        m_BotLabelObj.GetComponent<UILabel>().color = colors[(int)gear.m_Grade];
        // The CDataManager indexer by type returns a collection whose largest element is the upper
        // bound for all three bars.
        CDataManager.CItemUpgradeInfo nextInfo = CDataManager.Instance[data.type].GetMaxElement();

        // The first, second and third values always feed the damage, power and critical bars in
        // that order, even for armor, helmets and shields whose captions read defence, health and
        // so on.
        m_DamageBarObj.GetComponent<CEquipScrollBar>().SetData(preDamage, data.firstValue , nextInfo.firstValue);
        m_PowerBarObj.GetComponent<CEquipScrollBar>().SetData(preAttack, data.secValue, nextInfo.secValue);
        m_CirticalBarObj.GetComponent<CEquipScrollBar>().SetData(preCritical, data.thirdValue, nextInfo.thirdValue);
    }

    /// <summary>
    /// The index sets both the title and the gear type, through a direct cast to eGears. The title
    /// switch follows 0 weapon, 1 helmet, 2 armor, 3 shield, so title and item agree only if eGears
    /// uses the same order. An index outside 0..3 leaves the previous title in place.
    /// </summary>
    public override void Show(int idx)
    {
        base.Show();

        CCSVDataLoader.ItemData data;
        CGearsInfo gear = new CGearsInfo();

        m_TopIcon[0].SetActive(true);
        m_TopIcon[1].SetActive(false);

        if (CGameData.Instance.m_bIsKorean == true)
        {
            switch (idx)
            {
                case 0:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "무기 상자";
                    break;
                case 1:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "투구 상자";
                    break;
                case 2:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "갑옷 상자";
                    break;
                case 3:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "방패 상자";
                    break;
            }
        }
        else
        {
            switch (idx)
            {
                case 0:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "WEAPON BOX";
                    break;
                case 1:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "HELMET BOX";
                    break;
                case 2:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "ARMOR BOX";
                    break;
                case 3:
                    m_TitleLabelObj.GetComponent<UILabel>().text = "SHIELD BOX";
                    break;
            }
        }

        // Luck raises the base 2 by a percentage and is capped at 20. For example, Lucky 50 gives
        // 2 + 2 × 50 / 100 = 3, and Lucky 900 would give 20 and stays at the cap.
        float fProb = 2.0f;
        fProb += fProb * CHeroInfo.Instance.m_Lucky / 100.0f;
        if (fProb > 20.0f)
            fProb = 20.0f;

        data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)idx, CGameData.Instance.MobLevel, ref gear, true);//트루면 고정

        // Uses the fixed light-blue colour here and for the bottom label, whatever grade GetItem
        // returns.
        m_Name.color = new Color(53.0f / 255.0f, 196.0f / 255.0f, 1.0f);

        m_Name.text = data.name;

        switch ((CHeroInfo.eGears)data.type)
        {
            case CHeroInfo.eGears.WEAPON:
                m_LeftLabel[0].text = "DAMAGE";
                m_LeftLabel[1].text = "POWER";
                m_LeftLabel[2].text = "CRITICAL";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "weapon_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.AROMR:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "STRONG";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "armor_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.HELMET:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "AGILITY";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "helmet_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.SHIELD:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "BLOCK";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "shiled_" + data.costumeIdx;
                break;
        }

        for (int i = 0; i < m_IconObj.Length; ++i)
        {
            m_IconObj[i].SetActive(data.type == i);
        }

        CGearsInfo curItem = CHeroInfo.Instance.GetEquipedGear((CHeroInfo.eGears)data.type);

        int preDamage = 0, preAttack = 0, preCritical = 0;

        if (curItem != null)
        {
            CDataManager.CItemUpgradeInfo curInfo = CDataManager.Instance.GetCurItemInfo(CDataManager.Instance.GetItemByIdx(curItem.m_Grade, curItem.m_Type, curItem.m_Idx), curItem.m_UpgradeCnt);

            preDamage = curInfo.firstValue;
            preAttack = curInfo.secValue;
            preCritical = curInfo.thirdValue;
        }

        m_BotLabelObj.GetComponent<UILabel>().text = gear.GetSubOptionStr();
        m_BotLabelObj.GetComponent<UILabel>().color = new Color(53.0f / 255.0f, 196.0f / 255.0f, 1.0f);
        CDataManager.CItemUpgradeInfo nextInfo = CDataManager.Instance[data.type].GetMaxElement();

        m_DamageBarObj.GetComponent<CEquipScrollBar>().SetData(preDamage, data.firstValue, nextInfo.firstValue);
        m_PowerBarObj.GetComponent<CEquipScrollBar>().SetData(preAttack, data.secValue, nextInfo.secValue);
        m_CirticalBarObj.GetComponent<CEquipScrollBar>().SetData(preCritical, data.thirdValue, nextInfo.thirdValue);
    }

    /// <summary>
    /// Advertising box. It follows the same flow as the bool overload, but it leaves the OK text
    /// and the popup position unchanged.
    /// </summary>
    public override void Show()
    {
        base.Show();

        CCSVDataLoader.ItemData data;
        CGearsInfo gear = new CGearsInfo();

        m_TopIcon[0].SetActive(true);
        m_TopIcon[1].SetActive(false);

        if (CGameData.Instance.m_bIsKorean == true)
            m_TitleLabelObj.GetComponent<UILabel>().text = "광고상자";
        else
            m_TitleLabelObj.GetComponent<UILabel>().text = "Advertising box";

        // Same capped luck formula as in Show(int).
        float fProb = 2.0f;
        fProb += fProb * CHeroInfo.Instance.m_Lucky / 100.0f;
        if (fProb > 20.0f)
            fProb = 20.0f;

        // An int range with max 101 yields 0..100 inclusive.
        int fProb2 = Random.Range(0, 101);

        data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel, ref gear, true);//트루면 고정

        Color[] colors = { Color.white, new Color(144.0f / 255.0f, 1.0f, 00.0f / 255.0f), new Color(53.0f / 255.0f, 196.0f / 255.0f, 1.0f) };

        m_Name.color = colors[(int)gear.m_Grade];

        m_Name.text = data.name;

        switch ((CHeroInfo.eGears)data.type)
        {
            case CHeroInfo.eGears.WEAPON:
                m_LeftLabel[0].text = "DAMAGE";
                m_LeftLabel[1].text = "POWER";
                m_LeftLabel[2].text = "CRITICAL";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "weapon_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.AROMR:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "STRONG";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "armor_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.HELMET:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "AGILITY";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "helmet_" + data.costumeIdx;
                break;
            case CHeroInfo.eGears.SHIELD:
                m_LeftLabel[0].text = "DEFENCE";
                m_LeftLabel[1].text = "HEALTH";
                m_LeftLabel[2].text = "BLOCK";

                m_IconObj[data.type].GetComponent<UISprite>().spriteName = "shiled_" + data.costumeIdx;
                break;
        }

        for (int i = 0; i < m_IconObj.Length; ++i)
        {
            m_IconObj[i].SetActive(data.type == i);
        }

        CGearsInfo curItem = CHeroInfo.Instance.GetEquipedGear((CHeroInfo.eGears)data.type);

        int preDamage = 0, preAttack = 0, preCritical = 0;

        if (curItem != null)
        {
            CDataManager.CItemUpgradeInfo curInfo = CDataManager.Instance.GetCurItemInfo(CDataManager.Instance.GetItemByIdx(curItem.m_Grade, curItem.m_Type, curItem.m_Idx), curItem.m_UpgradeCnt);

            preDamage = curInfo.firstValue;
            preAttack = curInfo.secValue;
            preCritical = curInfo.thirdValue;
        }

        m_BotLabelObj.GetComponent<UILabel>().text = gear.GetSubOptionStr();
        m_BotLabelObj.GetComponent<UILabel>().color = colors[(int)gear.m_Grade];
        CDataManager.CItemUpgradeInfo nextInfo = CDataManager.Instance[data.type].GetMaxElement();

        m_DamageBarObj.GetComponent<CEquipScrollBar>().SetData(preDamage, data.firstValue, nextInfo.firstValue);
        m_PowerBarObj.GetComponent<CEquipScrollBar>().SetData(preAttack, data.secValue, nextInfo.secValue);
        m_CirticalBarObj.GetComponent<CEquipScrollBar>().SetData(preCritical, data.thirdValue, nextInfo.thirdValue);
    }
}
