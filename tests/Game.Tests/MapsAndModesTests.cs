using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The maps CMapFactory builds, the timed skill buffs (CActiveSkillManager) and the ghost-mode skills (CGhostSkillManager).
public class MapsAndModesTests : System.IDisposable
{
	// Engine.Reset leaves the statics the game reads: the next tests must not find this one's objects there.
	public void Dispose()
	{
		CStaticValues.m_Hero = null;
		CStaticValues.m_MapManager = null;
		CStaticValues.m_CoinManager = null;
		CStaticValues.m_CameraManager = null;
	}

	static void Fresh()
	{
		Engine.Reset(Path.Combine(Path.GetTempPath(), "maps-" + Path.GetRandomFileName()));
		CGameData.Instance.m_CurPlayTheme = 1;
		CGameData.Instance.m_CurPlayMapIdxInTheme = 1;
		CMapManager.m_Type = CMapManager.eMode.MAINGAME;
	}

	static CHero Hero()
	{
		GameObject go = new GameObject("Hero");
		go.transform.SetParent(new GameObject("Heros").transform);
		CAniClipManager anim = go.AddComponent<CAniClipManager>();
		anim.PreInstallEX("Hero/Datas/hero", "Hero/Images/hero", LayerMask.NameToLayer("heros"), "heros", 0);
		CHero hero = go.AddComponent<CHero>();
		hero.m_Anim = anim;
		return hero;
	}

