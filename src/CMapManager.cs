/*
 * Base scene manager for the camp menu and every game mode. It holds the map data, hero and
 * factory, plus the static current mode m_Type, and subclasses override Init, CreateInGameMap,
 * LastMobKillEvent and the camera and torch checks. CMapData groups one map's torches, treasure
 * boxes and enemies, and answers per-map queries such as which torch area a position falls in.
 * Start loads goods, starts a 10-second save timer and applies the language; Init builds the menu
 * map, and Update saves whenever the timer fires. The static MapWidth keeps the camera scroll
 * limit CamWidth in step.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class CMapManager : MonoBehaviour
{
	#region PUBLIC_VAR

	/// <summary>
	/// PNG bytes of the most recent capture made by MakeScreenShot.
	/// </summary>
	public byte[] m_ScreenShotDataArray;
	#endregion

	public enum eMode
	{
		MEUN = 0,
		MAINGAME,
		GHOSTMODE,
		RAIDMODE,
		BOSSMODE,
		RUNMODE,
		TUTORIAL,
		MAX
	};

	/// <summary>
	/// One lane's contents; ghost mode keeps two of these, one per hero.
	/// </summary>
	public class CMapData
	{
		public List<CTorch> m_TorchDataList = new List<CTorch>();
		public List<CTreasureBox> m_TreasureBox = new List<CTreasureBox>();
		public List<CEnemy> m_EnemyList = new List<CEnemy>();

		public void AllEnemyHide()
		{
			for (var i = 0; i < m_EnemyList.Count; i++)
			{
				m_EnemyList[i].Die();
			}
		}

		public void ReplaceMobForNewGame()
		{
			for (var i = 0; i < m_EnemyList.Count; i++)
			{
				m_EnemyList[i].ReplaceForNewGame();
			}
		}

		/// <summary>
		/// Returns the index of the first torch at or right of x, and 0 when there is none. With
		/// torches at 100, 300 and 500, x=250 gives 1 and x=600 gives 0. A result of 0 also means
		/// the first torch qualified, so 0 alone does not tell the two cases apart.
		/// </summary>
		public int GetHeroPlayingTorchArea(float x)
		{
			var ret = 0;
			for (var i = 0; i < m_TorchDataList.Count; i++)
			{
				if (m_TorchDataList[i].m_CurPos.x >= x)
				{
					return i;
				}
			}
			return ret;
		}

		public bool CheckHeroInTorch(float x , ref bool bIsHeroTorch)
		{
            // 만일 하나라도 토치에 히어로가 있으면 ret 값은 true
            // 그 토치에 히어로가 있는가 검사해서 만일 있으면 bIsHeroTorch 값은 true
            bool ret = false;
            // No early exit: every torch is checked with the same ref flag, even after one reports
            // the hero.
            for (int i = 0; i < m_TorchDataList.Count; i++)
            {

                  if (m_TorchDataList[i].CalHeroInMyArea(x, ref bIsHeroTorch))
                        ret = true;
            }
            return ret;
		}

		public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
		{
			for (var i = 0; i < m_EnemyList.Count; i++)
			{
				m_EnemyList[i].CheckInCameraAndAnimationPlayOrStop(sx, ex);
			}

			for (var i = 0; i < m_TreasureBox.Count; i++)
			{
				m_TreasureBox[i].CheckInCameraAndAnimationPlayOrStop(sx, ex);
			}

			for (var i = 0; i < m_TorchDataList.Count; i++)
			{
				m_TorchDataList[i].CheckInCameraAndAnimationPlayOrStop(sx, ex);
			}
		}
	}

	/// <summary>
	/// Static, so the current mode is shared by every manager; each Init sets it for its own mode.
	/// </summary>
	public static eMode m_Type = eMode.MEUN;

	#region PUBLIC_VAR

	public GameObject m_ChapterLabelObj;
	public GameObject m_AdventureLabelOjb;

	public GameObject m_Spider;
	public GameObject m_MenuUI;
	public GameObject m_PageManager;
	public GameObject m_MenuMobGenManager;

	public GameObject m_MapFactoryObj;
	public GameObject m_HpBarLayer;
	public GameObject m_TileStartPos;
	public GameObject m_HeroObj;
	public GameObject m_HeroHpBarObj;
	public GameObject m_MapNameInMenuObj;
	public GameObject m_CursorObj;

	#endregion

	#region PROTECT_VAR

	protected CHero m_Hero;


	public CMapData m_MapData;
	protected CMapFactory m_MapFactory;

	protected CTimer m_TimerForSaveFile = new CTimer();

	protected CMenuMobGenManager m_MobManager;

   
	public  bool m_bIsGoToMainGameActing;

	#endregion

	private static float m_MapWidth = 1000.0f;
	private static float m_CamWidth = 1000.0f;

	public virtual int HeroMoveSpeed { get { return 0; } }
	/// <summary>
	/// True only while the shared mode is GHOSTMODE.
	/// </summary>
	public virtual bool bIsGhostMode { get { return (m_Type == eMode.GHOSTMODE); } }

	public virtual void ChangeLanEvent()
	{

		if (CSShopPage.Instance != null) CSShopPage.Instance.ChangeLanEvent();

		if (CStaticValues.m_SkillPage != null) CStaticValues.m_SkillPage.SetLanguage();

		if (CStaticValues.m_ArtiPage != null) CStaticValues.m_ArtiPage.Init();

		// Each page is refreshed only when it is present, while CAutoSpiderManager.Instance is
		// called without a null check.
		for (var i = 0; i < CStaticValues.m_EquipPage.Length; i++)
		{
			if (CStaticValues.m_EquipPage[i] != null) CStaticValues.m_EquipPage[i].Init();
		}

		if (CStaticValues.m_ShopPage != null) CStaticValues.m_ShopPage.Init();

		if (CHomePage.Instance != null) CHomePage.Instance.SetLanguage();
		CAutoSpiderManager.Instance.Invalidate();

		if (CStaticValues.m_ResurrectionPage != null) CStaticValues.m_ResurrectionPage.SetLanguage();
	}


	/// <summary>
	/// Must be started as a coroutine; waiting for the end of the frame lets rendering finish
	/// before ReadPixels copies the screen into an RGB24 texture without mipmaps.
	/// </summary>
	public IEnumerator MakeScreenShot()
	{
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		m_ScreenShotDataArray = tex.EncodeToPNG();
		Destroy(tex);

		Debug.Log(m_ScreenShotDataArray.Length.ToString());
	}

	private void OnGUI()
	{
	}

	private void OnCommercialEndCallback(bool result)
	{
		CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, result.ToString(),
			null);
	}

	public virtual void GhostLastMobKillEvent(CHero hero)
	{

	}

	public virtual void LastMobKillEvent(CHero hero)
	{

	}

	public void CheckLastMobKill(CHero hero)
	{
		// Menu and run mode never trigger the last-kill event.
		if (m_Type == eMode.MEUN)
			return;
        else if (m_Type == eMode.RUNMODE)
            return;

        // Fires once the last torch reports that all enemies on its right are dead: every enemy on
        // m_Hero's map is hidden and the mode's LastMobKillEvent runs.
        if (hero.m_MapData.m_TorchDataList[m_MapData.m_TorchDataList.Count - 1].bIsRightEnemyIsAllDie)
		{
			m_Hero.m_MapData.AllEnemyHide();
			LastMobKillEvent(hero);
		}
	}

	public void ReplaceMobForNewGame()
	{
		m_MapData.ReplaceMobForNewGame();
	}

	public virtual void CheckMobInCameraAndAniPlayOrStop(float sx, float ex)
	{
		m_MobManager.CheckInCameraAndAnimationPlayOrStop(sx, ex);
		CStaticValues.m_CoinManager.CheckInCameraAndAnimationPlayOrStop(sx, ex);
	}

	public virtual bool CheckCloneInTorch(float x , ref bool bIsHeroTorch)
	{
		return false;
	}

	public bool CheckHeroInTorch(float x , ref bool bIsHeroTorch)
	{
		if (m_MapData == null)
			return false;
		return m_MapData.CheckHeroInTorch(x, ref bIsHeroTorch);
	}

	/// <summary>
	/// Setting the map width also sets CamWidth to the width minus CConstValues.CamWidth; the menu
	/// sets MapWidth to that constant, so CamWidth becomes 0 there.
	/// </summary>
	public static float MapWidth
	{
		get { return m_MapWidth; }
		set
		{
			m_MapWidth = value;
			m_CamWidth = value - CConstValues.CamWidth;
		}
	}

	public static float CamWidth
	{
		get { return m_CamWidth; }
	}

	public void CreateMenuMap(int idx)
	{

		CGameData.Instance.CalAchievement();

		CHeroInfo.Instance.SetHeroStatus(true);


		Reset();

		m_MapNameInMenuObj.GetComponent<UILabel>().text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme, CGameData.Instance.m_CurPlayTheme);

		// The menu places the tiles at y 334, where ghost mode uses -200, and moves the coins to
		// the same row.
		m_TileStartPos.transform.localPosition = new Vector3(0.0f, 334.0f);
		CStaticValues.m_CoinManager.RePlaceYPos(m_TileStartPos.transform.localPosition.y);

		// The menu map is exactly one camera width wide.
		m_MapFactory.CreateMenuMap(idx, (int)CConstValues.CamWidth, m_TileStartPos);
		MapWidth = CConstValues.CamWidth;

		m_Hero.NewGameMenu();
		m_MobManager.CreateEnemyList(CGameData.Instance.Theme);

		m_MenuUI.SetActive(true);
		m_PageManager.GetComponent<CUIPage>().Reset();
		m_Spider.GetComponent<CSpider>().HideInInGame();

		CGameInfoPanel.Instance.Visible = false;
		CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);
	}

	private void Reset()
	{
		CStaticValues.m_PopManager.HideAll();
		CStaticValues.m_EffectManager.Reset();
	}

	public virtual void CreateInGameMap(int idx, int heroPos, CObjBase.eDirection direct, bool bIsFromSelectedMap,
		bool bIsFromMenu = false)
	{

    }

	private void FadeInEndCallback()
	{
		m_Hero.SetNewGameActing();
		CStaticValues.m_PopManager.HideCollider();
	}

	private void Start()
	{
		CGameData.Instance.InitGoods();

		m_TimerForSaveFile.Start(10.0f);
		ChangeLanEvent();
	}

	/// <summary>
	/// Fetches the components before building the menu map, which needs the factory and the menu
	/// mob manager.
	/// </summary>
	public virtual void Init()
	{
		m_Type = eMode.MEUN;

		m_Hero = m_HeroObj.GetComponent<CHero>();

		m_MapFactory = m_MapFactoryObj.GetComponent<CMapFactory>();
		m_MobManager = m_MenuMobGenManager.GetComponent<CMenuMobGenManager>();

		CreateMenuMap(CGameData.Instance.Theme);
	}

	private void Update()
	{
		// Saves whenever the 10-second timer started in Start fires.
		if (m_TimerForSaveFile.checkTimer())
		{
			CGameData.Instance.Save();
		}
	}

	public void OnWorldSelectBtnClick()
	{
		CBackgroundMain.m_bIsCallFromStart = false;
		// Saves before loading the title scene, because loading replaces this scene along with its
		// manager.
		CGameData.Instance.Save();
		Application.LoadLevel("title_1");
	}

	public void OnGoToCampBtnClick()
	{
		CStaticValues.m_PopManager.HideAll();
		CreateMenuMap(CGameData.Instance.Theme);
	}

	public void OnContinueBtnClick()
	{
		// The flag blocks repeat clicks; once it is set, the coin, gem and arti-coin buttons also
		// do nothing.
		if (m_bIsGoToMainGameActing)
			return;


		m_bIsGoToMainGameActing = true;

		m_Hero.Action = CObjBase.eAction.VICTORY;

		CStaticValues.m_PopManager.ShowCollider();
	}

	public void OnBuyEnergyCallback(bool result)
	{
		if (result)
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.ENERGY].Show();
		}
	}

	public void OnCoinBtnClick()
	{
		if (m_bIsGoToMainGameActing)
			return;


		CStaticValues.m_PopManager.HideAll();
	}

	public void OnGemBtnClick()
	{
		if (m_bIsGoToMainGameActing)
			return;

		CStaticValues.m_PopManager.HideAll();
	}

	public void OnArtiCoinBtnClick()
	{
		if (m_bIsGoToMainGameActing)
			return;

		CStaticValues.m_PopManager.HideAll();
	}
}
