/*
 * Skill page that hands language setup, data refresh and affordability checks to the CSkillItem
 * component on each entry of m_Items.
 */
using UnityEngine;

public class CSkillPage : CBasePage 
{
	public GameObject[]		m_Items			= null;
	public GameObject		m_ScrollView	= null;

	public CSkillPage()
	{

	}

	public override void SetLanguage ()
	{
		for(int i = 0; i < m_Items.Length; i ++)
		{
			m_Items[i].GetComponent<CSkillItem>().SetLanguage();
		}
	}

	public override void Init ()
	{
		// Each time the page opens, springs the scroll view toward local position (0, 497) at
		// strength 8 and then refreshes every item's data.
		SpringPanel.Begin(m_ScrollView, new Vector3(0, 497), 8.0f);

		for (int i = 0; i < m_Items.Length; i++)
		{
			m_Items[i].GetComponent<CSkillItem>().SetData();
		}
	}

	public void CheckHaveEnoughMoney()
	{
		for (int i = 0; i < m_Items.Length; i++)
		{
			m_Items[i].GetComponent<CSkillItem>().CheckHaveEnoughMoney();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
