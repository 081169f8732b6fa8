/*
 * Defines the ancient sword artifact: its damage bonus, which GetAmount also reports, is 5 per
 * level (10 at level 2), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactSword : CArtifactBase{
	
	
	public CArtifactSword(int level =1)
	{
		m_Type = eArtifactType.SWORD;
		m_Level = level;
	}
	
	public override string GetName ()
	{
		// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown out of
		// 5.
		if (CGameData.Instance.m_bIsKorean)
			return "고대인의 검 LV. " + m_Level +"/5";
		else
			return "Sword of the Ancients LV. " + m_Level + "/5";
	}

	public override float GetAmount ()
	{
		return GetDamage ();
	}

	public override float GetDamage ()
	{
		return m_Level * 5;
	}



	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}

}
