/*
 * Lazy singleton over the in-app billing plugin. Init passes the license key, queries inventory
 * for the listed SKUs and subscribes the failure handler; each further Init call adds another
 * subscription. Each purchase stores the caller's callback and leaves exactly one success handler
 * attached. BuyItem consumes the product after success so it can be bought again, while
 * BuyItemNoConsume leaves it owned. Only the latest callback is kept, so it answers for whichever
 * purchase finishes.
 */
using UnityEngine;
using System;
using Prime31;

public class CBillingManager {

	static CBillingManager m_Instacne;
	public Action<bool> m_SuccessCallback;

	string m_BillingKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	string[] skus = {"gem1000",
									"gem5000",
									"gem10000",
									"gem50000",
									"gem100000",
									"rune1000",
									"rune5000",
									"rune10000",
									"spider100",
									"spider",
									};


	public CBillingManager()
	{
	}

	public static CBillingManager Instance
	{
		get
		{
			if(m_Instacne == null)
				m_Instacne = new CBillingManager();
			return m_Instacne;
		}
	}
	public void Init()
	{
		GoogleIAB.init(m_BillingKey);

	 
		GoogleIAB.queryInventory( skus );

	 
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void Start () 
	{
	 
	}
  
	public void BuyItemNoConsume(string id, Action<bool> call)
	{
		m_SuccessCallback = call;
		// Removing both handlers before adding one keeps a single success handler, whichever
		// purchase style ran last; removing an absent handler from an event does nothing.
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEventNoConsume;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEventNoConsume;
		GoogleIAB.purchaseProduct (id);
	}
	public void BuyItem(string id, Action<bool> call)
	{
		CGoogleAnalyticsManager.Instance.SendEvent("결제시작", id);
		m_SuccessCallback = call;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEventNoConsume;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIAB.purchaseProduct (id);
	}
	  
	void purchaseSucceededEventNoConsume(GooglePurchase purchase)
	{
		if(m_SuccessCallback != null)
			m_SuccessCallback(true);
	}
	  
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		if(m_SuccessCallback != null)
			m_SuccessCallback(true);
		// Consumption follows the success callback, so the caller hears of the purchase before the
		// product is consumed.
		GoogleIAB.consumeProduct (purchase.productId);
	}

	void purchaseFailedEvent(string error, int response)
	{
		if(m_SuccessCallback != null)
			m_SuccessCallback(false);

		CGoogleAnalyticsManager.Instance.SendEvent("결제실패", error);

		if(CGameData.Instance.m_bIsKorean)
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
				CNormalPopup.eType.OK,
				"결제 실패", null);
		}
		else
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
				CNormalPopup.eType.OK,
				"fail payment", null);
		}
	}
	
	
}
