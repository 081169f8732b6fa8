/*
 * Writes one owned pet as a binary record and reads it back: index, grade as Int32, upgrade count,
 * selected flag, option count, then each option; Load must read in the order Save writes.
 */
using System.Collections.Generic;
using System.IO;

// A pet the player owns: which pet of the table, its grade, upgrades, options and whether it is equipped.
public class CPetInfo
{
	public int m_Idx;
	public CCSVDataLoader.eItemGrade m_Grade;
	public int m_UpgradeCnt;
	public bool m_bIsSelected;
	public List<CPetOptionBase> m_Options = new List<CPetOptionBase>();

	public void Save(BinaryWriter fp)
	{
		fp.Write(m_Idx);
		fp.Write((int)m_Grade);
		fp.Write(m_UpgradeCnt);
		fp.Write(m_bIsSelected);
		fp.Write(m_Options.Count);
		for (int n = 0; n < m_Options.Count; ++n)
			m_Options[n].Save(fp);
	}

	public void Load(BinaryReader fp)
	{
		m_Idx = fp.ReadInt32();
		m_Grade = (CCSVDataLoader.eItemGrade)fp.ReadInt32();
		m_UpgradeCnt = fp.ReadInt32();
		m_bIsSelected = fp.ReadBoolean();
		// Cleared first so a reused object's old options are replaced, not appended to.
		m_Options.Clear();
		int nCnt = fp.ReadInt32();
		for (int n = 0; n < nCnt; ++n)
		{
			int nValue = fp.ReadInt32();
			CPetOptionBase option = CPetDataManager.Instance.CreatePetOption((CPetOptionBase.ePetOption)fp.ReadInt32(), nValue);
			option.m_Value = nValue;
			m_Options.Add(option);
		}
	}
}
