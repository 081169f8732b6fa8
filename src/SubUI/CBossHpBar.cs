/*
 * Drives a two-layer boss health bar. The FRONT sprite jumps straight to the goal HP, while the
 * BACK sprite drains toward it over five timer ticks of 0.05 seconds. The HP setters change the
 * goal and call CalPlusHpPerTick, which sets both fill amounts and the drain step that Update
 * applies.
 */
using UnityEngine;

public class CBossHpBar : MonoBehaviour 
{
	enum hpbarPos
	{
		BACK,
		FRONT
	}

	CTimer m_Timer = new CTimer();

	private bool m_bIsVisible;
	public GameObject[] m_BarObject;
	private UISprite[] m_ScrollBar;

	private long m_MaxHP = 1000;
	private long m_GoalHP = 1000;
	private float m_PlusHpPerTick;
	private int m_PlusCnt;

	public long HP
	{
		set
		{
			m_GoalHP = value;
			CalPlusHpPerTick();
		}
	}

	public long MaxHP
	{
		set
		{
			m_MaxHP = m_GoalHP = value;
			CalPlusHpPerTick();
		}
	}

	public long PlusHP
	{
		set
		{
			if(value == 0)
			{
				return;
			}

			// Position of the BACK bar in HP, read before the goal changes.
			float fNowPer = m_ScrollBar[(int)hpbarPos.BACK].fillAmount * m_MaxHP;

			m_GoalHP += value;
			if(m_GoalHP >= m_MaxHP)
			{
				m_GoalHP = m_MaxHP;
			}

			if(m_GoalHP >= fNowPer)
			{
				m_PlusCnt = 0;
				m_PlusHpPerTick = 0;
				CalPlusHpPerTick();
				return;
			}

			CalPlusHpPerTick();
		}
	}

	public long MinusHP
	{
		set
		{
			if(value == 0)
			{
				return;
			}
			m_GoalHP -= value;
			if(m_GoalHP <= 0)
			{
				m_GoalHP = 0;
			}

			CalPlusHpPerTick();
		}
	}

	/// <summary>
	/// Example: with max 1000, a BACK fill of 0.8 gives 800; with a goal of 600 the gap is 200, so
	/// 5 ticks each remove 200/5000 = 0.04, ending at 0.6. A gap under 4 HP, or a goal above the
	/// BACK bar after healing, snaps BACK to the goal with no drain.
	/// </summary>
	public void CalPlusHpPerTick()
	{
		float fFillPer = m_ScrollBar[(int)hpbarPos.BACK].fillAmount * m_MaxHP;
		float fFillMinusVlue = fFillPer - m_GoalHP;

		if(fFillMinusVlue < 4)
		{
			fFillPer = m_GoalHP;
			m_PlusCnt = 0;
		}
		else
		{
			m_PlusCnt = 5;
			m_PlusHpPerTick = fFillMinusVlue / ((long)5 * m_MaxHP);
		}

		//현재 체력 갱신
		m_ScrollBar[(int)hpbarPos.BACK].fillAmount = fFillPer / (float)m_MaxHP;

		//목표 체력 갱신
		m_ScrollBar[(int)hpbarPos.FRONT].fillAmount = (float)m_GoalHP / (float)m_MaxHP;
	}

	public void InitHP(int hp)
	{
		m_GoalHP = hp;
		m_MaxHP = hp ;
	}

	void Start()
	{
		// The setters and CalPlusHpPerTick read these sprites, so they need Start to have run
		// first.
		m_ScrollBar = new UISprite[]{m_BarObject[0].GetComponent<UISprite>(), m_BarObject[1].GetComponent<UISprite>()};
		m_Timer.Start(0.05f);
	}

	void Update()
	{
		if(m_Timer.checkTimer() == false)
		{
			return;
		}
		if(m_PlusCnt <= 0)
		{
			return;
		}

		m_ScrollBar[(int)hpbarPos.BACK].fillAmount -= m_PlusHpPerTick;
		m_PlusCnt--;
	}

	public void Show(long max)
	{
		if(m_bIsVisible == true)
		{
			return;
		}

		m_bIsVisible = true;
		// Setting MaxHP also refills the goal HP to full.
		MaxHP = max ;
		GetComponent<TweenPosition>().PlayForward();

	}

	public void Hide()
	{
		if(m_bIsVisible == false)
		{
			return;
		}

		m_bIsVisible = false;
		GetComponent<TweenPosition>().ResetToBeginning();
	}
}
