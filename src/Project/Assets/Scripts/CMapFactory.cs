using System.Collections.Generic;
using UnityEngine;

// Builds the maps: the title's world map, the camp, a stage with its mobs, torches, treasure boxes and boss,
// and the run-mode map.
public class CMapFactory : MonoBehaviour
{
	public float CreateMapAndReturnMapWidth(int theme, int mapIdx, CMapManager.CMapData map, GameObject tileStartPos, CHero hero, bool bIsCreateMob, bool bIsCreateTop)
	{
		throw new System.NotImplementedException();
	}

	public float CreateRunMap(int theme, GameObject topObjStartPos, GameObject tileStartPos, CMapManager.CMapData map, List<CCoinAndPositions> coins)
	{
		throw new System.NotImplementedException();
	}

	public void CreateMenuMap(int idx, int width, GameObject tileStartPos)
	{
		throw new System.NotImplementedException();
	}

	public void CreateTitleMap(int theme, int width, GameObject titleMapManagerObj)
	{
		throw new System.NotImplementedException();
	}

	public void ChangeMapBySelectMap(int theme)
	{
		throw new System.NotImplementedException();
	}

	public static GameObject CreateMobForFailPopup(CEnemy killMob, Transform parent)
	{
		throw new System.NotImplementedException();
	}
}
