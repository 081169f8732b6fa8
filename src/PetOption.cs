/*
 * Describes pet bonuses as an option kind plus an integer value, with one virtual getter per stat
 * that takes a level. The base returns 0 from every getter and an empty string from
 * ToString(level), so each subclass supplies only what its kind affects. Save writes the value and
 * then the type, both as ints.
 */
using UnityEngine;

public class CPetOptionBase
{
	public enum ePetOption{NONE = 0,THEME,AGILITY, ATTACK, DEFENCE, CRITICAL, CRIDAMAGE, GOLDCHANCE, BLOCK, HEALTH, SPEED, LUCKY,BLOCKMAX, BLOCKEFFECT, THORNS, AGILITYMAX, CRIMAX, SPEEDMAX, MOBWEAK,BLOODSUCKING,SUPERAGILITYMAX, SUPERCIRMAX, SUPERBLOCKMAX, SUPERMOBWEAK,GARBAGE ,MAX};

	public ePetOption m_Type;
	public int m_Value;
	/// <summary>
	/// Level treated as fully upgraded. Subclasses compare the level argument to it exactly, so
	/// only level 5 counts.
	/// </summary>
	protected int MAXUPGRADECNT = 5;
	public CPetOptionBase()
	{
	}
	virtual public int GetAgility(int level)
	{
		return 0;
	}
	virtual public int GetDamage(int level)
	{
		return 0;
	}
	virtual public int GetDefence(int level)
	{
		return 0;
	}
	virtual public int GetCritical(int level)
	{
		return 0;
	}	
	virtual public int GetCriDamage(int level)
	{
		return 0;
	}
	virtual public int GetGoldChance(int level)
	{
		return 0;
	}
	virtual public int GetBlock(int level)
	{
		return 0;
	}
	virtual public int GetHealth(int level)
	{
		return 0;
	}
	virtual public int GetSpeed(int level)
	{
		return 0;
	}
	virtual public int GetLucky(int level)
	{
		return 0;
	}
	virtual public int GetCriMax(int level)
	{
		return 0;
	}
	virtual public int GetBlockMax(int level)
	{
		return 0;
	}
	virtual public int GetSpeedMax(int level)
	{
		return 0;
	}
	virtual public int GetAgilityMax(int level)
	{
		return 0;
	}
	virtual public int GetBloodSucking(int level)
	{
		return 0;
	}
	virtual public int GetBlockEffect(int level)
	{
		return 0;
	}
	virtual public int GetThorns(int level)
	{
		return 0;
	}
	virtual public int GetMobWeak(int level)
	{
		return 0;
	}
	/// <summary>
	/// This is an overload taking a level, not an override of object.ToString(). Calling ToString()
	/// with no argument still uses the object version.
	/// </summary>
	virtual public string ToString(int level)
	{
		return string.Empty;
	}
	virtual public int GetGarbage(int level)
	{
		return 0;
	}
	/// <summary>
	/// Unlike the item sub-option Save, m_Value here is an int, so each record is two 4-byte ints.
	/// </summary>
	public void Save(System.IO.BinaryWriter fp)
	{
		fp.Write(m_Value);
		fp.Write((int)(m_Type));
	}

}

public class CPetGarbage : CPetOptionBase
{
	public CPetGarbage()
	{
		m_Type = ePetOption.GARBAGE;
	}
	/// <summary>
	/// Returns 2 only at exactly level 5, and 1 at every other level, including any level above 5.
	/// </summary>
	override public int GetGarbage(int level)
	{
		if(level == MAXUPGRADECNT)
			return 2;
		else
			return 1;
	}
	/// <summary>
	/// The text tiers follow the same test as GetGarbage: one wording for level 5, the other for
	/// every other level.
	/// </summary>
	override public string ToString(int level)
	{
		if(CGameData.Instance.m_bIsKorean == true)
		{
			if(level == MAXUPGRADECNT)
				return "에픽아이템만 보관";
			else
				return "노말아이템삭제";
		}
		else
		{
			if(level == MAXUPGRADECNT)
				return "Delete Rare and Normal items";
			else
				return "Delete Normal Items";
		}
	}
}
