using System.Collections.Generic;
using UnityEngine;

// Builds the maps: the title's world map, the camp, a stage with its mobs, torches, treasure boxes and boss, and the run-mode map.
public class CMapFactory : MonoBehaviour
{
	// Positions are the game's pixels along the map from its left end (x 0). The actors stand on the line of the tile
	// start object given, beside the hero (under his parent), where his lance reaches them; tiles and backgrounds are
	// blank but for their theme's art.
	public GameObject m_MobHpBarObj;	// a mob's HP bar, copied for each mob

	static readonly int FIRSTMOBPOS = 700;	// past the hero's way in (to 250) and the power potion he starts with (400)
	static readonly int MOBGAP = 150;
	static readonly int TORCHGAP = 400;
	static readonly int TORCHCNT = 3;
	static readonly int MOBCNT = 3;			// mobs a group in the first ten chapters, one more each ten chapters
	static readonly int MAXMOBCNT = 8;
	static readonly int BOSSGAP = 300;
	static readonly int ENDGAP = 500;
	static readonly int BGWIDTH = 720;		// a background's width, as CTitleMapManager scrolls them
	static readonly int RUNSTART = 5;		// the run map's slots, a CConstValues.TileWidth each
	static readonly int RUNLENGTH = 80;

	// A stage: groups of the theme's mobs, each but the last followed by a treasure box (the last one gold) and a torch
	// that regenerates the group on its left and the one on its right. The theme's last map (mapIdx from
	// CGameData.MAPCNTEACHTHEME - 1 on: the main game's chapter, map 1 of 0..1; the ghost race, the raid, the boss mode) ends with the boss, in the last torch's
	// right group, so the map is won when he is down; in the boss mode every mob is a boss.
	// bIsDelMap: the map shown before goes first; bIsInitMiniMap: the mini map shows this one (once for the ghost race's two).
	public float CreateMapAndReturnMapWidth(int theme, int mapIdx, CMapManager.CMapData map, GameObject tileStartPos, CHero hero, bool bIsDelMap, bool bIsInitMiniMap)
	{
		if (bIsDelMap)
		{
			DeleteMap();
		}

		bool bIsBossMap = mapIdx >= CGameData.MAPCNTEACHTHEME - 1;
		bool bIsBossMode = CMapManager.m_Type == CMapManager.eMode.BOSSMODE;
		// This uses integer division. Chapter 25 gets 3 + 2 = 5 mobs, and from chapter 50 on the
		// count stays at 8.
		int mobCnt = Mathf.Min(MOBCNT + CGameData.Instance.m_CurPlayTheme / 10, MAXMOBCNT);
		float y = tileStartPos.transform.localPosition.y;
		List<int> torchPos = new List<int>();
		CTorch torch = null;
		int x = FIRSTMOBPOS;
		// Groups 0..3 are built, with a torch after each of the first three, so there are four
		// groups and three torches. The loop's only exit is the break at area == TORCHCNT.
		for (int area = 0; ; area++)
		{
			List<CEnemy> group = new List<CEnemy>();
			for (int i = 0; i < mobCnt; i++, x += MOBGAP)
			{
				// (area + i) % 5 cycles the theme's mob kinds 0..4, and each group starts one kind
				// further on.
				group.Add(CreateMob(theme, (area + i) % 5, bIsBossMode, x, y, map, hero, tileStartPos));
			}
			if (area == TORCHCNT && bIsBossMap)
			{
				x += BOSSGAP;
				// The boss goes a BOSSGAP past the slot after the last mob. With 3 mobs, that last
				// mob stands at 4750 and the boss at 5200.
				group.Add(CreateMob(theme, 4, true, x, y, map, hero, tileStartPos));
			}
			// The previous torch takes this group on its right before the next torch is made.
			// Moving this loop below CreateTorch would pair a torch with its own left group.
			for (int i = 0; torch != null && i < group.Count; i++)
			{
				torch.AddRight = group[i];
			}
			if (area == TORCHCNT)
			{
				break;
			}

			// The box stands one MOBGAP past the group's last mob, for example at 1150 after mobs
			// at 700, 850 and 1000. Only the box before the last group is gold.
			CreateTreasureBox(x, y, area == TORCHCNT - 1, map, hero);
			x += TORCHGAP;
			// A torch stands a TORCHGAP past the box, for example at 1550, and the next group
			// starts another TORCHGAP on, at 1950.
			torch = CreateTorch(area, x, y, map, hero);
			torchPos.Add(x);
			for (int i = 0; i < group.Count; i++)
			{
				torch.AddLeft = group[i];
			}
			x += TORCHGAP;
		}

		// With 3 mobs a group, the width is 4900 + 500 = 5400, or 5700 on a boss map.
		float width = x + ENDGAP;
		CreateTiles(theme, width, tileStartPos);
		if (bIsInitMiniMap)
		{
			CMiniMapManager.Instance.Init((int)width, torchPos, bIsBossMap);
		}
		return width;
	}

