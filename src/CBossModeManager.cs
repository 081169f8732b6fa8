using UnityEngine;

// The boss mode's manager: the raid's way into a stage, on the theme's last map, whose mobs are all bosses in this mode.
public class CBossModeManager : CRaidModeManager
{
	public override void Init()
	{
		// The mode is set before the map is made. CBoss checks it when its HP is set, when it
		// drops items and when it dies.
		CMapManager.m_Type = CMapManager.eMode.BOSSMODE;
		m_Hero = m_HeroObj.GetComponent<CHero>();
		m_MapFactory = m_MapFactoryObj.GetComponent<CMapFactory>();
		// MAPCNTEACHTHEME picks the theme's last map.
		CreateInGameMap(CGameData.Instance.Theme, CGameData.MAPCNTEACHTHEME, -100, CObjBase.eDirection.RIGHT);

		m_MapNameInMenuObj.GetComponent<UILabel>().text = "ENJOY BOSS MODE";
	}
}
