/*
 * Finds the page component on the scene object named "2page" the first time it is asked for. On
 * start it refreshes whether the shop items on the page are affordable.
 */
using UnityEngine;

public class CCostumePage : MonoBehaviour
{
	private static CCostumePage m_Instance;
	public GameObject[] m_Buttons;
	public GameObject		m_GoldItem;
	
	public static CCostumePage Instance {
		get {
			// The lookup is cached only after it succeeds. If the object is absent, the getter
			// returns null and searches again on the next access.
			if (m_Instance == null)
			{
				GameObject pageObj = GameObject.Find("2page");
				if (pageObj == null)
				{
					return null;
				}
				m_Instance = pageObj.GetComponent<CCostumePage>();
			}
			return m_Instance;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		SetLanguage();
		CheckHaveEnoughMoney();
	}
	
	// Update is called once per frame
	void Update ()
	{			
	}
	
	public void CheckHaveEnoughMoney()
	{
		for( int i = 0; i < m_Buttons.Length -1; i++)
			m_Buttons[i].GetComponent<CShopItem3>().CheckHaveEnoughMoney();
		m_GoldItem.GetComponent<CShopItem2>().CheckHaveEnoughMoney();
	}
	
	public virtual void SetLanguage()
	{
		
	}
}
