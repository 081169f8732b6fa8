using System;
using System.Collections.Generic;

// The items, upgrades, skills and mobs of the game's tables.
public class CDataManager
{
	public enum eMobType
	{
		SUPERDEFENDER
	}

	public class CItemUpgradeInfo
	{
		public int price;
		public int firstValue;
		public int secValue;
		public int thirdValue;
	}

	// Every item of a gear type at its highest upgrade: the equipment bars' full length.
	public class CItemUpgradeList : List<CItemUpgradeInfo>
	{
		public CItemUpgradeInfo GetMaxElement()
		{
			CItemUpgradeInfo max = new CItemUpgradeInfo();
			foreach (CItemUpgradeInfo info in this)
			{
				max.price = Math.Max(max.price, info.price);
				max.firstValue = Math.Max(max.firstValue, info.firstValue);
				max.secValue = Math.Max(max.secValue, info.secValue);
				max.thirdValue = Math.Max(max.thirdValue, info.thirdValue);
			}
			return max;
		}
	}

	// An item row and the lowest level it drops at.
	private class CItemRow : CCSVDataLoader.ItemData
	{
		public int level;
	}

	public static CDataManager Instance = new CDataManager();

	private List<CItemRow>[,] m_Items = new List<CItemRow>[3, (int)CHeroInfo.eGears.MAX];
	private CItemUpgradeList[] m_UpgradeLists = new CItemUpgradeList[(int)CHeroInfo.eGears.MAX];
	private int[][] m_Upgrades = new int[CCSVDataLoader.MAX_UPGRADE_CNT + 1][];		// price %, value %
	private int[][] m_Skills = new int[(int)CHeroInfo.eSkill.MAX][];			// amount, amount a level, price, price a level
	private int[][] m_MobStats = new int[Enum.GetValues(typeof(eMobType)).Length][];	// hp, hp a level, attack, attack a level

	private CDataManager()
	{
		foreach (string[] row in CCSVDataLoader.Load("itemData/upgrade"))
			m_Upgrades[Convert.ToInt32(row[0])] = CCSVDataLoader.ToInts(row, 1);

		for (int type = 0; type < m_UpgradeLists.Length; ++type)
		{
			m_UpgradeLists[type] = new CItemUpgradeList();
			for (int grade = 0; grade < 3; ++grade)
				m_Items[grade, type] = new List<CItemRow>();
		}

		foreach (string[] row in CCSVDataLoader.Load("itemData/item"))
		{
			int[] values = CCSVDataLoader.ToInts(row, 4);
			CItemRow item = new CItemRow();
			item.type = (int)Enum.Parse(typeof(CHeroInfo.eGears), row[1]);
			item.level = Convert.ToInt32(row[2]);
			item.name = row[3];
			item.price = values[0];
			item.costumeIdx = values[1];
			item.firstValue = values[2];
			item.secValue = values[3];
			item.thirdValue = values[4];
			m_Items[(int)Enum.Parse(typeof(CCSVDataLoader.eItemGrade), row[0]), item.type].Add(item);
			m_UpgradeLists[item.type].Add(GetCurItemInfo(item, CCSVDataLoader.MAX_UPGRADE_CNT));
		}

		foreach (string[] row in CCSVDataLoader.Load("skillData/skill"))
			m_Skills[(int)Enum.Parse(typeof(CHeroInfo.eSkill), row[0])] = CCSVDataLoader.ToInts(row, 1);

		foreach (string[] row in CCSVDataLoader.Load("mobData/mobstat"))
			m_MobStats[(int)Enum.Parse(typeof(eMobType), row[0])] = CCSVDataLoader.ToInts(row, 1);
	}

	public CItemUpgradeList this[int itemType]
	{
		get { return m_UpgradeLists[itemType]; }
	}

	// A drop (boss, spider, King's treasure): kept unless the pet throws its grade away, and shown by the item popup.
	public CCSVDataLoader.ItemData GetItem(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int level)
	{
		CGearsInfo gearInfo = new CGearsInfo();
		CCSVDataLoader.ItemData item = GetItem(grade, gear, level, ref gearInfo, false);
		if (CStaticValues.m_GetItemPopup != null)
			CStaticValues.m_GetItemPopup.Show(gear, item.name, item.costumeIdx, (int)grade);
		return item;
	}

	// The grade's best item of that gear for the level, put in the inventory; a fixed one (a box bought in the shop) is always kept.
	public CCSVDataLoader.ItemData GetItem(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int level, ref CGearsInfo gearInfo, bool bIsFixed)
	{
		List<CItemRow> rows = m_Items[(int)grade, (int)gear];
		int idx = 0;
		while (idx + 1 < rows.Count && rows[idx + 1].level <= level)
			++idx;

		gearInfo = new CGearsInfo(gear, grade, idx, level, rows[idx].price);
		if (bIsFixed || (int)grade >= CHeroInfo.Instance.m_RemoveItemType)
			CHeroInfo.Instance.AddGear((int)gear, gearInfo, bIsFixed);
		return rows[idx];
	}

	public CCSVDataLoader.ItemData GetItemByIdx(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int idx)
	{
		return m_Items[(int)grade, (int)gear][idx];
	}

	// The item's values at an upgrade count, and what reaching that count costs.
	public CItemUpgradeInfo GetCurItemInfo(CCSVDataLoader.ItemData item, int upgradeCnt)
	{
		int[] upgrade = m_Upgrades[upgradeCnt];
		CItemUpgradeInfo info = new CItemUpgradeInfo();
		info.price = item.price * upgrade[0] / 100;
		info.firstValue = item.firstValue * upgrade[1] / 100;
		info.secValue = item.secValue * upgrade[1] / 100;
		info.thirdValue = item.thirdValue * upgrade[1] / 100;
		return info;
	}

	public CItemUpgradeInfo GetNextItemInfo(CCSVDataLoader.ItemData item, int upgradeCnt)
	{
		return GetCurItemInfo(item, Math.Min(upgradeCnt + 1, CCSVDataLoader.MAX_UPGRADE_CNT));
	}

	public long GetMobHp(int level, eMobType type)
	{
		return m_MobStats[(int)type][0] + (long)m_MobStats[(int)type][1] * level;
	}

	public long GetMobAttackDamage(int level, eMobType type)
	{
		return m_MobStats[(int)type][2] + (long)m_MobStats[(int)type][3] * level;
	}

	// A camp mob's costume (0-2) for each part: part n changes every 10 * 3^n levels, so each costume mix comes in turn.
	private int GetCostume(int level, int part)
	{
		int levels = 10;
		for (int i = 0; i < part; ++i)
			levels *= 3;
		return level / levels % 3;
	}

	public int GetCostume13(int level, int part)
	{
		return GetCostume(level, part);
	}

	public int GetCostume23(int level, int part)
	{
		return GetCostume(level, part);
	}

	public int GetCostume33(int level, int part)
	{
		return GetCostume(level, part);
	}

	public int GetCostume43(int level, int part)
	{
		return GetCostume(level, part);
	}

	// The gold the skill's level costs.
	public int GetSkillMoney(CHeroInfo.eSkill skill, int level)
	{
		int[] row = m_Skills[(int)skill];
		return row[2] + row[3] * (level - 1);
	}

	public long GetSkillAmount(CHeroInfo.eSkill skill, int level)
	{
		int[] row = m_Skills[(int)skill];
		return row[0] + (long)row[1] * level;
	}

	// What the next level adds.
	public long GetSkillNextAmount(CHeroInfo.eSkill skill, int level)
	{
		return GetSkillAmount(skill, level + 1) - GetSkillAmount(skill, level);
	}
}
