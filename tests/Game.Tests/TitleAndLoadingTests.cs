using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The loading screen, the back key and the title's world map, driven through the start.
public class TitleAndLoadingTests : IDisposable
{
	readonly StringWriter m_Printed = new StringWriter();

	/// <summary>
	/// Engine output (analytics, notifications, URLs) goes to this writer so tests can search it;
	/// Dispose restores the console and resets the language one test changes.
	/// </summary>
	public TitleAndLoadingTests() { Engine.Out = m_Printed; }

	public void Dispose()
	{
		Engine.Out = Console.Out;
		Engine.Language = SystemLanguage.English;
	}

	// A new player in the title.
	static string Title()
	{
		string dir = Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
		return dir;
	}

	// The game started again on the same data folder.
	static void Restart(string dir)
	{
		// Clearing the static singletons makes the next access rebuild them from the files on
		// disk; otherwise the in-memory data would pass the checks without the save being read.
		foreach (Type type in new[] { typeof(CGameData), typeof(CHeroInfo) })
			type.GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameStart.Init(dir, Engine.DefaultSeed);
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
	}

	/// <summary>
	/// Hidden panels sit at x -10000 and shown ones at 0, so x tells whether a panel is open.
	/// </summary>
	static float X(string name) { return Engine.Find(name).transform.localPosition.x; }

	// What the player had (gold, gems, runes, chapter, gear, pets, rewards taken) is there at the next start.
	[Fact]
	public void TheSaveIsLoadedAtTheNextStart()
	{
		string dir = Title();
		CGameData.Instance.Money = 777;
		CGameData.Instance.m_OpendThemeCnt = 5;
		CHeroInfo.Instance.m_GearsList[(int)CHeroInfo.eGears.SHIELD].Add(new CGearsInfo(CHeroInfo.eGears.SHIELD, CCSVDataLoader.eItemGrade.RARE, 2, 130, 1815) { m_UpgradeCnt = 3, m_bIsSelected = true });
		CHeroInfo.Instance.m_PetList.Add(CPetDataManager.Instance.CreatePet(true));
		CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQMw");	// row 34: rune slots extended
		// Taking the reward is a separate flag from clearing; it is set by hand so the test can
		// check it survives.
		CAchievementManager.Instance.m_ClearInfoList[34].AchievementInfo.AchieveClearInfo.bIsTakedReward = true;
		// Two right clicks move the chapter from 0 to 2, shown as CHAPTER 3; the gift also adds 50
		// to ArtiGem.
		Fresh.Type("click MapManager OnRightBtnClick", "click MapManager OnRightBtnClick", "click m_GiftBtn");	// the gift saves

		Restart(dir);
		Assert.Equal("title_1", Engine.SceneName);
		Assert.Equal(777, CGameData.Instance.Money);
		Assert.Equal(500, CGameData.Instance.Cash);
		// 500 at start plus 50 from the gift.
		Assert.Equal(550, CGameData.Instance.ArtiGem);
		Assert.Contains("MapManager/m_ChapterNameObj label \"CHAPTER 3\\nDESERT\"", Engine.Screen());
		CGearsInfo shield = CHeroInfo.Instance.GetEquipedGear(CHeroInfo.eGears.SHIELD);
		// The shield added with m_bIsSelected comes back as the equipped one.
		Assert.Equal((2, 3, CCSVDataLoader.eItemGrade.RARE), (shield.m_Idx, shield.m_UpgradeCnt, shield.m_Grade));
		Assert.Equal(CCSVDataLoader.eItemGrade.UNIQUE, Assert.Single(CHeroInfo.Instance.m_PetList).m_Grade);
		Assert.True(CAchievementManager.Instance.m_ClearInfoList[34].AchievementInfo.AchieveClearInfo.bIsTakedReward);
		Assert.Empty(Engine.Exceptions);
	}

