/*
 * Reads pet definitions from a CSV resource into a lazily created singleton list and rolls new
 * pets, with a grade and a set of options, from that list. CPetItem is the on-screen entry for one
 * owned pet and handles upgrading, selling, equipping and showing its name and options.
 * CPetItem.SetData must run first, because it sets m_Info and m_Data, which every other CPetItem
 * method reads. m_Data comes from the manager indexer using the pet's m_Idx, which CreatePet drew
 * from the loaded list's range.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPetDataManager
{
    /// <summary>
    /// One CSV row. Name picks the Korean or English text on every read, so a language change shows
    /// up without reloading.
    /// </summary>
    public class PetData
    {
        string KorName = string.Empty;
        string EngName = string.Empty;

        public string ImgName = string.Empty;

        public int Theme = -1;

        public int Special = 0;
        
        public string IconName = string.Empty;

        /// <summary>
        /// Theme arrives as text and is parsed with Convert.ToInt32, so an empty or non-numeric
        /// theme column throws FormatException. A theme of -1 or below marks a pet without a theme.
        /// </summary>
        public PetData(string kname, string ename, string imgname, string theme, string iconname, int special)
        {
            KorName = kname;
            EngName = ename;

            ImgName = imgname;
            Theme = System.Convert.ToInt32(theme);
            IconName = iconname;
            Special = special;
        }

        public string Name
        {
            get
            {
                if (CGameData.Instance.m_bIsKorean == true)
                    return KorName;
                else
                    return EngName;
            }
        }
    }

    private static CPetDataManager m_Instance;
    List<PetData> m_PetDataList = new List<PetData>();

    /// <summary>
    /// No extra check is made; an index outside the list throws ArgumentOutOfRangeException from
    /// List.
    /// </summary>
    public PetData this[int idx]
    {
        get
        {
            return m_PetDataList[idx];
        }
    }

    /// <summary>
    /// Created and loaded on first access. Later accesses reuse the same list.
    /// </summary>
    public static CPetDataManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CPetDataManager();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Skips row 0 as a header and uses columns 1 through 6; column 0 is never read. The first
    /// empty line ends the whole load, so any rows after a blank line are ignored. Each call
    /// appends to m_PetDataList, so a second call would add every pet again.
    /// </summary>
    public void Init()
    {
        TextAsset t = Resources.Load("petData/pet") as TextAsset;
        
        string[] lines = t.text.Split('\n');

        for(int i = 1; i < lines.Length; ++i)
        {
            if (lines[i].Length == 0)
                return;

            string[] data = lines[i].Split(',');

            m_PetDataList.Add(new PetData(data[1], data[2], data[3], data[4], data[5], System.Convert.ToInt32(data[6])));
        }
    }

    /// <summary>
    /// Picks a pet uniformly from the loaded list. The grade roll is an int from 0 to 100 (101
    /// outcomes), so values 0..9 give UNIQUE (about 9.9%), 10..19 give RARE, and the rest give
    /// NORMAL. bIsCreateEpic forces UNIQUE.
    /// </summary>
    public CPetInfo CreatePet(bool bIsCreateEpic)
    {
        CPetInfo pet = new CPetInfo();
        pet.m_Idx = Random.Range(0, m_PetDataList.Count);

        float fGrade = Random.Range(0, 101);
        if (fGrade < 10 || bIsCreateEpic)//10%
        {
            pet.m_Grade = CCSVDataLoader.eItemGrade.UNIQUE;

            // Special == 1 is checked before Theme, so a special pet always gets the garbage
            // option even if it also has a theme. The second option is drawn from 2..11, because
            // the int max 12 is exclusive.
            if (m_PetDataList[pet.m_Idx].Special == 1)
            {
                CPetOptionBase DeathPet = new CPetGarbage();
                pet.m_Options.Add(DeathPet);
                pet.m_Options.Add(CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12)));
            }
            else if (m_PetDataList[pet.m_Idx].Theme >= 0)
            {
                CPetOptionBase myTheme = new CPetTheme(m_PetDataList[pet.m_Idx].Theme);
                pet.m_Options.Add(myTheme);
                pet.m_Options.Add(CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12)));
            }
            else
            {
                // Pets without a special flag or theme get two different options from 2..11. The
                // loop redraws until the second differs, which happens with 9/10 chance on each
                // try.
                CPetOptionBase firstOption = CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12));
                pet.m_Options.Add(firstOption);

                while (true)
                {
                    CPetOptionBase.ePetOption secondType = (CPetOptionBase.ePetOption)Random.Range(2, 12);

                    if (firstOption.m_Type != secondType)
                    {
                        pet.m_Options.Add(CreatePetOption(secondType));
                        break;
                    }
                }
            }

            // Tries option ids 12..23 in order, each passing with chance 11/101, and adds only the
            // first that passes, so lower ids come up more often. All twelve fail about 25% of the
            // time ((90/101)^12), and then SPEEDMAX is added instead, so a UNIQUE pet always ends
            // with three options.
            bool bIsResult = false;

            for (int i = 12; i < 24; ++i)
            {
                if (Random.Range(0, 101) <= 10)
                {
                    bIsResult = true;
                    pet.m_Options.Add(CreatePetOption((CPetOptionBase.ePetOption)i));
                    break;
                }
            }

            if (bIsResult == false)
            {
                pet.m_Options.Add(CreatePetOption(CPetOptionBase.ePetOption.SPEEDMAX));
            }
        }
        else if (fGrade < 20)//10%
        {
            // RARE gets the same two options as UNIQUE, but no third.
            pet.m_Grade = CCSVDataLoader.eItemGrade.RARE;

            if (m_PetDataList[pet.m_Idx].Special == 1)
            {
                CPetOptionBase DeathPet = new CPetGarbage();
                pet.m_Options.Add(DeathPet);
                pet.m_Options.Add(CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12)));
            }
            else if (m_PetDataList[pet.m_Idx].Theme >= 0)
            {
                CPetOptionBase myTheme = new CPetTheme(m_PetDataList[pet.m_Idx].Theme);
                pet.m_Options.Add(myTheme);
                pet.m_Options.Add(CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12)));
            }
            else
            {
                CPetOptionBase firstOption = CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12));
                pet.m_Options.Add(firstOption);

                while (true)
                {
                    CPetOptionBase.ePetOption secondType = (CPetOptionBase.ePetOption)Random.Range(2, 12);

                    if (firstOption.m_Type != secondType)
                    {
                        pet.m_Options.Add(CreatePetOption(secondType));
                        break;
                    }
                }
            }
            
        }
        else//일반펫
        {
            // NORMAL gets exactly one option: garbage, theme, or one random option from 2..11.
            pet.m_Grade = CCSVDataLoader.eItemGrade.NORMAL;

            if (m_PetDataList[pet.m_Idx].Special == 1)
            {
                CPetOptionBase DeathPet = new CPetGarbage();
                pet.m_Options.Add(DeathPet);
            }
            else if (m_PetDataList[pet.m_Idx].Theme >= 0)
            {
                CPetOptionBase myTheme = new CPetTheme(m_PetDataList[pet.m_Idx].Theme);
                pet.m_Options.Add(myTheme);
            }
            else
            {
                pet.m_Options.Add(CreatePetOption((CPetOptionBase.ePetOption)Random.Range(2, 12)));
            }            
        }        

        return pet;
    }

    /// <summary>
    /// theme is read only for THEME. Any type without a case returns null, which the caller adds to
    /// the pet's option list unchecked.
    /// </summary>
    public CPetOptionBase CreatePetOption(CPetOptionBase.ePetOption type, int theme = -1)
    {
        switch (type)
        {
            case CPetOptionBase.ePetOption.AGILITY:
                return new CPetAgility();
            case CPetOptionBase.ePetOption.AGILITYMAX:
                return new CPetAgilityMax();
            case CPetOptionBase.ePetOption.ATTACK:
                return new CPetAttack();
            case CPetOptionBase.ePetOption.BLOCK:
                return new CPetBlock();
            case CPetOptionBase.ePetOption.BLOCKEFFECT:
                return new CPetBlockEffect();
            case CPetOptionBase.ePetOption.BLOCKMAX:
                return new CPetBlockMax();
            case CPetOptionBase.ePetOption.BLOODSUCKING:
                return new CPetBloodSucking();
            case CPetOptionBase.ePetOption.CRIDAMAGE:
                return new CPetCriDamage();
            case CPetOptionBase.ePetOption.CRIMAX:
                return new CPetCriMax();
            case CPetOptionBase.ePetOption.CRITICAL:
                return new CPetCritical();
            case CPetOptionBase.ePetOption.DEFENCE:
                return new CPetDefence();
            case CPetOptionBase.ePetOption.GOLDCHANCE:
                return new CPetGoldChance();
            case CPetOptionBase.ePetOption.HEALTH:
                return new CPetHealth();
            case CPetOptionBase.ePetOption.LUCKY:
                return new CPetLucky();
            case CPetOptionBase.ePetOption.MOBWEAK:
                return new CPetMobWeak();
            case CPetOptionBase.ePetOption.SPEED:
                return new CPetSpeed();
            case CPetOptionBase.ePetOption.SPEEDMAX:
                return new CPetSpeedMax();
            case CPetOptionBase.ePetOption.SUPERAGILITYMAX:
                return new CPetSuperAgilityMax();
            case CPetOptionBase.ePetOption.SUPERBLOCKMAX:
                return new CPetSuperBlockMax();
            case CPetOptionBase.ePetOption.SUPERCIRMAX:
                return new CPetSuperCriMax();
            case CPetOptionBase.ePetOption.SUPERMOBWEAK:
                return new CPetSuperMobWeak();
            case CPetOptionBase.ePetOption.THEME:
                return new CPetTheme(theme);
            case CPetOptionBase.ePetOption.THORNS:
                return new CPetThorns();
            case CPetOptionBase.ePetOption.GARBAGE:
                return new CPetGarbage();
        }

        return null;
    }
}

public class CPetItem : CEquipItemManager
{
    private CPetInfo m_Info;
    private CPetDataManager.PetData m_Data;

    /// <summary>
    /// A fixed sale price, whatever the grade or upgrade count.
    /// </summary>
    private int m_SellPrice = 10;
    public GameObject[] m_OptionLabelObj = new GameObject[3];

    /// <summary>
    /// Upgrade cap. The name text hard-codes "/ 5", so the two must change together.
    /// </summary>
    int MAX_UPGRADE_CNT = 5;

	// Use this for initialization
	void Start () {
        
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the upgrade button once the cap is reached, redraws the texts and recomputes the
    /// hero's stats.
    /// </summary>
    public override void UpdateItem()
    {
        if (m_Info.m_UpgradeCnt == MAX_UPGRADE_CNT)
            m_UpgradeBtnObj.SetActive(false);
       
        SetItem();
        CHeroInfo.Instance.SetHeroStatus(true);
    }
    public override void OnUpgradeButtonClick()
    {
        // Cost grows with the grade's integer value: 0 gives 50, 1 gives 100, 2 gives 150.
        int nCost = 50 + ((int)m_Info.m_Grade * 50);

        // Both conditions must hold; otherwise the click does nothing and shows no message. Cash
        // equal to the cost is enough.
        if (nCost <= CGameData.Instance.Cash && m_Info.m_UpgradeCnt < MAX_UPGRADE_CNT)
        {
            CGameData.Instance.MinusCash = nCost;
            m_Info.m_UpgradeCnt++;

            UpdateItem();
            CHeroInfo.Instance.SetHeroStatus(true);
            // Refreshes this entry first, then asks the owning page to refresh, so other entries
            // see the reduced cash.
            m_Parent.GetComponent<CEquipPageBase>().UpdateItem();
        }
    }

    /// <summary>
    /// UNIQUE pets need confirmation through the popup, and DeleteCallback finishes the sale. Any
    /// other grade is sold at once, with the same price and the same removals.
    /// </summary>
    public override void OnSellButtonClick()
    {
        if(m_Info.m_Grade == CCSVDataLoader.eItemGrade.UNIQUE)
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "[35c4ff]" + m_NameObj.GetComponent<UILabel>().text + "[ffffff]\n\r장비를 판매 하시겠습니까?", DeleteCallback);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "[35c4ff]" + m_NameObj.GetComponent<UILabel>().text + "[ffffff]\n\rDo you want to sale pet.?", DeleteCallback);
        }
        else
        {
            CGameData.Instance.PlusCash = m_SellPrice;
            CHeroInfo.Instance.RemovePet(m_Info);
            m_Parent.RemoveItem(this);
        }
    }

    /// <summary>
    /// On cancel (false) nothing changes and the pet stays owned.
    /// </summary>
    public override void DeleteCallback(bool result)
    {
        if (result == true)
        {
            CHeroInfo.Instance.RemovePet(m_Info);

            CGameData.Instance.PlusCash = m_SellPrice;
            m_Parent.RemoveItem(this);
        }
    }

    /// <summary>
    /// Records the new pet, swaps the hero's visual by image name and grade, then rebuilds the
    /// parent list so every entry shows the new selection.
    /// </summary>
    public override void OnEquipButtonClick()
    {
        CHeroInfo.Instance.SetPetChange(m_Info);
        CStaticValues.m_Hero.ChangePet(m_Data.ImgName, m_Info.m_Grade);

        m_Parent.Init();
        CHeroInfo.Instance.SetHeroStatus(true);
    }

    public override void SetItem()
    {
        SetLanguage();

        if (m_Info.m_UpgradeCnt == MAX_UPGRADE_CNT)
            m_UpgradeBtnObj.SetActive(false);

        CheckEnoughtMoneyForUpgrade();
    }

    /// <summary>
    /// Equality counts as affordable, matching the &lt;= check in OnUpgradeButtonClick. The cost
    /// label turns red when the player cannot pay and green when they can.
    /// </summary>
    public override void CheckEnoughtMoneyForUpgrade()
    {
        int nCost = 50 + ((int)m_Info.m_Grade * 50);

        if (nCost > CGameData.Instance.Cash)
        {
            m_UpgradeBtnObj.GetComponent<UIButton>().enabled = false;
            m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);

            m_UpgradeMoneyObj.GetComponent<UILabel>().color = Color.red;
        }
        else
        {
            m_UpgradeBtnObj.GetComponent<UIButton>().enabled = true;
            m_UpgradeBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            m_UpgradeMoneyObj.GetComponent<UILabel>().color = new Color(75.0f / 255.0f, 200.0f / 255.0f, 65 / 255.0f);
        }
    }

    public void SetLanguage()
    {
        string[] colors = { "[ffffff]", "[90ff00]", "[35c4ff]" };

        // The NGUI colour tag comes from the grade index; for example, grade 1 at upgrade 2 gives
        // "[90ff00]" + name + " 2 / 5".
        string nameTxt = colors[(int)m_Info.m_Grade] + m_Data.Name + " "+m_Info.m_UpgradeCnt+" / 5";
        m_NameObj.GetComponent<UILabel>().text = nameTxt;

        // Shows one label per option, up to three, and hides the rest. Option text depends on the
        // upgrade count, so it is rebuilt after each upgrade.
        for (int i = 0; i < m_OptionLabelObj.Length; ++i)
        {
            if (m_Info.m_Options.Count <= i)
            {
                m_OptionLabelObj[i].SetActive(false);
            }
            else
            {
                m_OptionLabelObj[i].SetActive(true);
                m_OptionLabelObj[i].GetComponent<UILabel>().text = m_Info.m_Options[i].ToString(m_Info.m_UpgradeCnt);
                m_IconObj.GetComponent<UISprite>().spriteName = m_Data.IconName;
            }
        }

        CheckEnoughtMoneyForUpgrade();
    }

    /// <summary>
    /// Must be called before any other method of this entry. Unselected pets hide the upgrade
    /// controls and show the other buttons instead. Selected pets at the cap lose the upgrade
    /// button.
    /// </summary>
    public void SetData(CPetInfo data)
    {
        m_Info = data;
        m_Data = CPetDataManager.Instance[data.m_Idx];

        int nCost = 50 + ((int)data.m_Grade * 50);

        if (data.m_bIsSelected == false)
        {
            m_UpgradeRootObj.SetActive(false);
            m_EtcBtnsObj.SetActive(true);
        }
        else
        {
            if (data.m_UpgradeCnt == MAX_UPGRADE_CNT)
                m_UpgradeBtnObj.SetActive(false);
        }
        
        SetLanguage();

        m_UpgradeMoneyObj.GetComponent<UILabel>().text = nCost.ToString();
    }
}
