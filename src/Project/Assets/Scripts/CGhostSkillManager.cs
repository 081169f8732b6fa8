// The ghost-mode skills that act on one hero (or its clone): slow, stun, no-die, angel, die.
public class CGhostSkillManager
{
	CHero m_Hero;

	public CGhostSkillManager(CHero hero)
	{
		m_Hero = hero;
	}

	public void Reset()
	{
		throw new System.NotImplementedException();
	}

	public void AddType(CGhostModeManager.eGhostSkill type)
	{
		throw new System.NotImplementedException();
	}

	public void Tick()
	{
		throw new System.NotImplementedException();
	}

	public bool bIsStun()
	{
		throw new System.NotImplementedException();
	}

	public bool bIsSlow()
	{
		throw new System.NotImplementedException();
	}

	public bool bIsNoDie()
	{
		throw new System.NotImplementedException();
	}
}
