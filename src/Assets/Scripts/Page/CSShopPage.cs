using UnityEngine;

// The first page of the special page: the gem shop.
public class CSShopPage : MonoBehaviour
{
	public static CSShopPage Instance;

	public void Init()
	{
		throw new System.NotImplementedException();
	}

	public void CheckHaveEnoughMoney()
	{
		throw new System.NotImplementedException();
	}

	public void ChangeLanEvent()
	{
		throw new System.NotImplementedException();
	}
}