	// The run mode's two lanes (the tile line and the top line): each stretch of 10 slots has its coins in one lane, the
	// lanes taking turns, and ends with a mob in that lane (it hurts: the hero changes lane); a treasure box (it speeds
	// the run up) stands mid-stretch in the other lane, a gem or rune stone every other stretch, an HP potion every
	// third; gold boxes in both lanes end the run.
	public float CreateRunMap(int theme, GameObject topObjStartPos, GameObject tileStartPos, CMapManager.CMapData map, List<CCoinAndPositions> coins)
	{
		CHero hero = CStaticValues.m_Hero;
		GameObject[] lanes = { tileStartPos, topObjStartPos };
		for (int slot = RUNSTART; slot < RUNLENGTH; slot++)
		{
			// slot / 10 % 2 switches the lane every ten slots. Slots 5..9 use the tile line,
			// 10..19 the top line, and so on.
			GameObject lane = lanes[slot / 10 % 2];
			GameObject other = lanes[1 - slot / 10 % 2];
			int x = slot * CConstValues.TileWidth;
			// Slots 9, 19, ..., 79 hold the mob, so every lane stretch ends with one.
			if (slot % 10 == 9)
			{
				CreateMob(theme, slot / 10 % 5, false, x, lane.transform.localPosition.y, map, hero, lane);
			}
			else if (slot % 20 == 3)
			{
				coins.Add(CStaticValues.m_CoinManager.CreateGemForRunMode(slot, lane, slot % 40 == 23));
			}
			else
			{
				coins.Add(CStaticValues.m_CoinManager.CreateCoinForRunMode(slot, lane));
			}

			// Boxes stand at slots 5, 15, ..., 75 in the lane without coins.
			if (slot % 10 == 5)
			{
				CreateTreasureBox(x, other.transform.localPosition.y, false, map, hero);
			}
			else if (slot % 30 == 7)
			{
				coins.Add(CStaticValues.m_CoinManager.CreatePotionForRunMode(slot, other, false));
			}
		}

		for (int i = 0; i < lanes.Length; i++)
		{
			// The two gold boxes stand at slot 80, just past the last slot.
			CreateTreasureBox(RUNLENGTH * CConstValues.TileWidth, lanes[i].transform.localPosition.y, true, map, hero);
		}

		// The width is 85 tiles, which leaves RUNSTART tiles beyond the closing boxes.
		float width = (RUNLENGTH + RUNSTART) * CConstValues.TileWidth;
		CreateTiles(theme, width, tileStartPos);
		CreateTiles(theme, width, topObjStartPos);
		CMiniMapManager.Instance.Init((int)width, new List<int>(), false);
		return width;
	}

	// The camp: its ground, once the map shown before (its mobs among it) is gone.
	public void CreateMenuMap(int idx, int width, GameObject tileStartPos)
	{
		DeleteMap();
		CreateTiles(idx, width, tileStartPos);
	}

