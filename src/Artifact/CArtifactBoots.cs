/*
 * Defines the wind boots artifact: its speed bonus, which GetAmount also reports, is 5 per level
 * (20 at level 4), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactBoots : CArtifactBase {

		public CArtifactBoots(int level =1)
		{
				m_Type = eArtifactType.BOOTS;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return "바람장화 LV. " + m_Level + "/5";
				else
						return "Wind Boots LV. " + m_Level + "/5";
		}
	
	public override float GetAmount ()
	{
		return GetSpeed ();
	}
	
	public override float GetSpeed ()
	{
		return m_Level * 5;
	}
	
	
	
	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}
}
