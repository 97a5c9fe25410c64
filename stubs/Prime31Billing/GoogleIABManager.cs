// Stand-in for the Prime31 Google IAB plugin's GoogleIABManager: the store's answers, as static events.
// Only GoogleIAB raises them, on the frame after a request; a purchase never succeeds unless a test calls RaisePurchaseSucceeded.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	/// <summary> For tests only: the store answers that productId was bought and paid for.
	/// Any purchase of it still waiting for an answer gets this one instead of its failure. </summary>
	public static void RaisePurchaseSucceeded(string productId)
	{
		GoogleIAB.AnswerOpenPurchases(productId);
		UnityEngine.Engine.Print("STORE: purchase of " + productId + " succeeded (raised by a test)");
		if (purchaseSucceededEvent != null) { purchaseSucceededEvent(new GooglePurchase(productId)); }
	}

	/// <summary> For tests only: the player cancels the purchase of productId in the store's dialog (Google Play's -1005, user cancelled).
	/// Any purchase of it still waiting for an answer gets this one instead of its failure. </summary>
	public static void RaisePurchaseCancelled(string productId)
	{
		GoogleIAB.AnswerOpenPurchases(productId);
		UnityEngine.Engine.Print("STORE: purchase of " + productId + " cancelled (raised by a test)");
		if (purchaseFailedEvent != null) { purchaseFailedEvent("User canceled.", -1005); }
	}

	/// <summary> For tests only: the store answers that the inventory could not be had. </summary>
	public static void RaiseQueryInventoryFailed(string error)
	{
		UnityEngine.Engine.Print("STORE: inventory query failed: " + error + " (raised by a test)");
		if (queryInventoryFailedEvent != null) { queryInventoryFailedEvent(error); }
	}

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null) { billingSupportedEvent(); }
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) { queryInventorySucceededEvent(purchases, skus); }
	}

	internal static void RaisePurchaseFailed(string error, int response)
	{
		if (purchaseFailedEvent != null) { purchaseFailedEvent(error, response); }
	}
}
