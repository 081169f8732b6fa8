/*
 * Builds stage maps with CMapFactory in a bare engine and checks what they hold. Fresh resets the
 * engine and picks theme 1, map 1 in main-game mode, and Hero makes a hero with an animation
 * manager under its own parent. The test wires a map factory, map manager and minimap, then builds
 * the theme's first map, its last map and a later theme's first map, checking mobs, torches,
 * boxes, the boss and the widths.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The maps CMapFactory builds.
public class MapsAndModesTests : System.IDisposable
{
	// Engine.Reset leaves the statics the game reads: the next tests must not find this one's objects there.
	public void Dispose()
	{
		CStaticValues.m_Hero = null;
		CStaticValues.m_MapManager = null;
	}

	/// <summary>
	/// The theme chosen here is the one the test later moves to 31 to get a longer map.
	/// </summary>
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
		// Every mob and box is later checked to share this parent, so the hero needs it.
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
		Engine.Build(() =>
		{
			factory = new GameObject("MapManager").AddComponent<CMapFactory>();
			CStaticValues.m_MapManager = factory.gameObject.AddComponent<CMapManager>();
			new GameObject("MiniMapManager").AddComponent<CMiniMapManager>();
		});
		CHero hero = Hero();
		hero.m_MapObject = factory.gameObject;
		hero.m_HpBarLayer = new GameObject("HpBarLayer");
		GameObject tiles = new GameObject("TileStartPos");
		// Every mob and box is later checked to stand at this y of -300.
		tiles.transform.localPosition = new Vector3(0, -300);

		CMapManager.CMapData first = new CMapManager.CMapData();
		// Map index 0 is the theme's first map; the later call with MAPCNTEACHTHEME builds its
		// last.
		float width = factory.CreateMapAndReturnMapWidth(1, 0, first, tiles, hero, true, true);
		string[] themeMobs = Enumerable.Range(0, 5).Select(i => "Mobs/Datas/" + CMobData.Instance[1, i].name).ToArray();
		Assert.Equal(12, first.m_EnemyList.Count);
		Assert.All(first.m_EnemyList, e => Assert.Contains(e.m_Anim.m_DataPath, themeMobs));
		Assert.DoesNotContain(first.m_EnemyList, e => e is CBoss);
		Assert.Equal(3, first.m_TorchDataList.Count);
		Assert.Equal(3, first.m_TreasureBox.Count);
		Assert.All(first.m_EnemyList.Concat(first.m_TreasureBox), e =>
		{
			// No mob or box lies in the first 250 units or the last 50 of the returned width.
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

		// Theme 31's first map holds 24 mobs against theme 1's 12 and is wider.
		CGameData.Instance.m_CurPlayTheme = 31;
		CMapManager.CMapData later = new CMapManager.CMapData();
		Assert.True(factory.CreateMapAndReturnMapWidth(1, 0, later, tiles, hero, true, true) > width);
		Assert.Equal(24, later.m_EnemyList.Count);
		Assert.Empty(Engine.Exceptions);
	}
}
