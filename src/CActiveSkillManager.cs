// The five timed skill buffs, in the order of CGameData.CSkillTime's slots.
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
}
