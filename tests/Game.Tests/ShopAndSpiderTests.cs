using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The camp's shop and special page (CShopPage, CSShopPage and their rows, rebirth), the buy-energy popup and the spider
// with the King's treasure, driven through the start's scenes and typed commands.
public class ShopAndSpiderTests : System.IDisposable
{
	/// <summary>
	/// The billing and ad stubs are static, so they are put back to their starting state: billing
	/// fails and an ad is ready.
	/// </summary>
	public void Dispose()
	{
		GoogleIAB.TestSucceeds = false;
		Advertisement.Ready = true;
	}

	/// <summary>
	/// From the title into the camp: 60 frames to reach the title, 150 for the camp to come up,
	/// then the test's own commands.
	/// </summary>
	static void Camp(params string[] then)
	{
		Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60", "click MapManager OnGoToCampBtn", "frames 150");
		Fresh.Type(then);
	}

	static void Stage()
	{
		Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60", "click MapManager OnStartMoveToEnd", "frames 150");
	}

	/// <summary>
	/// This is the text of the normal popup's label, which holds the last message shown to the
	/// player.
	/// </summary>
	static string Said()
	{
		return GameObject.Find("CNormalPopup/m_LabelObj").GetComponent<UILabel>().text;
	}

	/// <summary>
	/// The potions dropped ahead of the hero are private, so they are read by reflection. Renaming
	/// m_ClosePotionList or m_Type makes GetField return null and this throws.
	/// </summary>
	static int PowerPotions()
	{
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
		var dropped = (System.Collections.Generic.List<CPotions>)typeof(CCoinManager).GetField("m_ClosePotionList", flags).GetValue(CStaticValues.m_CoinManager);
		return dropped.Count(p => (CPotions.ePotionType)typeof(CPotions).GetField("m_Type", flags).GetValue(p) == CPotions.ePotionType.POWER);
	}

	static CGameData Data { get { return CGameData.Instance; } }

	/// <summary>
	/// Only the first four gear lists are counted.
	/// </summary>
	static int Gears { get { return CHeroInfo.Instance.m_GearsList.Take(4).Sum(l => l.Count); } }

	// Billing answers unpaid, the player is told and gets nothing; a paid pack brings its gems or rune stones.
	[Fact]
	public void AnUnpaidPackGivesNothingAndAPaidOneBringsItsGoods()
	{
		// Billing fails until TestSucceeds is set, so the pack must leave the 500 gems as they
		// are.
		Camp("click CUIPageTab3", "frames 5", "click CShopPage OnBuyGem2");
		Assert.Equal("fail payment", Said());
		Assert.Equal(500, Data.Cash);

		GoogleIAB.TestSucceeds = true;
		Fresh.Type("click CShopPage OnBuyGem2", "click CShopPage OnBuyRune10000");
		// 500 + 1100 from the gem pack gives 1600. The rune pack turns 500 rune stones into 1500.
		Assert.Equal(1600, Data.Cash);
		Assert.Equal(1500, Data.ArtiGem);
		Assert.Equal("RuneStone was awarded the 1000", Said());
		Assert.Empty(Engine.Exceptions);
	}

	// 100 auto-spider catches cost 1000 gems, refused below; the endless pack turns both buttons off for good.
	[Fact]
	public void AutoSpiderCatchesCostAThousandGemsAndTheEndlessPackEndsBothOffers()
	{
		Camp("click CUIPageTab3", "frames 5");
		// Refused while the player has fewer than 1000 gems.
		Assert.False(Engine.Click("m_Auto100Btn"));
		GoogleIAB.TestSucceeds = true;
		Fresh.Type("click CShopPage OnBuyGem2", "click m_Auto100Btn", "click CNormalPopup OnOkClick");
		// 1600 − 1000 = 600.
		Assert.Equal(600, Data.Cash);
		Assert.Equal(100, Data.m_AutoSpiderKillCnt);

		Fresh.Type("click m_AutoForeverBtn");
		// -1 is the endless count, and its label reads Infinity.
		Assert.Equal(-1, Data.m_AutoSpiderKillCnt);
		Assert.Contains("UI Root/CAutoSpiderManager/m_CountLabelObj label \"Infinity Auto-catching spider\"", Engine.Screen());
		Assert.False(Engine.Click("m_Auto100Btn") || Engine.Click("m_AutoForeverBtn"));
		Assert.Empty(Engine.Exceptions);
	}

