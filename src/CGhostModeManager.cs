/*
 * Runs a two-lane ghost race: the player's hero runs on m_MapData while a clone runs on a second
 * map, m_BotMap, built from the same theme. Init must run before Start and Update, because they
 * read m_Hero, m_HeroClone and the maps that Init fetches and that CreateGhostModeMap builds.
 * After the fade-in both heroes start acting, and Update tracks which one leads. The three skill
 * buttons spend the hero's skill slots against the clone. The first side to clear its last mob
 * wins, and the other side is forced into its death animation.
 */
#region using

using UnityEngine;

#endregion

public class CGhostModeManager : CInGameManager
{
	/// <summary>
	/// Skill kinds held in a hero's skill slots; NONE marks an emptied slot, which each skill
	/// button writes back after use.
	/// </summary>
	public enum eGhostSkill
	{
		NONE = 0,
		POTION,
		SUPER,
		NODIE,
		SLOW,
		STUN,
		ANGEL,
		DIE,
		MAX
	};

	/// <summary>
	/// Number of skill slots, matching the three button handlers, which read slots 0, 1 and 2.
	/// </summary>
	public static int MAXSKILLCNT = 3;

	#region PUBLIC_VAR

	public GameObject[] m_GhostSkillSprite = new GameObject[MAXSKILLCNT];

	public GameObject m_HeroCloneObj;
	#endregion

	#region PRIVATE_VAR

	private CMapData m_BotMap;

	public GameObject m_AnchorTileAndBackBot;
	public GameObject m_EnemyIconObj;
	private CHeroClone m_HeroClone;

	#endregion

	/// <summary>
	/// Whichever hero is further ahead, refreshed every frame by Update; being static, it is shared
	/// across all instances.
	/// </summary>
	public static CHero m_FirstHero;

	public override void ChangeLanEvent()
	{
	}

	private void Start()
	{
		m_FirstHero = m_Hero;
		m_Type = eMode.GHOSTMODE;

		CGameData.Instance.InitGoods();
		CStaticValues.m_JoyStick.Hide();

		m_Hero.InitGhostMode(m_MapData);
		// Each hero is bound to its own lane's map, so torch and enemy checks for the clone go
		// through m_BotMap.
		m_HeroClone.InitGhostMode(m_BotMap);

		CGameData.Instance.PlusArtiGem = 3;
	}

	private void Update()
	{
		// A tie goes to the clone, since only a strictly greater Pos picks m_Hero.
		if (m_Hero.Pos > m_HeroClone.Pos)
			m_FirstHero = m_Hero;
		else
			m_FirstHero = m_HeroClone;
	}

	public override void Init()
	{
		m_Type = eMode.GHOSTMODE;

		m_Hero = m_HeroObj.GetComponent<CHero>();
		m_HeroClone = m_HeroCloneObj.GetComponent<CHeroClone>();

		m_HeroClone.Init();

		m_MapFactory = m_MapFactoryObj.GetComponent<CMapFactory>();

		// The clone copies every costume slot and the equipped pet, so both lanes look alike.
		for (var i = 0; i < CHeroInfo.Instance.m_Costume.Length; i++)
		{
			m_HeroClone.SetCostume(i, CHeroInfo.Instance.m_Costume[i]);
		}

		CPetInfo pet = CHeroInfo.Instance.GetEquipedPet();
		if (pet != null)
		{
			m_HeroClone.ChangePet(CPetDataManager.Instance[pet.m_Idx].ImgName, pet.m_Grade);
		}

		CreateGhostModeMap();
	}

	public void CreateGhostModeMap()
	{
		Reset();

		CQuitPopup.Instance.Hide();
		CMiniMapManager.Instance.SetActive = true;

		CStaticValues.m_PopManager.ShowCollider();

		CGameData.Instance.m_CurPlayMapIdxInTheme = 1;
		CGameData.Instance.m_KillMobCnt = 0;
		CGameData.Instance.m_GainCoinCnt = 0;
		CGameData.Instance.m_GainGemCnt = 0;
		CGameData.Instance.m_GainRuneCnt = 0;
		CGameData.Instance.m_CurPlayMapIdxInTheme = 0;

		CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);

		m_Hero.m_bIsDieThisTheme = false;

		m_MapNameInMenuObj.GetComponent<UILabel>().text = "ENJOY GHOST MODE";

		m_TileStartPos.transform.localPosition = new Vector3(0.0f, -200.0f);
		CStaticValues.m_CoinManager.RePlaceYPos(m_TileStartPos.transform.localPosition.y);

