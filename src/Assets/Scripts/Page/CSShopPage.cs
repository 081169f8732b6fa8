using UnityEngine;

// The special page's first page, the gem shop: CCostumePage's items (gem boxes, the box for an ad, gold for gems), set up by the special page.
public class CSShopPage : CCostumePage
{
	public static new CSShopPage Instance;

	void Awake()
	{
		Instance = this;
	}

	// m_Buttons: the CShopItem3 boxes, then the CShopItem1_1 ad box (CheckHaveEnoughMoney leaves it out: it costs no gem).
	public void Init()
	{
		for (int i = 0; i < m_Buttons.Length - 1; i++)
		{
			m_Buttons[i].GetComponent<CShopItem3>().Init();
		}
		m_Buttons[m_Buttons.Length - 1].GetComponent<CShopItem1_1>().Init();
		m_GoldItem.GetComponent<CShopItem2>().Init();
		SetLanguage();
	}

	public void ChangeLanEvent()
	{
		Init();
	}
}
