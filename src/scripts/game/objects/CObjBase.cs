/*
 * Base component for animated game objects: it keeps position, facing, action, hit points and
 * attack power, and mirrors changes onto the transform, the CAniClipManager and an attached
 * CHpBar. Setting Action plays the clip named at the same index in m_ActionName, and setting
 * Damage lowers HP and then calls SetDamagedAfterAction. The virtual hooks are empty here and are
 * filled in by subclasses. Init must run before Direction or Action are set, and InstallHPBar
 * before MaxHP or HP, because those setters use m_Anim and m_HpBar.
 */
using UnityEngine;

public class CObjBase : MonoBehaviour
{
	public enum eAction
	{
		IDLE,
		VICTORY,
		DIE,
		MOVE,
		STUN,
		FLY,		
	};
	
	public enum eDirection
	{
		LEFT,
		RIGHT,
	};
	
	/// <summary>
	/// Indexed by (int)eAction, so the order must match the enum: MOVE (3) plays "move".
	/// </summary>
	protected string[]		m_ActionName = new string[] { "idle", "win", "dead", "move", "stun", "fly" };
	
	private GameObject 		m_HpBarObj;
	protected CHpBar		m_HpBar;
	
	protected eAction		       m_Action;
	protected Vector2		       m_CurPos;
	private	  eDirection	       m_Direction = eDirection.RIGHT;
	
	[HideInInspector]
	public CAniClipManager	       m_Anim;
	
	protected CTimer               m_TimerForClash = new CTimer();
	
	protected long                 m_Hp = 1000;
	protected long                 m_MaxHP;
	protected long                 m_AttackPower = 300;
	
	public virtual long            AttackPower
	{
		get { return m_AttackPower; }
	}
	
	public Vector2                 CurPos
	{
		get{ return m_CurPos; }
	}
	
	public long                    MaxHP 
	{
		get { return m_MaxHP; }
		// Setting the maximum also refills current HP to it, so after MaxHP = 500 the object is at
		// 500/500.
		set { m_MaxHP = value; m_Hp = value; m_HpBar.MaxHP = value; }
	}
	
	public virtual long            HP 
	{
		set 
		{
			// Clamped to 0..m_MaxHP: with a max of 1000, setting 1200 stores 1000 and setting -50
			// stores 0.
			if( value < 0)
				value = 0;
			if( value >= m_MaxHP )
				value = m_MaxHP;
				
			m_Hp = value;
			m_HpBar.HP = value;
		}
		get { return m_Hp; }
	}
	
	public virtual long            Damage
	{
		// Subtracts through the clamping HP setter, so overkill stops at 0. Reading Damage returns
		// the current HP.
		set { HP -= value; SetDamagedAfterAction(); }	
		get { return m_Hp; }
	}
	
	public virtual Vector3 vPos
	{
		set
		{
			m_CurPos = value;
			transform.localPosition = (Vector3)m_CurPos;
		}
	}
	
	public virtual float Pos
	{
		set 
		{
			m_CurPos.x = value;
			transform.localPosition = (Vector3)m_CurPos;
		}
		get { return m_CurPos.x; }
	}
	
	public eDirection Direction
	{
		set
		{
			if( m_Direction == value )
				return;
				
			CameraStartMove ();
			m_Direction = value;
			m_Anim.SetDirection ((CAniClipManager.Direction)value );
		}
		get { return m_Direction; }
	}
		
	public virtual eAction Action
	{
		set
		{
			// Setting the current action again does nothing, so the running clip is not restarted.
			if( value == m_Action )
				return;
				
			m_Action = value;
			m_Anim.Play( m_ActionName[ (int)value ], CAniClipManager.RepeatType.REPEAT_FOREAVER, AniEndCallback );
			m_Anim.TriggerEnter = ColliderEnterTrigger;
			ChangeActionParticle (Action);
			CameraStartMove ();
		}
		get { return m_Action; }
	}
	
	protected virtual void AniEndCallback(string name)
	{
		
	}
	
	protected virtual void ChangeActionParticle(eAction ac)
	{
		
	}
	
	protected virtual void CameraStartMove()
	{
		
	}
	
	public virtual void SetDamage( long damage, float speed )
	{
		Debug.Log (name);
	}
	
	public virtual void SetDamagedAfterAction()
	{
		
	}
	
	public virtual void ColliderEnterTrigger(CDamagedObjAndEffType arg)
	{
		Debug.Log ("dafadsfasdf");
	}
	
	protected void Init()
	{
		m_Anim = (CAniClipManager)GetComponent( typeof( CAniClipManager ) );
	}
	
	public void InstallHPBar( GameObject obj )
	{
		m_HpBarObj = obj;
		m_HpBar = (CHpBar)m_HpBarObj.GetComponent ("CHpBar");
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
