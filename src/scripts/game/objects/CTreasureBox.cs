/*
 * Treasure box enemy that dies on any hit and drops rewards that depend on the current map mode.
 * Both SetDamage and HP reaching 0 go to Die, which sets the DIE action and dispatches by mode.
 * Main and boss modes drop coins, gems and potions. Ghost mode gives the killing hero a ghost
 * skill weighted by race position. Raid mode drops a heal potion. Run mode either raises the speed
 * level or makes the killer celebrate. m_bIsGlod marks the gold variant, which changes the drops,
 * and its attack power always reads 0.
 */
using UnityEngine;

public class CTreasureBox : CEnemy
{
	public bool		m_bIsGlod;
	
	public void GhostModeDie()
	{
		// For example, a leader at 3000 and a killer at 2100 give 900, the over-800 branch, which
		// grants SUPER unless the killer already has it.
		float distance = CGhostModeManager.m_FirstHero.Pos - m_HeroKillme.Pos;
		if( distance > 0 )	//디스턴스가 아래로 순위가 낮을수록 플러스 값이고 높을수록 마이너스 값이다.
		{
			if( distance > 800 )
			{
				if( !m_HeroKillme.bIsHaveSkill( CGhostModeManager.eGhostSkill.SUPER ) )
				{
					m_HeroKillme.AddGhostSkill( CGhostModeManager.eGhostSkill.SUPER );
				}
				else
				{
					// Integer Random.Range excludes the upper bound, so this picks skill values 1
					// to 6.
					m_HeroKillme.AddGhostSkill( (CGhostModeManager.eGhostSkill)Random.Range( 1, 7 ) );
				}
			}
			else if( distance > 500 )
			{
				// Each roll is fresh, and 0..100 gives 101 values, so SUPER comes just under half
				// the time, STUN just under a quarter, SLOW about an eighth, and a random skill
				// otherwise.
				if( Random.Range( 0, 101 ) < 50 )
				{
					m_HeroKillme.AddGhostSkill( CGhostModeManager.eGhostSkill.SUPER );
				}
				else if( Random.Range( 0, 101 ) < 50 )
				{
					m_HeroKillme.AddGhostSkill( CGhostModeManager.eGhostSkill.STUN );
				}
				else if( Random.Range( 0, 101 ) < 50 )
				{
					m_HeroKillme.AddGhostSkill( CGhostModeManager.eGhostSkill.SLOW );
				}
				else
				{
					m_HeroKillme.AddGhostSkill( (CGhostModeManager.eGhostSkill)Random.Range( 1, 7 ) );
				}
			}
			else
			{
				m_HeroKillme.AddGhostSkill( (CGhostModeManager.eGhostSkill)Random.Range( 1, 7 ) );
			}
		}
		else if( distance < -800 )	//유저보다 800이상 차이나게 뒤떨어졌을 때만 포션을 확률로 주자
		{
			if( Random.Range( 0, 101 ) < 50 )
				m_HeroKillme.AddGhostSkill( CGhostModeManager.eGhostSkill.POTION );
			else
				m_HeroKillme.AddGhostSkill( (CGhostModeManager.eGhostSkill)Random.Range( 1, 7 ) );
		}
		else
		{
			m_HeroKillme.AddGhostSkill( (CGhostModeManager.eGhostSkill)Random.Range( 1, 7 ) );
		}
	}
	
	public void RaidModeDie(int speed)
	{
		CStaticValues.m_CoinManager.CreatePotion( m_CurPos, speed, CPotions.ePotionType.HP, m_HeroKillme );
	}
	
