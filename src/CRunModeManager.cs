/*
 * Runs run mode. Init sets the static map mode to RUNMODE, clears the run counters and builds a
 * run map from the top and tile start positions, with its coins collected in m_CoinList. Hero move
 * speed rises with the static speed level, and the level-change button moves the hero between the
 * tile row and the top row.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRunModeManager : CInGameManager
{
    private static int m_SpeedLevel = 0;
    public static int SpeedLevel
    {
        get
        {
            return m_SpeedLevel;
        }
        set
        {
            m_SpeedLevel = value;
            // The setter stores the level, then passes the map manager's move speed divided by 10,
            // capped at 100, to the hero animation.
            int tempHeroMove = CStaticValues.m_MapManager.HeroMoveSpeed/10;
            if (tempHeroMove > 100)
            {
                tempHeroMove = 100;
            }
            CStaticValues.m_Hero.m_Anim.SetSpeed(tempHeroMove);
        }
    }

    public static int HeroMoveFrame
    {
        get
        {
            // E.g. a move speed of 500 gives frame 50, and any speed from 1000 up gives 100.
            int tempHeroMove = CStaticValues.m_MapManager.HeroMoveSpeed / 10;
            if (tempHeroMove > 100)
            {
                tempHeroMove = 100;
            }
            return tempHeroMove;
        }
    }

    private List<CCoinAndPositions> m_CoinList = new List<CCoinAndPositions>();

    // Use this for initialization
    void Start()
    {
       
    }

    public bool m_bIsUp = false;

    public override int HeroMoveSpeed
    {
        get
        {
            // Rises 50 per level: level 0 gives 300 and level 4 gives 500.
            return 300 + (m_SpeedLevel * 50);
        }
    }

    public GameObject m_TopObjStartPos;
    // Update is called once per frame
    void Update()
    {

    }

    public override void Init()
    {
        CMapManager.m_Type = CMapManager.eMode.RUNMODE;
        m_Hero = m_HeroObj.GetComponent<CHero>();
        m_MapFactory = m_MapFactoryObj.GetComponent<CMapFactory>();
        

        CQuitPopup.Instance.Hide();
        CMiniMapManager.Instance.SetActive = true;
        CGameData.Instance.m_CurPlayMapIdxInTheme = 1;

        CGameData.Instance.m_KillMobCnt = 0;
        CGameData.Instance.m_GainCoinCnt = 0;
        CGameData.Instance.m_GainGemCnt = 0;
        CGameData.Instance.m_GainRuneCnt = 0;

        CGameData.Instance.m_CurPlayMapIdxInTheme = 0;
        CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);

        CStaticValues.m_JoyStick.Hide();
        CGameData.Instance.InitGoods();
        m_Hero.m_bIsDieThisTheme = false;
        m_MapNameInMenuObj.GetComponent<UILabel>().text = "ENJOY RUN GAME";
        CreateRunModeMap();
        // The field is set directly, so the hero animation speed is not updated here the way the
        // SpeedLevel setter would update it.
        m_SpeedLevel = 0;
        CStaticValues.m_PopManager.ShowCollider();
    }
    
    public void CreateRunModeMap()
    {
        Reset();
        m_MapData = new CMapManager.CMapData();

        CMapManager.MapWidth = m_MapFactory.CreateRunMap(CGameData.Instance.Theme, m_TopObjStartPos, m_TileStartPos, m_MapData, m_CoinList);
        m_Hero.NewGame(-100, CObjBase.eDirection.RIGHT);

        CStaticValues.m_FadeInAndOutManager.Play(CFadeOutManager.eType.FADEIN, FadeInEndCallback);
        CHeroInfo.Instance.SetHeroStatus(true);
    }

    public void OnLevelChangeBtnClick()
    {
        // Presses are ignored while m_bIsGoToMainGameActing is set.
        if(m_bIsGoToMainGameActing == true)
        {
            return;
        }
        Vector2 effectPos = m_Hero.CurPos;
        effectPos.y += 100;

        // Each press flips m_bIsUp and moves the hero to the top row or back to the tile row, with
        // an effect shown 100 units above it.
        if (m_bIsUp == false)
        {
            CStaticValues.m_CoinManager.CreateDieEffect(effectPos);
            m_Hero.yPosWithHpBar = m_TopObjStartPos.transform.localPosition.y;
            m_bIsUp = true;
        }
        else
        {
            CStaticValues.m_CoinManager.CreateDieEffect(effectPos);
            m_Hero.yPosWithHpBar = m_TileStartPos.transform.localPosition.y;
            m_bIsUp = false;
        }

        CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_DIEM);
    }

    public override void CheckMobInCameraAndAniPlayOrStop(float sx, float ex)
    {
        base.CheckMobInCameraAndAniPlayOrStop(sx, ex);

        // Run-mode coins are also paused or resumed by the visible x range.
        for (int i = 0; i < m_CoinList.Count; ++i)
        {
            m_CoinList[i].CheckInCameraAndAnimationPlayOrStop(sx, ex);
        }
    }
}
