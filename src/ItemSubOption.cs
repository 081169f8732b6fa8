/*
 * Models random item bonuses, each a value paired with an option kind, along with the factories
 * that roll them. The base class has one getter per stat that returns 0, and each subclass
 * overrides only its own getter to return m_Value, so summing one getter over several sub-options
 * picks up only those of that kind. GetString builds display text in Korean or English from a
 * shared game-data flag. The factory picks a kind by walking enum ranges with random checks, and
 * CreateByGrade then rolls its value, doubling most kinds for UNIQUE grade. CreateByOptionType
 * rebuilds an option from a known type and value without rolling.
 */
using UnityEngine;

public class CItemSubOptionBase
{
	/// <summary>
	/// The numeric order matters because the factory loops walk integer ranges: STUN..ONEKILL (1 to
	/// 8), POWER..SPEED (9 to 14) and LUCKY..THORNS (13 to 19). Reordering or inserting members
	/// changes which kinds each roll can produce, and Save writes the type as its int value.
	/// </summary>
	public enum eItemOption{NONE = 0, STUN, GEM, SLEEP, SUPER, POTION, BLEEDING, BLOODSUCKING, ONEKILL, POWER, CRIDAMAGE, CRICHANCE, DAMAGE, LUCKY, SPEED, DEFENCE, AGILITY, STRONG, HEALTH, THORNS, BLOCK};
	/// <summary>
	/// Size of the bonus, shown as a percentage or a flat amount depending on the subclass label.
	/// CreateByGrade only ever stores whole numbers here.
	/// </summary>
	public float m_Value;
	/// <summary>
	/// Each subclass constructor overwrites this, so the GEM default remains only on a bare base
	/// instance.
	/// </summary>
	public eItemOption m_Type = eItemOption.GEM;

	public CItemSubOptionBase()
	{
	}
	/// <summary>
	/// The base returns an empty string. Subclasses return "+ &lt;value&gt;% &lt;label&gt;", or the
	/// same without the percent sign for flat stats.
	/// </summary>
	virtual public string GetString()
	{
		return string.Empty;
	}
	/// <summary>
	/// Every stat getter in the base returns 0, so an option adds nothing to any stat except the
	/// one its subclass overrides.
	/// </summary>
	virtual public float GetGemChance()
	{
		return 0.0f;
	}
	virtual public float GetSleepChance()
	{
		return 0.0f;
	}
	virtual public float GetStunChance()
	{
		return 0.0f;
	}
	virtual public float GetSupperAttackChance()
	{
		return 0.0f;
	}
	virtual public float GetPotionChance()
	{
		return 0.0f;
	}
	virtual public float GetOnkillChance()
	{
		return 0.0f;
	}
	virtual public float GetBleedingChance()
	{
		return 0.0f;
	}
	virtual public float GetTimeBombChance()
	{
		return 0.0f;
	}
	virtual public float GetCriChance()
	{
		return 0.0f;
	}
	virtual public float GetSpeed()
	{
		return 0.0f;
	}
	virtual public float GetDamage()
	{
		return 0.0f;
	}
	virtual public float GetDefence()
	{
		return 0.0f;
	}
	virtual public float GetLucky()
	{
		return 0.0f;
	}
	virtual public float GetAgility()
	{
		return 0.0f;
	}
	virtual public float GetCriDamage()
	{
		return 0.0f;
	}
	virtual public float GetPower()
	{
		return 0.0f;
	}
	virtual public float GetStrong()
	{
		return 0.0f;
	}
	virtual public float GetHealth()
	{
		return 0.0f;
	}
	virtual public float GetThorns()
	{
		return 0.0f;
	}
	virtual public float GetBlock()
	{
		return 0.0f;
	}
	virtual public float GetBloolSucking()
	{
		return 0.0f;
	}

	/// <summary>
	/// Writes the float value first and then the type as an int, so any reader of this data must
	/// use the same order and widths.
	/// </summary>
	public void Save(System.IO.BinaryWriter fp)
	{
		fp.Write(m_Value);
		fp.Write((int)(m_Type));
	}

}

