/*
 * Defines the healing ring artifact: its potion bonus, which GetAmount also reports, is 10 per
 * level (40 at level 4), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactRing : CArtifactBase {

		public CArtifactRing(int level =1)
		{
				m_Type = eArtifactType.RING;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
				return "치유의 반지 LV. " + m_Level + "/5";
				else
						return "Ring of Healing LV. " + m_Level + "/5";
		}

	public override float GetAmount ()
	{
		
		return GetPotion ();
	}

	public override float GetPotion ()
		{
				return m_Level * 10;
		}



		public override int GetNextPrice ()
		{
				return m_Level * 10;
		}
}
