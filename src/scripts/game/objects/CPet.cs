/*
 * Keeps a companion object trailing the hero: every frame it computes a target 100 units behind
 * the side the hero faces and eases toward it. Once close, it snaps to the target and copies the
 * hero's action.
 */
using UnityEngine;

public class CPet : CObjBase 
{
	CHero 		m_Hero;
	int			m_DistanceFromHero = 100;
	
	public void SetSpeed( int speed )
	{
		m_Anim.SetSpeed( speed );
	}
	
	public void Init( CHero hero )
	{
		Init ();
		m_Hero = hero;
		float x = 0;
		if( m_Hero.Direction == eDirection.LEFT )
			x = m_Hero.Pos + m_DistanceFromHero;
		else
			x = m_Hero.Pos - m_DistanceFromHero;
			
		Direction  = m_Hero.Direction;
		m_CurPos.x = x;
		m_CurPos.y = m_Hero.CurPos.y;
		transform.localPosition = (Vector3)m_CurPos;
		Action = eAction.IDLE;
	}
	
	public void NewGame()
	{
		float x = 0;
		x = m_Hero.Pos - m_DistanceFromHero;
			
		Direction  = m_Hero.Direction;
		m_CurPos.x = x;
		m_CurPos.y = m_Hero.CurPos.y;
		transform.localPosition = (Vector3)m_CurPos;
		Action = eAction.IDLE;
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		float x = 0;
		// Facing LEFT puts the pet on the hero's right: a hero at 500 gives a target of 600.
		if( m_Hero.Direction == eDirection.LEFT )
			x = m_Hero.Pos + m_DistanceFromHero;
		else
			x = m_Hero.Pos - m_DistanceFromHero;
			
		float dx = x-m_CurPos.x;
		if( Mathf.Abs( dx ) < 10 )
		{
			m_CurPos.x = x;
			if( m_Hero.Action == eAction.MOVE || m_Hero.Action == eAction.MOVE )
				Action = m_Hero.Action;
			else
				Action = eAction.IDLE;
		}
		else
		{
			Action = eAction.MOVE;
			// Moves a fraction of the gap each frame, so it slows as it nears: a gap of 200 at
			// deltaTime 0.02 covers 40 units.
			m_CurPos.x += dx*Time.deltaTime*10;

			if( m_CurPos.x < m_Hero.Pos )
				Direction = eDirection.RIGHT;
			else if( m_CurPos.x > m_Hero.Pos )
				Direction = eDirection.LEFT;
		}
		
		transform.localPosition = (Vector3)m_CurPos;
	}
}
