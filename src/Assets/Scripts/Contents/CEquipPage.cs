/*
 * Shows one equipment sub-page at a time, switched by toggle callbacks that map each category to a
 * page index. Init sets each page's item count and builds page 0 up front; other pages run their
 * own Init the first time they are selected.
 */
using UnityEngine;

public class CEquipPage : CBasePage 
{
	public GameObject[]		m_RadioButtons		= null;

	public GameObject[]		m_Pages				= null;

	public CEquipPage()
	{

	}

	int						m_SelectedPageIdx	= 0;

	bool[]					m_bIsInstalled		= null;

	public override void Init ()
	{
		m_SelectedPageIdx = 0;

		m_bIsInstalled		= new bool[m_Pages.Length];
		// Page 0 is built in Init below, so marking it here keeps SetCheck from building it again.
		m_bIsInstalled[0]	= true;

		for (int i = 0; i < m_Pages.Length; i++)
		{
			m_Pages[i].GetComponent<CEquipPageBase>().InitItemCnt(CHeroInfo.Instance.m_GearsList[i].Count);
			m_Pages[i].SetActive(0 == i);
		}

		// Page 4 lists pets, so this replaces the gear count the loop gave it.
		m_Pages[4].GetComponent<CEquipPageBase>().InitItemCnt(CHeroInfo.Instance.m_PetList.Count);
		m_Pages[0].GetComponent<CEquipPageBase>().Init();
	}

	public override void Hide ()
	{
		m_RadioButtons[0].GetComponent<UIToggle>().value = true;
	}

	void Update()
	{
	}

	void SetCheck( int idx )
	{
		if (m_SelectedPageIdx == idx)
		{
			return;
		}

		m_SelectedPageIdx = idx;

		for (int i = 0; i < m_Pages.Length; i++)
		{
			m_Pages[i].SetActive( idx == i );
		}

		// Each page is built only on its first selection; the flag stops repeat Init calls.
		if (!m_bIsInstalled[idx])
		{
			m_Pages[idx].GetComponent<CEquipPageBase>().Init();
			m_bIsInstalled[idx] = true;
		}
	}

	public void OnHelmetChecked()
	{
		SetCheck(1);
	}

	public void OnWeaponChecked()
	{
		SetCheck(0);
	}

	public void OnArmorChecked()
	{
		SetCheck(2);
	}

	public void OnShieldChecked()
	{
		SetCheck(3);
	}

	public void OnPetCkecked()
	{
		SetCheck(4);
	}
}
