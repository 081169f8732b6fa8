using System.Linq;
using Area730.Notifications;
using UnityEngine;
using Xunit;

// The ghost race, the raid, the run and the boss modes, each entered from the title as a player does.
public class ModesTests
{
	/// <summary>
	/// This reads the static on every access, so it gives whichever hero the current scene has set.
	/// </summary>
	static CHero Hero { get { return CStaticValues.m_Hero; } }

	// A new player on the title, who goes into a mode by the title's buttons and waits for the run to start.
	static void Enter(params string[] title)
	{
		// 60 frames let the loading scene reach the title. The 260 frames after the title's clicks
		// let the mode's run begin.
		Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
		Fresh.Type(title);
		Fresh.Type("frames 260");
	}

	static CHeroClone Clone()
	{
		// The clone is owned by the ghost mode manager, so this cast holds only in the GhostMode
		// scene.
		return ((CGhostModeManager)CStaticValues.m_MapManager).m_HeroCloneObj.GetComponent<CHeroClone>();
	}

	// The map's mobs fall at the first touch; the fighter is put a little before his map's boss.
	static void NearTheWeakBoss(CHero fighter)
	{
		// With HP 1, any hit fells a mob. The fighter starts 150 units before the last boss, so
		// the race ends within a few seconds.
		fighter.m_MapData.m_EnemyList.ForEach(e => e.HP = 1);
		fighter.Pos = fighter.m_MapData.m_EnemyList.OfType<CBoss>().Last().Pos - 150;
	}

	static bool Shows(string text)
	{
		return Engine.Screen().Any(s => s.Contains(text));
	}

