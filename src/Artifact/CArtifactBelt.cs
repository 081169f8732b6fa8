/*
 * Defines the oak belt artifact: its health bonus, which GetAmount also reports, is 5 per level
 * (15 at level 3), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactBelt : CArtifactBase {

		public CArtifactBelt(int level =1)
		{
				m_Type = eArtifactType.BELT;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return " 오크의벨트 LV. " + m_Level + "/5";
				else
						return " Belt of oak LV. " + m_Level + "/5";
		}
	
	public override float GetAmount ()
	{
		return GetHealth ();
	}
	
	public override  float GetHealth ()
	{
		return m_Level * 5;
	}
	
	
	
	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}
}
