/*
 * AI-driven rival hero for ghost mode that reuses CHero movement and makes decisions from its own
 * health and skills. Each frame it times out super power and ticks its ghost skill manager. Once
 * created, alive and out of any clash pause, it runs the new-game, end-game or normal step. The
 * normal step fires stun or slow at the player hero when that hero is free, uses ANGEL when
 * hindered itself, and resumes moving once health recovers. After damage it spends NODIE, POTION
 * and SUPER at health thresholds and may stop to idle depending on AI level. Start must run before
 * Update, because it creates the skill manager.
 */
using UnityEngine;


public class CHeroClone : CHero
{
	public enum AIAiction
	{
		IDLE,
		MOVE,
	}

	public enum eLavel
	{
		LOW,
		NORMAL,
		HIGH,
		EXTREAM,
	};

	bool m_bIsGameEnded = false;
	private eLavel m_AILevel = eLavel.EXTREAM;
    
	void Start () 
	{
		m_GhostSkillManager = new CGhostSkillManager (this);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_SuperPowerTimer.checkTimer ()) {
			ResetSuperPower();
		}
		m_GhostSkillManager.Tick ();
		
		if( !m_bIsCalMove )
			return;
		
		if( false == m_bIsCreated )
			return;
		
		if( Action == eAction.DIE )
			return;
		
		// A running clash timer pauses decisions until it expires; on the frame it expires, the
		// timer is stopped and the step continues.
		if( m_TimerForClash.bIsPlaying )
		{
			if( m_TimerForClash.checkTimer() )
				m_TimerForClash.Stop();
			else
				return;
		}

