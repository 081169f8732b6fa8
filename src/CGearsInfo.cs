/*
 * Holds one piece of hero gear: its grade, slot, catalog index, upgrade count, price, selection
 * flag and rolled sub-options. The grade-based constructor rolls sub-options through
 * CItemSubOptionFactory, and GetOptions turns the gear into stat values using CDataManager's
 * upgrade table. Save and Load write and read the same field order, so the writer and reader must
 * change together.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CGearsInfo {
    /// <summary>
    /// Stat kinds queried by GetOptions; MAX follows the last stat and equals 10.
    /// </summary>
    public enum eOptions 
	{
		ATTACK 		= 0, 
		DEFENCE		= 1,
		CRITICAL	= 2,
		HEALTH		= 3,
		SPEED 		= 4, 
		AGILITY		= 5,
		LUCKY		= 6,
		POWER		= 7,
		BOLCK		= 8,
		STRONG		= 9,
		
		MAX     
	};
	public CCSVDataLoader.eItemGrade 	m_Grade;
	public CHeroInfo.eGears				m_Type;

	public int 						m_Idx;
	public int						m_UpgradeCnt;
	public int						m_Price;

	public bool						m_bIsSelected;

	/// <summary>
	/// Filled by the grade constructor or by Load. Each entry's type and value are what gets saved.
	/// </summary>
	public List<CItemSubOptionBase>	m_SubOptions = new List<CItemSubOptionBase>();	// 장비 뽑을때의 추가옵션

	public CGearsInfo()
	{

	}
	// 아이템 추가옵션 추가 처리
	public CGearsInfo(CHeroInfo.eGears type, CCSVDataLoader.eItemGrade grade, int idx, int itemLevel, int price)
	{
		m_Price = price;

		// Set.
		m_Grade	= grade;
		m_Type	= type;
		m_Idx	= idx;

		// Only RARE and UNIQUE grades get sub-options; any other grade leaves the list empty.
		if (grade == CCSVDataLoader.eItemGrade.RARE)
		{
			if (type == CHeroInfo.eGears.WEAPON) {
				m_SubOptions.Add( CItemSubOptionFactory.CreateWeaponSecondOption(itemLevel));
			}
			else {
				m_SubOptions.Add( CItemSubOptionFactory.CreateArmorOption(grade, itemLevel, (type == CHeroInfo.eGears.SHIELD), CItemSubOptionBase.eItemOption.NONE ));
			}
		}
		else if (grade == CCSVDataLoader.eItemGrade.UNIQUE)
		{
			if (type == CHeroInfo.eGears.WEAPON) {
				m_SubOptions.Add( CItemSubOptionFactory.CreateWeaponFirstOption(itemLevel));
				m_SubOptions.Add( CItemSubOptionFactory.CreateWeaponSecondOption(itemLevel));
			}
			else {
				// The first roll is kept in a local so its type can be passed to the second roll
				// below.
				CItemSubOptionBase option = CItemSubOptionFactory.CreateArmorOption(grade, itemLevel, (type == CHeroInfo.eGears.SHIELD), CItemSubOptionBase.eItemOption.NONE );
				
				m_SubOptions.Add(option);
				m_SubOptions.Add( CItemSubOptionFactory.CreateArmorOption(grade, itemLevel, (type == CHeroInfo.eGears.SHIELD), option.m_Type ));
			}
		}
	}

	// 아이템 추가옵션 이름 반환.
	public string GetSubOptionStr()
	{
		string szTmpString = string.Empty;

		for( int i=0; i<m_SubOptions.Count; i++ )
		{
			// Each string is followed by a space, so a non-empty result ends with a trailing
			// space, and gear with no options gives an empty string.
			szTmpString += m_SubOptions[i].GetString() + " ";
		}

		return szTmpString;
	}

	// 현재 장비의 스펙에 따라 반환 처리.
	public int GetOptions(CGearsInfo.eOptions type, CHeroInfo.eGears gear)
    {
        int optionNum = 0;

		// Unselected gear contributes 0 to every stat.
		if( m_bIsSelected == false )
		{
			return optionNum;
		}

		// The catalog row is found by grade, type and idx, then resolved at the current upgrade
		// count.
		CDataManager.CItemUpgradeInfo item = CDataManager.Instance.GetCurItemInfo(
			CDataManager.Instance.GetItemByIdx(m_Grade, m_Type, m_Idx), m_UpgradeCnt);

		// The table column depends on the slot in the gear argument, not m_Type. For WEAPON,
		// ATTACK takes firstValue, POWER takes secValue and CRITICAL takes thirdValue. Any other
		// slot gives DEFENCE from firstValue and HEALTH from secValue. SPEED and LUCKY give 0 for
		// every slot.
		switch (type) {
		case CGearsInfo.eOptions.ATTACK:
			{
				if (gear == CHeroInfo.eGears.WEAPON)
				{
					optionNum += item.firstValue;
				}
			}
			break;

		case CGearsInfo.eOptions.DEFENCE:
			{
				if (gear != CHeroInfo.eGears.WEAPON)
				{
					optionNum += item.firstValue;
				}
			}
			break;

		case CGearsInfo.eOptions.CRITICAL:
			{
				if (gear == CHeroInfo.eGears.WEAPON)
				{
					optionNum += (item.thirdValue);
				}
			}
			break;

		case CGearsInfo.eOptions.HEALTH:
			{
				if (gear != CHeroInfo.eGears.WEAPON)
				{
					optionNum += (item.secValue);
				}
			}
			break;

		case CGearsInfo.eOptions.SPEED:
			{
				
			}
			break;

		case CGearsInfo.eOptions.AGILITY:
			{
				if (gear == CHeroInfo.eGears.HELMET)
				{
					optionNum += (item.thirdValue);
				}
			}
			break;


		case CGearsInfo.eOptions.LUCKY:
			{
				
			}
			break;

		case CGearsInfo.eOptions.BOLCK:
			{
				if (gear == CHeroInfo.eGears.SHIELD)
				{
					optionNum += (item.thirdValue);
				}
			}
			break;


		case CGearsInfo.eOptions.POWER:
			{
				if (gear == CHeroInfo.eGears.WEAPON)
				{
					optionNum += (item.secValue);
				}
			}
			break;

		case CGearsInfo.eOptions.STRONG:
			{
				if (gear == CHeroInfo.eGears.AROMR)
				{
					optionNum += (item.thirdValue);
				}
			}
			break;
		}

        return optionNum;
    }

	/// <summary>
	/// Writes the same field order as the binary Save. m_Price is not stored by either.
	/// </summary>
	public void Save( ref string fp )
	{
		CGameData.AddString( ref fp, m_Idx, true );
		CGameData.AddString( ref fp, (int)m_Grade, true );
		CGameData.AddString( ref fp, (int)m_Type, true  );
		CGameData.AddString( ref fp, m_UpgradeCnt, true );
		CGameData.AddString( ref fp, m_bIsSelected, true );

		CGameData.AddString( ref fp, m_SubOptions.Count, true );
		for( int i=0; i<m_SubOptions.Count; i++ )
		{
			CGameData.AddString( ref fp, (int)m_SubOptions[i].m_Type, true );
			CGameData.AddString( ref fp, m_SubOptions[i].m_Value, true );
		}
	}

	
	public void Save(BinaryWriter fp)
	{
		fp.Write( m_Idx );
		fp.Write( (int)m_Grade );
		fp.Write( (int)m_Type );
		fp.Write( m_UpgradeCnt );
		fp.Write( m_bIsSelected );

		fp.Write( m_SubOptions.Count );
		for( int i=0; i<m_SubOptions.Count; i++ )
		{
			fp.Write( (int)m_SubOptions[i].m_Type );
			fp.Write( m_SubOptions[i].m_Value );
		}
	}
	
	/// <summary>
	/// Sub-options are appended without clearing the list first, so call this on an instance built
	/// with the default constructor. m_Price is not restored.
	/// </summary>
	public void Load(BinaryReader fp)
	{
		m_Idx			= fp.ReadInt32();
		m_Grade			= (CCSVDataLoader.eItemGrade)fp.ReadInt32();
		m_Type			= (CHeroInfo.eGears)fp.ReadInt32();
		m_UpgradeCnt	= fp.ReadInt32();
		m_bIsSelected	= fp.ReadBoolean();

		int nCnt = fp.ReadInt32();
		for( int i=0; i<nCnt; i++ )
		{
			int optionType = fp.ReadInt32();
			float optionValue = fp.ReadSingle();

			// Each option is rebuilt from its stored type and value rather than rolled again.
			m_SubOptions.Add( CItemSubOptionFactory.CreateByOptionType((CItemSubOptionBase.eItemOption)optionType, optionValue) );
		}
	}	
};
