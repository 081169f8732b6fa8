/*
 * Sets up raid mode. Init marks the static map mode as RAIDMODE, resolves the hero and map
 * factory, builds map 3 of the current theme and labels the menu. CreateInGameMap hides popups,
 * resets the run counters and creates the map, whose width goes to the static
 * CMapManager.MapWidth. It then restarts the hero and starts a fade-in that ends in
 * FadeInEndCallback.
 */
using UnityEngine;

public class CRaidModeManager : CInGameManager
{


    public CRaidModeManager()
    {
    }


    // Use this for initialization
    void Start()
    {
        InitStart();
    }

    public override void Init()
    {
        CMapManager.m_Type = CMapManager.eMode.RAIDMODE;
        m_Hero = m_HeroObj.GetComponent<CHero>();
        m_MapFactory = m_MapFactoryObj.GetComponent<CMapFactory>();
        CreateInGameMap(CGameData.Instance.Theme, 3, -100, CObjBase.eDirection.RIGHT);

        m_MapNameInMenuObj.GetComponent<UILabel>().text = "ENJOY RAID MODE";

        CHeroInfo.Instance.SetHeroStatus(true);
    }

    public void CreateInGameMap(int idx, int mapidx, int heroPos, CObjBase.eDirection direct)
    {
        // The map index in the theme is 1 while CalAchievement runs and is reset to 0 further
        // down.
        CGameData.Instance.m_CurPlayMapIdxInTheme = 1;
        CGameData.Instance.CalAchievement();

        CStaticValues.m_PopManager.HideAll();


        CStaticValues.m_Hero.m_BossHpBar.Hide();
        CHeroInfo.Instance.SetHeroStatus(true);

        if (CGameData.Instance.m_bIsShowAutoModeExplain == true)
        {
            m_AutoRunExplainBackObj.SetActive(true);
        }
        else
        {
            m_AutoRunExplainBackObj.SetActive(false);
        }

        CQuitPopup.Instance.Hide();
        CMiniMapManager.Instance.SetActive = true;
        CGameInfoPanel.Instance.Visible = true;
        Reset();

        CStaticValues.m_PopManager.ShowCollider();

        CGameData.Instance.m_KillMobCnt = 0;
        CGameData.Instance.m_GainCoinCnt = 0;
        CGameData.Instance.m_GainGemCnt = 0;
        CGameData.Instance.m_GainRuneCnt = 0;

        CGameData.Instance.m_CurPlayMapIdxInTheme = 0;
        CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);
        m_Hero.m_bIsDieThisTheme = false;
        m_Spider.GetComponent<CSpider>().HideInInGame();
        // Tiles start at y -7, and the coin manager is realigned to that height before the map is
        // built.
        m_TileStartPos.transform.localPosition = new Vector3(0f, -7);
        CStaticValues.m_CoinManager.RePlaceYPos(m_TileStartPos.transform.localPosition.y);

        m_MapData = new CMapManager.CMapData();
        CMapManager.MapWidth = m_MapFactory.CreateMapAndReturnMapWidth(idx, mapidx, m_MapData, m_TileStartPos, m_Hero, true, true);
        m_Hero.NewGame(-100, CObjBase.eDirection.RIGHT);

        CStaticValues.m_FadeInAndOutManager.Play(CFadeOutManager.eType.FADEIN, FadeInEndCallback);

        m_CursorObj.GetComponent<CCursor>().Show();
        // The hero gets the new map data only after the map factory has filled it.
        m_Hero.m_MapData = m_MapData;
    }
}
