/*
 * Drives a normal in-game run: it builds one map for the chosen theme, places the hero, fades in
 * and then hands control to the hero. Start fixes the mode to MAINGAME, forces auto-run on and
 * calls InitStart, which syncs the UI toggles and the auto-run explanation with CGameData. Update
 * adds to the play time and, each time the save timer fires, saves and sends an analytics event.
 * When the last mob falls, LastMobKillEvent declares victory and pulls coins toward the hero;
 * CGhostModeManager reuses this class's Reset.
 */
#region using

using UnityEngine;

#endregion

public class CInGameManager : CMapManager
{
	#region PUBLIC_VAR

	public GameObject m_ExplainLabelObj;
	public GameObject m_AutoRunToggleObj;
	public GameObject m_AutoNextToggleObj;
	public GameObject m_AutoRunExplainBackObj;

	public GameObject m_SuperPotionCountlabel;
	#endregion


	public override void ChangeLanEvent()
	{
		// The base class's page refresh runs only in the main game; the info panel and the explain
		// label are refreshed in every mode.
		if (m_Type == eMode.MAINGAME) base.ChangeLanEvent();

		CGameInfoPanel.Instance.Init();

		if (m_ExplainLabelObj == null) return;


		if (CGameData.Instance.m_bIsKorean)
			m_ExplainLabelObj.GetComponent<UILabel>().text = "자동달리기 기능을 사용 할 경우 [ff0000]스와이프[-] 기능을 이용하여 [ff0000]방향전환[-] 및 멈춤이 가능 합니다.\n\r멈추고 싶으세요? 그러면 화면을 [ff0000]터치[-]하세요";
		else
			m_ExplainLabelObj.GetComponent<UILabel>().text = "if you use auto-run function, it is possible to [ff0000]change direction[-] and stop by using [ff0000]swipe[-] . do you want to stop? [ff0000]screen touch ";
	}

	public void InitStart()
	{
		// Binds the super-potion label into the shared static so other code can update it; this is
		// skipped when no label is assigned.
		if (m_SuperPotionCountlabel != null) CStaticValues.m_SuperPotionCount = m_SuperPotionCountlabel.GetComponent<UILabel>();

		// Assigning the count to itself runs the property's setter with the current value.
		CGameData.Instance.SuperPoitonCount = CGameData.Instance.SuperPoitonCount;

		CGameData.Instance.InitGoods();
		m_TimerForSaveFile.Start(10.0f);

		// Toggles are set only in the main game; m_AutoNextToggleObj has no null check there, so
		// it must be assigned in that mode.
		if (m_Type == eMode.MAINGAME)
		{
			if (m_AutoRunToggleObj != null) m_AutoRunToggleObj.GetComponent<UIToggle>().Set(CGameData.Instance.m_bIsAutoMode);
			m_AutoNextToggleObj.GetComponent<UIToggle>().Set(CGameData.Instance.m_bIsAutoNext);
		}

		if (CGameData.Instance.m_bIsAutoMode)
		{
			// The explanation shows only when auto mode is on and fewer than 11 themes are opened:
			// with 10 opened it shows, with 11 it hides.
			if (CGameData.Instance.m_OpendThemeCnt < 11)
			{
				if (m_AutoRunExplainBackObj != null)
				{
					m_AutoRunExplainBackObj.SetActive(true);
				}
			}
			else if (m_AutoRunExplainBackObj != null)
				m_AutoRunExplainBackObj.SetActive(false);
		}
		else if (m_AutoRunExplainBackObj != null)
			m_AutoRunExplainBackObj.SetActive(false);

		if (m_ExplainLabelObj != null)
		{
			if (CGameData.Instance.m_bIsKorean)
				m_ExplainLabelObj.GetComponent<UILabel>().text = "자동달리기 기능을 사용 할 경우 [ff0000]스와이프[-] 기능을 이용하여 [ff0000]방향전환[-] 및 멈춤이 가능 합니다.\n\r멈추고 싶으세요? 그러면 화면을 [ff0000]터치[-]하세요";
			else
				m_ExplainLabelObj.GetComponent<UILabel>().text = "if you use auto-run function, it is possible to [ff0000]change direction[-] and stop by using [ff0000]swipe[-] . do you want to stop? [ff0000]screen touch ";
		}
	}

	private void Start()
	{
		m_Type = eMode.MAINGAME;
		// Auto mode is forced on before InitStart, so the auto-run toggle starts checked.
		CGameData.Instance.m_bIsAutoMode = true;
		InitStart();

		CStaticValues.m_PopManager.HideAll();

		CAutoSpiderManager.Instance.Invalidate();
	}

	public void OnAutoNextToggleChangeCallback()
	{
		CGameData.Instance.m_bIsAutoNext = m_AutoNextToggleObj.GetComponent<UIToggle>().value;
	}

	public void OnAutoRunToggleChangeCallback()
	{
		CGameData.Instance.m_bIsAutoMode = m_AutoRunToggleObj.GetComponent<UIToggle>().value;


		// Turning auto-run off puts the hero in IDLE unless m_bIsNewGameActing is set; turning it
		// on sets MOVE right away.
		if (!CGameData.Instance.m_bIsAutoMode)
		{
			if (!CStaticValues.m_Hero.m_bIsNewGameActing) CStaticValues.m_Hero.Action = CObjBase.eAction.IDLE;

			if (m_AutoRunExplainBackObj != null) m_AutoRunExplainBackObj.SetActive(false);
		}
		else
		{
			if (CGameData.Instance.m_bIsShowAutoModeExplain && m_AutoRunExplainBackObj != null) m_AutoRunExplainBackObj.SetActive(true);

			CStaticValues.m_Hero.Action = CObjBase.eAction.MOVE;
		}
	}

