using UnityEngine;

// The ghost-mode skills that act on one hero (or its clone), each for its time: slow, stun, no-die, angel, die.
public class CGhostSkillManager
{
	// Slow halves his speed, stun stops him, no-die keeps damage and death off, angel ends a stun or a slow and keeps
	// them off, die keeps him down until he stands up again. Each shows its effect on him while it lasts.
	static readonly float[] SKILLTIME = { 0, 0, 0, 5, 5, 3, 5, 5 };	// seconds, by CGhostModeManager.eGhostSkill

	CHero m_Hero;
	float[] m_Time = new float[(int)CGhostModeManager.eGhostSkill.MAX];	// what is left of each

	public CGhostSkillManager(CHero hero)
	{
		m_Hero = hero;
	}

	// The race is over: every skill ends where it is.
	public void Reset()
	{
		for (int i = 0; i < m_Time.Length; i++)
		{
			if (m_Time[i] > 0)
			{
				m_Time[i] = 0;
				HideEffect((CGhostModeManager.eGhostSkill)i);
			}
		}
	}

	public void AddType(CGhostModeManager.eGhostSkill type)
	{
		// Stun and slow are refused while angel lasts, and adding angel first ends any stun or
		// slow.
		if ((type == CGhostModeManager.eGhostSkill.STUN || type == CGhostModeManager.eGhostSkill.SLOW) && m_Time[(int)CGhostModeManager.eGhostSkill.ANGEL] > 0)
		{
			return;
		}
		if (type == CGhostModeManager.eGhostSkill.ANGEL)
		{
			End(CGhostModeManager.eGhostSkill.STUN);
			End(CGhostModeManager.eGhostSkill.SLOW);
		}

		// Adding a skill again restarts its full time; times never add up.
		m_Time[(int)type] = SKILLTIME[(int)type];
		if (type == CGhostModeManager.eGhostSkill.DIE)
		{
			// The die number shows whole seconds rounded up, so it reads 5 at the start.
			m_Hero.m_GhostDieEffect.CreateGhostNumber(Mathf.CeilToInt(m_Time[(int)type]).ToString());
		}
		else if (m_Time[(int)type] > 0)	// an empty slot's button (NONE) lasts no time and shows nothing
		{
			Effect(type).PlayAtZero();
		}

		// Stun takes over the hero's action only from IDLE or MOVE. In any other action its time
		// still runs.
		if (type == CGhostModeManager.eGhostSkill.STUN && (m_Hero.Action == CObjBase.eAction.IDLE || m_Hero.Action == CObjBase.eAction.MOVE))
		{
			m_Hero.Action = CObjBase.eAction.STUN;
		}
	}

	public void Tick()
	{
		for (int i = 0; i < m_Time.Length; i++)
		{
			if (m_Time[i] <= 0)
			{
				continue;
			}

			m_Time[i] -= Time.deltaTime;
			if (m_Time[i] <= 0)
			{
				End((CGhostModeManager.eGhostSkill)i);
			}
			else if (i == (int)CGhostModeManager.eGhostSkill.DIE)
			{
				// Rounded up, so 4.2 seconds left shows "5" and the number reads 1 until the last
				// frame.
				m_Hero.m_GhostDieEffect.Number = Mathf.CeilToInt(m_Time[i]).ToString();
			}
		}
	}

	public bool bIsStun()
	{
		return m_Time[(int)CGhostModeManager.eGhostSkill.STUN] > 0;
	}

	public bool bIsSlow()
	{
		return m_Time[(int)CGhostModeManager.eGhostSkill.SLOW] > 0;
	}

	public bool bIsNoDie()
	{
		return m_Time[(int)CGhostModeManager.eGhostSkill.NODIE] > 0;
	}

	// A stunned hero goes on as a hero who stood still (CHero.ResetGhostDie's rule); a downed one stands up.
	void End(CGhostModeManager.eGhostSkill type)
	{
		m_Time[(int)type] = 0;
		HideEffect(type);
		if (type == CGhostModeManager.eGhostSkill.STUN && m_Hero.Action == CObjBase.eAction.STUN)
		{
			m_Hero.Action = CGameData.Instance.m_bIsAutoMode ? CObjBase.eAction.MOVE : CObjBase.eAction.IDLE;
		}
		else if (type == CGhostModeManager.eGhostSkill.DIE)
		{
			m_Hero.ResetGhostDie();
		}
	}

	void HideEffect(CGhostModeManager.eGhostSkill type)
	{
		if (type == CGhostModeManager.eGhostSkill.DIE)
		{
			m_Hero.m_GhostDieEffect.EndCallback();
		}
		else
		{
			Effect(type).Stop();
		}
	}

	/// <summary>
	/// Returns null for the other types. It is reached only for NODIE, SLOW, STUN and ANGEL, the
	/// only types with a time besides DIE, which HideEffect handles separately.
	/// </summary>
	CHeroParticle Effect(CGhostModeManager.eGhostSkill type)
	{
		switch (type)
		{
			case CGhostModeManager.eGhostSkill.STUN: return m_Hero.m_GhostStunEffect;
			case CGhostModeManager.eGhostSkill.SLOW: return m_Hero.m_GhostSlowEffect;
			case CGhostModeManager.eGhostSkill.ANGEL: return m_Hero.m_GhostAngelEffect;
			case CGhostModeManager.eGhostSkill.NODIE: return m_Hero.m_GhostNodieEffect;
		}
		return null;
	}
}
