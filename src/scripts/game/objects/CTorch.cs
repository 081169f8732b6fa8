/*
 * Torch checkpoint that holds the enemies on its left and right and reacts when the hero comes
 * within CConstValues.TorchRange of it. On entering, it plays the flame particles unless low mode
 * is on, regenerates its enemies (left ones face right, right ones face left) and pulls nearby
 * coins to the hero. On leaving, it stops the flame. Init must run before CalHeroInMyArea, since
 * it fetches the particle system.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTorch : MonoBehaviour 
{
	ParticleSystem	m_Torch;
	public GameObject m_TorchObj;
	public GameObject m_Wood;
	int				m_RegenCount;
	
	[HideInInspector]
	public bool		m_bIsHeroInMyArea = false;
	[HideInInspector]
	public int		MakeIdx = -1;
	
	List<CEnemy>	m_LeftEnemys = new List<CEnemy>();
	List<CEnemy>	m_RightEnemys = new List<CEnemy>();
	
	[HideInInspector]
	public Vector2			m_CurPos = Vector2.zero;

	public void Regen()
	{
		if( CStaticValues.m_MapManager.bIsGhostMode || CMapManager.m_Type == CMapManager.eMode.BOSSMODE )
			return;
		
		// Counts passes, so enemies regenerate only on the first call that gets past the mode
		// check; ghost and boss modes neither regenerate nor count.
		m_RegenCount++;
		if( m_RegenCount > 1 )
			return;

		for( int i = 0; i < m_LeftEnemys.Count; ++i )
		{
			m_LeftEnemys[i].RegenAtTorch( CObjBase.eDirection.RIGHT );
		}
		
		for( int i = 0; i < m_RightEnemys.Count; ++i )
		{
			m_RightEnemys[i].RegenAtTorch( CObjBase.eDirection.LEFT );
		}
	}
	
	public bool bIsRightEnemyIsAllDie
	{
		get
		{
			// An empty right side counts as all dead.
			if( m_RightEnemys.Count <= 0 )
				return true;
			
			for( int i = 0; i < m_RightEnemys.Count; ++i )
			{
				if( m_RightEnemys[i].Action != CObjBase.eAction.DIE )
					return false;
			}
			
			return true;
		}
	}

	public CEnemy AddLeft
	{
		set
		{
			m_LeftEnemys.Add( value );
		}
	}
	
	public CEnemy AddRight
	{
		set
		{
			m_RightEnemys.Add( value );
		}
	}
	
	public void Init()
	{
		transform.localPosition = (Vector3)m_CurPos;		
		m_Torch = (ParticleSystem)m_TorchObj.GetComponent(typeof(ParticleSystem));
		m_Wood.GetComponent<CAniClipManager>().SetLayer("tile");
		m_Wood.GetComponent<CAniClipManager>().SetSortingLayer("torchwood");
	} 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool CalHeroInMyArea( float x, ref bool bIsHeroTorch )
	{
		bool bIsIn = Mathf.Abs(m_CurPos.x - x) < CConstValues.TorchRange;
        
		if( false == m_bIsHeroInMyArea && true == bIsIn )
		{
			if( false == CGameData.Instance.m_bIsLowMode )
				m_Torch.Play();
			Regen();
			
			bIsHeroTorch = true;
			CStaticValues.m_CoinManager.SetCloseCoinToHero();
		}
        
		if( true == m_bIsHeroInMyArea && false == bIsIn )
		{
			m_Torch.Stop();
			bIsHeroTorch = false;
		}
        
		m_bIsHeroInMyArea = bIsIn;
		
		return m_bIsHeroInMyArea;
	}
	
	public void CheckInCameraAndAnimationPlayOrStop( float sx, float ex)
	{
	}
}