	private void Update()
	{
		CGameData.Instance.m_PlayTime += Time.deltaTime;
		if (m_TimerForSaveFile.checkTimer())
		{
			CGameData.Instance.Save();

			CGoogleAnalyticsManager.Instance.SendEventWithLabelAndValue("활성화유저확인",
				CGoogleManager.Instance.GetName(), CGameData.Instance.ArtiGem.ToString(),
				CGameData.Instance.Cash);
		}
	}

	private void OnCommercialEndCallback(bool result)
	{
		CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, result.ToString(), null);
	}

	/// <summary>
	/// Protected, so the Reset call in CGhostModeManager resolves here rather than to the private
	/// Reset in CMapManager.
	/// </summary>
	protected void Reset()
	{
		CStaticValues.m_PopManager.HideAll();
		CStaticValues.m_EffectManager.Reset();
	}

	public override void CreateInGameMap(int idx, int heroPos, CObjBase.eDirection direct, bool bIsFromSelectedMap,
		bool bIsFromMenu = false)
	{
		// Clears coins, effects and the per-run counters before building a fresh map, so values
		// from the previous run do not carry over.
		CStaticValues.m_CoinManager.Reset();

		CGameData.Instance.CalAchievement();

		CStaticValues.m_Hero.m_BossHpBar.Hide();
		CMiniMapManager.Instance.SetActive = true;
		CGameInfoPanel.Instance.Visible = true;

		

		CStaticValues.m_EffectManager.Reset();

		CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);

		CGameData.Instance.m_KillMobCnt = 0;
		CGameData.Instance.m_GainCoinCnt = 0;
		CGameData.Instance.m_GainGemCnt = 0;
		CGameData.Instance.m_GainRuneCnt = 0;
		CGameData.Instance.m_CurPlayMapIdxInTheme = 0;

		m_Hero.m_bIsDieThisTheme = false;
		CHeroInfo.Instance.SetHeroStatus(true);


		m_MapNameInMenuObj.GetComponent<UILabel>().text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme,CGameData.Instance.m_CurPlayTheme);
		m_Spider.GetComponent<CSpider>().HideInInGame();
		CStaticValues.m_CoinManager.RePlaceYPos(m_TileStartPos.transform.localPosition.y);
		m_MapData = new CMapData();

		CGameData.Instance.m_CurPlayMapIdxInTheme = 1;
		MapWidth = m_MapFactory.CreateMapAndReturnMapWidth(idx, 1, m_MapData, m_TileStartPos, m_Hero, true, true);

		m_Hero.NewGame(-100, CObjBase.eDirection.RIGHT);
		CStartAndEndManager.Instance.Play(CFadeOutManager.eType.FADEIN, FadeInEndCallback);
		// CheckLastMobKill reads torches through hero.m_MapData, so the hero must point at the new
		// map.
		m_Hero.m_MapData = m_MapData;
	}

	public void FadeInEndCallback()
	{
		m_Hero.SetNewGameActing();
		CStaticValues.m_PopManager.HideCollider();
	}
    /// <summary>
    /// Does the same as the parameterless overload whatever result holds, so it fits callbacks that
    /// pass a bool.
    /// </summary>
    public void FadeInEndCallback(bool result)
    {
        m_Hero.SetNewGameActing();
        CStaticValues.m_PopManager.HideCollider();
    }
	public override void Init()
	{
		m_Type = eMode.MAINGAME;

		m_Hero = m_HeroObj.GetComponent<CHero>();


		m_MapFactory = m_MapFactoryObj.GetComponent<CMapFactory>();

		CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true);
	}

	public override void LastMobKillEvent(CHero hero)
	{
		if (m_Spider != null)
		{
			m_Spider.GetComponent<CSpider>().HideAtBossCombat();
		}

		if (m_Type != eMode.MAINGAME)
		{
			CStaticValues.m_PopManager.ShowCollider();
		}

		hero.Action = CObjBase.eAction.VICTORY;
		hero.m_BossHpBar.Hide();

		CStaticValues.m_CoinManager.SetCloseCoinToHero();
	}

	public override void CheckMobInCameraAndAniPlayOrStop(float sx, float ex)
	{
		// Replaces the base's menu-mob path with the in-game map, since m_MobManager is fetched
		// only by CMapManager.Init.
		m_MapData.CheckInCameraAndAnimationPlayOrStop(sx, ex);
		CStaticValues.m_CoinManager.CheckInCameraAndAnimationPlayOrStop(sx, ex);
	}

	public void OnSuperPotionClick()
	{
		// A potion is consumed only when one is left, and the game saves at once so the decrement
		// persists.
		if (CGameData.Instance.SuperPoitonCount > 0)
		{
			CStaticValues.m_Hero.PowerPotionGain();
			CGameData.Instance.SuperPoitonCount--;
			CGameData.Instance.Save();
		}
	}
}
