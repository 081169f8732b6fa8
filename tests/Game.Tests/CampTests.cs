using System.Linq;
using UnityEngine;
using Xunit;

// The camp: its mobs and fight, and its pages (skills, equipment, pets, artifacts) driven through their buttons.
public class CampTests
{
	/// <summary>
	/// The language and the TIME level are set before the loading scene and the camp start, which
	/// read them. The loop waits up to 300 frames for the camp scene, then two more frames pass
	/// before the test touches it.
	/// </summary>
	static void Camp(SystemLanguage language = SystemLanguage.English, int timeSkill = 0)
	{
		Fresh.Game();
		Engine.Language = language;
		Engine.LoadScene("loading");
		CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.TIME] = timeSkill;
		Fresh.Type("frames 60", "click MapManager OnGoToCampBtn");
		for (int i = 0; i < 300 && Engine.SceneName != "MenuMode"; i++) Engine.Frame();
		Engine.Frames(2);
	}

	/// <summary>
	/// Only the end of a screen line has to match, so a partial path finds a row wherever it sits.
	/// </summary>
	static bool Shown(string path, string text)
	{
		return Engine.Screen().Any(s => s.EndsWith(path + " label \"" + text + "\""));
	}

	/// <summary>
	/// Twelve stats joined into one string, so a before and after can be compared whole.
	/// </summary>
	static string Stats()
	{
		CHeroInfo h = CHeroInfo.Instance;
		return string.Join(",", h.m_Attak, h.m_Defence, h.m_HP, h.m_Critical, h.m_Speed, h.m_Lucky, h.m_CriDamage, h.m_Strong, h.m_GoldEfficiency, h.m_PotionEfficiency, h.m_GemChance, h.m_RegenTime);
	}

	// Mobs drop in again after the first ones die; the hero walks to them and kills them; their coins reach the counter.
	[Fact]
	public void TheCampKeepsSendingMobsAndTheHerosKillsRaiseTheGold()
	{
		// A TIME level of 80 shortens the camp's regen time, so new mobs come within the 600
		// frames.
		Camp(timeSkill: 80);
		Fresh.Type("frames 600");
		int kills = CGameData.Instance.m_KillMobCnt;
		// Rows mob_0 to mob_29 are counted as fighting when on the field (Pos > 0) and alive. More
		// than six mobs in all must have appeared.
		int fighting = Enumerable.Range(0, 30).Select(i => GameObject.Find("CharactorLayer/mob_" + i).GetComponent<CEnemy>()).Count(e => e.Pos > 0 && e.HP > 0);
		Assert.True(kills >= 3 && kills + fighting > 6, "kills " + kills + ", fighting " + fighting);
		Assert.True(CGameData.Instance.Money >= 4, "gold: " + CGameData.Instance.Money);
		Assert.Contains("CharactorLayer/Hero/m_CoinLabelObj label \"" + CGameData.Instance.Money + "\"", Engine.Screen());
		Assert.Empty(Engine.Exceptions);
	}

	// The hero reads the camp's mode as the camp: in a stage he walks by the joystick, and the gold he picks up
	// there leaves the camp's pages alone.
	[Fact]
	public void InAStageTheHeroWalksByTheJoystickAndPicksUpGold()
	{
		Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60", "click MapManager OnStartMoveToEnd", "frames 200", "axis 1", "frames 200");
		Assert.Equal("MainGame", Engine.SceneName);
		Assert.True(CStaticValues.m_Hero.Pos > 1000, "hero at " + CStaticValues.m_Hero.Pos);
		Assert.True(CGameData.Instance.Money > 0);
		Assert.Empty(Engine.Exceptions);
	}

	// A press and release upgrades once; held, it upgrades again and again until released; the hero's attack follows.
	[Fact]
	public void ASkillRowUpgradesOnReleaseAndWhileHeld()
	{
		Camp();
		// The first ATTACK level costs 10, so 100 leaves 90. Attack is 20 + 5 per level: 25 at
		// level 1, 70 at level 10.
		CGameData.Instance.Money = 100;
		Fresh.Type("press skill_ATTACK/m_UpgradeBtnObj", "release skill_ATTACK/m_UpgradeBtnObj");
		Assert.Equal(1, CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK]);
		Assert.Equal(90, CGameData.Instance.Money);
		Assert.Equal(25, CHeroInfo.Instance.m_Attak);
		// Held for 30 frames, the row keeps upgrading while the 90 gold lasts.
		Fresh.Type("press skill_ATTACK/m_UpgradeBtnObj", "frames 30", "release skill_ATTACK/m_UpgradeBtnObj");
		Assert.True(CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] >= 4);
		int level = CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK];
		CGameData.Instance.Money = 1000;	// released while the gold was out: gold coming in upgrades nothing by itself
		Fresh.Type("frames 30");
		Assert.Equal(level, CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK]);
		Assert.True(Shown("skill_ATTACK/m_LevelLabelObj", "LV. " + CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK]));
		Assert.Empty(Engine.Exceptions);
	}

	// A row the gold can't pay refuses the touch; a row at its cap hides its button, even while held.
	[Fact]
	public void ASkillRowIsOffWhenGoldIsShortAndStopsAtItsCap()
	{
		Camp();
		// Press returns false when the button refuses the touch. At the camp's starting gold,
		// CRITICAL's first level can't be paid.
		Assert.False(Engine.Press("skill_CRITICAL/m_UpgradeBtnObj", true));
		Assert.Equal(0, CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.CRITICAL]);
		// SPEED's cap is 60. Starting five levels below it with gold to spare shows that holding
		// stops at the cap, and the hidden button then refuses the press.
		CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.SPEED] = 55;
		CGameData.Instance.Money = 100000000;
		Fresh.Type("press skill_SPEED/m_UpgradeBtnObj", "frames 30", "release skill_SPEED/m_UpgradeBtnObj");
		Assert.Equal(60, CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.SPEED]);
		Assert.False(Engine.Press("skill_SPEED/m_UpgradeBtnObj", true));
		Assert.Empty(Engine.Exceptions);
	}

	// Dropped gear is listed; equipped, it dresses the hero and adds to his stats; the other row's bars
	// compare with it; the equipped row upgrades with gold; a unique asks before it is sold.
	[Fact]
	public void GearIsEquippedUpgradedAndSold()
	{
		Camp();
		// The unique drops first, then the normal lance. After equipping, the equipped gear is
		// index 0 and row weapon_1 holds the unique, which the sell popup names.
		CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, CHeroInfo.eGears.WEAPON, 1);
		CCSVDataLoader.ItemData lance = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, CHeroInfo.eGears.WEAPON, 1);
		Fresh.Type("click CUIPageTab1", "click weapon_1/m_EtcBtnsObj/m_EquipBtn");
		Assert.True(CHeroInfo.Instance.m_GearsList[0][0].m_bIsSelected);
		// Costume slot 3 is the weapon's.
		Assert.Equal(lance.costumeIdx, CStaticValues.m_Hero.m_Anim.m_CostumesIdx[3]);
		Assert.True(CHeroInfo.Instance.m_Attak > 20);
		// The unique's bar shows 12 against the equipped lance. After the equipped lance's upgrade
		// it shows 11.
		Assert.True(Shown("weapon_1/m_DamageBarObj/m_LabelObj", "12"));

		// With no gold, the upgrade click is refused. An upgrade costs 10: 100 becomes 90.
		Assert.False(Engine.Click("weapon_0/m_UpgradeRootObj/m_UpgradeBtnObj"));
		CGameData.Instance.Money = 100;
		Fresh.Type("click weapon_0/m_UpgradeRootObj/m_UpgradeBtnObj");
		Assert.Equal(1, CHeroInfo.Instance.m_GearsList[0][0].m_UpgradeCnt);
		Assert.Equal(90, CGameData.Instance.Money);
		Assert.True(Shown("weapon_1/m_DamageBarObj/m_LabelObj", "11"));

		// A unique asks before selling, so the list still holds two until OK. The sale pays 40: 90
		// becomes 130.
		Fresh.Type("click weapon_1/m_EtcBtnsObj/m_SellBtn");
		Assert.Equal(2, CHeroInfo.Instance.m_GearsList[0].Count);
		Assert.True(Shown("CNormalPopup/m_LabelObj", "[35c4ff]Legendary Wooden Lance[ffffff]\\nDo you want to sale equipment.?"));
		Fresh.Type("click CNormalPopup OnOkClick");
		Assert.Single(CHeroInfo.Instance.m_GearsList[0]);
		Assert.Equal(130, CGameData.Instance.Money);
		Assert.True(Shown("CWeaponPage/m_CntLabelObj", "1/20"));
		Assert.Empty(Engine.Exceptions);
	}

	// Gear also comes from boxes: the special page's ad box puts a unique in its equipment page.
	[Fact]
	public void AnAdBoxGivesGearToItsPage()
	{
		Camp();
		// Two frames let the box open before its popup is read.
		Fresh.Type("click CUIPageTab5", "click CShopItem1_1 OnFirstBtnClick", "frames 2");
		CGearsInfo gear = CHeroInfo.Instance.m_GearsList.SelectMany(g => g).Single();
		Assert.Equal(CCSVDataLoader.eItemGrade.UNIQUE, gear.m_Grade);
		Assert.Contains(Engine.Screen(), s => s.StartsWith("UI Root/CBoxOpenPopup/m_NameObj label \"Legendary "));
		Fresh.Type("click CUIPageTab1", "click CEquipPageTab" + (int)gear.m_Type);
		Assert.True(Shown("/m_CntLabelObj", "1/20"));
		Assert.Empty(Engine.Exceptions);
	}

	// An egg hatches for 100 gems; an equipped pet follows the hero, upgrades with gems and its option adds to his stats.
	[Fact]
	public void APetHatchesFollowsTheHeroAndUpgrades()
	{
		Camp();
		// This pet is added equipped, with an attack option and a mob-weak option. Hatching then
		// costs 100 of the 500 gems and adds a second pet.
		CPetInfo fighter = new CPetInfo();
		fighter.m_Options.Add(new CPetAttack());
		fighter.m_Options.Add(new CPetMobWeak());
		CHeroInfo.Instance.AddPet(fighter, true);
		Fresh.Type("click CUIPageTab1", "click CEquipPageTab4", "click m_HatchBtnObj", "click CNormalPopup OnOkClick");
		Assert.Equal(400, CGameData.Instance.Cash);
		Assert.Equal(2, CHeroInfo.Instance.m_PetList.Count);
		Assert.Contains(Engine.Screen(), s => s.Contains("pet is hatched.."));

		// The row comes from the list position because the hatched pet changes the order.
		string row = "pet_" + CHeroInfo.Instance.m_PetList.IndexOf(fighter);
		// Once equipped, the fighter is row pet_0. One upgrade costs 50 gems: 400 becomes 350. The
		// options bring attack to 22 and mob weak to 2.
		Fresh.Type("click CNormalPopup OnOkClick", "click " + row + "/m_EtcBtnsObj/m_EquipBtn", "click pet_0/m_UpgradeRootObj/m_UpgradeBtnObj");
		Assert.Same(fighter, CHeroInfo.Instance.GetEquipedPet());
		Assert.Equal(1, fighter.m_UpgradeCnt);
		Assert.Equal(350, CGameData.Instance.Cash);
		Assert.Equal(22, CHeroInfo.Instance.m_Attak);
		Assert.Equal(2, CHeroInfo.Instance.m_MobWeak);
		Assert.Equal(10, GameObject.Find("CharactorLayer/mob_0").GetComponent<CEnemy>().AttackPower);	// 2 % off a camp mob's 10
		Fresh.Type("frames 300");
		GameObject pet = GameObject.Find("bird");	// pet 0's kind
		Assert.True(Mathf.Abs(pet.transform.localPosition.x - CStaticValues.m_Hero.Pos) <= 150, pet.transform.localPosition.x + " " + CStaticValues.m_Hero.Pos);
		Assert.Empty(Engine.Exceptions);
	}

	// The fourth egg after three non-uniques is a unique; with fewer than 100 gems the hatch button is off.
	[Fact]
	public void TheFourthEggIsUniqueAndAnEggNeedsAHundredGems()
	{
		Camp();
		// After three non-unique eggs the next is unique, and the counter goes back to 0.
		CGameData.Instance.m_PetOpenCnt = 3;
		Fresh.Type("click CUIPageTab1", "click CEquipPageTab4", "click m_HatchBtnObj", "click CNormalPopup OnOkClick");
		Assert.Equal(CCSVDataLoader.eItemGrade.UNIQUE, CHeroInfo.Instance.m_PetList[0].m_Grade);
		Assert.Equal(0, CGameData.Instance.m_PetOpenCnt);
		// One gem short of 100, the hatch button refuses the click.
		CGameData.Instance.Cash = 99;
		Assert.False(Engine.Click("m_HatchBtnObj"));
		Assert.Single(CHeroInfo.Instance.m_PetList);
		Assert.Empty(Engine.Exceptions);
	}

	// An artifact is crafted for 4 + 2 x count rune stones, upgraded to level 5, sold for 2; the stats follow.
	[Fact]
	public void AnArtifactIsCraftedUpgradedAndSold()
	{
		Camp();
		string before = Stats();
		// The first craft costs 4 + 2 × 0 = 4, so 500 becomes 496, and the next price is 6.
		Fresh.Type("click CUIPageTab2", "click m_CraftBtn", "click CNormalPopup OnOkClick");
		Assert.Single(CHeroInfo.Instance.m_ArtiList);
		Assert.Equal(496, CGameData.Instance.ArtiGem);
		Assert.True(Shown("CArtiPage/m_CraftPriceLabel", "6"));
		Assert.NotEqual(before, Stats());
		string levelOne = Stats();
		// Four upgrades take level 1 to 5. At 5 the upgrade button is gone, and selling gives back
		// 2 stones and the stats from before.
		Fresh.Type("click artifact_0/m_ButtonObj", "click artifact_0/m_ButtonObj", "click artifact_0/m_ButtonObj", "click artifact_0/m_ButtonObj");
		Assert.Equal(5, CHeroInfo.Instance.m_ArtiList[0].m_Level);
		Assert.NotEqual(levelOne, Stats());
		Assert.Null(GameObject.Find("artifact_0/m_ButtonObj"));
		int runes = CGameData.Instance.ArtiGem;
		Fresh.Type("click artifact_0/m_SellBtn", "click CNormalPopup OnOkClick");
		Assert.Empty(CHeroInfo.Instance.m_ArtiList);
		Assert.Equal(runes + 2, CGameData.Instance.ArtiGem);
		Assert.Equal(before, Stats());
		Assert.Empty(Engine.Exceptions);
	}

	// Crafting stops at 20 artifacts until 100 rune stones extend the slots by 3; short of the price, it is off.
	[Fact]
	public void ArtifactSlotsCapTheCraftUntilExtended()
	{
		Camp();
		// Created directly, these 20 cost no stones, so 500 remain. With 20 of 20 slots full,
		// crafting is off.
		for (int i = 0; i < 20; i++) CHeroInfo.Instance.CreateArtiFact();
		Fresh.Type("click CUIPageTab2");
		Assert.False(Engine.Click("m_CraftBtn"));
		// Extending costs 100 stones (500 to 400) and adds 3 slots.
		Fresh.Type("click artifact_extend/m_BuyBtn", "click CNormalPopup OnOkClick");
		Assert.Equal(400, CGameData.Instance.ArtiGem);
		Assert.True(Shown("CArtiPage/m_CntLabelObj", "20/23"));
		// The 21st craft costs 4 + 2 × 20 = 44: 400 becomes 356.
		Fresh.Type("click m_CraftBtn", "click CNormalPopup OnOkClick");
		Assert.Equal(21, CHeroInfo.Instance.m_ArtiList.Count);
		Assert.Equal(356, CGameData.Instance.ArtiGem);
		// The next price is 4 + 2 × 21 = 46, so 45 is one short.
		CGameData.Instance.ArtiGem = 45;
		Assert.False(Engine.Click("m_CraftBtn"));
		Assert.Equal(21, CHeroInfo.Instance.m_ArtiList.Count);
		Assert.Empty(Engine.Exceptions);
	}

	// The top tabs switch the pages; a Korean player reads Korean labels.
	[Fact]
	public void TheTabsSwitchPagesInThePlayersLanguage()
	{
		// The engine language changes after the camp starts, yet the labels stay Korean: the game
		// keeps the language it started in.
		Camp(SystemLanguage.Korean);
		Engine.Language = SystemLanguage.English;
		Assert.True(Shown("skill_ATTACK/m_NameLabelObj", "공격력"));
		Fresh.Type("click CUIPageTab2");
		Assert.Null(GameObject.Find("CSkillPage"));
		Assert.True(Shown("CArtiPage/m_CraftTitleObj", "새 유물 제작"));
		Fresh.Type("click CUIPageTab1", "click CEquipPageTab4");
		Assert.Null(GameObject.Find("CArtiPage"));
		Assert.True(Shown("CPetPage/m_TitleLabel", "알 부화시키기"));
		Assert.Empty(Engine.Exceptions);
	}
}
