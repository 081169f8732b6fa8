/*
 * Pet option types. Each subclass of CPetOptionBase stores its ePetOption in m_Type in the
 * constructor, overrides one or more stat getters that turn an upgrade level into a bonus, and
 * overrides ToString(level) to build a Korean or English label from that same getter. CPetTheme
 * alone covers many stats at once, gated on the current map mode and theme. The Super classes use
 * a per-level rate of 4 where the matching plain Max classes use 2.
 */
using UnityEngine;

/// <summary>
/// Bonus tied to one map theme, stored in m_Value. Its getters use the same per-level rates as the
/// matching single-stat classes below (it has no agility getter). Each returns 0 while the map mode
/// is boss or raid, or while CGameData.Instance.Theme differs from m_Value. Example: built with
/// theme 2, at level 3 on theme 2 in another mode, GetDamage gives 30 and GetCritical gives 6; on
/// theme 1 or in boss mode both give 0.
/// </summary>
public class CPetTheme : CPetOptionBase
{
	public CPetTheme(int theme)
	{
		m_Type = ePetOption.THEME;
		// m_Value serves both as the theme every getter must match and as the index into the name
		// table in ToString.
		m_Value = theme;
	}
	
	public override int GetDamage(int level)
	{
		// The mode check comes first, so boss and raid maps zero the bonus even on the matching
		// theme; past both guards, every getter here grows linearly with level.
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return 10 * level;
	}
	
    public override int GetDefence(int level)
	{
	
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		
		return level * 10;
	}
	
    public override int GetCritical(int level)
	{
	
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
			
		return level * 2;
	}
	
    public override int GetCriDamage(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		
		return level * 20;
	}
	
    public override int GetGoldChance(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		
		return level * 10;
	}
	
    public override int GetBlock(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;

		return level * 2;
	}
	
    public override int GetHealth(int level)
	{
		
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
			
		return level * 10;
	}
	
    public override int GetSpeed(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;

		return level * 20;
	}
	
    public override int GetLucky(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
			
		return level * 10;
	}
	
 	public override int GetBlockMax(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 2;
	}
	
	public override int GetCriMax(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 2;
	}
	
	public override int GetAgilityMax(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 2;
	}
	public override int GetSpeedMax(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 20;
	}
	
    public override int GetBloodSucking(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;

		// Blood sucking ignores the level except at MAXUPGRADECNT: every other level, including 0,
		// gives 1, and MAXUPGRADECNT gives 2.
		if(level == MAXUPGRADECNT)
			return 2;
		return 1;
	}
	
    public override int GetBlockEffect(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 20;
	}
	
    public override int GetThorns(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 2;
	}
	
    public override int GetMobWeak(int level)
	{
		if(CMapManager.m_Type == CMapManager.eMode.BOSSMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
			return 0;
		if(CGameData.Instance.Theme != m_Value)
			return 0;
		return level * 2;
	}
	
	/// <summary>
	/// m_Value indexes a seven-name table, so a theme outside 0 to 6 throws here. The label reports
	/// the level itself, not a getter value; theme 1 at level 4 in English gives "DUNGEON EFFECT LV
	/// 4 UP".
	/// </summary>
	public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
		{
			string[] enumThemeName = { "FOREST", "DUNGEON", "DESERT", "FROZEN", "VOLCANO", "HELL4", "HELL5", };

			// Both language branches use the same English theme names; only the surrounding text
			// differs.
			return enumThemeName[m_Value] + " 맵에서 모든 펫스킬 " + level + " 레벨";
		}
		else
		{
			string[] enumThemeName = { "FOREST", "DUNGEON", "DESERT", "FROZEN", "VOLCANO", "HELL4", "HELL5", };

			return enumThemeName[m_Value] + " EFFECT LV " + level + " UP";
		}
	}
}

/// <summary>
/// Agility bonus of 2 per level; level 5 shows "+ 10% AGILITY" in English.
/// </summary>
public class CPetAgility : CPetOptionBase
{	
	public CPetAgility()
	{
		m_Type = ePetOption.AGILITY;
	}
	
	public override int GetAgility(int level)
	{
		return level * 2;
	}
	
	/// <summary>
	/// The language is read from CGameData.Instance.m_bIsKorean on every call, so a language switch
	/// changes later labels without rebuilding the option.
	/// </summary>
	public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetAgility(level) + "% 민첩";
		else
			return "+ " + GetAgility(level) + "% AGILITY";
	}
	
}

/// <summary>
/// Damage bonus of 10 per level; level 3 gives 30, shown as "+ 30% DAMAGE".
/// </summary>
public class CPetAttack : CPetOptionBase
{
	public CPetAttack()
	{
		m_Type = ePetOption.ATTACK;
	}
	
	public override int GetDamage(int level)
	{
		return 10 * level;
	}
	
	public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetDamage(level) + "% 공격력";
		else
			return "+ " + GetDamage(level) + "% DAMAGE";
	}
}


