/*
 * Pickup potion that either heals (HP) or powers up (POWER) the hero, built on the
 * CCoinAndPositions pickup base. Create starts it bouncing away from a kill with a randomized
 * speed and height, while CreateForRunMode places it standing still. When the base finishes moving
 * it to the hero, MoveToHeroNextStep grants the effect for its type, removes it from the coin
 * manager and resets it.
 */
using UnityEngine;

public class CPotions : CCoinAndPositions
{
	public enum ePotionType
	{
		HP,
		POWER,
	}
	
	private ePotionType m_Type;
	
	override protected void MakeAniIdle()
	{
		m_Anim.Play( 0, CAniClipManager.RepeatType.REPEAT_FOREAVER );
	}
	
	
	override protected void NormalNextStep()
	{
		m_Anim.Play( 0, CAniClipManager.RepeatType.REPEAT_FOREAVER );
		m_bIsBounding = false;
		m_Speed = 0;
	}
	
	override protected void MoveToHeroNextStep()
	{
		m_bIsGoToHero = false;
		m_bIsGoToUI = true;
		if( m_Type == ePotionType.HP )
		{
			m_Hero.HpPotionGain();
		}
		else
		{
			m_Hero.PowerPotionGain();
		}
		
		CStaticValues.m_CoinManager.RemovePotion( this );
		Reset();
	}	

	public void CreateForRunMode(Vector2 pos, CHero hero, bool bIsSuperPotion)
	{
		if (bIsSuperPotion)
			m_Type = ePotionType.POWER;
		else
			m_Type = ePotionType.HP;

		Init();
		m_Anim.SetCostume(0, ((int)m_Type)); 
		OriginPos = pos.y;
		m_Amount = 1;
		m_CurPos.x = pos.x;		
		transform.localPosition = (Vector3)m_CurPos;
		m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER );
		m_bIsCheckHero = true;
		m_Hero = hero;
	}

	public void Create( Vector2 pos, int speed, ePotionType type, CHero hero )
	{
        m_Hero    = hero;
        OriginPos = pos.y;
		m_Type    = type;
		m_CurPos.x = pos.x;
		m_CurPos.y = pos.y;
		transform.localPosition = (Vector3)m_CurPos;
		
		// Speed is scaled to 50–70% of the given value and keeps its sign; for example -10 gives
		// between -5 and -7, and that sign picks the facing below.
		m_Speed = speed*Random.Range( 0.5f, 0.7f );
		m_DamageUpHeight = (int)(m_ConstBoundHeight*Random.Range( 1, 1.6f ));
		m_bIsBounding = true;
		m_DamageCalTime = 0;
		m_Anim.Play( 1, CAniClipManager.RepeatType.REPEAT_FOREAVER );
		
		if( speed < 0 )
			m_Anim.SetDirection( CAniClipManager.Direction.LEFT );
		else
			m_Anim.SetDirection( CAniClipManager.Direction.RIGHT );
		
		m_BoundNum = 1;
		m_Anim.SetCostume( 0, (int)type );
	}
	
	void Start()
	{
		m_CurPos.y = m_OriginPosY;
		transform.localPosition = (Vector3)m_CurPos;
		if( null == m_Anim )
		{
			// With no animator set up yet, the potion is parked at x = -10000 before Init.
			m_CurPos.x = - 10000;
			transform.localPosition = (Vector3)m_CurPos;
			Init();
		}
	}	
}