/// <summary>
/// Its value is read back through GetBloolSucking, the spelling the base class declares.
/// </summary>
public class CBloodSuckingOption : CItemSubOptionBase
{
	public CBloodSuckingOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.BLOODSUCKING;
	}
	override public string GetString()
	{
		// The language flag is read on every call, so the text follows the current setting rather
		// than the one at creation. m_Value.ToString() uses the current culture's number format.
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 흡혈";
		else
			return "+ " + m_Value.ToString() + "% BLOODSUCKING";
	}
	override public float GetBloolSucking()
	{
		return m_Value;
	}
}
public class CBlockOption : CItemSubOptionBase
{
	public CBlockOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.BLOCK;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 블럭";
		else
			return "+ " + m_Value.ToString() + "% BLOCK";

	}
	override public float GetBlock()
	{
		return m_Value;
	}
}


/// <summary>
/// Health is a flat amount, so its text has no percent sign. Its rolled size scales with item
/// level.
/// </summary>
public class CHealthOption : CItemSubOptionBase
{
	public CHealthOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.HEALTH;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + " 체력";
		else
			return "+ " + m_Value.ToString() + " HEALTH";
	}
	override public float GetHealth()
	{
		return m_Value;
	}

}
public class CThornsOption : CItemSubOptionBase
{
	public CThornsOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.THORNS;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 데미지반사";
		else
			return "+ " + m_Value.ToString() + "% REFLECT";
	}
	override public float GetThorns()
	{
		return m_Value;
	}

}
public class CGemChanceOption : CItemSubOptionBase
{
	public CGemChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.GEM;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 보석찾을확률";
		else
			return "+ " + m_Value.ToString() + "% GEM FIND";
	}
	override public float GetGemChance()
	{
		return m_Value;
	}
}
public class CSleepChanceOption : CItemSubOptionBase
{
	public CSleepChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.SLEEP;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 수면";
		else
			return "+ " + m_Value.ToString() + "% SLEEP";
	}
	override public float GetSleepChance()
	{
		return m_Value;
	}
}
public class CStunChanceOption : CItemSubOptionBase
{
	public CStunChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.STUN;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 스턴";
		else
			return "+ " + m_Value.ToString() + "% STUN";
	}
	override public float GetStunChance()
	{
		return m_Value;
	}
}
/// <summary>
/// Stored under the SUPER kind and read through GetSupperAttackChance, while its text labels it as
/// a potion-find chance.
/// </summary>
public class CSupperAttackChanceOption : CItemSubOptionBase
{
	public CSupperAttackChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.SUPER;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 노란물약확률";
		else
			return "+ " + m_Value.ToString() + "% SUPERPOTION FIND";
	}
	override public float GetSupperAttackChance()
	{
		return m_Value;
	}
}
public class CPotionChanceOption : CItemSubOptionBase
{
	public CPotionChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.POTION;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 빨간물약확률";
		else
			return "+ " + m_Value.ToString() + "% POTION FIND";
	}
	override public float GetPotionChance()
	{
		return m_Value;
	}
}
public class COnekillChanceOption : CItemSubOptionBase
{
	public COnekillChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.ONEKILL;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 원킬";
		else
			return "+ " + m_Value.ToString() + "% ONEKILL";
	}
	override public float GetOnkillChance()
	{
		return m_Value;
	}
}
public class CBleedingChanceOption : CItemSubOptionBase
{
	public CBleedingChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.BLEEDING;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 출혈";
		else
			return "+ " + m_Value.ToString() + "% BLEEDING";
	}
	override public float GetBleedingChance()
	{
		return m_Value;
	}
}
public class CCriChanceOption : CItemSubOptionBase
{
	public CCriChanceOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.CRICHANCE;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 크리티컬";
		else
			return "+ " + m_Value.ToString() + "% CRITICAL";
	}
	override public float GetCriChance()
	{
		return m_Value;
	}
}
/// <summary>
/// Flat move-speed bonus. CreateByGrade rolls 20 to 39, or 40 to 78 in steps of 2 for UNIQUE.
/// </summary>
public class CSpeedOption : CItemSubOptionBase
{
	public CSpeedOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.SPEED;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + " 이동속도";
		else
			return "+ " + m_Value.ToString() + " MOVE SPEED";
	}
	override public float GetSpeed()
	{
		return m_Value;
	}
}
public class CDamageOption : CItemSubOptionBase
{
	public CDamageOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.DAMAGE;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + " 공격력";
		else
			return "+ " + m_Value.ToString() + " DAMAGE";
	}
	override public float GetDamage()
	{
		return m_Value;
	}
}
/// <summary>
/// The class is named CDefencOptione, and both factory methods construct it under that name.
/// </summary>
public class CDefencOptione : CItemSubOptionBase
{
	public CDefencOptione(float value)
	{
		m_Value = value;
		m_Type = eItemOption.DEFENCE;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + " 방어력";
		else
			return "+ " + m_Value.ToString() + " DEFENCE";
	}
	override public float GetDefence()
	{
		return m_Value;
	}
}
public class CLuckyOption : CItemSubOptionBase
{
	public CLuckyOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.LUCKY;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 행운";
		else
			return "+ " + m_Value.ToString() + "% LUCKY";
	}
	override public float GetLucky()
	{
		return m_Value;
	}
}
public class CAgilityOption : CItemSubOptionBase
{
	public CAgilityOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.AGILITY;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 민첩성";
		else
			return "+ " + m_Value.ToString() + "% AGILITY";
	}
	override public float GetAgility()
	{
		return m_Value;
	}
}
public class CCriDamageOption : CItemSubOptionBase
{
	public CCriDamageOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.CRIDAMAGE;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 크리데미지";
		else
			return "+ " + m_Value.ToString() + "% CRIDAMAGE";
	}
	override public float GetCriDamage()
	{
		return m_Value;
	}
}
public class CPowerOption : CItemSubOptionBase
{
	public CPowerOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.POWER;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + " 정력";
		else
			return "+ " + m_Value.ToString() + " POWER";
	}
	override public float GetPower()
	{
		return m_Value;
	}
}
public class CStrongOption : CItemSubOptionBase
{
	public CStrongOption(float value)
	{
		m_Value = value;
		m_Type = eItemOption.STRONG;
	}
	override public string GetString()
	{
		if(CGameData.Instance.m_bIsKorean == true)
			return "+ " + m_Value.ToString() + "% 강인함";
		else
			return "+ " + m_Value.ToString() + "% STRONG";
	}
	override public float GetStrong()
	{
		return m_Value;
	}
}

