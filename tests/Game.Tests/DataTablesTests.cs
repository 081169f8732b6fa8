using System.IO;
using Xunit;

// The data tables (items, upgrades, skills, achievements, pets) and the local save that carries what the player holds.
public class DataTablesTests
{
	static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "lancer-data-" + System.Guid.NewGuid().ToString("N"));
		UnityEngine.Engine.Reset(dir);
		CAchievementManager.Instance.LoadCSVData();
		return dir;
	}

	static CAchievementManager.CAchieveClearInfo Achievement(int idx)
	{
		return CAchievementManager.Instance.m_ClearInfoList[idx].AchievementInfo.AchieveClearInfo;
	}

	// A cloud load after a reward was taken on this device can't hand that reward back to be taken again.
	[Fact]
	public void ACloudLoadKeepsTheRewardsTakenHere()
	{
		NewDataFolder();
		MemoryStream cloud = new MemoryStream();
		// The cloud copy is taken before the reward, so it holds achievement 5 as neither cleared
		// nor taken.
		CAchievementManager.Instance.Save(new BinaryWriter(cloud));	// nothing cleared nor taken
		Achievement(5).bIsCleared = Achievement(5).bIsTakedReward = true;

		// With true, the reward taken here survives the load. With false, the cloud's untaken
		// state replaces it.
		CAchievementManager.Instance.Load(new BinaryReader(new MemoryStream(cloud.ToArray())), true, 5);
		Assert.True(Achievement(5).bIsTakedReward);
		CAchievementManager.Instance.Load(new BinaryReader(new MemoryStream(cloud.ToArray())), false, 5);
		Assert.False(Achievement(5).bIsTakedReward);
	}

	// A drop is the grade's item of that gear for the level. (Kept drops go through CHeroInfo.AddGear → SetHeroStatus → the hero's
	// animation; here the garbage pet at its top upgrade throws normal and rare drops away, so the inventory stays as it was.)
	[Theory]
	[InlineData(CCSVDataLoader.eItemGrade.NORMAL, CHeroInfo.eGears.WEAPON, 59, "Wooden Lance")]
	[InlineData(CCSVDataLoader.eItemGrade.NORMAL, CHeroInfo.eGears.WEAPON, 60, "Iron Lance")]
	[InlineData(CCSVDataLoader.eItemGrade.RARE, CHeroInfo.eGears.SHIELD, 2000, "Fine Dragon Shield")]
	public void ADropIsTheGradesItemForTheLevel(CCSVDataLoader.eItemGrade grade, CHeroInfo.eGears gear, int level, string name)
	{
		NewDataFolder();
		// The singleton outlives the test, so the setting is put back to 0 at the end.
		CHeroInfo.Instance.m_RemoveItemType = 2;
		int held = CHeroInfo.Instance.m_GearsList[(int)gear].Count;

		CCSVDataLoader.ItemData item = CDataManager.Instance.GetItem(grade, gear, level);

		Assert.Equal(name, item.name);
		Assert.Equal((int)gear, item.type);
		Assert.Equal(held, CHeroInfo.Instance.m_GearsList[(int)gear].Count);
		CHeroInfo.Instance.m_RemoveItemType = 0;
	}

	// The next upgrade costs the table's share of the item's price and gives the table's share of its values; +10 is the top.
	[Fact]
	public void UpgradesCostAndGiveWhatTheTableSays()
	{
		CCSVDataLoader.ItemData lance = CDataManager.Instance.GetItemByIdx(CCSVDataLoader.eItemGrade.UNIQUE, CHeroInfo.eGears.WEAPON, 1);
		Assert.Equal("Legendary Iron Lance", lance.name);

		CDataManager.CItemUpgradeInfo next = CDataManager.Instance.GetNextItemInfo(lance, 2);
		// At upgrade 2: price 1220 × 80 % = 976, first value 260 × 130 % = 338. At the top upgrade
		// the price is 1220 × 4 = 4880.
		Assert.Equal(new[] { 1220 * 80 / 100, 260 * 130 / 100 }, new[] { next.price, next.firstValue });
		Assert.Equal(1220 * 400 / 100, CDataManager.Instance.GetNextItemInfo(lance, CCSVDataLoader.MAX_UPGRADE_CNT).price);
		Assert.Equal(1220 * 3, CDataManager.Instance[(int)CHeroInfo.eGears.WEAPON].GetMaxElement().firstValue);	// the unique dragon lance at +10
	}

	// A skill's amount, what its next level adds and costs.
	[Theory]
	[InlineData(CHeroInfo.eSkill.ATTACK, 10, 70, 5, 60)]
	[InlineData(CHeroInfo.eSkill.HEALTH, 0, 1000, 50, 10)]
	[InlineData(CHeroInfo.eSkill.CRITICAL, 49, 54, 1, 2550)]
	public void ASkillLevelsAmountAndPrice(CHeroInfo.eSkill skill, int level, long amount, long next, int price)
	{
		// For example, ATTACK at level 10 is 70 and its next level adds 5. HEALTH at 0 is 1000
		// with +50 per level. The price is for level + 1.
		Assert.Equal(amount, CDataManager.Instance.GetSkillAmount(skill, level));
		Assert.Equal(next, CDataManager.Instance.GetSkillNextAmount(skill, level));
		Assert.Equal(price, CDataManager.Instance.GetSkillMoney(skill, level + 1));
	}

	// At the caps CSkillItem sets, the skills stay inside the hero's own bounds (CHeroInfo.SetHeroStatus) and the camp's regen time.
	[Theory]
	[InlineData(CHeroInfo.eSkill.CRITICAL, 50, 60)]
	[InlineData(CHeroInfo.eSkill.AGILITY, 50, 60)]
	[InlineData(CHeroInfo.eSkill.BLOCK, 50, 60)]
	[InlineData(CHeroInfo.eSkill.STRONG, 50, 100)]
	[InlineData(CHeroInfo.eSkill.SPEED, 60, 800)]
	[InlineData(CHeroInfo.eSkill.LUCKY, 80, 90)]		// TIME's level read through LUCKY's amounts: regen 10 s - 90 % at most
	public void CappedSkillsStayInsideTheHerosBounds(CHeroInfo.eSkill skill, int cap, long bound)
	{
		// Each amount must also rise above level 0's, so each cap still changes something.
		Assert.True(CDataManager.Instance.GetSkillAmount(skill, cap) <= bound);
		Assert.True(CDataManager.Instance.GetSkillAmount(skill, cap) > CDataManager.Instance.GetSkillAmount(skill, 0));
	}
}
