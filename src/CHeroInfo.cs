/*
 * Holds the hero's skill levels, per-slot gear lists, pet list and artifact list, and the combat
 * stats derived from them, as a singleton created on first access. Element 0 of each gear list and
 * of the pet list is the equipped item when its m_bIsSelected flag is set, and the rest is
 * inventory kept in a sorted order. Methods that change equipment or artifacts call SetHeroStatus.
 * It rebuilds every derived stat from skills, equipped gear, CGameData skill timers, artifacts,
 * the front pet and resurrection items, then applies caps, pushes costumes to the hero and
 * refreshes the info panel. Save and Load use one binary order: skill levels, per-slot gear count
 * and gears, artifact count with type/level pairs, then pet count and pets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CHeroInfo
{
    /// <summary>
    /// The stat fields from here down are overwritten by SetHeroStatus, so a value written to them
    /// directly lasts only until its next run.
    /// </summary>
    public long m_Attak;
    public long m_Defence;

    public int m_Critical;
    public long m_HP;
    public int m_Speed;
    public int m_Agility;

    public float m_Lucky;
    public int m_Power;
    /// <summary>
    /// Base regeneration time that SetHeroStatus reduces by a percentage before storing it in
    /// m_RegenTime.
    /// </summary>
    private readonly int REGENTIME = 10;

/// <summary>
/// Cap on each gear-slot list and on the pet list for non-shop adds; shop adds ignore it.
/// </summary>
public static int m_InvenMaxCnt = 20;
/// <summary>
/// Artifact cap before CGameData.Instance.RuneExtendCnt is added to it in CreateArtiFact.
/// </summary>
public static int m_ArtiMaxCnt = 20;

	public int m_Block;
    public int m_CampSpeed;

    public int m_Strong;
    public int m_BlockEffect;
    public int m_DamageReduc;

    public float m_SleepChance;
    public float m_StunChance;
    public float m_SuperAttackChance;
    public float m_PotionChance;
    public float m_OneKillChance;
    public float m_BleedingChance;
    public float m_Thorns;
    public float m_BloodSucking;
    public float m_GemChance;

	public float m_RuneChance;
    public int m_MobWeak;

    /// <summary>
    /// Indexed by eSkill; SetHeroStatus turns each level into a stat through
    /// CDataManager.GetSkillAmount.
    /// </summary>
    public int[] m_SkillLevels = new int[(int)CHeroInfo.eSkill.MAX];
    /// <summary>
    /// One list per eGears slot, PET included; element 0 counts as equipped only while its
    /// m_bIsSelected is true.
    /// </summary>
    public List<CGearsInfo>[] m_GearsList = new List<CGearsInfo>[(int)CHeroInfo.eGears.MAX];
    public List<CPetInfo> m_PetList = new List<CPetInfo>();
    public List<CArtifactBase> m_ArtiList = new List<CArtifactBase>();

    public int m_MaxCri;
    public int m_MaxAgility;
    public int m_MaxBlock;
    /// <summary>
    /// Set from the front pet's options in SetHeroStatus; when several options return a positive
    /// value, the last one wins.
    /// </summary>
    public int m_RemoveItemType;

    public float m_RegenTime = 5.0f;
    public float m_CriDamage = 120.0f;

    public float m_PotionEfficiency = 100.0f;
    public float m_GoldEfficiency = 100.0f;

    /// <summary>
    /// Costume indices for the first four slots (weapon through shield), pushed to
    /// CStaticValues.m_Hero at the end of SetHeroStatus.
    /// </summary>
    public int[] m_Costume = new int[4];
    private static CHeroInfo m_Instance;

    public enum eGears
    {
        WEAPON = 0,
        HELMET = 1,
        AROMR = 2,
        SHIELD = 3,
        PET = 4,
        MAX = 5
    }
    public enum eSkill
    {
        ATTACK = 0,
        DEFENCE = 1,

        CRITICAL = 2,
        HEALTH = 3,

        SPEED = 4,
        AGILITY = 5,

        LUCKY = 6,
        STRONG = 7,

        TIME = 8,
        CRIDAMAGE = 9,

        BLOCK = 10,
        MAX = 11
    }
    /// <summary>
    /// Creates an empty list for every slot so code can index m_GearsList[type] without null
    /// checks.
    /// </summary>
    public CHeroInfo()
    {
        for (int n = 0; n < m_SkillLevels.Length; ++n)
        {
            m_SkillLevels[n] = 0;
        }
        for (int m = 0; m < m_GearsList.Length; ++m)
        {
            m_GearsList[m] = new List<CGearsInfo>();
        }
	}

	/// <summary>
	/// Rebuilds m_ArtiList in ascending m_Type order by inserting each old entry before the first
	/// entry whose type is greater or equal. Entries of equal type therefore end up in reverse
	/// order: types [2, 1, 2'] become [2], then [1, 2], then [1, 2', 2].
	/// </summary>
	public void ReplaceArtiFact()
	{
		List<CArtifactBase> newList = m_ArtiList;
		m_ArtiList = new List<CArtifactBase>();

		for (int newIndex = 0; newIndex < newList.Count; ++newIndex) {
			bool bIsSearch = false;
			for (int n = 0; n < m_ArtiList.Count; ++n) {
				if( m_ArtiList[n].m_Type >= newList[newIndex].m_Type ) {
					m_ArtiList.Insert(n, newList[newIndex]);
					bIsSearch=true;
					break;
				}
			}

			if( !bIsSearch ) {
				m_ArtiList.Add(newList[newIndex]);
			}
		}
	}

	/// <summary>
	/// Returns null and changes nothing when the list is at the cap plus RuneExtendCnt. Otherwise
	/// it creates a level-1 artifact of a random type from 0 to MAX-1, since integer Random.Range
	/// excludes the upper bound. It then inserts the artifact by type the same way ReplaceArtiFact
	/// does and recalculates stats.
	/// </summary>
	public CArtifactBase CreateArtiFact()
    {
		if( m_ArtiList.Count >= (m_ArtiMaxCnt+CGameData.Instance.RuneExtendCnt) )
			return null;//20 제한 뒀다가 나중에 확장 시킴.

		CArtifactBase arti = CArtifactFactory.Create((CArtifactBase.eArtifactType)UnityEngine.Random.Range(0, (int)CArtifactBase.eArtifactType.MAX), 1);

        bool bIsSearch= false;
        for (int n = 0; n < m_ArtiList.Count; ++n)
        {
            if (m_ArtiList[n].m_Type >= arti.m_Type)
            {
                m_ArtiList.Insert(n, arti);
				bIsSearch=true;
                break;
            }
        }
		if( !bIsSearch ) {
			m_ArtiList.Add(arti);
		}
		// Recalculates on the singleton, not necessarily on this object.
		Instance.SetHeroStatus();
        return arti;
    }

    public void RemoveArtiFact(CArtifactBase afb)
    {
        m_ArtiList.Remove(afb);
		Instance.SetHeroStatus();
    }


    /// <summary>
    /// Returns 0 when the shield slot is empty or its front item is not equipped.
    /// </summary>
    public int GetShieldDefence()
    {
        if (m_GearsList[(int)eGears.SHIELD].Count == 0)
            return 0;
        if (!m_GearsList[(int)eGears.SHIELD][0].m_bIsSelected)
            return 0;
        return m_GearsList[(int)eGears.SHIELD][0].GetOptions(CGearsInfo.eOptions.DEFENCE, eGears.SHIELD);
    }

    public void RemovePet(CPetInfo pet)
    {
        m_PetList.Remove(pet);
    }

    /// <summary>
    /// Clears the selection flag on every pet, then moves the given pet to the front and selects
    /// it. Stats are not recalculated here, so SetHeroStatus must run for the change to take
    /// effect.
    /// </summary>
    public void SetPetChange(CPetInfo pet)
    {
        for (int n = 0; n < m_PetList.Count; ++n)
        {
            m_PetList[n].m_bIsSelected = false;
        }
        pet.m_bIsSelected = true;
        m_PetList.Remove(pet);
        m_PetList.Insert(0, pet);
        pet.m_bIsSelected = true;
    }



    /// <summary>
    /// Non-shop adds are dropped silently at the cap. Shop adds skip the cap and go right after an
    /// equipped front pet or to the front. Other pets are placed in descending grade, then
    /// descending upgrade count, never ahead of an equipped pet. Example: [selected A, B grade 3
    /// upgrade 2, C grade 2] plus a grade 3 upgrade 2 pet stops at B, because upgrade 2 &gt;= 2,
    /// and is inserted at index 1.
    /// </summary>
    public void AddPet(CPetInfo pet, bool bIsFromShop)
    {
		if (!bIsFromShop && m_PetList.Count >= m_InvenMaxCnt)
			return;

        // Set to 1 below when the front pet is equipped, so the search never places a pet ahead of
        // it.
        int nStart = 0;
        if (bIsFromShop)
        {
            if (m_PetList.Count > 0 && m_PetList[0].m_bIsSelected)
            {
                m_PetList.Insert(1, pet);
            }
            else
            {
                m_PetList.Insert(0, pet);
            }
            return;
        }
        
        if (m_PetList.Count > 0 && m_PetList[0].m_bIsSelected)
        {
            nStart = 1;
        }
        for (int n = nStart; n < m_PetList.Count; ++n)
        {
            if (pet.m_Grade > m_PetList[n].m_Grade)
            {
                m_PetList.Insert(n, pet);
                return;
            }
            else if (pet.m_Grade == m_PetList[n].m_Grade && pet.m_UpgradeCnt >= m_PetList[n].m_UpgradeCnt)
            {
                m_PetList.Insert(n, pet);
                return;
            }
        }
        m_PetList.Add(pet);
    }

    /// <summary>
    /// Returns null when there are no pets or the front pet is not selected.
    /// </summary>
    public CPetInfo GetEquipedPet()
    {
        if (0 == m_PetList.Count)
            return null;
        if (!m_PetList[0].m_bIsSelected)
            return null;
        return m_PetList[0];
    }

    /// <summary>
    /// Same rule for gear: only a selected element 0 counts as equipped.
    /// </summary>
    public CGearsInfo GetEquipedGear(eGears type)
    {
        if (0 == m_GearsList[(int)type].Count)
            return null;
        if (!m_GearsList[(int)type][0].m_bIsSelected)
            return null;
        return m_GearsList[(int)type][0];
    }

    /// <summary>
    /// The type parameter is an eGears index. Non-shop adds are dropped at the cap. The list after
    /// any equipped item is kept in descending order of firstValue from the item's current upgrade
    /// info. The new gear goes before the first item whose firstValue is less than or equal to its
    /// own. Example: inventory values 50 and 30 and a new item of 40 give 50, 40, 30.
    /// </summary>
    public void AddGear(int type, CGearsInfo gear, bool bIsFromShop= false)
    {
		if (!bIsFromShop && m_GearsList[type].Count >= m_InvenMaxCnt)
			return;

        int nstart = 0;
        if (m_GearsList[type].Count > 0 && m_GearsList[type][0].m_bIsSelected)
        {
            nstart = 1;
        }

        CCSVDataLoader.ItemData itemData = CDataManager.Instance.GetItemByIdx(gear.m_Grade, gear.m_Type, gear.m_Idx);
        CDataManager.CItemUpgradeInfo cur = CDataManager.Instance.GetCurItemInfo(itemData, gear.m_UpgradeCnt);
        for (int n=nstart; n<m_GearsList[type].Count; ++n)
        {
            CCSVDataLoader.ItemData tempItemData = CDataManager.Instance.GetItemByIdx(m_GearsList[type][n].m_Grade, m_GearsList[type][n].m_Type, m_GearsList[type][n].m_Idx);
           
            CDataManager.CItemUpgradeInfo temp = CDataManager.Instance.GetCurItemInfo(tempItemData, m_GearsList[type][n].m_UpgradeCnt);
            if (temp.firstValue <= cur.firstValue)
            {
                m_GearsList[type].Insert(n, gear);
                // The equip page for this slot is reinitialised only if one has been created.
                if (null != CStaticValues.m_EquipPage[type])
                {
                    CStaticValues.m_EquipPage[type].Init();
                }
				SetHeroStatus();
                return;
            }
        }
        m_GearsList[type].Add(gear);
        if (null != CStaticValues.m_EquipPage[type])
        {
            CStaticValues.m_EquipPage[type].Init();
        }
		SetHeroStatus();
		CGameData.Instance.Save();
    }

    /// <summary>
    /// Returns exactly four entries, slots 0 to 3; a slot that is empty or whose front item is not
    /// selected gives 0.
    /// </summary>
    public List<int> GetHeroCostume()
    {
        List<int> costumeList = new List<int>();
        for (int n = 0; n < m_GearsList.Length; ++n)
        {
            if (n > 3)
                break;
            if (0 == m_GearsList[n].Count)
            {
                costumeList.Add(0);
                continue;
            }
            if (!m_GearsList[n][0].m_bIsSelected)
            {
                costumeList.Add(0);
                continue;
            }
            costumeList.Add(CDataManager.Instance.GetItemByIdx(m_GearsList[n][0].m_Grade, m_GearsList[n][0].m_Type, m_GearsList[n][0].m_Idx).costumeIdx);
        }
        return costumeList;
    }

    /// <summary>
    /// Rebuilds all derived stats from scratch in a fixed order. Flat amounts from skills, equipped
    /// gear, sub-options, skill timers, artifacts and the pet come first. Percentage bonuses
    /// gathered in nAttack, nDefend, nHealth and nSpeed are applied afterwards, and caps come last.
    /// </summary>
    public void SetHeroStatus(bool bIsSetRegenTime = true)
    {
        m_BlockEffect = 0;
		m_MobWeak = 0;
		m_GoldEfficiency = 100.0f;
        m_PotionEfficiency = 100.0f;

        m_SleepChance = 0.0f;
        m_StunChance = 0.0f;
        // Super attack and potion chances start from 1 rather than 0 before gear sub-options are
        // added.
        m_SuperAttackChance = 1.0f;
        m_PotionChance = 1.0f;
        m_OneKillChance = 0.0f;
        m_BleedingChance = 0.0f;
        m_Thorns = 0.0f;
        m_BloodSucking = 0.0f;
        m_GemChance = 0.0f;

		m_RuneChance = 0;

        m_RemoveItemType = 0;
        // Baseline values come from skill levels; regenTimeReduc collects the percentage later
        // taken off REGENTIME.
        m_Attak = CDataManager.Instance.GetSkillAmount(eSkill.ATTACK, m_SkillLevels[(int)eSkill.ATTACK]);
        m_Defence = (int)CDataManager.Instance.GetSkillAmount(eSkill.DEFENCE, m_SkillLevels[(int)eSkill.DEFENCE]);
        m_Critical = (int)CDataManager.Instance.GetSkillAmount(eSkill.CRITICAL, m_SkillLevels[(int)eSkill.CRITICAL]);
        m_HP = CDataManager.Instance.GetSkillAmount(eSkill.HEALTH, m_SkillLevels[(int)eSkill.HEALTH]);
        m_Speed = (int)CDataManager.Instance.GetSkillAmount(eSkill.SPEED, m_SkillLevels[(int)eSkill.SPEED]);
        m_Agility = (int)CDataManager.Instance.GetSkillAmount(eSkill.AGILITY, m_SkillLevels[(int)eSkill.AGILITY]);
        m_Lucky = CDataManager.Instance.GetSkillAmount(eSkill.LUCKY, m_SkillLevels[(int)eSkill.LUCKY]);
        m_Power = 0;
        m_Block = (int)CDataManager.Instance.GetSkillAmount(eSkill.BLOCK, m_SkillLevels[(int)eSkill.BLOCK]);
        m_Strong = (int)CDataManager.Instance.GetSkillAmount(eSkill.STRONG, m_SkillLevels[(int)eSkill.STRONG]);
        m_CriDamage = CDataManager.Instance.GetSkillAmount(eSkill.CRIDAMAGE, m_SkillLevels[(int)eSkill.CRIDAMAGE]);
        float regenTimeReduc = CDataManager.Instance.GetSkillAmount(eSkill.TIME, m_SkillLevels[(int)eSkill.TIME]);
        // Covers all five slots, so an equipped PET-slot item adds stats here too; only the
        // costume step skips it.
        for (int n = 0; n < m_GearsList.Length; ++n)
        {
            if (0 == m_GearsList[n].Count)//아무것도 없으면 
            {
                continue;
            }
            if (!m_GearsList[n][0].m_bIsSelected)//장착중이 아니면 인식안함 
            {
                continue;
            }

            if (n < (int)eGears.PET)
            {
                m_Costume[n] = 0;
                m_Costume[n] = CDataManager.Instance.GetItemByIdx(m_GearsList[n][0].m_Grade, m_GearsList[n][0].m_Type, m_GearsList[n][0].m_Idx).costumeIdx;
            }

            m_Attak += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.ATTACK, (eGears)n);
            m_Defence += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.DEFENCE, (eGears)n);
            m_Critical += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.CRITICAL, (eGears)n);
            m_HP += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.HEALTH, (eGears)n);
            m_Speed += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.SPEED, (eGears)n);
            m_Agility += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.AGILITY, (eGears)n);
            m_Lucky += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.LUCKY, (eGears)n);
            m_Power += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.POWER, (eGears)n);
            m_Block += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.BOLCK, (eGears)n);
            m_Strong += m_GearsList[n][0].GetOptions(CGearsInfo.eOptions.STRONG, (eGears)n);

            for (int n2 = 0; n2 < m_GearsList[n][0].m_SubOptions.Count; ++n2)
            {
                m_GemChance += m_GearsList[n][0].m_SubOptions[n2].GetGemChance();
                m_SleepChance += m_GearsList[n][0].m_SubOptions[n2].GetSleepChance();
                m_StunChance += m_GearsList[n][0].m_SubOptions[n2].GetStunChance();
                m_SuperAttackChance += m_GearsList[n][0].m_SubOptions[n2].GetSupperAttackChance();
                m_PotionChance += m_GearsList[n][0].m_SubOptions[n2].GetPotionChance();
                m_OneKillChance += m_GearsList[n][0].m_SubOptions[n2].GetOnkillChance();
                m_BleedingChance += m_GearsList[n][0].m_SubOptions[n2].GetBleedingChance();

                // Sub-option values from here down are truncated to int before they are added,
                // including into float fields such as m_Lucky and m_Thorns.
                m_Critical += (int)m_GearsList[n][0].m_SubOptions[n2].GetCriChance();
                m_Speed += (int)m_GearsList[n][0].m_SubOptions[n2].GetSpeed();
                m_Attak += (int)m_GearsList[n][0].m_SubOptions[n2].GetDamage();
                m_Defence += (int)m_GearsList[n][0].m_SubOptions[n2].GetDefence();
                m_Lucky += (int)m_GearsList[n][0].m_SubOptions[n2].GetLucky();
                m_Agility += (int)m_GearsList[n][0].m_SubOptions[n2].GetAgility();
                m_CriDamage += (int)m_GearsList[n][0].m_SubOptions[n2].GetCriDamage();
                m_Power += (int)m_GearsList[n][0].m_SubOptions[n2].GetPower();
                m_Strong += (int)m_GearsList[n][0].m_SubOptions[n2].GetStrong();

                m_HP += (int)m_GearsList[n][0].m_SubOptions[n2].GetHealth();
                m_Thorns += (int)m_GearsList[n][0].m_SubOptions[n2].GetThorns();
                m_Block += (int)m_GearsList[n][0].m_SubOptions[n2].GetBlock();
                m_BloodSucking += (int)m_GearsList[n][0].m_SubOptions[n2].GetBloolSucking();
            }
        }
		int nMaxSpeed = 0;
        m_MaxCri = 60;
        m_MaxAgility = 60;
        m_MaxBlock = 60;

        int nSpeed = 0;
        int nDefend = 0;
        int nHealth = 0;
        int nAttack = 0;
        // Each skill timer entry is queried with its own index.
        for (int n = 0; n < CGameData.Instance.m_SkillTime.Length; ++n)
        {
            m_MaxCri += CGameData.Instance.m_SkillTime[n].GetCriMax(n);
            nAttack += CGameData.Instance.m_SkillTime[n].GetAttack(n);
            nDefend += CGameData.Instance.m_SkillTime[n].GetDefence(n);

            m_GoldEfficiency += CGameData.Instance.m_SkillTime[n].GetGold(n);
            m_Critical += CGameData.Instance.m_SkillTime[n].GetCritical(n);
			m_BloodSucking += CGameData.Instance.m_SkillTime[n].GetBS(n);
        }
        // Artifact speed, defence, health and damage go into the percentage accumulators; the
        // other artifact values add flat.
        for (int n = 0; n < m_ArtiList.Count; ++n)
        {
            m_CriDamage += (int)m_ArtiList[n].GetCriDamage();
            m_Lucky += (int)m_ArtiList[n].GetLucky();
            nSpeed += (int)m_ArtiList[n].GetSpeed();
            m_GemChance += (int)m_ArtiList[n].GetGemChance();
            m_Strong += (int)m_ArtiList[n].GetStrong();
            m_PotionEfficiency += m_ArtiList[n].GetPotion();

            nDefend += (int)m_ArtiList[n].GetDefence();
            nHealth += (int)m_ArtiList[n].GetHealth();
            m_GoldEfficiency += (int)m_ArtiList[n].GetGold();
            nAttack += (int)m_ArtiList[n].GetDamage();
            regenTimeReduc += m_ArtiList[n].GetRegenTime();
        }
        // Only a selected front pet counts, and only its first three options.
        if (m_PetList.Count > 0 && m_PetList[0].m_bIsSelected)
        {
            for (int n = 0; n < m_PetList[0].m_Options.Count; ++n)
            {
                if (n >= 3)
                    break;
                int result = m_PetList[0].m_Options[n].GetGarbage(m_PetList[0].m_UpgradeCnt);
                if (result > 0)
                {
                    m_RemoveItemType = result;
                }

                m_Agility     += m_PetList[0].m_Options[n].GetAgility(m_PetList[0].m_UpgradeCnt);
                nAttack       += m_PetList[0].m_Options[n].GetDamage(m_PetList[0].m_UpgradeCnt);
                nDefend       += m_PetList[0].m_Options[n].GetDefence(m_PetList[0].m_UpgradeCnt);
                m_Critical    += m_PetList[0].m_Options[n].GetCritical(m_PetList[0].m_UpgradeCnt);
                m_CriDamage   += m_PetList[0].m_Options[n].GetCriDamage(m_PetList[0].m_UpgradeCnt);
                m_GoldEfficiency += m_PetList[0].m_Options[n].GetGoldChance(m_PetList[0].m_UpgradeCnt);
                m_Block       += m_PetList[0].m_Options[n].GetBlock(m_PetList[0].m_UpgradeCnt);
                nHealth       += m_PetList[0].m_Options[n].GetHealth(m_PetList[0].m_UpgradeCnt);
                m_Speed       += m_PetList[0].m_Options[n].GetSpeed(m_PetList[0].m_UpgradeCnt);
                m_Lucky       += m_PetList[0].m_Options[n].GetLucky(m_PetList[0].m_UpgradeCnt);
                m_MaxCri      += m_PetList[0].m_Options[n].GetCriMax(m_PetList[0].m_UpgradeCnt);
                m_MaxBlock    += m_PetList[0].m_Options[n].GetBlockMax(m_PetList[0].m_UpgradeCnt);
                nMaxSpeed     += m_PetList[0].m_Options[n].GetSpeedMax(m_PetList[0].m_UpgradeCnt);
                m_MaxAgility  += m_PetList[0].m_Options[n].GetAgilityMax(m_PetList[0].m_UpgradeCnt);
                m_BloodSucking      += m_PetList[0].m_Options[n].GetBloodSucking(m_PetList[0].m_UpgradeCnt);
                m_BlockEffect += m_PetList[0].m_Options[n].GetBlockEffect(m_PetList[0].m_UpgradeCnt);
                m_Thorns      += m_PetList[0].m_Options[n].GetThorns(m_PetList[0].m_UpgradeCnt);
				m_MobWeak	  += m_PetList[0].m_Options[n].GetMobWeak(m_PetList[0].m_UpgradeCnt);
            }
        }

        // Strength above 50 adds half the excess as percent defence: m_Strong 70 gives 20, so
        // +10%. This uses m_Strong before it is capped at 100.
        int nStrong = m_Strong - 50 ;
        if (nStrong < 0)
        {
            nStrong = 0;
        }
        nDefend += nStrong/2;

        // Power above 100 adds half the excess as percent attack: 140 gives +20%.
        int nPower = m_Power - 100;
        if (nPower < 0)
        {
            nPower = 0;
        }
        nAttack += nPower/2;

        m_BloodSucking += CGameData.Instance[CResurrectionItem.eType.BLOODSUCKING] * 0.1f;

        m_MaxCri += CGameData.Instance[CResurrectionItem.eType.MAXCRITICAL];
        // Each max-speed resurrection point raises the speed cap by 10.
        nMaxSpeed += CGameData.Instance[CResurrectionItem.eType.MAXSPEED]*10;
        m_DamageReduc = CGameData.Instance[CResurrectionItem.eType.DAMAGEREDUCTION];
        m_Speed += CGameData.Instance[CResurrectionItem.eType.SPEED]*10;
        m_MobWeak += CGameData.Instance[CResurrectionItem.eType.MOBWEAK];

		// Defence is captured first so the defence-to-HP conversion uses the value from before the
		// HP-to-defence conversion. Example: defence 100, HP 1000, both rates 10: defence becomes
		// 200, but HP gains 100*10/100 = 10, not 20.
		long oldDefence=0;
		oldDefence = m_Defence;

        m_Defence += m_HP * CGameData.Instance[CResurrectionItem.eType.HPTODEFENCE]/100;
        m_HP += oldDefence* CGameData.Instance[CResurrectionItem.eType.DEFENCETOHP]/100;

        // Percentages apply with integer division: attack 1000 with nAttack 25 gains 250, and
        // fractions are dropped.
        m_Speed += m_Speed * nSpeed / 100;
        m_Defence += m_Defence * (long)nDefend / 100;
        m_Attak += m_Attak * (long)nAttack / 100;
        m_HP += m_HP * (long)nHealth / 100;

        // With regenTimeReduc 30 this gives 10 - 3 = 7; a reduction of 95 gives 0.5, which the
        // floor raises to 1.
        m_RegenTime = REGENTIME - REGENTIME * regenTimeReduc / 100.0f;
        if (m_RegenTime < 1.0f)
        {
            m_RegenTime = 1.0f;
        }

        // Camp speed is half the speed before the speed cap below, limited to 800.
        m_CampSpeed = m_Speed / 2;
        if (m_CampSpeed > 800)
        {
            m_CampSpeed = 800;
        }
        if (m_Critical > m_MaxCri)
        {
            m_Critical = m_MaxCri;
        }
        // The speed cap is 800 plus nMaxSpeed from pet options and resurrection items.
        if (m_Speed > (800+nMaxSpeed))
        {
            m_Speed = (800 + nMaxSpeed);
        }
        if (m_Strong > 100)
        {
            m_Strong = 100;
        }
        if (m_Agility > m_MaxAgility)
        {
            m_Agility = m_MaxAgility;
        }
        if (m_Block > m_MaxBlock)
        {
            m_Block = m_MaxBlock;
        }

        // Requires CStaticValues.m_Hero and CGameInfoPanel.Instance to be reachable whenever stats
        // are recalculated.
        for (int n = 0; n < m_Costume.Length; ++n)
        {
            CStaticValues.m_Hero.SetCostume(n, m_Costume[n]);
        }

        CGameInfoPanel.Instance.Init();
    }

    public static CHeroInfo Instance
    {
        get
        {
            if (CHeroInfo.m_Instance == null)
            {
                CHeroInfo.m_Instance = new CHeroInfo();
            }
            return CHeroInfo.m_Instance;
        }
    }

    /// <summary>
    /// Writes through CGameData.AddString in the same order as the binary Save, but without pets.
    /// The third argument is true for every artifact level except the last.
    /// </summary>
    public void Save(ref string fp)
    {
        for (int n = 0; n < m_SkillLevels.Length; ++n)
        {
            CGameData.AddString(ref fp, m_SkillLevels[n]);
        }
        for (int n = 0; n < m_GearsList.Length; ++n)
        {
            CGameData.AddString(ref fp, m_GearsList[n].Count);
            for (int n1 = 0; n1 < m_GearsList[n].Count; ++n1)
            {
                m_GearsList[n][n1].Save(ref fp);
            }
        }
        CGameData.AddString(ref fp, m_ArtiList.Count);
        for (int n1 = 0; n1 < m_ArtiList.Count; ++n1)
        {
            CGameData.AddString(ref fp, (int)m_ArtiList[n1].m_Type);
            CGameData.AddString(ref fp, m_ArtiList[n1].m_Level, (n1 < (m_ArtiList.Count - 1)));
        }
    }

    /// <summary>
    /// Builds a binary snapshot: the name from CGoogleManager, combat stats in a fixed order with
    /// their own types (long for attack, defence and HP, float for the chance values), then an
    /// index and grade for each of the five slots. A slot that is empty or not equipped writes -1,
    /// -1. A reader must follow the same order and types. MemoryStream.ToArray still works after
    /// the writer closes the stream.
    /// </summary>
    public byte[] GetAmazonDate()
    {
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        System.IO.BinaryWriter fp = new System.IO.BinaryWriter(ms);
        fp.Write(CGoogleManager.Instance.GetName());
        fp.Write(m_Attak);
        fp.Write(m_Defence);

        fp.Write(m_Critical);
        fp.Write(m_CriDamage);
        
        fp.Write(m_Speed);
        fp.Write(m_Block);

        fp.Write(m_SleepChance);
        fp.Write(m_StunChance);
        fp.Write(m_OneKillChance);
        fp.Write(m_BleedingChance);

        fp.Write(m_Agility);
        fp.Write(m_Power);
        fp.Write(m_Strong);

        fp.Write(m_HP);
        fp.Write(m_Thorns);
        fp.Write(m_BloodSucking);

        for (int n = 0; n < m_GearsList.Length; ++n)
        {
            if (0 == m_GearsList[n].Count)//아무것도 없으면 
            {
                fp.Write(-1);
                fp.Write(-1);
                continue;
            }
            if (!m_GearsList[n][0].m_bIsSelected)//장착중이 아니면 인식안함 
            {
                fp.Write(-1);
                fp.Write(-1);
                continue;
            }
            fp.Write(m_GearsList[n][0].m_Idx);
            fp.Write((int)m_GearsList[n][0].m_Grade);
        }


        fp.Close();

        Debug.Log("GetAmazonDate length = " + ms.ToArray().Length);
        return ms.ToArray();
    }
    /// <summary>
    /// Field order must match Load exactly: skill levels, each slot's count and gears, artifact
    /// count with type and level, then pets.
    /// </summary>
    public void Save(System.IO.BinaryWriter fp)
    {
        for (int n = 0; n < m_SkillLevels.Length; ++n)
        {
            fp.Write(m_SkillLevels[n]);
        }
        for (int n = 0; n < m_GearsList.Length; ++n)
        {
            fp.Write(m_GearsList[n].Count);
            for (int n1 = 0; n1 < m_GearsList[n].Count; ++n1)
            {
                m_GearsList[n][n1].Save(fp);
            }
        }
        fp.Write(m_ArtiList.Count);
        for (int n1 = 0; n1 < m_ArtiList.Count; ++n1)
        {
            fp.Write((int)m_ArtiList[n1].m_Type);
            fp.Write(m_ArtiList[n1].m_Level);
        }
	//pet	
        fp.Write(m_PetList.Count);
        for (int n = 0; n < m_PetList.Count; ++n)
        {
            m_PetList[n].Save(fp);
        }
    }


    /// <summary>
    /// Reads the layout written by Save(BinaryWriter). Artifacts are rebuilt through
    /// CArtifactFactory in saved order. Only the first pet keeps its loaded selection flag. Derived
    /// stats are not recalculated here, so SetHeroStatus must run after loading.
    /// </summary>
    public void Load(System.IO.BinaryReader fp, int ver)
    {
        m_ArtiList = new List<CArtifactBase>();
        for (int n = 0; n < m_SkillLevels.Length; ++n)
        {
            m_SkillLevels[n] = fp.ReadInt32();
        }
        for (int n = 0; n < m_GearsList.Length; ++n)
        {
            int gearCnt = fp.ReadInt32();
            m_GearsList[n] = new List<CGearsInfo>();
            for (int n1 = 0; n1 < gearCnt; ++n1)
            {
                CGearsInfo tempGi = new CGearsInfo();
                tempGi.Load(fp);
                m_GearsList[n].Add(tempGi);
            }
        }
        int artiCnt = fp.ReadInt32();
        m_ArtiList.Clear();
        for (int n = 0; n < artiCnt; ++n)
        {
            int artiType = fp.ReadInt32();
            int artiLevel = fp.ReadInt32();
            m_ArtiList.Add(CArtifactFactory.Create((CArtifactBase.eArtifactType)artiType, artiLevel));
        }

        m_PetList.Clear();
        int petCnt = fp.ReadInt32();
        for (int n = 0; n < petCnt; ++n)
        {
            CPetInfo tempPi = new CPetInfo();
            tempPi.Load(fp);
            m_PetList.Add(tempPi);
            if (0 != n)
            {
                tempPi.m_bIsSelected = false;
            }
        }
    }

	/// <summary>
	/// Expects the slot's list to be non-empty, because element 0 is read without a check. The
	/// currently equipped front item is unselected and held in deGear. The new gear is moved to the
	/// front and selected. deGear is then reinserted into the inventory in descending firstValue
	/// order, starting after the front, and stats are recalculated.
	/// </summary>
	public void SetGearChange(CHeroInfo.eGears type, CGearsInfo gear)
	{
		CGearsInfo deGear = null;
		if (  m_GearsList[(int)type][0].m_bIsSelected ) {
			m_GearsList[(int)type][0].m_bIsSelected = false;
			deGear = m_GearsList[(int)type][0];//장착중인 장신구 임시 보관


		}
		gear.m_bIsSelected = true;
        m_GearsList[(int)type].Remove(gear);
        m_GearsList[(int)type].Insert(0, gear);



        if (deGear != null)
        {
			// Removing deGear before the search keeps it from being compared with itself, so it
			// lands in its sorted place.
			m_GearsList[(int)type].Remove(deGear);//인벤에 추가된걸 먼저 지운다. 정렬위해.
			CCSVDataLoader.ItemData itemData = CDataManager.Instance.GetItemByIdx(deGear.m_Grade, deGear.m_Type, deGear.m_Idx);
			CDataManager.CItemUpgradeInfo cur = CDataManager.Instance.GetCurItemInfo(itemData, deGear.m_UpgradeCnt);
			for (int n=1; n<m_GearsList[(int)type].Count; ++n)
			{
	            CCSVDataLoader.ItemData tempItemData = CDataManager.Instance.GetItemByIdx(m_GearsList[(int)type][n].m_Grade, m_GearsList[(int)type][n].m_Type, m_GearsList[(int)type][n].m_Idx);
	            CDataManager.CItemUpgradeInfo temp = CDataManager.Instance.GetCurItemInfo(tempItemData, m_GearsList[(int)type][n].m_UpgradeCnt);
				if (temp.firstValue <= cur.firstValue)
				{
					m_GearsList[(int)type].Insert(n, deGear);
					SetHeroStatus();
					return;
				}
			}
			m_GearsList[(int)type].Add(deGear);
		}
		SetHeroStatus();
	}
}