	// An ad gives the row's 20-minute buff, which raises the hero's attack; the row cools down and a notification is set.
	[Fact]
	public void AnAdGivesTheShopBuffAndTheRowCoolsDown()
	{
		Camp("click CUIPageTab3", "frames 5");
		long attack = CHeroInfo.Instance.m_Attak;
		Fresh.Type("click shop_ATTACK/m_BntObj", "frames 3");
		Assert.Equal("20 minutes offense power acquire 25%", Said());
		// 1200 s is the 20 minutes. The range allows for the frames already run.
		Assert.InRange(Data.m_SkillTime[(int)CActiveSkillManager.eType.ATTACK].Time, 1190, 1200);
		Assert.True(CHeroInfo.Instance.m_Attak > attack);
		// 0.05 s runs out within two frames at 30 a second, so the 3 frames below end the buff.
		Data.m_SkillTime[(int)CActiveSkillManager.eType.ATTACK].Time = 0.05f;	// its time spent, the attack is back
		Fresh.Type("frames 3");
		Assert.Equal(attack, CHeroInfo.Instance.m_Attak);
		Area730.Notifications.Notification note = Area730.Notifications.AndroidNotifications.Scheduled.Last();
		// 1,200,000 ms is the 20 minutes.
		Assert.Equal((101, 1200000L), (note.Id, note.Delay));	// the skill's own id, when its 20 minutes are up
		Assert.Contains(Engine.Screen(), l => l.StartsWith("UI Root/CUIPage/CShopPage/shop_ATTACK/m_TimeLabel label"));
		Assert.False(Engine.Click("shop_ATTACK/m_BntObj"));

		// Moving the start 20 minutes back, in ticks, ends the row's cooldown.
		Data.m_SkillTimerShop[(int)CActiveSkillManager.eType.ATTACK].m_StartTime -= System.TimeSpan.FromMinutes(20).Ticks;
		Fresh.Type("frames 1");
		Advertisement.Ready = false;
		Fresh.Type("click shop_ATTACK/m_BntObj");
		Assert.StartsWith("spant all advertisement", Said());
		Assert.Empty(Engine.Exceptions);
	}

	// The special page's ad row opens the advertising box, whose gear goes in the inventory; the row then waits an hour.
	[Fact]
	public void TheAdBoxShowsTheGearWonAndPutsItInTheInventory()
	{
		Camp("click CUIPageTab5", "frames 5");
		int gears = Gears;
		Fresh.Type("click CShopItem1_1/m_BntObj", "frames 3");
		Assert.Contains("UI Root/CBoxOpenPopup/m_TitleLabelObj label \"Advertising box\"", Engine.Screen());
		string won = GameObject.Find("CBoxOpenPopup/m_NameObj").GetComponent<UILabel>().text;
		Assert.Equal(gears + 1, Gears);
		Assert.Contains(CHeroInfo.Instance.m_GearsList.SelectMany(l => l), g => CDataManager.Instance.GetItemByIdx(g.m_Grade, g.m_Type, g.m_Idx).name == won);
		Assert.Contains(Engine.Screen(), l => l.StartsWith("UI Root/CUIPage/CSpecialPage/CSShopPage/CShopItem1_1/m_TimeLabel label"));
		Assert.False(Engine.Click("CShopItem1_1/m_BntObj"));
		Assert.Empty(Engine.Exceptions);
	}

	// Gems buy gold, ten super potions or the advanced box (gear into the inventory); each row is refused once gems run short.
	[Fact]
	public void GemsBuyGoldSuperPotionsAndTheAdvancedBox()
	{
		// 500 − 100 = 400 gems for ten super potions.
		Camp("click CUIPageTab5", "frames 5", "click box0/m_BntObj", "click CNormalPopup OnOkClick");
		Assert.Equal(400, Data.Cash);
		Assert.Equal(10, Data.SuperPoitonCount);

		int gears = Gears;
		Fresh.Type("click box1/m_BntObj", "click CNormalPopup OnOkClick", "frames 3");
		// 400 − 300 = 100, and at 100 gems the gold row is refused.
		Assert.Equal(100, Data.Cash);	// each row shows, asks and takes its one price: potions 100, the advanced box 300
		Assert.Contains("UI Root/CBoxOpenPopup/m_TitleLabelObj label \"Advanced box\"", Engine.Screen());
		Assert.Contains(Engine.Screen(), l => l.EndsWith("box0/m_GemLabelObj label \"100\""));
		Assert.Equal(gears + 1, Gears);
		Assert.False(Engine.Click("CShopItem2/m_BntObj"));

		Data.PlusCash = 300;
		Fresh.Type("click CShopItem2/m_BntObj", "click CNormalPopup OnOkClick");
		Assert.Equal(5000, Data.Money);
		// After the gold is bought, no gems are left, so both other rows refuse too.
		Assert.Equal(0, Data.Cash);
		Assert.False(Engine.Click("box0/m_BntObj") || Engine.Click("box1/m_BntObj"));
		Assert.Empty(Engine.Exceptions);
	}