	// The title's world map: the tiles and the three background layers that CTitleMapManager scrolls.
	public void CreateTitleMap(int theme, int width, GameObject titleMapManagerObj)
	{
		Transform parent = titleMapManagerObj.transform;
		// Tiles are placed every TileWidth and backgrounds every BGWIDTH. These lists are what
		// ChangeMapBySelectMap retextures.
		for (int x = 0; x < width; x += CConstValues.TileWidth)
		{
			CTitleMapManager.m_TileList.Add(CreateDeco("tile", theme, parent, x));
		}
		for (int x = 0; x < width; x += BGWIDTH)
		{
			CTitleMapManager.m_BGBList.Add(CreateDeco("bgb", theme, parent, x));
			CTitleMapManager.m_BGList.Add(CreateDeco("bg", theme, parent, x));
			CTitleMapManager.m_BFList.Add(CreateDeco("bf", theme, parent, x));
		}
	}

	// The title's map takes the chosen chapter's theme.
	public void ChangeMapBySelectMap(int theme)
	{
		CTitleMapManager.m_TileList.ForEach(obj => SetThemeArt(obj, "tile", theme));
		CTitleMapManager.m_BGBList.ForEach(obj => SetThemeArt(obj, "bgb", theme));
		CTitleMapManager.m_BGList.ForEach(obj => SetThemeArt(obj, "bg", theme));
		CTitleMapManager.m_BFList.ForEach(obj => SetThemeArt(obj, "bf", theme));
	}

