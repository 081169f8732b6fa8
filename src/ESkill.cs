// Skill names the achievements use (CGameData.CalAchievement) that CHeroInfo.eSkill has under another name.
public enum ESkill
{
	/// <summary>
	/// STAMINA and STAMINARECOVERY share one value, so they compare equal.
	/// </summary>
	STAMINA = CHeroInfo.eSkill.HEALTH,
	STAMINARECOVERY = CHeroInfo.eSkill.HEALTH,
	HIDE2 = CHeroInfo.eSkill.AGILITY,
	METEO = CHeroInfo.eSkill.CRIDAMAGE,
	BUFFKILLER = CHeroInfo.eSkill.STRONG
}
