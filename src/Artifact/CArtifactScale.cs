/*
 * Defines the dragon scale artifact: its defence bonus, which GetAmount also reports, is 5 per
 * level (15 at level 3), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactScale : CArtifactBase {

			
		public CArtifactScale(int level =1)
		{
				m_Type = eArtifactType.SCALE;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return "드래곤의비늘 LV. " + m_Level + "/5";
				else
						return "Scales of the Dragon LV. " + m_Level + "/5";
		}
	
	public override float GetAmount ()
	{
		return GetDefence ();
	}
	
	public override float GetDefence ()
	{
		return m_Level * 5;
	}
	
	
	
	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}
}
