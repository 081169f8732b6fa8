/*
 * Defines the gnome cogwheel artifact: its gold bonus, which GetAmount also reports, is 10 per
 * level (50 at level 5), and its next price is the level times 10.
 */
using UnityEngine;

public class CArtifactWheel : CArtifactBase {

		public CArtifactWheel(int level =1)
		{
				m_Type = eArtifactType.WHEEL;
				m_Level = level;
		}
	
		public override string GetName ()
		{
				// The name language follows CGameData.Instance.m_bIsKorean, and the level is shown
				// out of 5.
				if (CGameData.Instance.m_bIsKorean)
						return "노움의 톱니바퀴 LV. " + m_Level + "/5";
				else
						return "Cogwheel of Gnome  LV. " + m_Level + "/5";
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
