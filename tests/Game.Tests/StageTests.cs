using System;
using System.IO;
using UnityEngine;
using Xunit;

// Stage play: the main game of the chapter chosen in the title, its fights, its clear and the hero's death.
public class StageTests
{
	// From the title's adventure into the main game at a chapter (the highest opened), the hero's attack and speed
	// skills at the levels given.
	static string Enter(int chapter, int attack = 0, int speed = 0)
	{
		string dir = Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
		// Chapter 0 is shown as "CHAPTER 1". The opened count is set with it, so the chapter
		// chosen is the highest opened.
		CGameData.Instance.m_CurPlayTheme = CGameData.Instance.m_OpendThemeCnt = chapter;
		CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.ATTACK] = attack;
		CHeroInfo.Instance.m_SkillLevels[(int)CHeroInfo.eSkill.SPEED] = speed;
		Fresh.Type("click MapManager OnStartMoveToEnd", "frames 150");
		Assert.Equal("MainGame", Engine.SceneName);
		return dir;
	}

	/// <summary>
	/// Runs frames until done or the frame limit, then fails if done still is not true.
	/// </summary>
	static void Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// A popup is shown at x 0 and hidden at -10000.
	/// </summary>
	static bool Shown(CPopupManager.ePopup popup)
	{
		return CStaticValues.m_PopManager.m_PopupObjs[(int)popup].transform.localPosition.x == 0;
	}

	// The hero runs at the map's mobs one after the other, breaks the boxes, picks up the gold; the chapter's map
	// ends with its boss, whose HP bar slides in as the hero nears him; the boss down, he wins: the clear banner, then
	// the clear popup with the gold, gems and kills; its next chapter opens the next one (the highest cleared), loads
	// it, and the leaderboard gets it.
	[Fact]
	public void AHeroWhoClearsTheChapterOpensTheNext()
	{
		// Attack and speed at 20 let the hero clear the chapter within the frame limits below.
		string dir = Enter(0, 20, 20);
		Assert.Contains("CGameMain/m_TitleMapNameManager/m_ChapterLabel label \"CHAPTER 1\"", Engine.Screen());
		CHero hero = CStaticValues.m_Hero;
		CMapManager.CMapData map = hero.m_MapData;
		Assert.True(map.m_EnemyList[map.m_EnemyList.Count - 1].bIsBoss);
		Until(() => hero.m_BossHpBarObj.transform.localPosition.x == 0, 1500);
		Assert.True(CMiniMapManager.Instance.m_HeroObj.transform.localPosition.x > 0);	// his minimap marker has moved on
		Until(() => hero.Action == CObjBase.eAction.VICTORY, 600);
		Assert.Equal(-10000, hero.m_BossHpBarObj.transform.localPosition.x);
		Assert.All(map.m_EnemyList, e => Assert.Equal(CObjBase.eAction.DIE, e.Action));
		Assert.All(map.m_TreasureBox, b => Assert.Equal(CObjBase.eAction.DIE, b.Action));
		Until(() => Shown(CPopupManager.ePopup.CLEAR), 60);
		Assert.Contains("UI Root/CClearManager/m_ClearLabel label \"CLEAR!!\"", Engine.Screen());
		Assert.Contains("UI Root/CClearPopup/m_GoldObj label \"" + CGameData.Instance.m_GainCoinCnt + "\"", Engine.Screen());
		Assert.Contains("UI Root/CClearPopup/m_MobObj label \"" + CGameData.Instance.m_KillMobCnt + "\"", Engine.Screen());
		Assert.Contains("UI Root/CClearPopup/m_NextChapterObj label \"Next Chapter\"", Engine.Screen());
		Assert.True(CGameData.Instance.m_GainCoinCnt > 0 && CGameData.Instance.m_KillMobCnt >= map.m_EnemyList.Count);
		// The chapter moves on only when the popup's button is pressed.
		Assert.Equal(0, CGameData.Instance.m_CurPlayTheme);
		Fresh.Type("click CClearPopup OnContinueBtnClick", "frames 1");
		Assert.Equal(1, CGameData.Instance.m_CurPlayTheme);
		Assert.Equal(1, CGameData.Instance.m_OpendThemeCnt);
		Assert.True(CGameData.Instance.Money > 0);
		// The leaderboard gets the chapter number shown, one more than m_CurPlayTheme.
		Assert.Equal(2, GooglePlayGames.PlayGamesPlatform.Instance.Scores["LEADERBOARD_HIGH_SCORE_ID_PLACEHOLDER"]);
		Assert.Contains("CInGameManager/m_MapNameInMenuObj label \"CHAPTER 2\\nDUNGEON\"", Engine.Screen());
		Assert.False(Shown(CPopupManager.ePopup.CLEAR));
		Assert.Empty(Engine.Exceptions);
		// Starting again from the same save directory must keep the score.
		GameStart.Init(dir, Engine.DefaultSeed);	// a restart: the leaderboard still has it
		Assert.Equal(2, GooglePlayGames.PlayGamesPlatform.Instance.Scores["LEADERBOARD_HIGH_SCORE_ID_PLACEHOLDER"]);
	}

	// The boss down clears the map at once (the mobs left go with him). With auto-next on, the clear popup moves on
	// to the next chapter by itself after 5 s.
	[Fact]
	public void TheBossDownClearsTheMapAndAutoNextMovesOnAfterFiveSeconds()
	{
		Enter(0);
		Fresh.Type("click m_AutoNextToggleObj");
		Assert.True(CGameData.Instance.m_bIsAutoNext);
		CMapManager.CMapData map = CStaticValues.m_Hero.m_MapData;
		CEnemy boss = map.m_EnemyList[map.m_EnemyList.Count - 1];
		UISprite[] bar = Array.ConvertAll(CStaticValues.m_Hero.m_BossHpBar.m_BarObject, o => o.GetComponent<UISprite>());
		// Half the HP off. After 60 frames the back bar must stop at the front bar's fill.
		boss.SetDamage(boss.MaxHP / 2, 100);
		Fresh.Type("frames 60");	// the back bar drains to the HP left, no further
		Assert.Equal(bar[1].fillAmount, bar[0].fillAmount);
		boss.SetDamage(boss.MaxHP, 100);
		Until(() => Shown(CPopupManager.ePopup.CLEAR), 150);
		Assert.All(map.m_EnemyList, e => Assert.Equal(CObjBase.eAction.DIE, e.Action));
		// At 30 frames a second, 140 frames is short of the 5 s and 160 is past it.
		Fresh.Type("frames 140");
		Assert.Equal(0, CGameData.Instance.m_CurPlayTheme);
		Fresh.Type("frames 20");
		Assert.Equal(1, CGameData.Instance.m_CurPlayTheme);
		Assert.Equal(1, CGameData.Instance.m_OpendThemeCnt);
		Assert.Empty(Engine.Exceptions);
	}

	// The clear popup's other buttons: replay plays the chapter again (it opens the next all the same), the camp and
	// the chapter select leave the main game.
	[Theory]
	[InlineData("OnReplayBtnClick", "MainGame", 0, 1)]
	[InlineData("OnCampBtnClick", "MenuMode", 1, 1)]
	[InlineData("OnSelectChapterBtnClick", "title_1", 0, 0)]
	public void TheClearPopupReplaysOrLeaves(string button, string scene, int chapter, int opened)
	{
		Enter(0);
		CMapManager.CMapData map = CStaticValues.m_Hero.m_MapData;
		CEnemy boss = map.m_EnemyList[map.m_EnemyList.Count - 1];
		boss.SetDamage(boss.MaxHP, 100);
		Until(() => Shown(CPopupManager.ePopup.CLEAR), 150);
		Fresh.Type("click CClearPopup " + button, "frames 2");
		Assert.Equal(scene, Engine.SceneName);
		Assert.Equal(chapter, CGameData.Instance.m_CurPlayTheme);
		Assert.Equal(opened, CGameData.Instance.m_OpendThemeCnt);
		Assert.Empty(Engine.Exceptions);
	}

	// A torch lights as the hero comes to it and brings back the mobs fallen beside it.
	[Fact]
	public void ATorchLightsAndBringsBackTheMobsFallenBesideIt()
	{
		Enter(0, 20, 20);
		CMapManager.CMapData map = CStaticValues.m_Hero.m_MapData;
		// Stunned first, so the torch must both bring the mob back and lift its stun.
		map.m_EnemyList[0].StartStun();	// stunned as it falls
		map.m_EnemyList[0].SetDamage(map.m_EnemyList[0].MaxHP, 100);
		CTorch torch = map.m_TorchDataList[0];
		Until(() => torch.m_bIsHeroInMyArea, 300);
		Assert.True(torch.m_TorchObj.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(CGameData.Instance.m_KillMobCnt >= 1);
		Assert.Equal(CObjBase.eAction.IDLE, map.m_EnemyList[0].Action);
		Assert.True(map.m_EnemyList[0].AttackPower > 0);	// no longer stunned
		Assert.Empty(Engine.Exceptions);
	}

	// The joystick shows once the hero has walked in: its axis turns him back, and let go, auto run keeps him
	// running that way.
	[Fact]
	public void TheJoystickTurnsTheHero()
	{
		Enter(0);
		Assert.True(((CInGameManager)CStaticValues.m_MapManager).m_AutoRunToggleObj.GetComponent<UIToggle>().value);	// auto run, as its toggle shows
		Until(() => CStaticValues.m_JoyStick.bIsVisible, 150);
		float x = CStaticValues.m_Hero.Pos;
		// Held left he turns back. Let go, auto run keeps him going left.
		Fresh.Type("axis -1", "frames 10");
		Assert.True(CStaticValues.m_Hero.Pos < x);
		Fresh.Type("axis 0", "frames 2");
		x = CStaticValues.m_Hero.Pos;
		Fresh.Type("frames 10");
		Assert.True(CStaticValues.m_Hero.Pos < x);
		Assert.Empty(Engine.Exceptions);
	}

	// A chapter too strong for him: he falls to a mob, the fail banner hands on to the resurrection popup; cancelled,
	// or left for 5 s, it drops him back one chapter on a new map.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AHeroWhoFallsDropsBackAChapter(bool cancel)
	{
		// Chapter 100 with no skills: a mob fells him within 600 frames.
		Enter(100);
		Until(() => CStaticValues.m_Hero.Action == CObjBase.eAction.DIE, 600);
		Assert.Contains(CHero.m_KillMob, CStaticValues.m_Hero.m_MapData.m_EnemyList);
		Until(() => Shown(CPopupManager.ePopup.RESURRECTION), 30);
		if (cancel) Fresh.Type("click CResurrectionPopup OnCancelBtnClick");
		else
		{
			// 140 frames is under the 5 s; 20 more pass it (160 frames, about 5.3 s).
			Fresh.Type("frames 140");
			Assert.Equal(100, CGameData.Instance.m_CurPlayTheme);
			Fresh.Type("frames 20");
		}
		Assert.Equal(99, CGameData.Instance.m_CurPlayTheme);
		// Falling lowers the chapter played but keeps the opened count.
		Assert.Equal(100, CGameData.Instance.m_OpendThemeCnt);
		Assert.Equal(CStaticValues.m_Hero.MaxHP, CStaticValues.m_Hero.HP);
		Assert.Empty(Engine.Exceptions);
	}

	// An ad watched to the end revives him where he fell, in the same chapter, with his joystick back and a power
	// potion to pick up; a second fall in that chapter drops him back one at once.
	[Fact]
	public void AnAdRevivesTheHeroWithAPowerPotion()
	{
		Enter(1);
		Fresh.Type("frames 100");
		CHero hero = CStaticValues.m_Hero;
		Assert.False(hero.m_bIsSuperPower);
		hero.SetDamage(hero.MaxHP, hero.m_MapData.m_EnemyList[0]);
		Until(() => Shown(CPopupManager.ePopup.RESURRECTION), 30);
		Assert.False(CStaticValues.m_JoyStick.bIsVisible);
		Fresh.Type("click CResurrectionPopup OnOkBtnClick", "frames 1");
		Assert.Equal(CObjBase.eAction.MOVE, hero.Action);
		Assert.True(CStaticValues.m_JoyStick.bIsVisible);
		Assert.Equal(hero.MaxHP, hero.HP);
		Until(() => hero.m_bIsSuperPower, 150);
		Assert.Equal(1, CGameData.Instance.m_CurPlayTheme);
		// Fallen again in the same chapter, he has no second chance: back one chapter.
		hero.SetDamage(hero.MaxHP, hero.m_MapData.m_EnemyList[0]);
		Fresh.Type("frames 30");
		Assert.False(Shown(CPopupManager.ePopup.RESURRECTION));
		Assert.Equal(0, CGameData.Instance.m_CurPlayTheme);
		Assert.Empty(Engine.Exceptions);
	}

	// With auto run on (as saved), its toggle turned off stops the hero where he is; on again, he runs at his mob.
	[Fact]
	public void TheAutoRunToggleStopsAndRunsTheHero()
	{
		Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
		CGameData.Instance.m_bIsAutoMode = true;
		// 300 frames let auto run carry him away from the start before the toggle.
		Fresh.Type("click MapManager OnStartMoveToEnd", "frames 300", "click m_AutoRunToggleObj", "frames 30");
		Assert.False(CGameData.Instance.m_bIsAutoMode);
		float x = CStaticValues.m_Hero.Pos;
		Fresh.Type("frames 30");
		Assert.Equal(x, CStaticValues.m_Hero.Pos);
		Fresh.Type("click m_AutoRunToggleObj", "frames 30");
		Assert.True(CStaticValues.m_Hero.Pos > x);
		Assert.Empty(Engine.Exceptions);
	}

	// The super potion button spends a stored potion on the power; with none it does nothing.
	[Fact]
	public void TheSuperPotionButtonSpendsAStoredPotion()
	{
		Enter(0);
		Fresh.Type("click CInGameManager OnSuperPotionClick");
		Assert.False(CStaticValues.m_Hero.m_bIsSuperPower);
		CGameData.Instance.SuperPoitonCount = 1;
		Fresh.Type("click CInGameManager OnSuperPotionClick");
		Assert.True(CStaticValues.m_Hero.m_bIsSuperPower);
		Assert.Equal(0, CGameData.Instance.SuperPoitonCount);
		Assert.Contains("CInGameManager/m_SuperPotionCountlabel label \"0\"", Engine.Screen());
		Assert.Empty(Engine.Exceptions);
	}

	// The main game saves within every 10 s.
	[Fact]
	public void TheMainGameSavesEveryTenSeconds()
	{
		// The save is deleted. It must come back within 301 frames, just over 10 s at 30 a second.
		string save = Path.Combine(Enter(0), "whatthefuck.dat");
		File.Delete(save);
		Until(() => File.Exists(save), 301);
		Assert.Empty(Engine.Exceptions);
	}
}