/// <summary>
/// Defence bonus of 10 per level.
/// </summary>
public class CPetDefence : CPetOptionBase
{
	public CPetDefence()
	{
		m_Type = ePetOption.DEFENCE;
	}
	
	public override int GetDefence(int level)
	{
		return level * 10;
	}
	
	public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetDefence(level) + "% 방어력";
		else
			return "+ " + GetDefence(level) + "% DEFENCE";
	}
}

/// <summary>
/// Critical bonus of 2 per level.
/// </summary>
public class CPetCritical : CPetOptionBase
{
	public CPetCritical()
	{
		m_Type = ePetOption.CRITICAL;
	}
	
	public override int GetCritical(int level)
	{
		return level * 2;
	}
	public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetCritical(level) + "% 크리티컬";
		else
			return "+ " + GetCritical(level) + "% CRITICAL";
	}
}

/// <summary>
/// Critical damage bonus of 20 per level; level 2 gives 40.
/// </summary>
public class CPetCriDamage : CPetOptionBase
{
	public CPetCriDamage()
	{
		m_Type = ePetOption.CRIDAMAGE;
	}
	public override int GetCriDamage(int level)
	{
		return level * 20;
	}
	
	public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetCriDamage(level) + "% 크리티컬데미지";
		else
			return "+ " + GetCriDamage(level) + "% CRIDAMAGE";
	}
}

/// <summary>
/// Gold find bonus of 10 per level.
/// </summary>
public class CPetGoldChance : CPetOptionBase
{
	public CPetGoldChance()
	{
		m_Type = ePetOption.GOLDCHANCE;
	}
	
	public override int GetGoldChance(int level)
	{
		return level * 10;
	}
    public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetGoldChance(level) + "% 골드획득량";
		else
			return "+ " + GetGoldChance(level) + "% GOLD FIND";
	}
}
/// <summary>
/// Block bonus of 2 per level.
/// </summary>
public class CPetBlock : CPetOptionBase
{
	public CPetBlock()
	{
		m_Type = ePetOption.BLOCK;
	}
	
	public override int GetBlock(int level)
	{
		return level * 2;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetBlock(level) + "% 블럭킹";
		else
			return "+ " + GetBlock(level) + "% BLOCK";
	}
}

/// <summary>
/// Health bonus of 10 per level.
/// </summary>
public class CPetHealth : CPetOptionBase
{
	public CPetHealth()
	{
		m_Type = ePetOption.HEALTH;
	}
	
	public override int GetHealth(int level)
	{
		return level * 10;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetHealth(level) + "% 체력";
		else
			return "+ " + GetHealth(level) + "% HEALTH";
	}
}
/// <summary>
/// Speed bonus of 20 per level. Unlike most labels, its text has no percent sign, so level 2 shows
/// "+ 40 SPEED".
/// </summary>
public class CPetSpeed : CPetOptionBase
{
	public CPetSpeed()
	{
		m_Type = ePetOption.SPEED;
	}
	
	public override int GetSpeed(int level)
	{
		return level * 20;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetSpeed(level) + " 이동속도";
		else
			return "+ " + GetSpeed(level) + " SPEED";
	}
}
/// <summary>
/// Luck bonus of 10 per level.
/// </summary>
public class CPetLucky : CPetOptionBase
{
	public CPetLucky()
	{
		m_Type = ePetOption.LUCKY;
	}
	