	// Rebirth is refused below 1000 opened chapters; at 1000 it resets skills, gold and chapters and gives the points.
	[Fact]
	public void RebirthNeedsAThousandChaptersAndTradesThemForPoints()
	{
		Camp("click CUIPageTab5", "frames 5", "click CSpecialPageTab2", "frames 3");
		Assert.False(Engine.Click("m_ResurrectionBtn"));

		// 1000 opened chapters is where rebirth is allowed, and it gives 1000 points.
		Data.m_OpendThemeCnt = 1000;
		Data.PlusMoney = 777;
		CHeroInfo.Instance.m_SkillLevels[0] = 5;
		// Leaving the tab and coming back makes the page show the new count.
		Fresh.Type("click CSpecialPageTab0", "click CSpecialPageTab2");
		Assert.Contains("UI Root/CUIPage/CSpecialPage/2page/m_PointLabel label \"1000\"", Engine.Screen());
		Fresh.Type("click m_ResurrectionBtn", "click CNormalPopup OnOkClick", "frames 3");
		Assert.Equal(0, Data.m_OpendThemeCnt);
		Assert.Equal(0, Data.Money);
		Assert.Equal(0, CHeroInfo.Instance.m_SkillLevels[0]);
		Assert.Equal(1000, Data.ResurrectionPoint);
		// 2500 chapters give 4500 points, not 2500.
		Assert.Equal(4500, CResurrectionItem.GetResurrectionPoint(2500));	// past each thousand chapters, points grow faster
		Assert.Contains("UI Root/CUIPage/CSpecialPage/2page/m_RemainPointLabel label \"1000\"", Engine.Screen());
		Assert.False(Engine.Click("m_ResurrectionBtn"));
		Assert.Empty(Engine.Exceptions);
	}

	// A rebirth skill costs its points, is refused when they run short, and stops at level 20.
	[Fact]
	public void RebirthSkillsArePaidInPointsUpToLevelTwenty()
	{
		Camp("click CUIPageTab5", "frames 5", "click CSpecialPageTab2", "frames 3");
		Data.ResurrectionPoint = 1100;
		// Items0 is BLOODSUCKING and Items4 is SPEED. 1100 points take BLOODSUCKING to 1 and SPEED
		// from 18 to 19.
		Data[CResurrectionItem.eType.SPEED] = 18;
		Fresh.Type("click m_Items0/m_UpgradeBtnObj", "click m_Items4/m_UpgradeBtnObj");
		Assert.Equal(1, Data[CResurrectionItem.eType.BLOODSUCKING]);
		Assert.Equal(0, Data.ResurrectionPoint);
		Assert.False(Engine.Click("m_Items4/m_UpgradeBtnObj"));

		Data.ResurrectionPoint = 500;
		Fresh.Type("click m_Items4/m_UpgradeBtnObj");
		Assert.Equal(20, Data[CResurrectionItem.eType.SPEED]);
		Assert.False(Engine.Click("m_Items4/m_UpgradeBtnObj"));
		// SPEED from 19 to 20 costs 100 (500 − 400). At 20 the button refuses even with points
		// left.
		Assert.Equal(400, Data.ResurrectionPoint);
		Assert.Empty(Engine.Exceptions);
	}