	// A save whose checksum doesn't match or is gone, or with gems at the anti-cheat bound, stops on the popup;
	// OK quits.
	[Theory]
	[InlineData("wrong")]
	[InlineData("gone")]
	[InlineData("cheated")]
	public void ATamperedOrCheatedSaveStopsOnThePopupWhoseOkQuits(string checksum)
	{
		string dir = Title();
		if (checksum == "wrong")
			File.WriteAllBytes(Path.Combine(dir, "whatthefuck1.dat"), BitConverter.GetBytes(12L));
		else if (checksum == "gone")
			File.Delete(Path.Combine(dir, "whatthefuck1.dat"));
		else
		{
			// Saving after the change writes a matching checksum, so only the gem bound can stop
			// this save.
			CGameData.Instance.Cash = 1000000;
			CGameData.Instance.Save();
		}

		Restart(dir);
		Assert.Equal("loading", Engine.SceneName);
		// At (0, 265) the popup is shown and the game stays in loading.
		Assert.Equal(new Vector3(0, 265), Engine.Find("m_PopupObj").transform.localPosition);
		Assert.Contains("[analytics] 사기꾼", m_Printed.ToString());
		Fresh.Type("click m_OkBtn");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Exceptions);
	}

	// In the title: the back key closes an open panel or popup first, then asks to quit; OK quits.
	[Fact]
	public void TheBackKeyInTheTitleClosesWhatIsOpenThenAsksToQuit()
	{
		Title();
		Fresh.Type("click m_RunBtn", "key escape", "frames 2");
		Assert.Equal(-10000, X("m_RunModeExplainObj"));
		Fresh.Type("click m_GiftBtn", "key escape", "frames 10");
		Assert.Equal(-10000, X("NormalPopup"));
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(0, X("QuitPopup"));
		Assert.Contains("UI Root/QuitPopup/m_ExitLabelObj label \"Are you sure you want to quit?\"", Engine.Screen());
		Fresh.Type("click QuitPopup OnOK");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Exceptions);
	}

	// In the camp: an open popup closes (its HideByEscKey says so), then the quit popup offers the title.
	[Fact]
	public void TheBackKeyInTheCampClosesThePopupThenOffersTheTitle()
	{
		Title();
		Fresh.Type("click MapManager OnGoToCampBtn", "frames 125", "click CUIPage OnHomeChecked", "click homePage OnCreditBtnClick", "frames 10");
		Assert.Equal(0, X("CCreditPopup"));
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(-10000, X("CCreditPopup"));
		Assert.Equal(-10000, X("QuitPopup"));
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(0, X("QuitPopup"));
		Assert.Contains("UI Root/QuitPopup/m_ExitLabelObj label \"Would you like to go to the chapter selection?\"", Engine.Screen());
		Fresh.Type("click QuitPopup OnOK", "frames 10");
		Assert.Equal("title_1", Engine.SceneName);
		Assert.Equal(-10000, X("QuitPopup"));
		Assert.Empty(Engine.Exceptions);
	}

	// In a stage: the back key opens the options, and closes them again.
	[Fact]
	public void TheBackKeyInAStageOpensAndClosesTheOptions()
	{
		Title();
		Fresh.Type("click MapManager OnStartMoveToEnd", "frames 125");
		// The back key is sent only after the hero's entry has finished, waiting at most 300
		// frames.
		for (int i = 0; i < 300 && (CStaticValues.m_Hero.m_bIsNewGameActing || CStaticValues.m_Hero.Pos < 0); i++)
			Engine.Frame();
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(0, X("COptionPopup"));
		Assert.Contains("UI Root/COptionPopup/m_TitleLabelObj label \"PAUSE\"", Engine.Screen());
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(-10000, X("COptionPopup"));
		Assert.Empty(Engine.Exceptions);
	}

	// The chapter select moves by 1 and 10 inside the opened chapters, its name and icon following; a free
	// skill buff taken in the title cools down an hour and goes with the hero into the chosen chapter's stage.
	[Fact]
	public void TheChosenChapterAndATitleBuffGoWithTheHeroIntoTheStage()
	{
		Title();
		// 23 opened chapters bound the select to indices 0 to 23.
		CGameData.Instance.m_OpendThemeCnt = 23;	// chapters cleared
		string[] clicks = { "OnLeftBtnClick", "OnRightBtnClick", "OnRight10BtnClick", "OnRight10BtnClick", "OnRight10BtnClick",
			"OnRightBtnClick", "OnLeft10BtnClick", "OnLeft10BtnClick", "OnLeft10BtnClick", "OnRight10BtnClick", "OnRightBtnClick" };
		// Left from 0 stays at 0; +1 gives 1; +10 gives 11, then 21; the next +10 stops at 23 and
		// so does +1. Going back, -10 gives 13, then 3, then stops at 0. Finally +10 gives 10 and
		// +1 gives 11.
		int[] chapters = { 0, 1, 11, 21, 23, 23, 13, 3, 0, 10, 11 };
		for (int i = 0; i < clicks.Length; i++)
		{
			Fresh.Type("click MapManager " + clicks[i]);
			Assert.Equal(chapters[i], CGameData.Instance.m_CurPlayTheme);
		}
		// The label shows the index plus one, so 11 reads CHAPTER 12.
		Assert.Contains("MapManager/m_ChapterNameObj label \"CHAPTER 12\\nDUNGEON\"", Engine.Screen());
		Assert.NotNull(Engine.Find("m_ChapterIcons1"));
		Assert.Null(Engine.Find("m_ChapterIcons0"));

		Fresh.Type("click m_SkillBtn0", "frames 1");
		// 3600 s is the hour-long cooldown.
		Assert.Contains("[notification] 100 The Lancer Attack Skills can be charged .  in 3600 s", m_Printed.ToString());
		Assert.Contains(Engine.Screen(), l => l.StartsWith("UI Root/m_SkillRemainTime0 label \"0"));
		Assert.False(Engine.Click("m_SkillBtn0"));	// cooling down
		Fresh.Type("click MapManager OnStartMoveToEnd", "frames 130");
		Assert.Equal("MainGame", Engine.SceneName);
		Assert.Contains("CGameMain/m_TitleMapNameManager/m_ChapterLabel label \"CHAPTER 12\"", Engine.Screen());
		// The title's buff shows in the stage as 2% bloodsucking.
		Assert.Contains("UI Root/GameInfoManager/m_BSLabel label \"BLOODSUCKING : 2%\"", Engine.Screen());
		Assert.Empty(Engine.Exceptions);
	}

	// The gift gives 50 rune stones, twelve hours later 50 gems; meanwhile its button refuses.
	[Fact]
	public void TheGiftGivesRunesThenGemsAndRefusesWhileCoolingDown()
	{
		Title();
		Fresh.Type("click m_GiftBtn", "frames 1");
		Assert.Equal(550, CGameData.Instance.ArtiGem);
		Assert.Contains("UI Root/NormalPopup/m_MainStr label \"RuneStone acquired 50\"", Engine.Screen());
		// 43200 s is twelve hours.
		Assert.Contains("[notification] 0 The Lancer Attack This gem has arrived.  in 43200 s", m_Printed.ToString());
		Assert.Contains(Engine.Screen(), l => l.StartsWith("MapManager/m_GiftRemainTime label \"12 : 0"));
		Assert.False(Engine.Click("m_GiftBtn"));
		Assert.Equal(550, CGameData.Instance.ArtiGem);

		// Moving the start back 13 hours passes the 12-hour cooldown without waiting.
		CGameData.Instance.m_GiftTimer.m_StartTime -= CUtile.GetTicks(13, 0, 0);	// thirteen hours later
		Fresh.Type("frames 1", "click m_GiftBtn");
		// The second gift adds 50 to Cash and leaves ArtiGem alone.
		Assert.Equal(550, CGameData.Instance.Cash);
		Assert.Equal(550, CGameData.Instance.ArtiGem);
		Assert.Empty(Engine.Exceptions);
	}

	// Run (past its explanation) and raid (boss alike) each load their scene, and their button cools down.
	[Theory]
	[InlineData("m_RunBtn", "OnRunStartBtnClick", "RunMode")]
	[InlineData("m_RaidBtn", null, "RaidMode")]
	public void AModeEntryLoadsItsSceneAndCoolsDown(string button, string start, string scene)
	{
		Title();
		Fresh.Type("click " + button);
		if (start != null)
			Fresh.Type("click MapManager " + start);
		Assert.Contains("[notification] 1 The Lancer Attack", m_Printed.ToString());
		Assert.False(Engine.Click(button));
		// 125 frames cover the scene change.
		Fresh.Type("frames 125");
		Assert.Equal(scene, Engine.SceneName);
		Assert.Empty(Engine.Exceptions);
	}

	// The run and ghost entries show their explanation; cancel hides it, "do not show again" is kept.
	[Fact]
	public void TheExplanationPanelsShowUntilToldNotTo()
	{
		Title();
		Fresh.Type("click m_RunBtn");
		Assert.Equal(0, X("m_RunModeExplainObj"));
		Fresh.Type("click MapManager OnRunCancelBtnClick", "click m_GhostBtn");
		Assert.Equal(-10000, X("m_RunModeExplainObj"));
		Assert.Equal(0, X("m_GhostModeExplainObj"));
		// Only ghost's "do not show again" is toggled; run was cancelled, so its flag stays true.
		Fresh.Type("click m_GhostModeToggleObj", "click MapManager OnGhostStartBtnClick", "frames 125");
		Assert.Equal("GhostMode", Engine.SceneName);
		Assert.False(CGameData.Instance.m_bIsShowGhostModeExplain);
		Assert.True(CGameData.Instance.m_bIsShowRunModeExplain);
		Assert.Empty(Engine.Exceptions);
	}

	// A Korean phone sees the title in Korean, with the SNS links, which open their pages.
	[Fact]
	public void AKoreanPhoneSeesKoreanLabelsAndTheSnsLinks()
	{
		// The language is set before the title loads so its labels come out in Korean.
		Engine.Language = SystemLanguage.Korean;
		Title();
		Assert.Contains("CBackgroundMain/m_CampLabelObj label \"캠프\"", Engine.Screen());
		Assert.Contains("CBackgroundMain/m_AdventureLabelObj label \"모험하기\"", Engine.Screen());
		Assert.Contains("MapManager/m_ChapterNameObj label \"챕터 1\\n숲\"", Engine.Screen());
		Assert.NotNull(Engine.Find("m_SnsManager"));
		Fresh.Type("click CBackgroundMain OnCafeClicked", "click CBackgroundMain OnTalkClicked");
		Assert.Contains("[url] http://cafe.community.example/game", m_Printed.ToString());
		Assert.Contains("[url] https://chat.community.example/game", m_Printed.ToString());
		Assert.Empty(Engine.Exceptions);
	}
}