	[Fact]
	public void AStageHoldsItsThemesMobsTorchesAndBoxesTheLastMapItsBossAndLaterChaptersAreLonger()
	{
		Fresh();
		CMobData.Instance.Init();
		CMapFactory factory = null;
		CHero hero;
		GameObject tiles;
		Engine.Build(() =>
		{
			factory = new GameObject("MapManager").AddComponent<CMapFactory>();
			CStaticValues.m_MapManager = factory.gameObject.AddComponent<CMapManager>();
			new GameObject("MiniMapManager").AddComponent<CMiniMapManager>();
		});
		hero = Hero();
		hero.m_MapObject = factory.gameObject;
		hero.m_HpBarLayer = new GameObject("HpBarLayer");
		tiles = new GameObject("TileStartPos");
		tiles.transform.localPosition = new Vector3(0, -300);

		CMapManager.CMapData first = new CMapManager.CMapData();
		float width = factory.CreateMapAndReturnMapWidth(1, 0, first, tiles, hero, true, true);
		string[] themeMobs = Enumerable.Range(0, 5).Select(i => "Mobs/Datas/" + CMobData.Instance[1, i].name).ToArray();
		Assert.Equal(12, first.m_EnemyList.Count);
		Assert.All(first.m_EnemyList, e => Assert.Contains(e.m_Anim.m_DataPath, themeMobs));
		Assert.DoesNotContain(first.m_EnemyList, e => e is CBoss);
		Assert.Equal(3, first.m_TorchDataList.Count);
		Assert.Equal(3, first.m_TreasureBox.Count);
		Assert.All(first.m_EnemyList.Concat(first.m_TreasureBox), e =>
		{
			Assert.InRange(e.Pos, 250, width - 50);
			Assert.Equal(-300f, e.CurPos.y);
			Assert.Same(hero.transform.parent, e.transform.parent);
		});

		CMapManager.CMapData last = new CMapManager.CMapData();
		float lastWidth = factory.CreateMapAndReturnMapWidth(1, CGameData.MAPCNTEACHTHEME, last, tiles, hero, true, true);
		CBoss boss = Assert.Single(last.m_EnemyList.OfType<CBoss>());
		Assert.Equal(last.m_EnemyList.Max(e => e.Pos), boss.Pos);
		Assert.True(lastWidth > width);
		Assert.False(first.m_EnemyList[0].gameObject.activeSelf);   // the map shown before is gone
		Assert.True(CMiniMapManager.Instance.m_BossObj.activeSelf);

		// The last torch's right group ends the map: it is all down only once the boss is.
		foreach (CEnemy mob in last.m_EnemyList.Where(e => e != boss))
			mob.Action = CObjBase.eAction.DIE;
		Assert.False(last.m_TorchDataList.Last().bIsRightEnemyIsAllDie);
		boss.Action = CObjBase.eAction.DIE;
		Assert.True(last.m_TorchDataList.Last().bIsRightEnemyIsAllDie);

		CGameData.Instance.m_CurPlayTheme = 31;
		CMapManager.CMapData later = new CMapManager.CMapData();
		Assert.True(factory.CreateMapAndReturnMapWidth(1, 0, later, tiles, hero, true, true) > width);
		Assert.Equal(24, later.m_EnemyList.Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AGrantedBuffRaisesTheHerosAttackUntilItsTimeIsSpent()
	{
		Fresh();
		CStaticValues.m_Hero = Hero();
		Engine.Build(() => new GameObject("GameInfoManager").AddComponent<CGameInfoPanel>());
		CHeroInfo.Instance.SetHeroStatus();
		long attack = CHeroInfo.Instance.m_Attak;

		CGameData.Instance.m_SkillTime[(int)CActiveSkillManager.eType.ATTACK].Time += 1200;   // as the shop's ad grants it
		Engine.Frame();
		Assert.Equal(attack + attack * 25 / 100, CHeroInfo.Instance.m_Attak);
		Time.timeScale = 10;   // a frame: a third of a second
		Engine.Frames(1200 * 3 - 3);
		Assert.Equal(attack + attack * 25 / 100, CHeroInfo.Instance.m_Attak);
		Engine.Frames(6);
		Assert.Equal(attack, CHeroInfo.Instance.m_Attak);
		Assert.False(CGameData.Instance.m_SkillTime[(int)CActiveSkillManager.eType.ATTACK].bIsClicked);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AGhostStunHoldsTheHeroItsTimeAndAnAngelEndsItAndKeepsItOff()
	{
		Fresh();
		CMapManager.m_Type = CMapManager.eMode.GHOSTMODE;
		Engine.Build(() => CStaticValues.m_CoinManager = new GameObject("CoinManager").AddComponent<CCoinManager>());
		CStaticValues.m_CameraManager = new GameObject("CamManager").AddComponent<CCamManager>();
		CStaticValues.m_MapManager = new GameObject("MapManager").AddComponent<CMapManager>();
		CStaticValues.m_MapManager.enabled = false;
		CHero hero = Hero();
		hero.m_GhostModeSkillIconObj = Enumerable.Range(0, 3).Select(i => new GameObject("icon" + i).AddComponent<UISprite>().gameObject).ToArray();
		CGameData.Instance.m_bIsAutoMode = true;
		Engine.Frame();
		hero.InitGhostMode(new CMapManager.CMapData());
		hero.Action = CObjBase.eAction.MOVE;

		hero.UseGhostSkill(CGhostModeManager.eGhostSkill.STUN, hero);   // the opponent's stun, on him
		Assert.True(hero.m_GhostSkillManager.bIsStun());
		Assert.Equal(CObjBase.eAction.STUN, hero.Action);
		Assert.Equal(0f, hero.m_GhostStunEffect.transform.localPosition.x);
		Engine.Frames(3 * 30 - 5);
		Assert.True(hero.m_GhostSkillManager.bIsStun());
		Engine.Frames(10);
		Assert.False(hero.m_GhostSkillManager.bIsStun());
		Assert.Equal(CObjBase.eAction.MOVE, hero.Action);
		Assert.Equal(-8000f, hero.m_GhostStunEffect.transform.localPosition.x);

		hero.UseGhostSkill(CGhostModeManager.eGhostSkill.STUN, hero);
		hero.UseGhostSkill(CGhostModeManager.eGhostSkill.ANGEL, hero);
		hero.UseGhostSkill(CGhostModeManager.eGhostSkill.SLOW, hero);
		Assert.False(hero.m_GhostSkillManager.bIsStun() || hero.m_GhostSkillManager.bIsSlow());
		Assert.Equal(CObjBase.eAction.MOVE, hero.Action);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCameraStaysInTheMapAndGlidesToTheHeroWhenHeTurns()
	{
		Fresh();
		CCamManager cam = new GameObject("CamManager").AddComponent<CCamManager>();
		CMapManager.MapWidth = CConstValues.CamWidth + 2000;
		cam.StartPos = 5000;
		Assert.Equal(2000, cam.Pos);
		Assert.Equal(2000f, cam.transform.localPosition.x);
		cam.Pos = -300;
		Assert.Equal(0, cam.Pos);

		cam.Pos = 800;
		cam.StartMove(0);
		cam.Pos = 200;
		Assert.Equal(800, cam.Pos);
		Engine.Frames(3);
		Assert.InRange(cam.Pos, 201, 799);
		Engine.Frames(30);
		Assert.Equal(200, cam.Pos);
		cam.Pos = 300;
		Assert.Equal(300, cam.Pos);   // caught up: it follows at once again
	}
}
