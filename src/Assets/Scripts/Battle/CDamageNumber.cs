/*
 * A pop-up number on its own canvas, made of a coloured top text over a black bottom text. Create
 * sets up hit numbers, whose sign, colour, critical badge and sorting layer follow the damage
 * type. CreateMyDamageFont sets up a number that bounces sideways, and CreateGhostNumber sets up a
 * fixed, enlarged label. FixedUpdate animates only while bIsCreated is set. EndCallback parks the
 * object off-screen and restores the text colours, so the object can be created again. Start
 * fetches the texts and canvas, so it has to run before any create method.
 */
using UnityEngine;

public class CDamageNumber : MonoBehaviour {
	
	public enum eDamageType
	{
		NORMAL,		
		CRITICAL,
		BLOODSUCKING,
		BLOCK,
		MYDAMAGE,
		THORNS,
		GHOSTMODE,
	};
	
	public GameObject m_TopTextObj;
	public GameObject m_BotTextObj;
	public GameObject m_CriticalFontObj;
	public int m_Speed;
	
	private UnityEngine.UI.Text m_TopText;
	private UnityEngine.UI.Text m_BotText;

	private Vector2 m_CurScale = Vector2.one;
	private Vector2 m_CurPos;
	private bool bIsCreated;
	private float m_TimeFromCreate;
	
	private eDamageType m_Type;
	

	private int m_DamageUpHeight = 200;
	
	private Canvas m_Canvas;

	private int m_BoundNum;

	private float m_DamageCalTime;

	/// <summary>
	/// Ground line that the player-damage number bounces on.
	/// </summary>
	public float Originy;

	public string Number
	{
		set{
			m_TopText.text = value;
			m_BotText.text = value;
		}
	}

	// Use this for initialization
	void Start () {
		m_TopText = m_TopTextObj.GetComponent<UnityEngine.UI.Text>();
		m_BotText = m_BotTextObj.GetComponent<UnityEngine.UI.Text>();
		m_Canvas = GetComponent<Canvas>();
		transform.localPosition = new Vector3(-10000.0f, -10000.0f);
	}
	
	private void CalMobDamageNumber()
	{
		// Timeline: the number grows 30 units per second until 0.1 s, holds, then shrinks 10 units
		// per second from 0.2 s to 0.4 s. From 0.3 s to 0.5 s it rises 600 units per second while
		// fading, and at 0.5 s it ends.
		m_TimeFromCreate += Time.deltaTime;
		
		if(m_TimeFromCreate < 0.1f)
		{
			m_CurScale.x += Time.deltaTime * 30;
			m_CurScale.y += Time.deltaTime * 30;
			transform.localScale = m_CurScale;
		}
		else if(m_TimeFromCreate >= 0.2f)
		{
			if(m_TimeFromCreate < 0.4f)
			{
				m_CurScale.x -= Time.deltaTime * 10;
				m_CurScale.y -= Time.deltaTime * 10;
				transform.localScale = m_CurScale;
			}
		}
		
		if(m_TimeFromCreate >= 0.3f && m_TimeFromCreate <= 0.5f)
		{
			m_CurPos.y += 600.0f * Time.deltaTime;
			Color col = m_TopText.color;
			float alpha = col.a - Time.deltaTime * 3;
			if(alpha < 0.3)
		    	alpha = 0.3f;
		
			m_TopText.color = new Color(col.r, col.g, col.b, alpha);
			m_BotText.color = new Color(0,0,0, alpha);
		}
		
		if(m_TimeFromCreate >= 0.5)
		{
			EndCallback();
		}
		
		transform.localPosition = m_CurPos;
		
	}
	
	private void CalMyDamageNumber()
	{		
		if(m_DamageCalTime < 0.3)
		{
			// Uses the same arc as the coin bounce with a steeper factor of 20 and a faster fall
			// of 800 units per second.
			m_CurPos.y += m_DamageUpHeight * Time.deltaTime * (0.2f - m_DamageCalTime) * 20.0f / m_BoundNum;
		}
		else
		{
			m_CurPos.y -= 800.0f * Time.deltaTime;
			if(m_CurPos.y < Originy)
			{
				m_CurPos.y = Originy;

				m_BoundNum++;

				// m_Speed is an int, so halving truncates: 25 becomes 12, then 6.
				m_Speed /= 2;
	
				m_DamageCalTime = 0.0f;

				if(m_BoundNum >= 3)
				{
					m_Speed = 0;
					EndCallback();
				}
				
			}
		}
		
		m_DamageCalTime += Time.deltaTime;
		
		float next = m_CurPos.x + m_Speed * Time.deltaTime;
		m_CurPos.x = next;
		transform.localPosition = m_CurPos;
	}
	
