/*
 * Defines the dwarf pickaxe artifact: its gem-chance bonus, which GetAmount also reports, equals
 * the level itself (3 at level 3), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactPickax : CArtifactBase {
		
				
		public CArtifactPickax(int level =1)
		{
				m_Type = eArtifactType.PICKAX;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
				return "드워프 곡괭이 LV. " + m_Level + "/5";
				else
						return "Dwarf picks LV. " + m_Level + "/5";
		}
	
		public override float GetAmount ()
		{
			return GetGemChance ();
		}

		public override float GetGemChance ()
		{
				return m_Level * 1 ;
		}
	
	
	
		public override int GetNextPrice ()
		{
				return m_Level * 10;
		}
}
