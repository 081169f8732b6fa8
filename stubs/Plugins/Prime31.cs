// Stand-in for Prime31's Google Play billing plug-in (Prime31): a purchase is printed and answered unpaid
// (purchaseFailedEvent) unless a test set GoogleIAB.TestSucceeds, then purchaseSucceededEvent.
using System;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; set; }
	}

	public static class GoogleIABManager
	{
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;

		internal static void PurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
		}

		internal static void PurchaseSucceeded(GooglePurchase purchase)
		{
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
		}
	}

	public static class GoogleIAB
	{
		public static bool TestSucceeds;

		public static void init(string publicKey)
		{
		}

		/// <summary>
		/// Queries nothing and raises no inventory event here.
		/// </summary>
		public static void queryInventory(string[] skus)
		{
		}

		public static void purchaseProduct(string sku)
		{
			if (TestSucceeds)
			{
				Engine.Print("[billing] purchase " + sku + ": paid");
				GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
			}
			else
			{
				Engine.Print("[billing] purchase " + sku + ": not paid");
				GoogleIABManager.PurchaseFailed("not paid", 1);
			}
		}

		/// <summary>
		/// Only prints here; no consume result event is raised.
		/// </summary>
		public static void consumeProduct(string sku)
		{
			Engine.Print("[billing] consumed " + sku);
		}
	}
}