	void FixedUpdate () {
		if(bIsCreated == false)
			return;

		if(m_Type == eDamageType.MYDAMAGE)
		{
			CalMyDamageNumber();
		}
		else if(m_Type == eDamageType.GHOSTMODE)
		{
			
		}
		else
		{
			CalMobDamageNumber();
		}
	}

	private void Update()
	{
	}

	public void CreateMyDamageFont(Vector2 pos, long number, int speed)
	{
		Originy = pos.y;
		m_Type = eDamageType.MYDAMAGE;

		transform.localScale = Vector2.one;
		
		// The integer Random.Range excludes its maximum, so the number appears 60 to 84 units
		// above pos and -20 to 29 units across.
		pos.y += 70 + Random.Range(-10, 15);
		pos.x += Random.Range(-20, 30);
		m_CurPos = pos;
		m_Speed = speed;

		m_BoundNum = 1;
		
		m_TopText.text = "-"+ number.ToString();
		m_BotText.text = "-" + number.ToString();
		m_TopText.color = new Color(1,0,0);
		m_Canvas.sortingLayerName = "coins";

		m_CriticalFontObj.SetActive(false);

		bIsCreated = true;
	}

	public void CreateGhostNumber(string str)
	{
		Number = str;
		m_Type = eDamageType.GHOSTMODE;
		transform.localPosition = new Vector3(0, 130);
		m_CurScale = Vector2.one;
		transform.localScale = new Vector2(1.7f,1.7f);

		m_TopText.color = new Color(1,0,0);

		bIsCreated = true;
	}

	public void Create(Vector2 pos, long number, eDamageType type)
	{
		m_Type = type;

		pos.y += 70 + Random.Range(-10, 15);
		pos.x += Random.Range(-20, 30);
		m_CurPos = pos;
		transform.localPosition = pos;
		m_CurScale = Vector2.one;

		transform.localScale = m_CurScale;

		if(type == eDamageType.BLOODSUCKING)
		{
			m_TopText.text = "+"+ number.ToString();
			m_BotText.text = "+" + number.ToString();
		}
		else
		{
			m_TopText.text = number.ToString();
			m_BotText.text = number.ToString();
		}
		if(type == eDamageType.CRITICAL)
		{
			m_CriticalFontObj.SetActive(true);
		}
		else
		{
			m_CriticalFontObj.SetActive(false);
		}
		
		if(type == eDamageType.NORMAL)
		{
			m_TopText.color = new Color(0,0.58f,1.0f);
			m_Canvas.sortingLayerName = "coins";
		}
		else
		{
			m_Canvas.sortingLayerName = "effect";
			if(type == eDamageType.CRITICAL)
			{
				// This larger scale takes effect on the first growth frame, because localScale was
				// already assigned above.
				m_CurScale = new Vector2(1.1f, 1.1f);
				m_TopText.color = new Color(1, 0, 0);
			}
			else if(type == eDamageType.BLOODSUCKING)
			{
				m_TopText.color = new Color(0,1,0);	
			}
			else if(type == eDamageType.BLOCK)
			{
				m_TopText.color = new Color(0.9f, 0.9f, 0.9f);
			}
			else if(type == eDamageType.THORNS)
			{
				m_TopText.color = new Color(1.0f, 1.0f, 0.0f);
			}
		}
		
		bIsCreated = true;
		// Restarts the hit-number timeline for reuse.
		m_TimeFromCreate = 0.0f;
	}
	
	public void EndCallback()
	{
		// Parks the object far off-screen while it is not in use.
		m_CurPos.x = -100000;
		m_CurPos.y = -100000;

		transform.localPosition = m_CurPos;
		bIsCreated = false;

		m_TopText.color = new Color(1,1,1,1);
		m_BotText.color = new Color(0,0,0,1);
	}

}