		m_MapData = new CMapData();
		m_BotMap = new CMapData();
		// Both maps use the current theme; MapWidth keeps the bottom map's width because the
		// second assignment overwrites the first.
		MapWidth = m_MapFactory.CreateMapAndReturnMapWidth(CGameData.Instance.Theme, 2, m_MapData, m_TileStartPos, m_Hero, false, false);
		MapWidth = m_MapFactory.CreateMapAndReturnMapWidth(CGameData.Instance.Theme, 2, m_BotMap, m_AnchorTileAndBackBot, m_HeroClone, false, true);

		m_Hero.NewGame(-100, CObjBase.eDirection.RIGHT);
		m_HeroClone.NewGame(-100, CObjBase.eDirection.RIGHT);

		CStaticValues.m_FadeInAndOutManager.Play(CFadeOutManager.eType.FADEIN, FadeInEndCallback);

		// Marks the clone with an enemy icon parented to it, 170 units above its origin, so the
		// icon follows the clone.
		var target = (GameObject)Instantiate(m_EnemyIconObj);
		target.transform.SetParent(m_HeroClone.transform);
		target.transform.localPosition = new Vector3(0.0f, 170.0f);

		CHeroInfo.Instance.SetHeroStatus(true);
	}

	private void FadeInEndCallback()
	{
		m_Hero.SetNewGameActing();
		m_HeroClone.SetNewGameActing();
		CStaticValues.m_PopManager.HideCollider();
		CGameData.Instance.m_bIsAutoMode = true;
	}

	public override void GhostLastMobKillEvent(CHero hero)
	{
		hero.Action = CObjBase.eAction.VICTORY;
		m_Hero.ResetGhostEffects();
		m_HeroClone.ResetGhostEffects();

		m_Hero.EndGhostMode();
		m_HeroClone.EndGhostMode();

		// The loser is set to DIE and its dead animation is played once, unless it is already
		// dead, so a death already under way is not restarted.
		if (hero == m_Hero)
		{
			if (m_HeroClone.Action != CObjBase.eAction.DIE)
			{
				m_HeroClone.Action = CObjBase.eAction.DIE;
				m_HeroClone.m_Anim.Play("dead", CAniClipManager.RepeatType.STOP);
			}
		}
		else
		{
			if (m_Hero.Action != CObjBase.eAction.DIE)
			{
				m_Hero.Action = CObjBase.eAction.DIE;
				m_Hero.m_Anim.Play("dead", CAniClipManager.RepeatType.STOP);
			}
		}

		CStaticValues.m_JoyStick.Hide();
	}

	public override void LastMobKillEvent(CHero hero)
	{
		// Routes the generic last-kill hook here, so CheckLastMobKill in this mode skips
		// CInGameManager's spider, collider, boss-bar and coin handling.
		GhostLastMobKillEvent(hero);
	}

	public override bool CheckCloneInTorch(float x, ref bool bIsHeroTorch)
	{
		return m_BotMap.CheckHeroInTorch(x, ref bIsHeroTorch);
	}

	public override void CheckMobInCameraAndAniPlayOrStop(float sx, float ex)
	{
		base.CheckMobInCameraAndAniPlayOrStop(sx, ex);
		m_BotMap.CheckInCameraAndAnimationPlayOrStop(sx, ex);
		CStaticValues.m_CoinManager.CheckInCameraAndAnimationPlayOrStop(sx, ex);
	}

	public void OnFirstSkillBtnClick()
	{
		// Skills cannot be used after the hero has died or won; the same guard opens each of the
		// three handlers.
		if (m_Hero.Action == CObjBase.eAction.DIE || m_Hero.Action == CObjBase.eAction.VICTORY)
			return;

		
		m_Hero.UseGhostSkill(m_Hero.m_GhostModeSkill[0],m_HeroClone);
		m_Hero.MakeGhostSkillIcon(0, eGhostSkill.NONE);
	}

	public void OnSecSkillBtnClick()
	{
		if (m_Hero.Action == CObjBase.eAction.DIE || m_Hero.Action == CObjBase.eAction.VICTORY)
			return;


		m_Hero.UseGhostSkill(m_Hero.m_GhostModeSkill[1],m_HeroClone);

		m_Hero.MakeGhostSkillIcon(1, eGhostSkill.NONE);
	}

	public void OnThirdSkillBtnClick()
	{
		if (m_Hero.Action == CObjBase.eAction.DIE || m_Hero.Action == CObjBase.eAction.VICTORY)
			return;


		m_Hero.UseGhostSkill(m_Hero.m_GhostModeSkill[2],m_HeroClone);
		m_Hero.MakeGhostSkillIcon(2, eGhostSkill.NONE);
	}
}