		if( m_bIsNewGameActing )
		{
			CalNewGame();
		}
		else if( m_bIsEndGameActing )
		{
			CalEndGame();
		}
		else
		{
			CalNormal();
		}
	}
    
    //----------------------------------
    public void SetNewGameActing()
    {
        // Declared without override, so it hides the base method and runs only when called through
        // a CHeroClone reference.
        base.SetNewGameActing();
		Action = eAction.MOVE;
	}
	
	public void NewGame( int pos, eDirection direct )
	{
		Reset ();
		// Update skips decisions until m_bIsCalMove is set true again.
		m_bIsCalMove = false;
		
		MaxHP    = CHeroInfo.Instance.m_HP;
		vPos	 = new Vector3(pos, m_ObjectPos.transform.localPosition.y);
		ResurrectionFromThisPos ();
		// The HP bar sits 25 units below the clone.
		m_HpBar.vPos = new Vector2 (pos, m_CurPos.y - 25);
		
		Direction	 = direct;
		m_bIsEndGameActing = false;
		SetTransformLocalPos ();
		m_HpBar.gameObject.SetActive (true);
	}
    
	protected override void CalNormal ()
	{
		if (!CStaticValues.m_Hero.m_GhostSkillManager.bIsStun () && !CStaticValues.m_Hero.m_GhostSkillManager.bIsSlow () 
		    && CStaticValues.m_Hero.Action != eAction.DIE) {
			for (int i=0; i<m_GhostModeSkill.Length; i++) {
				if (m_GhostModeSkill [i] == CGhostModeManager.eGhostSkill.STUN || m_GhostModeSkill [i] == CGhostModeManager.eGhostSkill.SLOW) {
					UseGhostSkill (m_GhostModeSkill [i], CStaticValues.m_Hero);
					MakeGhostSkillIcon (i, CGhostModeManager.eGhostSkill.NONE);
					break;
				}
			}
		}
		
		// ANGEL is also used whenever more than one is held, even when the clone is not hindered.
		if (m_GhostSkillManager.bIsStun () || m_GhostSkillManager.bIsSlow () || GetGhostSkillCnt (CGhostModeManager.eGhostSkill.ANGEL) > 1) {
			for (int i=0; i<m_GhostModeSkill.Length; i++) {
				if (m_GhostModeSkill [i] == CGhostModeManager.eGhostSkill.ANGEL) {
					UseGhostSkill (m_GhostModeSkill [i], CStaticValues.m_Hero);
					MakeGhostSkillIcon (i, CGhostModeManager.eGhostSkill.NONE);
					break;
				}
			}
		}
		
		if (!m_GhostSkillManager.bIsStun () && Action == eAction.IDLE) {
			if (bIsHaveSkill (CGhostModeManager.eGhostSkill.SUPER)) {
				// Holding SUPER raises the resume threshold: with MaxHP 1000 the clone waits for
				// 800 HP instead of 500.
				if (HP >= MaxHP * 0.8f) {
					Action = eAction.MOVE;
				}
			} else {
				if (HP >= MaxHP * 0.5f) {
					Action = eAction.MOVE;
				}
			}
		}
		base.CalNormal ();
	}
	
	public override void CalDamageAfter ()
	{
		if (Action == eAction.DIE) {
			return;
		}

		// Each of these loops uses only the first matching slot per call and clears that slot to
		// NONE.
		if (HP <= MaxHP * 0.2f) {
			for (int i = 0; i<m_GhostModeSkill.Length; i++) {
				if (m_GhostModeSkill [i] == CGhostModeManager.eGhostSkill.NODIE) {
					UseGhostSkill (m_GhostModeSkill [i], CStaticValues.m_Hero);
					MakeGhostSkillIcon(i, CGhostModeManager.eGhostSkill.NONE);
					break;
				}
			}
		}
		
		if (!m_GhostSkillManager.bIsNoDie ()) {
			// Higher levels keep running at lower health. At MaxHP 1000, LOW idles below 500, HIGH
			// at 300 or less, EXTREAM at 100 or less, and NORMAL never stops; an active NODIE
			// skips this check.
			switch (m_AILevel) {
			case eLavel.LOW:
				if (HP < MaxHP * 0.5f) {
					Action = eAction.IDLE;
				}
				break;
			case eLavel.NORMAL:
				
				break;
			case eLavel.HIGH:
				if (HP <= MaxHP * 0.3f) {
					Action = eAction.IDLE;
				}
				break;
			case eLavel.EXTREAM:
				if (HP <= MaxHP * 0.1f) {
					Action = eAction.IDLE;
				}
				break;
			}
		}

		if (HP <= MaxHP * 0.3f) {
			for (int i = 0; i<m_GhostModeSkill.Length; i++) {
				if (m_GhostModeSkill [i] == CGhostModeManager.eGhostSkill.POTION) {
					UseGhostSkill (m_GhostModeSkill [i], CStaticValues.m_Hero);
					MakeGhostSkillIcon(i, CGhostModeManager.eGhostSkill.NONE);
					break;
				}
			}
		}
		
		if (!m_bIsSuperPower && HP >= MaxHP * 0.5f) {
			for (int i = 0; i<m_GhostModeSkill.Length; i++) {
				if (m_GhostModeSkill [i] == CGhostModeManager.eGhostSkill.SUPER) {
					UseGhostSkill (m_GhostModeSkill [i], CStaticValues.m_Hero);
					MakeGhostSkillIcon (i, CGhostModeManager.eGhostSkill.NONE);
					break;
				}
			}
		}
	}
	
	public override void MakeGhostSkillIcon (int idx, CGhostModeManager.eGhostSkill Type)
	{
		m_GhostModeSkill[idx] = Type;
		if (Type == CGhostModeManager.eGhostSkill.NONE) {
			m_GhostModeSkillIconObj [idx].GetComponent<UISprite>().spriteName = "skillIcon" + (int)Type;
		} else {
			m_GhostModeSkillIconObj [idx].GetComponent<UISprite>().spriteName = "skillIcon";
		}
	}
	
	public override void SetMiniMapPos ()
	{
		if (CMapManager.m_Type != CMapManager.eMode.TUTORIAL) {
			CMiniMapManager.Instance.ClonPos (m_CurPos.x);
		}
	}
	
	public override void CheckHeroInTorch ()
	{
		m_Map.CheckCloneInTorch (m_CurPos.x, ref m_bIsHeroInTorchArea);
	}
	
	public override void WinEndCallback ()
	{
		// The guard limits the fail sound and CLEAR_FIRST popup to one showing per game end.
		if( m_bIsGameEnded )
			return;
			
		m_bIsGameEnded = true;
		
		CStaticValues.m_SoundPlayer.PlayEffect( CSoundPlayer.eEfSndType.EST_FAIL );
		CStaticValues.m_PopManager[ CPopupManager.ePopup.CLEAR_FIRST ].Show( false );
		CStaticValues.m_CoinManager.SetCloseCoinToHero();
	}
}