	public void NomalModeDie(int speed)
	{
		int percent = Random.Range( 0, 101 );
		if( m_bIsGlod )
		{
			if( percent < 10 )
			{
				CStaticValues.m_CoinManager.CreateArtiGem( m_CurPos, Random.Range( 1, 3 ), speed, m_HeroKillme );
			}
			
			// Gems drop only while the theme being played is fewer than 10 below the number of
			// opened themes.
			if( (CGameData.Instance.m_OpendThemeCnt - CGameData.Instance.m_CurPlayTheme) < 10 )
			{
				CStaticValues.m_CoinManager.CreateGem( m_CurPos, Random.Range( 1, 3 ), speed, m_HeroKillme );
			}
			
			if (Random.Range (0, 101) < CHeroInfo.Instance.m_SuperAttackChance + 5) {
                
                CStaticValues.m_CoinManager.CreatePotion( m_CurPos, speed, CPotions.ePotionType.POWER, m_HeroKillme );
			}
		}
		else
		{
			CStaticValues.m_CoinManager.CreateCoin( m_CurPos, CGameData.Instance.MobLevel * 2, speed, m_HeroKillme );

			// The threshold grows from 3: with m_GemChance 100 it is 6, so rolls 0..5 pass.
			if( percent < 3 + 3 * CHeroInfo.Instance.m_GemChance / 100.0f )
			{
				if( CGameData.Instance.m_OpendThemeCnt - CGameData.Instance.m_CurPlayTheme < 10 )
				{
					CStaticValues.m_CoinManager.CreateGem( m_CurPos, 1, speed, m_HeroKillme );
				}
			}	
		
			// A hero below 30% of max HP always gets a heal potion, thrown the other way at double
			// speed.
			if( CStaticValues.m_Hero.HP < ( CStaticValues.m_Hero.MaxHP * 0.3 ) )
			{
				CStaticValues.m_CoinManager.CreatePotion( m_CurPos, -speed*2, CPotions.ePotionType.HP, m_HeroKillme );
			}

			if (Random.Range (0, 101) < CHeroInfo.Instance.m_PotionChance + 5) {
                
                CStaticValues.m_CoinManager.CreatePotion (m_CurPos, speed, CPotions.ePotionType.HP, m_HeroKillme);
			}
		}
	}
        
	protected override void Die(int speed)
	{
		Action = eAction.DIE;
		// Outside run mode, clip 1 plays once; run mode instead snaps the box to m_DiePos.
		if( CMapManager.m_Type != CMapManager.eMode.RUNMODE )
		{
			m_Anim.Play( 1, CAniClipManager.RepeatType.STOP );
		}
		else
		{
			vPos = (Vector3)m_DiePos;
		}
		
		switch (CMapManager.m_Type)
		{
		case CMapManager.eMode.MAINGAME:
		case CMapManager.eMode.BOSSMODE:
			NomalModeDie(speed);
			break;
		case CMapManager.eMode.GHOSTMODE:
			GhostModeDie();
			break;
		case CMapManager.eMode.RAIDMODE:
			RaidModeDie(speed);
			break;
		case CMapManager.eMode.RUNMODE:
			RunModeDie();
			break;			
		}
	}
	
	
	void RunModeDie()
	{
		if( false == m_bIsGlod )
		{
			CRunModeManager.SpeedLevel++;
		}
		else
		{
			m_HeroKillme.Action = eAction.VICTORY;
		}
	}
	
	override public void SetDamage( long damage, float speed )
	{
		Die ((int)speed);
	}
	
	
	override public long AttackPower
	{
		get
		{
			return 0;
		}
	}
	
	override public void Initialize()
	{
		Init();
		m_AttackPower = 100;
		m_Anim.SetDirection( CAniClipManager.Direction.LEFT );
	}
	
	void Update()
	{
	}
	
	protected override void SetDamageEffectColor()
	{
	}
	
	override public long HP
	{
		set 
		{
			if( value < 0)
				value = 0;
			if( value >= m_MaxHP )
				value = m_MaxHP;
				
			// Unlike the base setter, this does not touch an HP bar, and reaching 0 dies at once
			// with speed 0.
			m_Hp = value;
			
			if( m_Hp <= 0 )
			{
				Die( 0 );
				
				return;
			}
		}
		get { return m_Hp; }
	}
}
