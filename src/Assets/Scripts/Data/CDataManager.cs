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

	public class CItemUpgradeList
	{
		public CItemUpgradeInfo GetMaxElement()
		{
			throw new System.NotImplementedException();
		}
	}

	public static CDataManager Instance = new CDataManager();

	public CItemUpgradeList this[int itemType]
	{
		get { throw new System.NotImplementedException(); }
	}

	public CCSVDataLoader.ItemData GetItem(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int level)
	{
		throw new System.NotImplementedException();
	}

	public CCSVDataLoader.ItemData GetItem(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int level, ref CGearsInfo gearInfo, bool bIsFixed)
	{
		throw new System.NotImplementedException();
	}

	public CCSVDataLoader.ItemData GetItemByIdx(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int idx)
	{
		throw new System.NotImplementedException();
	}

	public CItemUpgradeInfo GetCurItemInfo(CCSVDataLoader.ItemData item, int upgradeCnt)
	{
		throw new System.NotImplementedException();
	}

	public CItemUpgradeInfo GetNextItemInfo(CCSVDataLoader.ItemData item, int upgradeCnt)
	{
		throw new System.NotImplementedException();
	}

	public long GetMobHp(int level, eMobType type)
	{
		throw new System.NotImplementedException();
	}

	public long GetMobAttackDamage(int level, eMobType type)
	{
		throw new System.NotImplementedException();
	}

	public int GetCostume13(int level, int part)
	{
		throw new System.NotImplementedException();
	}

	public int GetCostume23(int level, int part)
	{
		throw new System.NotImplementedException();
	}

	public int GetCostume33(int level, int part)
	{
		throw new System.NotImplementedException();
	}

	public int GetCostume43(int level, int part)
	{
		throw new System.NotImplementedException();
	}

	public int GetSkillMoney(CHeroInfo.eSkill skill, int level)
	{
		throw new System.NotImplementedException();
	}

	public long GetSkillAmount(CHeroInfo.eSkill skill, int level)
	{
		throw new System.NotImplementedException();
	}

	public long GetSkillNextAmount(CHeroInfo.eSkill skill, int level)
	{
		throw new System.NotImplementedException();
	}
}
