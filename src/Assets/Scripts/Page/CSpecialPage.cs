/*
 * Tabbed page whose five tab buttons call SetCheck to show one entry of m_Pages and hide the rest;
 * Init only initializes the CSShopPage on page 0.
 */
using UnityEngine;

public class CSpecialPage : CBasePage 
{
	public GameObject[]		m_RadioButtons		= null;
	public GameObject[]		m_Pages				= null;
	/// <summary>
	/// Starts at -1 so the first SetCheck(0) from Start is not skipped by the early return.
	/// </summary>
	int						m_SelectedPageIdx	= -1;

	public CSpecialPage()
	{

	}

	public void CheckHaveEnoughMoney()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		SetCheck(0);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

public override void Init ()
	{
		m_Pages[0].GetComponent<CSShopPage>().Init();
	}

	void SetCheck( int idx )
	{
		// Reselecting the open tab returns early, so page 2's CResurrectionPage.Init runs only
		// when switching to it.
		if (m_SelectedPageIdx == idx)
		{
			return;
		}

		m_SelectedPageIdx = idx;

		for (int i = 0; i < m_Pages.Length; i++)
		{
			m_Pages[i].SetActive( idx == i );
		}

		if (2 == idx)
		{
			m_Pages[2].GetComponent<CResurrectionPage>().Init();
		}
	}

	public void BntClick1()
	{
		SetCheck(0);
	}
	
	public void BntClick2()
	{
		SetCheck(1);
	}
	
	public void BntClick3()
	{
		SetCheck(2);
		// Runs on every click of this tab, even when tab 2 was already open.
		CStaticValues.m_ResurrectionPage.CheckHaveEnoughPoint();
	}

	public void BntClick4()
	{
		SetCheck(3);
	}

	public void BntClick5()
	{
		SetCheck(4);
	}
}