	public override int GetLucky(int level)
	{
		return level * 10;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetLucky(level) + "% 행운";
		else
			return "+ " + GetLucky(level) + "% LUCKY";
	}
}
/// <summary>
/// Block maximum bonus of 2 per level.
/// </summary>
public class CPetBlockMax : CPetOptionBase
{
	public CPetBlockMax()
	{
		m_Type = ePetOption.BLOCKMAX;
	}
	public override int GetBlockMax(int level)
	{
		return level * 2;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetBlockMax(level) + "% 블럭최대치";
		else
			return "+ " + GetBlockMax(level) + "% MAXBLOCK";
	}
}
/// <summary>
/// Agility maximum bonus of 2 per level.
/// </summary>
public class CPetAgilityMax : CPetOptionBase
{
	public CPetAgilityMax()
	{
		m_Type = ePetOption.AGILITYMAX;
	}
	public override int GetAgilityMax(int level)
	{
		return level * 2;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetAgilityMax(level) + "% 민첩최대치";
		else
			return "+ " + GetAgilityMax(level) + "% MAXAGILITY";
	}
}
/// <summary>
/// Critical maximum bonus of 2 per level.
/// </summary>
public class CPetCriMax : CPetOptionBase
{
	public CPetCriMax()
	{
		m_Type = ePetOption.CRIMAX;
	}
	public override int GetCriMax(int level)
	{
		return level * 2;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetCriMax(level) + "% 크리티컬최대치";
		else
			return "+ " + GetCriMax(level) + "% MAXCRITICAL";
	}	
}
/// <summary>
/// Speed maximum bonus of 20 per level, labelled without a percent sign like CPetSpeed.
/// </summary>
public class CPetSpeedMax : CPetOptionBase
{
	public CPetSpeedMax()
	{
		m_Type = ePetOption.SPEEDMAX;
	}
	public override int GetSpeedMax(int level)
	{
		return level * 20;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetSpeedMax(level) + " 최대이동속도";
		else
			return "+ " + GetSpeedMax(level) + " MAXSPEED";
	}	
}
/// <summary>
/// Flat blood-sucking bonus: 1 at every level except MAXUPGRADECNT, where it is 2. The label shows
/// that value, so it reads "+ 1%" below the cap.
/// </summary>
public class CPetBloodSucking : CPetOptionBase
{
	public CPetBloodSucking()
	{
		m_Type = ePetOption.BLOODSUCKING;
	}
	public override int GetBloodSucking(int level)
	{
		if(level == MAXUPGRADECNT)
			return 2;
		
		return 1;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetBloodSucking(level) + "% 흡혈";
		else
			return "+ " + GetBloodSucking(level) + "% BLOOLDUCKING";
	}	
}
/// <summary>
/// Block effect bonus of 20 per level.
/// </summary>
public class CPetBlockEffect : CPetOptionBase
{
	public CPetBlockEffect()
	{
		m_Type = ePetOption.BLOCKEFFECT;
	}
	public override int GetBlockEffect(int level)
	{
		return level * 20;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetBlockEffect(level) + "% 블럭효과";
		else
			return "+ " + GetBlockEffect(level) + "% BLOCKEFFECT";
	}	
}
/// <summary>
/// Reflect bonus of 2 per level.
/// </summary>
public class CPetThorns : CPetOptionBase
{
	public CPetThorns()
	{
		m_Type = ePetOption.THORNS;
	}
	public override int GetThorns(int level)
	{
		return level * 2;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetThorns(level) + "% 데미지반사";
		else
			return "+ " + GetThorns(level) + "% REFLECT";
	}	
}
/// <summary>
/// Mob weakening bonus of 2 per level.
/// </summary>
public class CPetMobWeak : CPetOptionBase
{
	public CPetMobWeak()
	{
		m_Type = ePetOption.MOBWEAK;
	}
	public override int GetMobWeak(int level)
	{
		return level * 2;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetMobWeak(level) + "% 몹약화";
		else
			return "+ " + GetMobWeak(level) + "% MOBWEAK";
	}	
}
/// <summary>
/// Doubled critical maximum: 4 per level against CPetCriMax's 2, with the same label text. At level
/// 3 it shows "+ 12% MAXCRITICAL" where CPetCriMax shows 6.
/// </summary>
public class CPetSuperCriMax : CPetOptionBase
{
	public CPetSuperCriMax()
	{
		m_Type = ePetOption.SUPERCIRMAX;
	}
	public override int GetCriMax(int level)
	{
		return level * 4;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetCriMax(level) + "% 크리티컬최대치";
		else
			return "+ " + GetCriMax(level) + "% MAXCRITICAL";
	}	
}
/// <summary>
/// Doubled agility maximum: 4 per level against CPetAgilityMax's 2, sharing its label text.
/// </summary>
public class CPetSuperAgilityMax : CPetOptionBase
{
	public CPetSuperAgilityMax()
	{
		m_Type = ePetOption.SUPERAGILITYMAX;
	}
	public override int GetAgilityMax(int level)
	{
		return level * 4;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetAgilityMax(level) + "% 민첩최대치";
		else
			return "+ " + GetAgilityMax(level) + "% MAXAGILITY";
	}	
}
/// <summary>
/// Doubled block maximum: 4 per level against CPetBlockMax's 2, sharing its label text.
/// </summary>
public class CPetSuperBlockMax: CPetOptionBase
{
	public CPetSuperBlockMax()
	{
		m_Type = ePetOption.SUPERBLOCKMAX;
	}
	public override int GetBlockMax(int level)
	{
		return level * 4;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetBlockMax(level) + "% 블럭최대치";
		else
			return "+ " + GetBlockMax(level) + "% MAXBLOCK";
	}	
}
/// <summary>
/// Doubled mob weakening: 4 per level against CPetMobWeak's 2, sharing its label text.
/// </summary>
public class CPetSuperMobWeak: CPetOptionBase
{
	public CPetSuperMobWeak()
	{
		m_Type = ePetOption.SUPERMOBWEAK;
	}
	public override int GetMobWeak(int level)
	{
		return level * 4;
	}
        public override string ToString(int level)
	{
		if (CGameData.Instance.m_bIsKorean)
			return "+ " + GetMobWeak(level) + "% 몹약화";
		else
			return "+ " + GetMobWeak(level) + "% MOBWEAK";
	}	
}
