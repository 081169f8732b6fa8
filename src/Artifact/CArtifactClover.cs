/*
 * Defines the four leaf clover artifact: its luck bonus, which GetAmount also reports, is 10 per
 * level (30 at level 3), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactClover : CArtifactBase {

		public CArtifactClover(int level =1)
		{
				m_Type = eArtifactType.CLOVER;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return "네잎 클로버 LV. " + m_Level + "/5";
				else
						return "Four Leaf Clover LV. " + m_Level + "/5";
		}
	public override float GetAmount ()
	{
		return GetLucky ();
	}
	
	public override float GetLucky ()
	{
		return m_Level * 10;
	}
	
	
	
	public override int GetNextPrice ()
	{
		return m_Level * 10;
	}
}