/// <summary>
/// All members are static, so no instance is needed to roll options.
/// </summary>
public class CItemSubOptionFactory
{
	public CItemSubOptionFactory()
	{

	}
	/// <summary>
	/// Rolls one armour sub-option that never equals firstOption. It walks LUCKY, SPEED, DEFENCE,
	/// AGILITY, STRONG, HEALTH and THORNS in order, taking each with a 50% chance, so LUCKY comes
	/// out about half the time, SPEED a quarter, and so on. If every check fails (1 in 128, or 1 in
	/// 64 when one kind is skipped), a fixed fallback is used instead.
	/// </summary>
	static public CItemSubOptionBase CreateArmorOption(CCSVDataLoader.eItemGrade grade, int itemlevel, bool bIsShield, CItemSubOptionBase.eItemOption firstOption = CItemSubOptionBase.eItemOption.NONE)
	{
		for(int i = (int)(CItemSubOptionBase.eItemOption.LUCKY) ; i <= (int)(CItemSubOptionBase.eItemOption.THORNS); i++)
		{
			// With the default NONE (0), nothing in the 13 to 19 range is skipped.
			if(i == (int)(firstOption))
				continue;
			// Unity's integer Random.Range excludes its upper bound, so this yields 0 to 99 and
			// the test passes half the time.
			if(Random.Range(0,100) < 50)
			{
				return CreateByGrade((CItemSubOptionBase.eItemOption)(i),grade,itemlevel);
			}
		}
		// The fallbacks use UNIQUE grade whatever grade was passed, and never repeat firstOption.
		// Shields fall back to BLOCK (or SPEED if BLOCK is taken), and other armour to SPEED (or
		// STRONG).
		if(bIsShield == true)
		{
			if(firstOption != CItemSubOptionBase.eItemOption.BLOCK)
				return CreateByGrade(CItemSubOptionBase.eItemOption.BLOCK, CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
			else
				return CreateByGrade(CItemSubOptionBase.eItemOption.SPEED, CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
		}
		else
		{
			if(firstOption != CItemSubOptionBase.eItemOption.SPEED)
				return CreateByGrade(CItemSubOptionBase.eItemOption.SPEED, CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
			else
				return CreateByGrade(CItemSubOptionBase.eItemOption.STRONG, CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
		}

	}

	/// <summary>
	/// Rolls a weapon's second option, trying POWER, CRIDAMAGE, CRICHANCE, DAMAGE, LUCKY and SPEED
	/// in turn at 50% each, always at UNIQUE grade. SPEED is both last in the walk and the
	/// fallback, so it comes out 1/32 of the time: 1/64 from the loop plus 1/64 from the fallback.
	/// </summary>
	static public CItemSubOptionBase CreateWeaponSecondOption(int itemlevel)
	{
		for(int i = (int)(CItemSubOptionBase.eItemOption.POWER) ; i <= (int)(CItemSubOptionBase.eItemOption.SPEED); i++)
		{
			if(Random.Range(0,100) < 50)
			{
				return CreateByGrade((CItemSubOptionBase.eItemOption)(i),CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
			}
		}
		return CreateByGrade(CItemSubOptionBase.eItemOption.SPEED, CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
	}
	/// <summary>
	/// Rolls a weapon's first option from STUN through ONEKILL in enum order, always at UNIQUE
	/// grade. All eight checks fail about 51% of the time (0.9^5 × 0.95^3), so STUN, which is both
	/// first and the fallback, comes out about 61% of the time.
	/// </summary>
	static public CItemSubOptionBase CreateWeaponFirstOption(int itemlevel)
	{
		for(int i = (int)(CItemSubOptionBase.eItemOption.STUN) ; i <= (int)(CItemSubOptionBase.eItemOption.ONEKILL); i++)
		{
            // Reset on each pass so that the lowered 5% applies only to BLOODSUCKING, ONEKILL and
            // SLEEP.
            int chance = 10;
            if (i == (int)(CItemSubOptionBase.eItemOption.BLOODSUCKING) || i == (int)(CItemSubOptionBase.eItemOption.ONEKILL) || i == (int)(CItemSubOptionBase.eItemOption.SLEEP))
                chance = 5;
			if(Random.Range(0,100) < chance)
			{
				return CreateByGrade((CItemSubOptionBase.eItemOption)(i),CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
			}
		}
		return CreateByGrade(CItemSubOptionBase.eItemOption.STUN, CCSVDataLoader.eItemGrade.UNIQUE,itemlevel);
	}

	/// <summary>
	/// Rolls the value for one option kind and wraps it in its subclass. Item level affects only
	/// DAMAGE, DEFENCE and HEALTH. Most kinds double the rolled value for UNIQUE grade, but
	/// BLOODSUCKING and ONEKILL ignore grade.
	/// </summary>
	static public CItemSubOptionBase CreateByGrade(CItemSubOptionBase.eItemOption type, CCSVDataLoader.eItemGrade grade, int itemLevel)
	{
		// Level is doubled before use, so level 5 feeds 10 into the ranges below.
		itemLevel *= 2;
		float val = 0.0f;
		switch(type)
		{
		case CItemSubOptionBase.eItemOption.STUN:
			// The upper bound is exclusive, so this rolls 3 to 7, which becomes 6 to 14 in steps
			// of 2 for UNIQUE.
			val = (float)(Random.Range(3,8));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CStunChanceOption(val);
		case CItemSubOptionBase.eItemOption.GEM:
			val = (float)(Random.Range(1,4));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CGemChanceOption(val);
		case CItemSubOptionBase.eItemOption.SLEEP:
			val = (float)(Random.Range(3,5));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CSleepChanceOption(val);
		case CItemSubOptionBase.eItemOption.SUPER:
			val = (float)(Random.Range(1,3));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CSupperAttackChanceOption(val);
		case CItemSubOptionBase.eItemOption.POTION:
			val = (float)(Random.Range(3,5));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CPotionChanceOption(val);
		case CItemSubOptionBase.eItemOption.BLEEDING:
			val = (float)(Random.Range(3,9));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CBleedingChanceOption(val);
		case CItemSubOptionBase.eItemOption.BLOODSUCKING:
			// These two are rolled without the grade bonus: 1 to 3 here and 1 to 2 for ONEKILL.
			return new CBloodSuckingOption((float)(Random.Range(1,4)));
		case CItemSubOptionBase.eItemOption.ONEKILL:
			return new COnekillChanceOption((float)(Random.Range(1,3)));
		case CItemSubOptionBase.eItemOption.POWER:
			val = (float)(Random.Range(3,9));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CPowerOption(val);
		case CItemSubOptionBase.eItemOption.CRIDAMAGE:
			// Rolls 20 to 49, or 40 to 98 in steps of 2 for UNIQUE.
			val = (float)(Random.Range(20,50));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CCriDamageOption(val);
		case CItemSubOptionBase.eItemOption.CRICHANCE:
			val = (float)(Random.Range(1,6));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CCriChanceOption(val);
		case CItemSubOptionBase.eItemOption.DAMAGE:
			// With itemLevel 10 (level 5), Random.Range(20, 31) gives 20 to 30, or 40 to 60 for
			// UNIQUE.
			val = (float)(Random.Range(itemLevel * 2,itemLevel * 3 + 1));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CDamageOption(val);
		case CItemSubOptionBase.eItemOption.LUCKY:
			val = (float)(Random.Range(3,9));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CLuckyOption(val);
		case CItemSubOptionBase.eItemOption.SPEED:
			val = (float)(Random.Range(20,40));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CSpeedOption(val);
		case CItemSubOptionBase.eItemOption.DEFENCE:
			// With itemLevel 10 the bound is (int)16.0 = 16, giving 10 to 15. The doubling above
			// keeps itemLevel even, so itemLevel * 1.5 is already whole and the cast loses
			// nothing.
			val = (float)(Random.Range(itemLevel * 1,(int)(itemLevel * 1.5f + 1)));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CDefencOptione(val);
		case CItemSubOptionBase.eItemOption.AGILITY:
			val = (float)(Random.Range(1,6));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CAgilityOption(val);
		case CItemSubOptionBase.eItemOption.STRONG:
			val = (float)(Random.Range(10,21));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CStrongOption(val);
		case CItemSubOptionBase.eItemOption.HEALTH:
			// With itemLevel 10, Random.Range(20, 41) gives 20 to 40, doubled for UNIQUE. Level 0
			// gives Random.Range(0, 1), which is always 0.
			val = (float)(Random.Range(itemLevel * 2,itemLevel * 4 + 1));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CHealthOption(val);
		case CItemSubOptionBase.eItemOption.THORNS:
			val = (float)(Random.Range(2,4));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CThornsOption(val);
		case CItemSubOptionBase.eItemOption.BLOCK:
			// Rolls 5 to 14, so the UNIQUE shield fallback in CreateArmorOption gives 10 to 28.
			val = (float)(Random.Range(5,15));
			if(grade == CCSVDataLoader.eItemGrade.UNIQUE)
				val *= 2;
			return new CBlockOption(val);
		}
		// Reached for NONE or any value without a case, so callers receive null.
		return null;
	}
	/// <summary>
	/// Rebuilds an option from an explicit type and value, such as the pair Save writes, with no
	/// rolling or grade scaling. NONE or a type without a case yields null.
	/// </summary>
	static public CItemSubOptionBase CreateByOptionType(CItemSubOptionBase.eItemOption type, float Value)
	{
		switch(type)
		{
		case CItemSubOptionBase.eItemOption.STUN:
			return new CStunChanceOption(Value);
		case CItemSubOptionBase.eItemOption.GEM:
			return new CGemChanceOption(Value);
		case CItemSubOptionBase.eItemOption.SLEEP:
			return new CSleepChanceOption(Value);
		case CItemSubOptionBase.eItemOption.SUPER:
			return new CSupperAttackChanceOption(Value);
		case CItemSubOptionBase.eItemOption.POTION:
			return new CPotionChanceOption(Value);
		case CItemSubOptionBase.eItemOption.BLEEDING:
			return new CBleedingChanceOption(Value);
		case CItemSubOptionBase.eItemOption.BLOODSUCKING:
			return new CBloodSuckingOption(Value);
		case CItemSubOptionBase.eItemOption.ONEKILL:
			return new COnekillChanceOption(Value);
		case CItemSubOptionBase.eItemOption.POWER:
			return new CPowerOption(Value);
		case CItemSubOptionBase.eItemOption.CRIDAMAGE:
			return new CCriDamageOption(Value);
		case CItemSubOptionBase.eItemOption.CRICHANCE:
			return new CCriChanceOption(Value);
		case CItemSubOptionBase.eItemOption.DAMAGE:
			return new CDamageOption(Value);
		case CItemSubOptionBase.eItemOption.LUCKY:
			return new CLuckyOption(Value);
		case CItemSubOptionBase.eItemOption.SPEED:
			return new CSpeedOption(Value);
		case CItemSubOptionBase.eItemOption.DEFENCE:
			return new CDefencOptione(Value);
		case CItemSubOptionBase.eItemOption.AGILITY:
			return new CAgilityOption(Value);
		case CItemSubOptionBase.eItemOption.STRONG:
			return new CStrongOption(Value);
		case CItemSubOptionBase.eItemOption.HEALTH:
			return new CHealthOption(Value);
		case CItemSubOptionBase.eItemOption.THORNS:
			return new CThornsOption(Value);
		case CItemSubOptionBase.eItemOption.BLOCK:
			return new CBlockOption(Value);
		}
		return null;


	}


}
