/*
 * Wraps a particle effect object. Callers place and orient it with Create or a PlayAt method. Play
 * starts the particle system and a timer set to its duration, and FixedUpdate stops the effect and
 * fires an optional callback when that timer expires. Stop parks the object off screen rather than
 * disabling it.
 */
using System.Collections;
using UnityEngine;

public class CHeroParticle : MonoBehaviour 
{
	[HideInInspector]
	CDelegate.VoidNoneArg			m_ParticleEndCallback;

	ParticleSystem  m_ParticleSystem;
	Vector2 		m_CurPos;

	public Vector2 Pos
	{
		set { m_CurPos = value;}
	}
	
	/// <summary>
	/// Init or InitWithLayer must run before Play or Stop, since they set m_ParticleSystem.
	/// </summary>
	public void InitWithLayer( string layer )
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) 
		{
			renderers[i].sortingLayerName = layer;
			renderers[i].gameObject.layer = LayerMask.NameToLayer( layer );
		}
		
		m_ParticleSystem = (ParticleSystem)GetComponent( typeof( ParticleSystem ) );
	}
	
	public void Init()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) 
		{
			renderers[i].sortingLayerName = "effect";
			renderers[i].gameObject.layer = LayerMask.NameToLayer( "effect" );
		}
		
		m_ParticleSystem = (ParticleSystem)GetComponent( typeof( ParticleSystem ) );
	} 
	
	CTimer m_Time = new CTimer();
	ParticleSystem m_PSystem = null;

	void Start ()
	{
		if( null == m_PSystem ) m_PSystem = (ParticleSystem)GetComponent(typeof(ParticleSystem));
	}
	
	public void Stop()
	{
		try{
		m_ParticleSystem.Stop(true);
		} catch{
			Debug.Log(name);
		}
		// x -8000 moves the stopped effect out of view; y is kept.
		m_CurPos.x = - 8000;
		transform.localPosition = (Vector3)m_CurPos;
	}
	
	public void Create(Vector2 pos)
	{
		m_CurPos = pos;
		transform.localPosition = (Vector3)m_CurPos;
		Play ();
	}
	
	public void Create( float posx, bool bIsLeft  )
	{
		if( bIsLeft )
			transform.eulerAngles = new Vector3( 0, 180, 0 );
		else
			transform.eulerAngles = Vector2.zero;
		
		m_CurPos.x = posx;
		transform.localPosition = (Vector3)m_CurPos;
		Play ();
	}
	
	public void Create( Vector2 pos, bool bIsLeft  )
	{
		if( bIsLeft )
			transform.eulerAngles = new Vector3( 0, 180, 0 );
		else
			transform.eulerAngles = Vector2.zero;

		m_CurPos = pos;
		transform.localPosition = (Vector3)m_CurPos;
		Play ();
	}
	
	public void PlayAtXZero( CDelegate.VoidNoneArg callback = null )
	{
		Play( callback );
		m_CurPos.x = 0;
		transform.localPosition = (Vector3)m_CurPos;
	}
	
	public void PlayAtZero()
	{
        m_ParticleSystem.Play(true);
		m_CurPos = Vector2.zero;
		transform.localPosition = (Vector3)m_CurPos;
	}
	
	public void Play( CDelegate.VoidNoneArg callback )
	{
		m_ParticleEndCallback = callback;
		// Without a callback only the particles start and no timer is started here; with one, Play
		// arms the timer so FixedUpdate can stop the effect and call back.
		if( null == callback ) m_ParticleSystem.Play(true);
		else Play();
	}

	public void Play()
	{
		m_ParticleSystem.Play(true);
        
		// The timer takes its duration from m_PSystem, fetched here in case Play runs before
		// Start.
		if( null == m_PSystem ) m_PSystem = (ParticleSystem)GetComponent(typeof(ParticleSystem));
		
		m_Time.Start( m_PSystem.duration );
	}
	
	IEnumerator EndCallback( float waitTime )
	{
		yield return new WaitForSeconds( waitTime );
		Stop ();
	}
	
	void FixedUpdate ()
	{
		if( !m_Time.checkTimer() )
			return;
		
		Stop ();
		
		if( null != m_ParticleEndCallback ) m_ParticleEndCallback();
		m_Time.Stop();
	}
}
