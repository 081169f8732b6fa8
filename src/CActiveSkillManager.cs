using UnityEngine;

// The five timed skill buffs, in the order of CGameData.CSkillTime's slots, and their count-down.
public class CActiveSkillManager
{
	public enum eType
	{
		BLOODSUCKING,
		ATTACK,
		DEFENCE,
		CRITICAL,
		GOLD
	}

	// Each frame the hero plays: a buff granted (time added to its slot) takes effect on the hero's stats, and one whose
	// time is spent ends.
	public static void Tick()
	{
		foreach (CGameData.CSkillTime skill in CGameData.Instance.m_SkillTime)
		{
			skill.Time = Mathf.Max(0, skill.Time - Time.deltaTime);
			if (skill.bIsClicked == skill.Time > 0)
			{
				continue;
			}
			skill.bIsClicked = skill.Time > 0;
			CHeroInfo.Instance.SetHeroStatus();
		}
	}
}
