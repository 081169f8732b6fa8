/*
 * Defines the elf arrowhead artifact: its critical-damage bonus, which GetAmount also reports, is
 * 20 per level (60 at level 3), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactArrowHead : CArtifactBase {
	
	public CArtifactArrowHead(int level =1)
	{
		m_Type = eArtifactType.ARROWHEAD;
		m_Level = level;
	}
	
	public override string GetName ()
	{
		// The name comes from CGameData.Instance.m_bIsKorean, with the current level shown out of
		// 5.
		if (CGameData.Instance.m_bIsKorean)
						return "엘프의 화살촉 LV. " + m_Level + "/5";
				else
						return "Arrowhead of elf LV. " + m_Level + "/5";
	}

	
	public override float GetAmount ()
	{
		return GetCriDamage ();
	}
	
	public override float GetCriDamage ()
	{
		return m_Level * 20;
	}
	
	
	
	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}
}