	// The fail popup's model of the mob that killed the hero: its animation and costumes, standing still.
	public static GameObject CreateMobForFailPopup(CEnemy killMob, Transform parent)
	{
		GameObject obj = new GameObject("killMob");
		obj.transform.SetParent(parent);
		CAniClipManager anim = obj.AddComponent<CAniClipManager>();
		anim.PreInstallEX(killMob.m_Anim.m_DataPath, killMob.m_Anim.m_ImagePath, LayerMask.NameToLayer("popup"), "popup", 0);
		// The costumes are copied index by index over the length of the new model's costume array.
		for (int i = 0; i < anim.m_CostumesIdx.Length; i++)
		{
			anim.SetCostume(i, killMob.m_Anim.m_CostumesIdx[i]);
		}
		anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER);
		return obj;
	}

	// The objects of the map shown before go (CMapObjScrForDelCheck marks them; the camp's mobs too).
	static void DeleteMap()
	{
		CMapObjScrForDelCheck obj;
		while ((obj = FindObjectOfType<CMapObjScrForDelCheck>()) != null)
		{
			// Destroy only takes effect at the end of the frame, and FindObjectOfType skips
			// inactive objects. Deactivating first lets the loop move on to the next object
			// instead of finding this one again.
			obj.gameObject.SetActive(false);
			Destroy(obj.gameObject);
		}
	}

	static GameObject CreateMapObj(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<CMapObjScrForDelCheck>();
		obj.transform.SetParent(parent);
		return obj;
	}

	// A mob (a CBoss, with the boss's model, when bIsBoss) with its HP bar, at the chapter's level.
	CEnemy CreateMob(int theme, int mobIdx, bool bIsBoss, float x, float y, CMapManager.CMapData map, CHero hero, GameObject tileStartPos)
	{
		// The count before adding gives the mob's name suffix and its sort order, starting from 0.
		int order = map.m_EnemyList.Count;
		GameObject obj = CreateMapObj("mob_" + order, hero.transform.parent);
		CEnemy enemy = bIsBoss ? obj.AddComponent<CBoss>() : obj.AddComponent<CEnemy>();
		enemy.MapManager = hero.m_MapObject;
		enemy.SetCreatePos(x, y);
		enemy.m_MobIdx = mobIdx;

		CMobData.mobData data = CMobData.Instance[theme, mobIdx];
		string name = bIsBoss ? "boss" : data.name;
		CAniClipManager anim = obj.AddComponent<CAniClipManager>();
		anim.PreInstallEX("Mobs/Datas/" + name, "Mobs/Images/" + name, LayerMask.NameToLayer("heros"), "mob" + mobIdx, order, string.Empty, true);
		for (int i = 0; i < data.partscnt; i++)
		{
			// The modulo keeps the level's costume index inside the mob's costume count.
			anim.SetCostume(i, CDataManager.Instance.GetCostume43(CGameData.Instance.MobLevel, i) % data.costumeCnt);
		}

		GameObject hpbar = (GameObject)Instantiate(m_MobHpBarObj);
		hpbar.AddComponent<CMapObjScrForDelCheck>();
		// The HP bar takes the mob's name and, like the mob, is removed by DeleteMap.
		hpbar.name = obj.name;
		hpbar.transform.SetParent(hero.m_HpBarLayer.transform);
		hpbar.GetComponent<CHpBar>().vPos = new Vector2(-9950f, y - 25f);
		hpbar.GetComponent<CHpBar>().m_BackObject = tileStartPos;

		enemy.m_HeroKillme = hero;
		enemy.InstallHPBar(hpbar);
		enemy.Initialize();
		enemy.SetHpByLevelAndType(CGameData.Instance.MobLevel, CDataManager.eMobType.SUPERDEFENDER);
		map.m_EnemyList.Add(enemy);
		return enemy;
	}

	void CreateTreasureBox(float x, float y, bool bIsGold, CMapManager.CMapData map, CHero hero)
	{
		// The box's order is the number of boxes already on the map, starting from 0.
		int order = map.m_TreasureBox.Count;
		GameObject obj = CreateMapObj("box_" + order, hero.transform.parent);
		CTreasureBox box = obj.AddComponent<CTreasureBox>();
		box.MapManager = hero.m_MapObject;
		box.SetCreatePos(x, y);
		obj.AddComponent<CAniClipManager>().PreInstallEX("Mobs/Datas/treasurebox", "Mobs/Images/treasurebox", LayerMask.NameToLayer("heros"), "mob", order, string.Empty, true);
		box.m_HeroKillme = hero;
		box.m_bIsGlod = bIsGold;
		box.Initialize();
		map.m_TreasureBox.Add(box);
	}

	CTorch CreateTorch(int idx, float x, float y, CMapManager.CMapData map, CHero hero)
	{
		GameObject obj = CreateMapObj("torch_" + idx, hero.transform.parent);
		CTorch torch = obj.AddComponent<CTorch>();
		torch.m_TorchObj = new GameObject("fire");
		torch.m_TorchObj.AddComponent<ParticleSystem>();
		torch.m_TorchObj.transform.SetParent(obj.transform);
		torch.m_Wood = new GameObject("wood");
		torch.m_Wood.transform.SetParent(obj.transform);
		torch.m_Wood.AddComponent<CAniClipManager>().PreInstallEX("Mobs/Datas/torch", "Mobs/Images/torch", LayerMask.NameToLayer("tile"), "torchwood", idx);
		torch.MakeIdx = idx;
		torch.m_CurPos = new Vector2(x, y);
		torch.Init();
		map.m_TorchDataList.Add(torch);
		return torch;
	}

	static void CreateTiles(int theme, float width, GameObject tileStartPos)
	{
		// Tiling runs one TileWidth past the width, so the map's right end is covered.
		for (int x = 0; x < width + CConstValues.TileWidth; x += CConstValues.TileWidth)
		{
			CreateDeco("tile", theme, tileStartPos.transform, x);
		}
	}

	static GameObject CreateDeco(string kind, int theme, Transform parent, int x)
	{
		GameObject obj = CreateMapObj(kind, parent);
		obj.transform.localPosition = new Vector3(x, 0);
		obj.AddComponent<SpriteRenderer>();
		SetThemeArt(obj, kind, theme);
		return obj;
	}

	static void SetThemeArt(GameObject obj, string kind, int theme)
	{
		obj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Maps/Theme" + theme + "/" + kind);
	}
}
