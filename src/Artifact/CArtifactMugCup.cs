/*
 * Defines the barbarian goblet artifact: its gold bonus, which GetAmount also reports, is 10 per
 * level (20 at level 2), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactMugCup : CArtifactBase {

			
		public CArtifactMugCup(int level =1)
		{
				m_Type = eArtifactType.MUGCUP;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return "바바리안의 술잔 LV. " + m_Level + "/5";
				else
						return "Goblet of barbarians LV. " + m_Level + "/5";
		}
	
	public override float GetAmount ()
	{
		return GetGold ();
	}
	
	public override float GetGold ()
	{
		return m_Level * 10;
	}
	
	
	
	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}
}
