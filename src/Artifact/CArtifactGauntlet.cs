/*
 * Defines the ogre gauntlet artifact: the value from GetStrong, which GetAmount also reports, is 5
 * per level (25 at level 5), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactGauntlet : CArtifactBase {

		public CArtifactGauntlet(int level =1)
		{
				m_Type = eArtifactType.GAUNTLET;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return "오우거의 파워건틀렛 LV. " + m_Level + "/5";
				else
						return "Ogre Power Gauntlet LV. " + m_Level + "/5";
		}


		public override float GetAmount ()
		{
				return GetStrong ();
		}

		public override float GetStrong ()
		{
				return m_Level * 5;
		}



		public override int GetNextPrice ()
		{
				return m_Level * 10;
		}
}