	// The camp's energy button opens the buy-energy popup; its ad option then cools down, its gem option takes 50 gems.
	[Fact]
	public void TheBuyEnergyPopupsAdCoolsDownAndItsGemOptionTakesFiftyGems()
	{
		Camp("click EnergyBtn", "frames 10");
		Assert.Contains("UI Root/CBuyEnergyPopup/m_TitleLabelObj label \"BUY ENERGY\"", Engine.Screen());
		// 2 + 3 from the ad gives 5.
		Data.m_RemainEnergy = 2;
		Fresh.Type("click CBuyEnergyPopup/m_BntObj", "frames 3");
		Assert.Equal("I got three energy.", Said());
		Assert.Equal(5, Data.m_RemainEnergy);
		Fresh.Type("click CNormalPopup OnOkClick", "click EnergyBtn", "frames 10");
		Assert.False(Engine.Click("CBuyEnergyPopup/m_BntObj"));

		Fresh.Type("click CBuyEnergyPopup OnSecondBtnClick", "click CNormalPopup OnOkClick");
		// 500 − 50 gems, and 5 more energy to 10.
		Assert.Equal(450, Data.Cash);
		Assert.Equal(10, Data.m_RemainEnergy);
		// 450 − 410 = 40, which is short of the 50 asked, so the purchase is refused and the gems
		// stay.
		Data.MinusCash = 410;
		Fresh.Type("click EnergyBtn", "click CBuyEnergyPopup OnSecondBtnClick");
		Assert.Equal("you need more gem.", Said());
		Assert.Equal(40, Data.Cash);
		Assert.Empty(Engine.Exceptions);
	}

	// In a stage the spider comes down after 50 s and stays 10 s; a touch opens the King's treasure, whose ad gives the
	// reward and then a power potion ahead of the hero.
	[Fact]
	public void TheSpiderComesDownAndItsTreasureAdGivesARewardAndAPowerPotion()
	{
		Stage();
		CGameData.Instance.m_bIsAutoMode = false;	// the hero stops past the way in, far from the chapter's boss (who sends the spider off)
		Transform spider = GameObject.Find("m_SpiderObj").transform;
		Fresh.Type("frames 1350");
		Assert.Equal(-500, spider.localPosition.x);
		Fresh.Type("frames 180");
		Assert.Equal(-264, spider.localPosition.y, 0);
		Fresh.Type("frames 150");
		Assert.Equal(-264, spider.localPosition.y, 0);

		Fresh.Type("click m_SpiderObj", "frames 3");
		Assert.Contains("UI Root/CkingsTreasurePopup/m_TitleLabel label \"Treasures of King\"", Engine.Screen());
		Fresh.Type("click CkingsTreasurePopup OnAdvertisingBtn", "frames 3");
		Assert.Contains("acquired", Said().ToLower());
		int potions = PowerPotions();
		Fresh.Type("click CNormalPopup OnOkClick", "frames 3");
		Assert.Equal(potions + 1, PowerPotions());
		Assert.Empty(Engine.Exceptions);
	}

	static CSpider DropSpiderNow()
	{
		CSpider spider = Object.FindObjectOfType<CSpider>();
		((CTimer)typeof(CSpider).GetField("m_Timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spider)).m_StartTime -= 50;
		Fresh.Type("frames 60");
		return spider;
	}

	// With auto-spider charges the spider is caught when it comes down and gives its reward; a count goes down, endless stays.
	[Theory]
	[InlineData(100, 99)]
	[InlineData(-1, -1)]
	public void WithAutoChargesTheSpiderIsCaughtByItself(int charges, int left)
	{
		Stage();
		Data.m_AutoSpiderKillCnt = charges;
		DropSpiderNow();
		Assert.Equal(left, Data.m_AutoSpiderKillCnt);
		Assert.Contains("acquired", Said().ToLower());
		Assert.Empty(Engine.Exceptions);
	}

	// Without charges the spider waits 10 s for a touch and leaves; with no ad ready a touch opens no treasure.
	[Fact]
	public void WithoutChargesTheSpiderWaitsForATouchAndWithoutAnAdGivesNothing()
	{
		Stage();
		Transform spider = DropSpiderNow().m_SpiderObj.transform;
		Assert.Equal(-264, spider.localPosition.y, 0);
		Assert.Equal("", Said());
		// With the 60 frames above, 240 more make 8 s of its 10 s down. 60 more and it has left.
		Fresh.Type("frames 240");
		Assert.Equal(-264, spider.localPosition.y, 0);
		Fresh.Type("frames 60");
		Assert.True(spider.localPosition.y > -200);

		DropSpiderNow();
		Advertisement.Ready = false;
		Fresh.Type("click m_SpiderObj", "frames 10");
		// At -10000 the treasure popup is hidden.
		Assert.Equal(-10000, GameObject.Find("CkingsTreasurePopup").transform.localPosition.x);
		Assert.Empty(Engine.Exceptions);
	}
}