	[Fact]
	public void AGhostRaceWonAddsTheGoodsWonToTheWalletAndStartsTheTwoHourCooldown()
	{
		Enter();
		// The wallet ends at 2,100,000,000 plus at least 50,000,000, which is 2,150,000,000. That
		// is past int.MaxValue (2,147,483,647), so the final sum is compared as a long.
		CGameData.Instance.Money = 2100000000;	// a wallet at its cap
		Fresh.Type("click m_GhostBtn", "click MapManager OnGhostStartBtnClick", "frames 260");
		Assert.Equal("GhostMode", Engine.SceneName);
		// The clone runs on a row 300 units below the hero: -500 against -200.
		Assert.Equal(-500f - -200f, Clone().transform.position.y - Hero.transform.position.y);
		// The list is cleared here, so the notification found later can only come from this race's
		// end.
		AndroidNotifications.Scheduled.Clear();
		CGameData.Instance.PlusMoney = 50000000;	// coins picked up in the race
		// During the race Money shows only the race's own goods, not the wallet.
		Assert.Equal(50000000, CGameData.Instance.Money);
		NearTheWeakBoss(Hero);
		Fresh.Type("frames 150");
		Assert.True(Shows("UI Root/CClearPopupEX/m_ShareObj label \"Chapter Select\""));
		Assert.Equal(CObjBase.eAction.DIE, Clone().Action);
		long won = long.Parse(Engine.Screen().Single(s => s.StartsWith("UI Root/CClearPopupEX/m_GoldObj")).Split('"')[1]);
		Assert.True(won >= 50000000);
		// 2 × 3600 × 1000 = 7,200,000 ms, which is the two-hour cooldown.
		Assert.Contains(AndroidNotifications.Scheduled, n => n.Body.StartsWith("GhostMode Open") && n.Delay == 2 * 3600 * 1000);

		Fresh.Type("click CClearPopupEX OnGoToTitle", "frames 30");
		Assert.Equal("title_1", Engine.SceneName);
		Assert.Equal(2100000000 + won, CGameData.Instance.Money);
		// The player starts with 500 rune stones; the race adds 3.
		Assert.Equal(500 + 3, CGameData.Instance.ArtiGem);
		Assert.True(Shows("MapManager/m_GhostModeRemainTime label \"02 : "));
		// Click returns false while a button is cooling down or switched off.
		Assert.False(Engine.Click("m_GhostBtn"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AGhostRaceLostAbandonsTheGoodsAndReplays()
	{
		Enter("click m_GhostBtn", "click MapManager OnGhostStartBtnClick");
		// The hero is held back with the axis, so the clone reaches its boss first.
		Fresh.Type("axis -1");
		NearTheWeakBoss(Clone());
		Fresh.Type("frames 150");
		Assert.True(Shows("UI Root/CFailPopupEX/m_GainGoldObj label \"Be Abandoned Gold\""));
		Assert.Equal(CObjBase.eAction.DIE, Hero.Action);

		Fresh.Type("axis 0", "click CFailPopupEX OnRePlayBtnClick", "frames 5");
		Assert.Equal("GhostMode", Engine.SceneName);
		// The race's goods are dropped both on replay and on leaving to world select.
		Assert.Equal(0, CGameData.Instance.Money);
		Fresh.Type("click CGhostModeManager OnWorldSelectBtnClick", "frames 5");
		Assert.Equal(0, CGameData.Instance.Money);
		Assert.Equal(500, CGameData.Instance.ArtiGem);
		Assert.Empty(Engine.Exceptions);
	}

	// A box gives a skill; the buttons use them: stun and slow hit the rival, angel and no-die the hero himself; an
	// empty slot does nothing. The clone uses its own.
	[Fact]
	public void GhostSkillButtonsUseTheSkillsTheBoxesGave()
	{
		Enter("click m_GhostBtn", "click MapManager OnGhostStartBtnClick");
		// Breaking the first box puts a skill in slot 0.
		Hero.m_MapData.m_TreasureBox[0].OneKill(0);
		Assert.NotEqual(CGhostModeManager.eGhostSkill.NONE, Hero.m_GhostModeSkill[0]);
		Hero.AddGhostSkill(CGhostModeManager.eGhostSkill.STUN);
		Hero.AddGhostSkill(CGhostModeManager.eGhostSkill.NODIE);
		Assert.True(Shows("UI Root/m_GhostModeSkillIconObj1 sprite skillIcon5"));
		// Slot 0 holds the box's skill, slot 1 STUN and slot 2 NODIE. The first button's second
		// click meets an empty slot and must do nothing.
		Fresh.Type("click CGhostModeManager OnSecSkillBtnClick", "click CGhostModeManager OnThirdSkillBtnClick",
			"click CGhostModeManager OnFirstSkillBtnClick", "click CGhostModeManager OnFirstSkillBtnClick", "frames 1");
		Assert.True(Clone().m_GhostSkillManager.bIsStun());
		Assert.Equal(CObjBase.eAction.STUN, Clone().Action);
		Assert.True(Hero.m_GhostSkillManager.bIsNoDie());
		Assert.All(Hero.m_GhostModeSkill, s => Assert.Equal(CGhostModeManager.eGhostSkill.NONE, s));
		Fresh.Type("frames 90");
		// At 30 frames a second, 90 frames is the 3 s stun.
		Assert.False(Clone().m_GhostSkillManager.bIsStun());	// the stun wears off after its 3 s

		Hero.AddGhostSkill(CGhostModeManager.eGhostSkill.ANGEL);
		Clone().AddGhostSkill(CGhostModeManager.eGhostSkill.SLOW);
		// The hero's slot 0 now holds ANGEL. The clone uses its SLOW without any click, and finds
		// the angel on the hero.
		Fresh.Type("click CGhostModeManager OnFirstSkillBtnClick", "frames 2");
		Assert.DoesNotContain(CGhostModeManager.eGhostSkill.SLOW, Clone().m_GhostModeSkill);
		Assert.False(Hero.m_GhostSkillManager.bIsSlow());	// the clone's slow found the angel on him
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheRaidBossHasThirtyTimesAMobsHpAndGivesALegendaryItemAndGems()
	{
		Enter("click m_RaidBtn");
		Assert.Equal("RaidMode", Engine.SceneName);
		CBoss boss = Hero.m_MapData.m_EnemyList.OfType<CBoss>().Single();
		Assert.Equal(30 * Hero.m_MapData.m_EnemyList[0].MaxHP, boss.MaxHP);
		NearTheWeakBoss(Hero);
		Fresh.Type("axis 1", "frames 150");
		Assert.True(Shows("UI Root/CClearManager/m_ClearLabel label \"CLEAR!!\""));
		Assert.True(Shows("UI Root/CClearPopup/m_NextChapterObj label \"Chapter Select\""));
		Assert.True(Shows("CGameMain/m_GetItemPopup/m_NameObj label \"Legendary"));
		// 500 gems at the start, plus 2 or 3 from the raid boss.
		Assert.InRange(CGameData.Instance.Cash, 502, 503);
		Assert.Empty(Engine.Exceptions);
	}

	// A raid lost: the resurrection offer, then the fail popup; back on the title the raid is cooling down.
	[Fact]
	public void ARaidLostShowsTheFailPopupAndTheTitleTheRaidsCooldown()
	{
		Enter("click m_RaidBtn");
		// The hero starts 120 units before the first mob. He is set to HP 1 only after the fight
		// has begun, so the next hit fells him.
		Hero.Pos = Hero.m_MapData.m_EnemyList[0].Pos - 120;
		Fresh.Type("axis 1", "frames 2");
		Hero.HP = 1;
		Fresh.Type("frames 60");
		Assert.True(Shows("UI Root/CClearManager/m_ClearLabel label \"FAIL!!\""));
		Fresh.Type("click CResurrectionPopup OnCancelBtnClick", "frames 10");
		Assert.True(Shows("UI Root/CFailPopup/m_MurderMobLabelObj label \"Hero Murderer\""));
		Fresh.Type("axis 0", "click CFailPopup OnWorldSelectBtnClick", "frames 5");
		Assert.True(Shows("MapManager/m_RaidModeRemainTime label \"02 : "));
		Assert.False(Engine.Click("m_RaidBtn"));
		Assert.True(Engine.Click("m_GhostBtn"));	// the ghost race's button is ready: its explanation comes up
		// A popup is shown at x 0 and hidden at -10000.
		Assert.Equal(0f, GameObject.Find("m_GhostModeExplainObj").transform.localPosition.x);
		Assert.Empty(Engine.Exceptions);
	}

	// The run: each stretch's coins in one lane and a mob at its end, so the runner changes lanes before each mob;
	// the gold boxes at the end win it, with the rune stones picked up counted.
	[Fact]
	public void ARunnerChangingLanesBeforeEachMobReachesTheGoldBoxesWithTheRunes()
	{
		Enter("click m_RunBtn", "click MapManager OnRunStartBtnClick");
		Assert.Equal("RunMode", Engine.SceneName);
		CRunModeManager run = (CRunModeManager)CStaticValues.m_MapManager;
		// Each stretch's mob is passed 300 units after the point where x reaches stretch × 1000 +
		// 700. Each click flips the lane: up (y 0) after the even-numbered clicks, down (y -200)
		// after the odd ones.
		for (int stretch = 0; stretch < 8; stretch++)
		{
			while (Hero.CurPos.x < stretch * 1000 + 700) Engine.Frame();
			Fresh.Type("click CRunModeManager OnLevelChangeBtnClick");
			Assert.Equal(stretch % 2 == 0, run.m_bIsUp);
			Assert.Equal(stretch % 2 == 0 ? 0f : -200f, Hero.CurPos.y);
		}
		Fresh.Type("frames 60");
		// HP 1000 is untouched: no mob reached him.
		Assert.Equal(1000, Hero.HP);
		Assert.True(Shows("UI Root/CClearManager/m_ClearLabel label \"CLEAR!!\""));
		Assert.True(Shows("UI Root/CClearPopup/m_KillMobObj label \"Obtained Rune\""));
		Assert.True(Shows("UI Root/CClearPopup/m_MobObj label \"2\""));
		// 500 rune stones plus the 2 picked up, as the "2" label shows.
		Assert.Equal(502, CGameData.Instance.ArtiGem);
		Assert.Empty(Engine.Exceptions);
	}

	// A box raises the speed; a mob touched costs a third of the HP, nothing while super; the third one fails the run.
	[Fact]
	public void RunBoxesSpeedTheRunnerUpAndMobsHurtHimUnlessSuper()
	{
		Enter("click m_RunBtn", "click MapManager OnRunStartBtnClick");
		CRunModeManager run = (CRunModeManager)CStaticValues.m_MapManager;
		while (Hero.CurPos.x < 400) Engine.Frame();
		Fresh.Type("click CRunModeManager OnLevelChangeBtnClick", "frames 15");
		Assert.Equal(1, CRunModeManager.SpeedLevel);
		// One box takes the speed to level 1, and the move speed to 350.
		Assert.Equal(350, run.HeroMoveSpeed);
		Hero.PowerPotionGain();
		while (Hero.CurPos.x < 1950) Engine.Frame();
		Assert.Equal(1000, Hero.HP);	// the top lane's mob at 1900 hit a super runner
		for (int x = 2000; x <= 5000; x += 1000)	// into the lane of each next mob (at 2900 he is still super)
		{
			while (Hero.CurPos.x < x) Engine.Frame();
			Fresh.Type("click CRunModeManager OnLevelChangeBtnClick");
		}
		// Each hit costs (long)(1000 / 2.9f) = 344, so two hits leave 1000 − 688 = 312. The third
		// hit fails the run.
		Assert.Equal(1000 - 2 * (long)(1000 / 2.9f), Hero.HP);
		Fresh.Type("frames 150");
		Assert.True(Shows("UI Root/CClearManager/m_ClearLabel label \"FAIL!!\""));
		Assert.True(Shows("UI Root/CFailPopup/m_KillMobLabelObj label \"Obtained Rune\""));
		Assert.Empty(Engine.Exceptions);
	}

	// Every mob of the boss mode is a boss; a boss falls with an item and no gem; the last one clears the mode.
	[Fact]
	public void TheBossModesBossesDropItemsButNoGemsAndTheLastOneClearsIt()
	{
		Enter("click m_BossBtn");
		Assert.Equal("BossMode", Engine.SceneName);
		Assert.All(Hero.m_MapData.m_EnemyList, e => Assert.IsType<CBoss>(e));
		Hero.m_MapData.m_EnemyList[0].OneKill(0);
		Assert.True(Shows("CGameMain/m_GetItemPopup/m_GainObj label"));
		Fresh.Type("frames 90");
		Assert.Equal(0, CGameData.Instance.m_GainGemCnt);
		Assert.Equal(500, CGameData.Instance.Cash);
		NearTheWeakBoss(Hero);
		// 4300 is before the last torch's group, so the run ends only on those bosses.
		Hero.Pos = 4300;	// before the last torch's group, all bosses too
		Fresh.Type("axis 1", "frames 200");
		Assert.True(Shows("UI Root/CClearPopup/m_NextChapterObj label \"Chapter Select\""));
		Assert.Empty(Engine.Exceptions);
	}
}
