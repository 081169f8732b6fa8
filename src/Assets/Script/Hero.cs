/*
 * Drives the player hero each frame: it moves the hero, settles collisions with enemies,
 * regenerates and loses HP, and hands off to popups and map rebuilds when the hero wins or dies.
 * Init must run once after creation, and NewGame or NewGameMenu must run before each round; Update
 * then picks one movement routine by flags and map mode. Collisions come in through
 * ColliderEnterTrigger, which deals damage both ways and starts a clash timer that freezes
 * movement in Update. Winning starts a fade-out timer, and Update later uses it to advance the
 * theme and rebuild the map. Power potions set m_bIsSuperPower for a timed window, which changes
 * speed, animation rate, regen and damage taken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CHero : CObjBase
{
	public GameObject		m_BossHpBarObj;
	[HideInInspector]
	public CBossHpBar m_BossHpBar = null;
	public GameObject		m_SuperpowerBarObj;		//SuperPower Bar
	public GameObject		m_HpUPObj;				//HpPotion Effect Obj
	public GameObject		m_SuperPowerObj;		//SuperPower Effect Obj
	public GameObject		m_SoundObj;				//SoundManager Obje
	public GameObject       m_ObjectPos;			//hero move range
	public GameObject		m_MapObject;			//map object
	public GameObject		m_CoinLabelObj;			//CoinLabel(uigamelayer)
	public GameObject		m_GemLabelObj;			//GemLabel(uigamelayer)
	public GameObject		m_ArtiGemLabelObj;		//GemLabel(uigamelayer)
	public GameObject		m_HeroHpBarObj;			//HeroHpBar
	public GameObject		m_HpBarLayer;			
	public bool				m_bIsCreated = false;	//LancerObjManager 에서 생성해줬으면 True
	CSoundPlayer			m_SndManager;			//SoundManager
	protected CMapManager	m_Map;					//Map
	CHeroParticle			m_SuperPower;
	CHeroParticle			m_HpUp;
	CSuperBar				m_SuperPowerBar;
	[HideInInspector]
	public UILabel			m_GemLabel;				//UIGameLayer GemLabel
	[HideInInspector]
	public UILabel			m_CoinLabel;			//UIGameLayer CoinLabel
	[HideInInspector]
	public UILabel			m_ArtiGemLabel;			//UIGameLayer ArtiGemLabel
	[HideInInspector]
	public bool				m_bIsHeroInTorchArea = false;
	
	[HideInInspector]
	public bool				m_bIsSuperPower = false;

	/// <summary>
	/// Started by the "win" animation end. When it expires, Update saves, moves to the next map or
	/// theme, and stops it.
	/// </summary>
	CTimer					m_TimerForFadeOut		= new CTimer();
	/// <summary>
	/// Runs for CGameData.SuperPowerTime after a power potion. When it expires, Update calls
	/// ResetSuperPower.
	/// </summary>
	protected CTimer		m_SuperPowerTimer		= new CTimer();
	/// <summary>
	/// Signed distance moved in the last movement step, negative when going left. Any non-move
	/// action sets it to zero.
	/// </summary>
	float					m_MoveThisFrame			= 0;
	/// <summary>
	/// Start x used by ResurrectionFromStartPos. The shown code never assigns it, so it keeps its
	/// initial value.
	/// </summary>
	float					m_OriginPosx			= 0;
	/// <summary>
	/// True while the hero walks in automatically at round start. While it is set, Update runs
	/// CalNewGame instead of the normal movement.
	/// </summary>
	[HideInInspector]
	public bool				m_bIsNewGameActing		= false;
	/// <summary>
	/// Enemy the menu AI chases. SetSelectedEnemy keeps the first one and ignores later ones until
	/// CheckKillMobAndSelectedMobSame clears it.
	/// </summary>
	CEnemy					m_SelectedEnemy			= null;
	/// <summary>
	/// True while the hero walks right off the map after a win. While it is set, Update runs
	/// CalEndGame.
	/// </summary>
	[HideInInspector]
	public bool				m_bIsEndGameActing		= false;
	/// <summary>
	/// Marks that the hero already died once in this theme. ShowFailPopUp uses it to choose between
	/// offering resurrection and failing outright.
	/// </summary>
	[HideInInspector]
	public bool				m_bIsDieThisTheme		= false;
	
	/// <summary>
	/// Master switch for movement in Update. NewGame clears it, and SetNewGameActing or NewGameMenu
	/// turn it back on.
	/// </summary>
	public bool				m_bIsCalMove		= false;
	
	public CGhostSkillManager m_GhostSkillManager;
	public CDamageNumber	m_GhostDieEffect;
	public CHeroParticle	m_GhostStunEffect;
	public CHeroParticle	m_GhostSlowEffect;
	public CHeroParticle	m_GhostAngelEffect;
	public CHeroParticle	m_GhostNodieEffect;
	protected float			m_GhostDieRegenTime = 5.0f;
	/// <summary>
	/// Fixed slots of earned ghost-mode skills, with NONE marking an empty slot. Each slot has a
	/// matching icon object at the same index in m_GhostModeSkillIconObj.
	/// </summary>
	public CGhostModeManager.eGhostSkill[] m_GhostModeSkill = new CGhostModeManager.eGhostSkill[CGhostModeManager.MAXSKILLCNT];
	public GameObject[]		m_GhostModeSkillIconObj = new GameObject[CGhostModeManager.MAXSKILLCNT];
	
	public CMapManager.CMapData m_MapData;
	/// <summary>
	/// Static, so it holds the last enemy that killed any hero. ShowFailPopUp passes it to the fail
	/// popup.
	/// </summary>
	public static CEnemy	m_KillMob = null;
	CPet		m_Pet = null;
	
	public override eAction Action
	{
		get 
		{
			return base.Action;
		}
		set
		{
			// Setting the same action again is ignored, so a looping animation is not restarted
			// every time a caller reassigns it.
			if( value == m_Action )
				return;

			m_Action = value;
			// Moving uses "fly" only when the current speed is above 700 and a wing is equipped
			// (index 0 or more). Otherwise it uses "move". Every other action plays its name from
			// m_ActionName.
			if( value == eAction.MOVE )
			{
				if ( CGameData.Instance.GetSpeed( m_bIsSuperPower ) > 700f &&
				     CGameData.Instance.m_WingIndex >= 0 )
				{
					m_Anim.Play( "fly",
					            CAniClipManager.RepeatType.REPEAT_FOREAVER,
					            AniEndCallback );
				}
				else
				{
					m_Anim.Play( "move",
					            CAniClipManager.RepeatType.REPEAT_FOREAVER,
					            AniEndCallback );
				}
				
			}
			else
			m_Anim.Play( m_ActionName[(int)value],
			            CAniClipManager.RepeatType.REPEAT_FOREAVER,
			            AniEndCallback );
				
			// The trigger callback is rebound after every Play, so collisions keep reaching
			// ColliderEnterTrigger whichever clip is running.
			m_Anim.TriggerEnter = this.ColliderEnterTrigger;
			ChangeActionParticle(Action);
			CameraStartMove();
		}
	}
	
	public void SuperEffectVisible( bool bIsvisible )
	{
	}
	
	
	public void ResetGhostEffects()
	{
		m_GhostSkillManager.Reset();
	}
	
	/// <summary>
	/// Linear scan of all slots. It returns on the first match, so duplicates do not matter here.
	/// </summary>
	public bool bIsHaveSkill( CGhostModeManager.eGhostSkill type )
	{
		for( int i = 0; i < m_GhostModeSkill.Length; i++ )
		{
			if ( m_GhostModeSkill[i] == type )
				return true;
		}
		return false;
	}
	
	public void UseGhostSkill( CGhostModeManager.eGhostSkill Type, CHero hero )
	{
		// POTION and SUPER act on this hero. SLOW and STUN go to the hero passed in. Every other
		// skill goes to this hero's own skill manager.
		if( Type == CGhostModeManager.eGhostSkill.POTION )
		{
			HpPotionGain();
		}
		else if( Type == CGhostModeManager.eGhostSkill.SUPER )
		{
			PowerPotionGain();
		}
		else if( Type == CGhostModeManager.eGhostSkill.SLOW || Type == CGhostModeManager.eGhostSkill.STUN )
		{
			hero.m_GhostSkillManager.AddType( Type );
		}
		else
		{
			m_GhostSkillManager.AddType( Type );
		}
		
	}
	
	/// <summary>
	/// Counts duplicate slots, so a skill held in two slots returns 2.
	/// </summary>
	public int GetGhostSkillCnt( CGhostModeManager.eGhostSkill skill )
	{
		int cnt = 0;
		for( int i = 0; i < m_GhostModeSkill.Length; i++ )
		{
			if( m_GhostModeSkill[i] == skill )
				cnt++;
		}
		
		return cnt;
	}
	
	public void InitGhostMode( CMapManager.CMapData map )
	{
		m_MapData = map;
		// Clears every slot to NONE and refreshes its icon before the ghost effects are created on
		// this transform.
		for( int i = 0; i < m_GhostModeSkill.Length; i++ )
		{
			m_GhostModeSkill[i] = CGhostModeManager.eGhostSkill.NONE;

			MakeGhostSkillIcon( i, m_GhostModeSkill[i] );
		}

		//유령모드 이펙트
		m_GhostDieEffect 	= CGhostEffectManager.Instance.CreateDieNumber( transform );
		m_GhostStunEffect	= CGhostEffectManager.Instance.CreateStun( transform );
		m_GhostSlowEffect	= CGhostEffectManager.Instance.CreateSlow( transform );
		m_GhostAngelEffect	= CGhostEffectManager.Instance.CreateAngel( transform );
		m_GhostNodieEffect	= CGhostEffectManager.Instance.CreateNoDie(transform);
	}
	
	public virtual void AddGhostSkill( CGhostModeManager.eGhostSkill Type )
	{

		// Fills the first empty slot only. When all MAXSKILLCNT slots are taken, the skill is
		// dropped with no icon change.
		for( int i = 0; i < m_GhostModeSkill.Length; i++ )
		{
			if( m_GhostModeSkill[i] == CGhostModeManager.eGhostSkill.NONE )
			{
				m_GhostModeSkill[i] = Type;

				MakeGhostSkillIcon( i, Type );

				return;
			}
		}
	}

	public virtual void MakeGhostSkillIcon( int idx, CGhostModeManager.eGhostSkill Type )
	{
		m_GhostModeSkill[idx] = Type;
		
		// The sprite name is "skillIcon" plus the enum's integer value. NODIE gets a separate
		// sprite when the game is not in Korean.
		if( Type == CGhostModeManager.eGhostSkill.NODIE && CGameData.Instance.m_bIsKorean == false )
		{
			m_GhostModeSkillIconObj[idx].GetComponent<UISprite>().spriteName = "skillIcon3_eng";
		}
		else
		{
			m_GhostModeSkillIconObj[idx].GetComponent<UISprite>().spriteName = "skillIcon" + ((int)Type);
		}
		
	}

	protected override  void CameraStartMove()
	{	
		CStaticValues.m_CameraManager.StartMove( 0 );
	}
	
	public float MoveThisFrame
	{
		get
		{
			return m_MoveThisFrame;
		}
	}
	
	public virtual void WinEndCallback()
	{
		CStaticValues.m_PopManager[CPopupManager.ePopup.CLEAR_FIRST].Show( true );
		CStaticValues.m_CoinManager.SetCloseCoinToHero();
		Action = eAction.IDLE;
	}
	
	protected override void AniEndCallback( string name )
	{
		if( "move" == name )
		{
			// Dust spawns only when the hero is more than 60 units from either map edge. For
			// example, with MapWidth 2000 that means x from 61 to 1939.
			if( m_CurPos.x > 60 && (int)m_CurPos.x < CMapManager.MapWidth - 60 )
			{
				CStaticValues.m_CoinManager.CreateDust( m_CurPos, m_Anim.m_Direction );
			}
		}
		else if( "win" == name )
		{
			if( false == CStaticValues.m_MapManager.bIsGhostMode && 
			   CMapManager.m_Type != CMapManager.eMode.RUNMODE )
			{
				CStaticValues.m_MapManager.m_Spider.GetComponent<CSpider>().HideInInGame();
			}
			// In these modes a win goes straight to the clear popup. Only the remaining modes take
			// the walk-off-and-fade path below.
			if( CMapManager.m_Type ==  CMapManager.eMode.GHOSTMODE || CMapManager.m_Type == CMapManager.eMode.MAINGAME ||
			    CMapManager.m_Type == CMapManager.eMode.RAIDMODE ||
			    CMapManager.m_Type == CMapManager.eMode.BOSSMODE ||
			    CMapManager.m_Type == CMapManager.eMode.RUNMODE  )
			{
				WinEndCallback();
				return;
			}
			
			// The map index is advanced before the fade. When m_TimerForFadeOut fires, Update
			// compares it with MAPCNTEACHTHEME to decide whether the theme changes.
			CGameData.Instance.m_CurPlayMapIdxInTheme++;
			m_Anim.SetSpeed( 60 );
			if( m_Pet != null ) m_Pet.SetSpeed( 60 );			
			Direction = eDirection.RIGHT;
			Action = CObjBase.eAction.MOVE;
			m_bIsEndGameActing = true;
			if( CMapManager.m_Type == CMapManager.eMode.MAINGAME  )
			{
				CStartAndEndManager.Instance.Play( CFadeOutManager.eType.FADEOUT, null );
			}
			else
			{
				CStaticValues.m_FadeInAndOutManager.Play( CFadeOutManager.eType.FADEOUT, null );
			}
			
			// 2.5 seconds gives the fade-out time to play before Update rebuilds the map.
			m_TimerForFadeOut.Start(2.5f);
		}
	}
	
	public void HpPotionGain()
	{

		// A dead hero cannot be healed by a potion.
		if( Action == CObjBase.eAction.DIE )
			return;
		
		CStaticValues.m_SoundPlayer.PlayEffect( CSoundPlayer.eEfSndType.EST_POTION );
		// Ghost mode heals a flat 70% of MaxHP. Elsewhere the heal is 30% scaled by the potion
		// efficiency percent: MaxHP 1000 with efficiency 150 gives 1000 × 0.3 × 1.5 = 450.
		if(CStaticValues.m_MapManager.bIsGhostMode)
		{
			HP += (long)(MaxHP * 0.7f);
		}
		else
		{
			HP += (long)(MaxHP * 0.3 * (CHeroInfo.Instance.m_PotionEfficiency/100.0));
		}
		m_HpUp.PlayAtZero();
	}
	
	/// <summary>
	/// Spawns a run effect every 0.1 seconds while moving. It keeps rescheduling itself for as long
	/// as super power lasts.
	/// </summary>
	IEnumerator EndCallback()
	{
		yield return new WaitForSeconds( 0.1f );
		
		if( Action == eAction.MOVE )
		{
			CStaticValues.m_EffectManager.CreateSuperRunEffect( m_CurPos );
		}
					
		if( m_bIsSuperPower )
		{
			StartCoroutine( "EndCallback" );
		}
	}
	
	public void PowerPotionGain()
	{
		CStaticValues.m_SoundPlayer.PlayEffect( CSoundPlayer.eEfSndType.EST_POTION );
		
		SuperEffectVisible( true );
		// The timer and the bar share one duration, so the bar empties as Update ends the power.
		m_SuperPowerTimer.Start( CGameData.Instance.SuperPowerTime );
		m_SuperPowerBar.Play( CGameData.Instance.SuperPowerTime, m_CurPos );
		m_SuperPower.PlayAtZero();
		m_bIsSuperPower =  true;
		// Raising m_bIsSuperPower can push GetSpeed past 700, so the clip is switched to "fly"
		// right away instead of waiting for the next Action change.
		if ( this.Action == eAction.MOVE &&
		    CGameData.Instance.GetSpeed( m_bIsSuperPower ) > 700f &&
		     CGameData.Instance.m_WingIndex >= 0 )
		{
			m_Anim.Play( "fly",
			            CAniClipManager.RepeatType.REPEAT_FOREAVER,
			            null );
		}
		
		m_Anim.SetSpeed( CGameData.Instance.GetAniFrame( m_bIsSuperPower ) );
		
		
		if( m_Pet != null )  m_Pet.SetSpeed( CGameData.Instance.GetAniFrame( m_bIsSuperPower ) );
		// The coroutine is stopped by name before it is restarted, so a second potion does not
		// start a parallel effect chain.
		StopCoroutine( "EndCallback" );
		StartCoroutine( "EndCallback" );
	}
	
	
		
	protected void ResetSuperPower()
	{
		SuperEffectVisible( false );
		m_bIsSuperPower = false;
		m_SuperPowerBar.Hide();
		// Run mode uses its own fixed frame rate from CRunModeManager instead of the game-data
		// rate.
		if( CMapManager.m_Type != CMapManager.eMode.RUNMODE )
		{
			m_Anim.SetSpeed( CGameData.Instance.GetAniFrame( m_bIsSuperPower ) );
		}
		else
		{
			m_Anim.SetSpeed( CRunModeManager.HeroMoveFrame );
		}
		
		if( m_Pet != null ) m_Pet.SetSpeed( CGameData.Instance.GetAniFrame( m_bIsSuperPower ) );
		m_TimerForClash.Stop();
		m_SuperPower.Stop();
		m_SuperPowerTimer.Stop();
		
		// Once the speed falls back under 700, the moving hero returns from "fly" to the "move"
		// clip.
		if( Action == eAction.MOVE &&
		   Action == eAction.MOVE &&
		   CGameData.Instance.GetSpeed( m_bIsSuperPower ) < 700f &&
		   CGameData.Instance.m_WingIndex >= 0 )
		{
			m_Anim.Play( "move",
			            CAniClipManager.RepeatType.REPEAT_FOREAVER,
			            null );
					
		}
	}
	
	public void EndGhostMode()
	{
	}
	
	public void ResetGhostDie()
	{
		HP = MaxHP;
		// A manual-play hero, or one still stunned, revives standing. An auto-mode hero that is
		// not stunned starts walking at once.
		if( CGameData.Instance.m_bIsAutoMode == false || 
		   m_GhostSkillManager.bIsStun() == true )
		{
			Action = eAction.IDLE;
		}
		else
		{
			Action = eAction.MOVE;
		}
		m_Map.CheckLastMobKill(this);
	}
	
	public int CoinEatArea
	{
		get
		{
			return CGameData.Instance.GetCoinEatArea();
		}
	}
	
	public int CoinMagnetArea
	{
		get
		{
			return CGameData.Instance.GetMagentArea();
		}
	}
	
	public override void SetDamagedAfterAction()
	{
	}
	
	public void ResurrectionFromThisPos()
	{
		// Revives in place at full HP, moves the HP bar to the hero, and shows the joystick
		// outside the menu.
		Action = eAction.IDLE;
		HP = MaxHP;
		m_HpBar.Pos = Pos;
		if( CMapManager.m_Type != CMapManager.eMode.MEUN )
		{
			CStaticValues.m_JoyStick.Show();
		}
	}
	
	public void SetNewGameActing()
	{
		// Restarts the round entrance: CalNewGame walks the hero right at a reduced animation
		// speed of 30.
		ResetSuperPower();
		m_bIsCalMove = true;
		m_bIsNewGameActing = true;
		m_bIsEndGameActing = false;
		Action = eAction.MOVE;
		Direction = eDirection.RIGHT;
		m_Anim.SetSpeed( 30 );
		if( m_Pet != null ) m_Pet.SetSpeed( 30 );
		// Outside ghost mode, a power potion is dropped at x 400, ahead of the hero's walk-in stop
		// at 250.
		if( CMapManager.m_Type != CMapManager.eMode.GHOSTMODE )
			CStaticValues.m_CoinManager.CreatePotion( new Vector2( 400, CurPos.y ), 0, CPotions.ePotionType.POWER, this );
	}
	
	public void ResurrectionFromStartPos()
	{
		ResetSuperPower();
		
		// Going through the Pos setter also re-aims the camera before the mobs are replaced and
		// the hero revives.
		Pos = m_OriginPosx;
		m_Map.ReplaceMobForNewGame();
		ResurrectionFromThisPos();
		SetNewGameActing();
	}
	

	public void Reset()
	{
		ResetSuperPower();
		m_SuperPowerTimer.Stop();
		m_TimerForClash.Stop();
		// MaxHP is reloaded from CHeroInfo, so stat changes take effect on every reset.
		MaxHP = CHeroInfo.Instance.m_HP;
	}
	
	public void NewGameMenu()
	{
		m_TimerForFadeOut.Stop();
		Reset();
		m_bIsCalMove = true;
		m_SuperPower.Init();
		
		// The menu always places the hero at x 200 on the move-range object's row.
		vPos = new Vector3( 200, m_ObjectPos.transform.localPosition.y  );
		ResurrectionFromThisPos();
		
		m_HpBar.vPos = new Vector2( 200, m_CurPos.y - 25 );
		
		Direction		= eDirection.RIGHT;
		
		// Direction was just set to RIGHT, so only the first branch runs here.
		if( Direction == eDirection.RIGHT )
		{
			CStaticValues.m_CameraManager.StartPos = (int)( m_CurPos.x - CGameMain.m_CamMeGapWhenShowLeft );
		}
		else
		{
			CStaticValues.m_CameraManager.StartPos = (int)( m_CurPos.x - CGameMain.m_CamMeGapWhenShowRight );
		}
		
		SetTransformLocalPos();

		Direction = eDirection.RIGHT;
		
		CStaticValues.m_JoyStick.Hide();
		Action = eAction.IDLE;
		
		m_Anim.SetSpeed( CGameData.Instance.GetCampAniFrame() );
		if( m_Pet != null ) m_Pet.SetSpeed( CGameData.Instance.GetCampAniFrame() );
		
		// The HP bar is hidden in the menu. NewGame shows it again.
		m_HpBar.gameObject.SetActive( false );
		// An existing pet is restarted. Otherwise the equipped pet, if any, is created.
		if( m_Pet != null )
		{
			m_Pet.NewGame();
		}
		else 
		{
			CPetInfo info = CHeroInfo.Instance.GetEquipedPet();
			if( info != null )
			{
				ChangePet( CPetDataManager.Instance[info.m_Idx].ImgName, info.m_Grade );
			}
		}
	}
	
	public void NewGame( int pos, eDirection direct )
	{
		Reset();
		m_TimerForFadeOut.Stop();
		// Movement stays off after NewGame until something sets m_bIsCalMove, such as
		// SetNewGameActing.
		m_bIsCalMove = false;
		MaxHP = CHeroInfo.Instance.m_HP; 
		// The caller's x becomes both the hero position and the HP bar x. The bar sits 25 units
		// below the hero.
		vPos = new Vector3( pos, m_ObjectPos.transform.localPosition.y  );
		ResurrectionFromThisPos();
		
		m_HpBar.vPos = new Vector2( pos, m_CurPos.y - 25 );
		
		Direction		= direct;
		
		if( Direction == eDirection.RIGHT )
		{
			CStaticValues.m_CameraManager.StartPos = (int)( m_CurPos.x - CGameMain.m_CamMeGapWhenShowLeft );
		}
		else
		{
			CStaticValues.m_CameraManager.StartPos = (int)( m_CurPos.x - CGameMain.m_CamMeGapWhenShowRight );
		}
		
		m_bIsEndGameActing = false;
		SetTransformLocalPos();
		
		m_HpBar.gameObject.SetActive( true );
		CStaticValues.m_TitleMapNameManager.Show();
		CStaticValues.m_JoyStick.Hide();
		if( m_Pet != null )
		{
			m_Pet.NewGame();
		}
		else if( CMapManager.m_Type != CMapManager.eMode.RUNMODE )
		{
			CPetInfo info = CHeroInfo.Instance.GetEquipedPet();
			if( info != null )
			{
				ChangePet( CPetDataManager.Instance[info.m_Idx].ImgName, info.m_Grade );
				m_Pet.NewGame();
			}
		}
	}
	
	void InitGameData()
	{
		// The label objects must be assigned before Init, because GetComponent is called on them
		// directly.
		m_GemLabel  = m_GemLabelObj.GetComponent<UILabel>();
		m_CoinLabel = m_CoinLabelObj.GetComponent<UILabel>();
		m_ArtiGemLabel = m_ArtiGemLabelObj.GetComponent<UILabel>();
		CGameData.Instance.Init();
	}
	
	//LancerObjectManager에서 생성되면 호출됨.
	public void Init()
	{
		// Order matters here: the HP bar is installed before base.Init, and Action is set to DIE
		// so that Update skips movement until a NewGame or revive changes it.
		if( m_BossHpBarObj != null )
		{
			m_BossHpBar = m_BossHpBarObj.GetComponent<CBossHpBar>();
		}
		m_Map = m_MapObject.GetComponent<CMapManager>();
		
		GameObject hpbar = (GameObject)Instantiate( m_HeroHpBarObj );
		hpbar.name = "HeroBar";
		hpbar.transform.SetParent( m_HpBarLayer.transform );
		hpbar.GetComponent<CHpBar>().Pos = m_CurPos.x; 
		hpbar.GetComponent<CHpBar>().m_BackObject = m_ObjectPos;
		InstallHPBar( hpbar );
		
		base.Init();
		
		// DIE also blocks healing: HpPotionGain returns early and CalHeroHealthRegen does nothing.
		Action = eAction.DIE;
		
		InitGameData();
		
		m_Anim.SetSortingLayer( "heros" );
		m_Anim.SetLayer( "heros" );
		
		GameObject superPower = (GameObject)Instantiate( m_SuperPowerObj );
		superPower.transform.SetParent( this.transform );
		superPower.transform.localPosition = new Vector3( 0, 0 );
		m_SuperPower = superPower.AddComponent<CHeroParticle>();
		m_SuperPower.Init();
		// The super-power particle starts stopped, while the HP-up particle is left in whatever
		// state Init leaves it.
		m_SuperPower.Stop();
		
		GameObject hpUp = (GameObject)Instantiate( m_HpUPObj );
		hpUp.transform.SetParent( this.transform );
		hpUp.transform.localPosition = new Vector3( 0, 0 );
		m_HpUp = hpUp.AddComponent<CHeroParticle>();
		m_HpUp.Init();
		
		GameObject superPowerBar = ((GameObject)Instantiate( m_SuperpowerBarObj ) );
		superPowerBar.transform.SetParent( m_HpBarLayer.transform );
		m_SuperPowerBar = superPowerBar.GetComponent<CSuperBar>();
		m_SuperPowerBar.Init();
		
		// The hero starts off screen at x -100 until a new game places it.
		m_CurPos = new Vector2( -100, m_ObjectPos.transform.localPosition.y );
		transform.localPosition = m_CurPos;
		
		m_SndManager = m_SoundObj.GetComponent<CSoundPlayer>();
		// 1000 is only the value until Reset reloads MaxHP from CHeroInfo.
		MaxHP = 1000;
		CStaticValues.m_JoyStick.Hide();
		m_bIsCreated = true;
	}

	public void ChangePet( string petName, CCSVDataLoader.eItemGrade grade )
	{
		// The old pet is destroyed immediately so that only one pet follows the hero.
		if( m_Pet != null ) DestroyImmediate( m_Pet.gameObject );
		m_Pet = CStaticValues.m_EffectManager.CreatePet( this, petName, grade );
	}
	
	void Start()
	{
		// The ghost skill manager is created in Start, not Init. Update, the damage code and
		// ResetGhostEffects all read it.
		m_GhostSkillManager = new CGhostSkillManager( this );
		SuperEffectVisible( false );
	}
	
	public override float Pos
	{
		set
		{
			// Every position setter below also re-aims the camera, so teleports do not leave the
			// camera behind.
			base.Pos = value;
			InitCamPosByHeroPos();
		}
	}
	
	public float yPosWithHpBar
	{
		set
		{
			m_CurPos.y = value;
			// Keeps the HP bar 25 units below the hero when the height changes.
			m_HpBar.vPos = new Vector2( m_HpBar.vPos.x, value - 25 );
			
			InitCamPosByHeroPos();
		}
	}
	
	public override Vector3 vPos
	{
		set
		{
			base.vPos = value;
			InitCamPosByHeroPos();
		}
	}
	
	//Hero의 체력을 회복함.
	void CalHeroHealthRegen()
	{
		// Regen is a percent of MaxHP per second times deltaTime, cast to int. The cast drops the
		// fraction each frame: MaxHP 1000 at 1% is 10 per second, which is about 0.17 per frame at
		// 60 fps and adds 0.
		int heathRegen = 0;

		switch( Action )
		{
		case eAction.IDLE:
			float val = MaxHP * CGameData.Instance.IdleRegenPer;
			if( m_bIsSuperPower == true ) 
				val += MaxHP * CGameData.Instance.SuperPowerPowerRegenPer;
			// A torch triples the idle rate, including any super-power bonus.
			if( m_bIsHeroInTorchArea == true ) 
				val *= 3f;
			
			heathRegen = (int)(val * Time.deltaTime);
			if( MaxHP > HP )
				HP += heathRegen;
			break;
		case eAction.DIE:
			break;
		case eAction.MOVE:
			// While moving, HP regenerates only inside a torch (idle rate tripled) or during super
			// power (move rate plus the super bonus).
			if( m_bIsHeroInTorchArea == true )
			{
				float value = MaxHP * CGameData.Instance.IdleRegenPer;
				if( m_bIsSuperPower == true ) 
					value += MaxHP * CGameData.Instance.SuperPowerPowerRegenPer;
				value *= 3f;
				heathRegen = (int)(value * Time.deltaTime);
				if( MaxHP > HP )
					HP += heathRegen;
			}
			else if( m_bIsSuperPower == true )
			{
				float value = MaxHP * CGameData.Instance.MoveRegenPer;
				if( m_bIsSuperPower == true ) 
					value += MaxHP * CGameData.Instance.SuperPowerPowerRegenPer;
				heathRegen = (int)(value * Time.deltaTime);
				
				if( MaxHP > HP )
					HP += heathRegen;
			}
			break;
		}
	}
	
	//이동하다가 멈췄을 때, 멈췄다가 이동할 때 불림.
	protected override void ChangeActionParticle( eAction ac )
	{
		// The main game uses the camp animation rate. Other modes use the current speed's rate.
		// AniEndCallback("move") is then called directly, so dust can appear at once.
		if( eAction.MOVE == ac )
		{
			if( CMapManager.m_Type == CMapManager.eMode.MAINGAME )
			{
				m_Anim.SetSpeed( CGameData.Instance.GetCampAniFrame() );
				if( m_Pet != null ) m_Pet.SetSpeed( CGameData.Instance.GetCampAniFrame() );
			}
			else
			{
				m_Anim.SetSpeed( CGameData.Instance.GetAniFrame( m_bIsSuperPower ) );
				if( m_Pet != null ) m_Pet.SetSpeed( CGameData.Instance.GetAniFrame( m_bIsSuperPower ) );
			}
			AniEndCallback( "move" );
		}
		else
		{
			m_MoveThisFrame = 0;
			
			m_Anim.SetSpeed( 30 );
			if( m_Pet != null ) m_Pet.SetSpeed( 30 );
		}
	}
	
	protected void CalNewGame()
	{
		// Walks right at 200 units per second. From the start x of -100, reaching 250 takes 350 /
		// 200 = 1.75 seconds.
		m_CurPos.x += 200 * Time.deltaTime;
		
		if( m_CurPos.x >= 250 )
		{
			// In auto mode the hero is not clamped and keeps walking. Otherwise it stops at 250,
			// except in run mode, where it keeps the move action.
			if( CGameData.Instance.m_bIsAutoMode == false )
			{
				m_CurPos.x = 250;
				if ( CMapManager.m_Type != CMapManager.eMode.RUNMODE )
				{
					Action = eAction.IDLE;
				}
			}
			m_bIsNewGameActing = false;
			if( CMapManager.m_Type != CMapManager.eMode.RUNMODE &&
			   CMapManager.m_Type != CMapManager.eMode.MEUN )
			{
				CStaticValues.m_JoyStick.Reset();
				CStaticValues.m_JoyStick.Show();
			}
		}
		
		SetTransformLocalPos();
	}
	

	void RateCallback( bool result )
	{
		// Only a positive answer opens the store page. The sent flag is saved at once so the
		// choice survives a restart.
		if( true == result )
		{
			Application.OpenURL( "https://play.google.com/store/apps/details?id=example.game.app");
			CGameData.Instance.m_bIsRateSended = true;
			CGameData.Instance.Save();
		}
	}

	protected virtual void CalNormal()
	{
		CalHeroHealthRegen();
		
		if( Action == eAction.MOVE )
		{
			float speed = CGameData.Instance.GetSpeed( m_bIsSuperPower ) * Time.deltaTime;
			// The ghost slow effect halves the step. For example, a speed of 400 at deltaTime 0.02
			// moves 8 units, or 4 while slowed.
			if( m_GhostSkillManager.bIsSlow() == true )
				speed *= 0.5f;

			if( Direction == eDirection.RIGHT )
			{
				m_CurPos.x += speed;
				
				m_MoveThisFrame = speed;
				// The playable range is 50 to MapWidth - 50. At an edge, auto mode with the
				// joystick hidden turns around. Otherwise the hero stops.
				if( m_CurPos.x >= CMapManager.MapWidth - 50 )
				{
					m_CurPos.x = CMapManager.MapWidth - 50;
					
					if( CGameData.Instance.m_bIsAutoMode == true &&
					   CStaticValues.m_JoyStick.bIsStickVisible == false )
					{
						Direction = eDirection.LEFT;
					}
					else
					{
						Action = eAction.IDLE;
					}
				}
			}
			else
			{
				m_CurPos.x -= speed;
				
				m_MoveThisFrame = -speed;
				if( m_CurPos.x <= 50 )
				{
					m_CurPos.x = 50;
					if( CGameData.Instance.m_bIsAutoMode == true &&
					   CStaticValues.m_JoyStick.bIsStickVisible == false )
					{
						Direction = eDirection.RIGHT;
					}
					else
					{
						Action = eAction.IDLE;
					}
				}
			}
			SetTransformLocalPos();	
		}
	}
	
	public void CheckHaveEnoughMoneyInMenu()
	{
		// Affordability checks run only in the menu, where the skill, shop and equip pages exist.
		if( CMapManager.m_Type != CMapManager.eMode.MEUN )
		{
			return;
		}
			
		CStaticValues.m_SkillPage.CheckHaveEnoughMoney();
		CStaticValues.m_ShopPage.CheckHaveEnoughMoney();
		for( int i = 0 ; i < CStaticValues.m_EquipPage.Length; i++ )
		{
			CStaticValues.m_EquipPage[i].CheckEnoughtMoneyForUpgrade();
		}
	}
	
	public void SetCampData( int money )
	{
		m_Anim.SetSpeed( CGameData.Instance.GetCampAniFrame() );
		if( m_Pet != null ) m_Pet.SetSpeed( CGameData.Instance.GetCampAniFrame() );
		// The spent amount goes through CGameData.MinusMoney, and the menu pages are then
		// refreshed.
		CGameData.Instance.MinusMoney = money;
		CheckHaveEnoughMoneyInMenu();
	}
	
	public void CheckKillMobAndSelectedMobSame( CEnemy enemy )
	{
		if( enemy == m_SelectedEnemy )
			m_SelectedEnemy = null;
	}
	
	public void SetEnemyDown( CEnemy enemy )
	{
		// Only the main game turns the hero toward an enemy, and only while no enemy is selected.
		if( CMapManager.m_Type != CMapManager.eMode.MAINGAME )
		{
			return;
		}
		
		if( m_SelectedEnemy != null )
			return;
		
		float dist = enemy.Pos - Pos;
		// A negative distance means the enemy is to the left. A distance of zero counts as right.
		if( dist < 0 )
		{
			Direction = eDirection.LEFT;
		}
		else
		{
			Direction = eDirection.RIGHT;	
		}
	}
	
	public void SetSelectedEnemy( CEnemy enemy )
	{
		if( m_SelectedEnemy != null )
			return;
		// Selection is locked once set and ignored during victory. A null selection makes the hero
		// idle.
		if( Action == eAction.VICTORY )
			return;
		
		m_SelectedEnemy = enemy;
		if( enemy == null )
			Action = eAction.IDLE;
		else
			Action = eAction.MOVE;
	}
	
	protected  void CalMenuAI()
	{
		CalHeroHealthRegen();
		
		if( m_Action != eAction.MOVE )
			return;
		
		if( m_SelectedEnemy == null )
			return;

		// The hero only turns when the target is more than 100 units away, which stops it flipping
		// back and forth while overlapping the target.
		float distBetWeen = m_SelectedEnemy.Pos - m_CurPos.x;
		if( Mathf.Abs( distBetWeen ) > 100 )
		{
			if( distBetWeen < 0 )
			{
				Direction	= eDirection.LEFT;
			}
			else
			{
				Direction	= eDirection.RIGHT;	
			}
		}
		
		if( Action == eAction.MOVE )
		{
			float speed = CGameData.Instance.GetSpeed( m_bIsSuperPower ) * Time.deltaTime;
			
			if( Direction == eDirection.RIGHT )
			{
				m_CurPos.x += speed;
				
				m_MoveThisFrame = speed;
				// The menu AI bounces off both edges instead of stopping.
				if( m_CurPos.x >= CMapManager.MapWidth - 50 )
				{
					m_CurPos.x = CMapManager.MapWidth - 50;
					Direction	= eDirection.LEFT;
				}
			}
			else
			{
				m_CurPos.x -= speed;
				
				m_MoveThisFrame = -speed;
				if( m_CurPos.x <= 50 )
				{
					m_CurPos.x = 50;
					Direction	= eDirection.RIGHT;
				}
			}
			SetTransformLocalPos();	
		}
	}
	
	
	void Update()
    {	
		// Active skills tick even while the hero is stunned, dead or frozen by a clash.
		CActiveSkillManager.Tick();
		if( m_TimerForFadeOut.checkTimer() )
		{
			CGameData.Instance.Save();
			// When all maps of a theme are done, the theme advances. Clearing the highest opened
			// theme also opens a new one.
			if( CGameData.Instance.m_CurPlayMapIdxInTheme >= CGameData.MAPCNTEACHTHEME )
			{
				if( CGameData.Instance.m_CurPlayTheme == 
					CGameData.Instance.m_OpendThemeCnt )
				{//최고 스테이지
					CGameData.Instance.m_OpendThemeCnt++;
					CGameData.Instance.m_CurPlayTheme++;
					CGameData.Instance.CalAchievement();
					// Every tenth opened theme triggers a cloud auto-save. The high score sent is
					// the opened count plus one.
					if( CGameData.Instance.m_OpendThemeCnt % 10 == 0 )
					{
						CGoogleManager.Instance.AutoSave();
					}
					
					if( CGameData.Instance.m_OpendThemeCnt > 10 )
						CGameData.Instance.m_bIsShowAutoModeExplain = false;
					
					CGoogleManager.Instance.SendHighScore( CGameData.Instance.m_OpendThemeCnt + 1);
					
					if( CStaticValues.m_ResurrectionPage != null )
						CStaticValues.m_ResurrectionPage.CheckHaveEnoughPoint();
					
					CGameData.Instance.Save();
				}
				else
				{
					CGameData.Instance.m_CurPlayTheme++;
				}
				{
					CStaticValues.m_MapManager.CreateInGameMap( CGameData.Instance.Theme, -100, eDirection.RIGHT, true );
				}
			}
			else
			{
				CStaticValues.m_MapManager.CreateInGameMap( CGameData.Instance.Theme, -100, eDirection.RIGHT, false );
			}
			
			m_TimerForFadeOut.Stop();	
		}
		
		// Super power ends here, on the frame its timer expires.
		if( m_SuperPowerTimer.checkTimer() )
		{
			ResetSuperPower();
		}
		
		m_GhostSkillManager.Tick();
		
		// The gates run in order: stun, movement switch, creation, death, then an active clash
		// freeze. Any of them skips movement and the camera update for this frame.
		if( m_GhostSkillManager.bIsStun() == true )
			return;
		
		if( m_bIsCalMove == false )
			return;
		
		if( m_bIsCreated == false )
			return;
		
		if( Action == eAction.DIE )
			return;
		
		// While the clash timer runs the hero does not move. The timer is stopped on the frame it
		// expires, and movement resumes that same frame.
		if( m_TimerForClash.bIsPlaying == true )
		{
			if( m_TimerForClash.checkTimer() == true )
				m_TimerForClash.Stop();
			else
				return;
		}

		// New-game walking beats end-game walking, which beats the normal, menu or run-mode
		// movement for the current map mode.
		if( m_bIsNewGameActing == true )
			CalNewGame();
		else if( m_bIsEndGameActing == true )
			CalEndGame();
		else if( CMapManager.m_Type != CMapManager.eMode.RUNMODE )
		{
			if( CMapManager.m_Type == CMapManager.eMode.MEUN )
			{
				CalMenuAI();
			}
			else
			{
				CalNormal();
			}
		}
		else
		{
			CalRunMode();
		}
		
		InitCamPosByHeroPos();
    }
	
	void CalRunMode()
	{
		if( this.Action != eAction.MOVE )
			return;

		// Run mode takes its speed from the map, and super power multiplies it by 1.5. For
		// example, 300 becomes 450 units per second.
		float speed = m_Map.HeroMoveSpeed;
		if( m_bIsSuperPower == true )
		{
			speed *= 1.5f;
		}
		
		m_CurPos.x += speed * Time.deltaTime;
		
		SetTransformLocalPos();
	}
	
	protected void CalEndGame()
	{
		// The walk-off after a win is a fixed 600 units per second to the right.
		float speed = 600 * Time.deltaTime;
		m_CurPos.x += speed;
		m_MoveThisFrame = speed;
		SetTransformLocalPos();
	}
	
	void InitCamPosByHeroPos()
	{
		// The camera sits a different gap behind the hero depending on the facing, so the hero
		// leaves more view ahead.
		if( Direction == eDirection.RIGHT )
		{
			CStaticValues.m_CameraManager.Pos = (int)( m_CurPos.x - CGameMain.m_CamMeGapWhenShowLeft );
		}
		else
		{
			CStaticValues.m_CameraManager.Pos = (int)( m_CurPos.x - CGameMain.m_CamMeGapWhenShowRight );
		}
	}
	
	public virtual void SetMiniMapPos()
	{
		if( CMapManager.m_Type != CMapManager.eMode.MEUN )
			CMiniMapManager.Instance.Pos( m_CurPos.x );
	}
	
	public virtual void CheckHeroInTorch()
	{
		m_Map.CheckHeroInTorch( m_CurPos.x, ref m_bIsHeroInTorchArea );
	}
	
	public void SetTransformLocalPos()
	{
		transform.localPosition = m_CurPos;
		
		SetMiniMapPos();
		
		m_HpBar.Pos = m_CurPos.x;
		
		m_SuperPowerBar.Pos = m_CurPos;
		
		// Mobs within 200 units outside either camera edge keep animating, and mobs farther out
		// are paused by the map.
		m_Map.CheckMobInCameraAndAniPlayOrStop( CStaticValues.m_CameraManager.Pos - 200,
		                                       CStaticValues.m_CameraManager.Pos + CConstValues.CamWidth + 200 );
		
		// In the menu the torch check is skipped, so m_bIsHeroInTorchArea keeps its last value.
		if( CMapManager.m_Type == CMapManager.eMode.MEUN )
			return;
		
		CheckHeroInTorch();
	}
	
	public virtual void CalDamageAfter()
	{
	}
	
	
	public void RunModeTrigger( CEnemy objBase )
	{
		// In run mode every hit kills the enemy outright and pushes it at camp speed.
		objBase.OneKill( CGameData.Instance.GetCampSpeed() );
		m_SndManager.PlayEffect( CSoundPlayer.eEfSndType.EST_DAMAGE );
		
		// An enemy with attack power removes MaxHP / 2.9 unless super power is on. With MaxHP 1000
		// that is 344 per hit, so three hits (1032) kill.
		if ( objBase.AttackPower != 0 &&
		    m_bIsSuperPower == false )//no damage when super state.
		{
			//Hit to hero
			m_SndManager.PlayEffect( CSoundPlayer.eEfSndType.EST_HIT );
			
			SetDamage( (long)(MaxHP / 2.9f), objBase );
			CStaticValues.m_FadeInAndOutManager.Play( CFadeOutManager.eType.FLASH, null );
		}
	}
	
	public override void ColliderEnterTrigger( CDamagedObjAndEffType arg )
	{	
		CEnemy objBase = arg.Data.GetComponent<CEnemy>();

		// Enemies already at zero HP are ignored, so one touch does not count twice.
		if( objBase.HP <= 0 )
			return;
		
		if( CMapManager.m_Type == CMapManager.eMode.RUNMODE )
		{
			RunModeTrigger( objBase );
			return;
		}
	
		
		// This local vPos hides the hero's vPos property. Changing it moves only the effect
		// positions, not the hero.
		Vector2 vPos = (Vector2)( arg.Data.transform.localPosition );
		vPos.y += 30;
		
		// The clash timer freezes hero movement in Update for a time that depends on super power
		// and on whether the enemy is a boss.
		m_TimerForClash.Start( CGameData.Instance.GetStopTimeByClash(m_bIsSuperPower, objBase.bIsBoss) );
		
		long damage = CHeroInfo.Instance.m_Attak;
		
		bool bIsCritical = false;
		// Random.Range with ints excludes the upper bound, so the roll is 1 to 99. A Critical of
		// 30 hits on rolls 1 to 29, and damage is scaled by CriDamage percent (200 doubles it).
		if( UnityEngine.Random.Range(1, 100) < CHeroInfo.Instance.m_Critical )
		{
			if( CMapManager.m_Type != CMapManager.eMode.MAINGAME )
				CGameData.Instance.m_TotalCriCnt++;
			damage = (long)( damage * (CHeroInfo.Instance.m_CriDamage/100.0f) );
			bIsCritical = true;
			CStaticValues.m_CoinManager.CreateCriDamageEffect( vPos );
		}
		else
		{
			CStaticValues.m_CoinManager.CreateDamageEffect( vPos );
		}
		
		vPos.y += 50;
		
		bool bIsOneHit = false;
		// An instant kill is rolled separately and never applies to bosses. When it succeeds, the
		// hero is not knocked back and takes no return damage below.
		if( CHeroInfo.Instance.m_OneKillChance > UnityEngine.Random.Range( 1, 100 ) && objBase.bIsBoss == false )
		{
			bIsOneHit = true;
			if( Direction == eDirection.RIGHT )
			{
				objBase.OneKill( CGameData.Instance.GetCampSpeed() );
			}
			else
			{
				objBase.OneKill( -CGameData.Instance.GetCampSpeed() );
			}
			
			CStaticValues.m_FadeInAndOutManager.Play( CFadeOutManager.eType.FLASH, null );
		}
		else
		{
			//Hit to Enemy, Attack Back
			if( Direction == eDirection.RIGHT )
			{
				// The hero is knocked back against its facing, and the enemy is turned toward the
				// hero and pushed with force equal to speed plus power, signed by the hero's
				// facing.
				m_CurPos.x -= CGameData.Instance.GetAttakBackMoveRange(m_bIsSuperPower);
				objBase.Direction = eDirection.LEFT;
				objBase.SetDamage( damage, CGameData.Instance.GetSpeed( m_bIsSuperPower ) + CHeroInfo.Instance.m_Power );
			}
			else
			{
				m_CurPos.x += CGameData.Instance.GetAttakBackMoveRange(m_bIsSuperPower);
				objBase.Direction = eDirection.RIGHT;
				objBase.SetDamage( damage, -CGameData.Instance.GetSpeed( m_bIsSuperPower ) - CHeroInfo.Instance.m_Power );
			}
			
			if( bIsCritical == false )
			{
				CStaticValues.m_CoinManager.CreateDamageNumber( vPos, damage, CDamageNumber.eDamageType.NORMAL );
			}
			else
			{
				CStaticValues.m_CoinManager.CreateDamageNumber( vPos, damage, CDamageNumber.eDamageType.CRITICAL );
			}

			CGameData.Instance.m_TotalDamage += (ulong)damage;
			
			//흡혈 스킬
			if( CHeroInfo.Instance.m_BloodSucking > 0 )
			{
				// The drain is a percent of the damage dealt, with a minimum of 1. For example, 50
				// damage at 1% gives 0.5, which is raised to 1.
				int drainHp = (int)(damage * CHeroInfo.Instance.m_BloodSucking/100.0f);
				if( drainHp < 1 ) drainHp = 1;
				HP += drainHp;
				Vector2 posOfDrainEffect = m_CurPos;
				posOfDrainEffect.y += 70;
				if( CGameData.Instance.m_bIsLowMode == false )
					CStaticValues.m_CoinManager.CreateDamageNumber( posOfDrainEffect, drainHp, CDamageNumber.eDamageType.BLOODSUCKING );
				m_HpUp.PlayAtZero();
			}
		}
		SetTransformLocalPos();
		m_SndManager.PlayEffect( CSoundPlayer.eEfSndType.EST_HIT );
		if( bIsCritical == false )
			m_SndManager.PlayEffect( CSoundPlayer.eEfSndType.EST_DAMAGE );
		else
			m_SndManager.PlayEffect( CSoundPlayer.eEfSndType.EST_CRITICAL );

		//Damaged to Hero
		if( UnityEngine.Random.Range(1, 100 ) > CHeroInfo.Instance.m_Agility )
		{
			
			if( objBase.AttackPower == 0 )
			{
				// A harmless enemy still goes through SetDamage with 0, so the death check and
				// CalDamageAfter still run.
				SetDamage( 0, objBase );
			}
			else
			{
				// The block check rolls 0 to 100. Example: AttackPower 200 and Defence 40 give
				// 160. A block takes a quarter (40), and BlockEffect 50 adds half of that (60),
				// leaving 100.
				long dam = objBase.AttackPower - CHeroInfo.Instance.m_Defence;
				if( UnityEngine.Random.Range( 0, 101 ) < CHeroInfo.Instance.m_Block )
				{
					//블락 이펙트
					long blockDamage = dam >> 2; //1/4만큼 막음
					
					blockDamage += blockDamage * CHeroInfo.Instance.m_BlockEffect /100;
					
					
					if( blockDamage > 0 )
					{
						if( CMapManager.m_Type != CMapManager.eMode.MAINGAME )
							CGameData.Instance.m_TotalBlockCnt++;
						CStaticValues.m_EffectManager.CreateBlockAni( vPos );
						vPos.y -= 15;
						if( CGameData.Instance.m_bIsLowMode == false )
							CStaticValues.m_CoinManager.CreateDamageNumber( vPos, 
							                                               blockDamage, 
							                                               CDamageNumber.eDamageType.BLOCK );
					}
					dam -= blockDamage;
				}
				
				// The floor of 10 is applied before the super-power cut, so super power can still
				// lower a hit to 3. The no-die skill then sets damage to 0.
				if( dam < 10 ) dam = 10;

				
				if( m_bIsSuperPower == true )
				{
					dam = (int)(dam * 0.3f);
				}
				//유령모드 능력에 의한 효과 체크
				if( m_GhostSkillManager.bIsNoDie() == true )
				{
					dam = 0;
				}
				
				//역공, 보스면은 반으로 줄임
				if( bIsOneHit == false )
				{					
					//가시 스킬
					if( CHeroInfo.Instance.m_Thorns > 0 )
					{
						// Thorns deal a percent of the enemy's MaxHP. For example, 10% of 5000 is
						// 500, which becomes 16 in raid mode and 250 against a boss. The result is
						// never below 1.
						int thornsDamage = (int)(objBase.MaxHP * CHeroInfo.Instance.m_Thorns/100.0f);
						if( CMapManager.m_Type == CMapManager.eMode.RAIDMODE )
						{
							thornsDamage /= 30;
						}
						else if ( objBase.bIsBoss == true )
						{
							thornsDamage /= 2;
						}
						
						if( thornsDamage <= 0 ) thornsDamage = 1;
						objBase.HP -= thornsDamage;
						vPos.y -= 30;
						if( CGameData.Instance.m_bIsLowMode == false )
							CStaticValues.m_CoinManager.CreateDamageNumber( vPos, thornsDamage, CDamageNumber.eDamageType.THORNS );
					}
					
					// The number the hero takes appears 30 units to the right of the hero and
					// drifts 200 units in the facing direction.
					vPos = m_CurPos;
					vPos.x += 30;
					SetDamage( dam, objBase );
					if( Direction == eDirection.RIGHT )
					{
						CStaticValues.m_CoinManager.CreateMyDamageNumber( vPos, dam, 200 );
					}
					else
					{
						CStaticValues.m_CoinManager.CreateMyDamageNumber( vPos, dam, -200 );	
					}
				}
			}
		}
		else
		{
			CStaticValues.m_EffectManager.CreateDodgeAni( vPos );
		}
	}
	

	
	//죽었을 때 화면에 ghost모드 알림
	public void ShowFailPopUp()
	{
		// The first death in a theme offers resurrection and sets m_bIsDieThisTheme. A later death
		// fails: ghost mode shows the kill count, the main game drops back one theme and rebuilds
		// the map, and other modes show the rune count.
		if( m_bIsDieThisTheme == true )
		{
			if( CStaticValues.m_MapManager.bIsGhostMode == true )
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.FAIL].Show( CGameData.Instance.m_GainCoinCnt,
				                                                           CGameData.Instance.m_GainGemCnt,
				                                                           CGameData.Instance.m_KillMobCnt,
				                                                           m_KillMob );
			}
			else if( CMapManager.m_Type == CMapManager.eMode.MAINGAME )
			{
				
				CGameData.Instance.m_CurPlayTheme--;
				// The theme index is clamped at 0, so dying in the first theme replays it.
				if( CGameData.Instance.m_CurPlayTheme < 0 ) CGameData.Instance.m_CurPlayTheme = 0;
				CStaticValues.m_PopManager.HideAll();
				CStaticValues.m_MapManager.CreateInGameMap( CGameData.Instance.Theme, -100, eDirection.RIGHT, true );
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.FAIL].Show( CGameData.Instance.m_GainCoinCnt,
				                                                           CGameData.Instance.m_GainGemCnt,
				                                                           CGameData.Instance.m_GainRuneCnt,
				                                                           m_KillMob );
			}
		}
		else
		{
			// Run and ghost modes never offer resurrection and go straight to the fail popup.
			if( CMapManager.m_Type == CMapManager.eMode.RUNMODE ||
			   CMapManager.m_Type == CMapManager.eMode.GHOSTMODE )
			{	
				CStaticValues.m_PopManager[CPopupManager.ePopup.FAIL].Show( CGameData.Instance.m_GainCoinCnt,
				                                                           CGameData.Instance.m_GainGemCnt,
				                                                           CGameData.Instance.m_GainRuneCnt ,
				                                                           m_KillMob );
			}
			else
			{
				m_bIsDieThisTheme = true;
				CStaticValues.m_PopManager[CPopupManager.ePopup.RESURRECTION ].Show();
				if( CGameData.Instance.m_bIsPlayVib == true )
				{
					Handheld.Vibrate();
				}
			}
		}
	}
	
	
	public void SetDamage( long damage, CEnemy attackEnemy )
	{
		// CalDamageAfter runs after every hit, lethal or not, and subclasses can override it.
		HP -= damage;
		
		//죽었는지 체크
		if( HP <= 0 )
		{
			//유령모드 능력에 의한 효과 체크
			if( m_GhostSkillManager.bIsNoDie() == true )
			{
				HP = 1;
			}
			else
			{
				m_KillMob = attackEnemy;
				// The Action setter starts a looping die clip, and the "dead" clip played next
				// replaces it with one that stops on its last frame.
				Action = eAction.DIE;
				
				m_Anim.Play( "dead",
			            CAniClipManager.RepeatType.STOP,
			            null );
				
				m_SndManager.PlayEffect( CSoundPlayer.eEfSndType.EST_DIE );
				
				// Outside ghost mode a death shows the result popup and hides the joystick. In
				// ghost mode it only adds a DIE skill to the manager.
				if( CStaticValues.m_MapManager.bIsGhostMode == false )
				{
					CStaticValues.m_SoundPlayer.PlayEffect( CSoundPlayer.eEfSndType.EST_FAIL );
					CStaticValues.m_PopManager.HideAll();
					CStaticValues.m_PopManager[CPopupManager.ePopup.CLEAR_FIRST].Show( false );
					CStaticValues.m_JoyStick.Hide();
				}
				else
				{
					m_GhostSkillManager.AddType( CGhostModeManager.eGhostSkill.DIE );
				}
			}
		}
		CalDamageAfter();
	}
	
	public static int GetRealPartsIdx( int parts )
	{
		// Maps part index to animation slot: 0→3, 1→1, 2→0, 3→2. Any index outside 0 to 3 throws.
		int[] partToAni = new int[]{ 3, 1, 0, 2 };
		return partToAni[parts];
	}
	
	public void SetHelmetVisible( bool bisVisible )
	{
		if( bisVisible == true )
		{
			// Slot 1 is used directly, which matches part 1 in the SetCostume table.
			m_Anim.SetCostume( 1, CHeroInfo.Instance.GetHeroCostume()[1] );
		}
		else
		{
			m_Anim.SetCostume( 1, 0 );
		}
	}
	
	public void SetCostume( int parts, int costume )
	{
		int[] partToAni = new int[]{ 3, 1, 0, 2 };
		// When the helmet setting is off, part 1 gets costume 0 whatever the caller asks for.
		if( parts == 1 && CGameData.Instance.m_bisShowHelmet == false )
			costume = 0;

		m_Anim.SetCostume( partToAni[parts], costume );
	}

	IEnumerator SendDataToAmazon()
	{
	    // Posts a single form field and only logs the reply text. Nothing else reads the response.
	    WWWForm form = new WWWForm();
	    form.AddField( "write_no", "sample_entry" );
		
	    WWW ww = new WWW( "http://payments.example/index.php/payment", form );
		
	    yield return ww;
		
	    Debug.Log( ww.text );
	}
	
	void OnGUI()
	{
	}
	

	//구글 플레이 데이터 받아옴.
	public void GoogleLoadEndCallback( byte[] result )
	{
		// The loaded bytes are handed unchanged to CGameData.ChangeData.
		CGameData.Instance.ChangeData( result );
	}
	
	//구글에 저장함
	public void GoogleSaveEndCallback( bool result )
	{
	}
}
