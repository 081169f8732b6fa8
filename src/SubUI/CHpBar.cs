/*
 * Health bar that drives a UnityEngine.UI.Slider with the ratio of current to maximum HP. It also
 * keeps its own position in m_CurPos. Awake caches the slider, so MaxHP, HP and Damage work only
 * after Awake. Start places the bar just below m_BackObject.
 */
using UnityEngine;

public class CHpBar : MonoBehaviour 
{
	private long m_MaxHP ;
	private long m_CurHp;
	private float m_HPBarScale = 1.0f ;
	private Vector2 m_CurPos = Vector2.zero;
	public GameObject m_SliderObj;
	public GameObject m_BackObject;
	private UnityEngine.UI.Slider m_Slider;

	/// <summary>
	/// Stores the position without moving the transform. It takes effect at Start or at the next
	/// Pos or vPos write.
	/// </summary>
	public Vector2 originPos
	{
		set
		{
			m_CurPos = value;
		}
	}

	public Vector2 vPos
	{
		get
		{
			return m_CurPos;
		}
		set
		{
			m_CurPos = value;
			transform.localPosition = m_CurPos;
		}
	}

	/// <summary>
	/// Changes only x. The y from Start or an earlier write is kept.
	/// </summary>
	public float Pos
	{
		set
		{
			m_CurPos.x = value;
			transform.localPosition = m_CurPos;
		}
	}

	public long MaxHP
	{
		// Resets current HP to full and fills the slider completely.
		set{ m_MaxHP = value; m_CurHp = value;	m_HPBarScale =1.0f;		m_Slider.value = m_HPBarScale;}
	}

	public long HP
	{
	
		set{
			
			m_CurHp = value;
			if (m_CurHp < 0) m_CurHp =0;
			// Current HP is clamped at zero before the ratio is taken, so maximum 200 and HP 50
			// give 0.25. If MaxHP was never set, m_MaxHP is 0 and the float division yields NaN or
			// infinity.
			m_HPBarScale = (float)m_CurHp/(float)m_MaxHP;
			if (m_HPBarScale<0)m_HPBarScale=0;
			if(m_Slider != null)
			{
				m_Slider.value = m_HPBarScale;
			}
		}
	}
	public int Damage
	{
		// Subtracts from the current HP and clamps at zero, for example 30 HP minus 50 damage
		// leaves 0, and refreshes the slider.
		set{ m_CurHp -= value;
			if(m_CurHp < 0) m_CurHp =0;
			m_HPBarScale = (float)m_CurHp/(float)m_MaxHP;
			m_Slider.value = m_HPBarScale;
		}
	}

	void Awake()
	{
		m_Slider = m_SliderObj.GetComponent<UnityEngine.UI.Slider>();
	}

	// Use this for initialization
	void Start () 
	{
		//초기 위치
		if(CMapManager.m_Type == CMapManager.eMode.MEUN)
		{
			// The bar sits 15 units below the back object in the menu and 25 units below it
			// elsewhere. x comes from m_CurPos.
			m_CurPos.y = m_BackObject.transform.localPosition.y-15f;
		}
		else
		{
			m_CurPos.y = m_BackObject.transform.localPosition.y-25f;
		}
		transform.localPosition = m_CurPos;

	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
