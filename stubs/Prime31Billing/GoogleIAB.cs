// Stand-in for the Prime31 Google IAB plugin's GoogleIAB (Google Play in-app billing): no store, no payment.
// init answers billing supported; queryInventory answers no purchases and the details of the asked ids found in
// store_prices.txt (embedded in this assembly); purchaseProduct answers that nothing was paid; consumeProduct does nothing.
// Each answer comes at the start of the next frame, through GoogleIABManager's events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class GoogleIAB
{
	/// <summary> The response code of an unpaid purchase: Google Play's plain "error" (neither 0, success, nor 7, already owned). </summary>
	public const int unpaidResponse = 6;
	public const string unpaidMessage = "Payment not made: the stand-in store takes no payment";

	private const string priceListResource = "store_prices.txt";
	private static Dictionary<string, GoogleSkuInfo> priceList;
	// purchase requests still waiting for their answer
	private static List<string> openPurchases = new List<string>();

	public static void init(string publicKey)
	{
		UnityEngine.Engine.NextFrame(GoogleIABManager.RaiseBillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
		if (skus != null)
		{
			foreach (string sku in skus)
			{
				GoogleSkuInfo info;
				if (sku != null && GetPriceList().TryGetValue(sku, out info)) { found.Add(info); }
			}
		}
		UnityEngine.Engine.NextFrame(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), found));
	}

	public static void purchaseProduct(string sku)
	{
		openPurchases.Add(sku);
		UnityEngine.Engine.NextFrame(() =>
		{
			// a test may have answered this purchase already
			if (!openPurchases.Remove(sku)) { return; }
			UnityEngine.Engine.Print("STORE: purchase of " + sku + " not paid");
			GoogleIABManager.RaisePurchaseFailed(unpaidMessage, unpaidResponse);
		});
	}

	public static void consumeProduct(string sku)
	{
	}

	internal static void AnswerOpenPurchases(string sku)
	{
		openPurchases.RemoveAll(open => open == sku);
	}

	private static Dictionary<string, GoogleSkuInfo> GetPriceList()
	{
		if (priceList == null) { priceList = LoadPriceList(); }
		return priceList;
	}

	// Lines of "productId price", e.g. "hf2iapnoads	$2.99"; '#' starts a comment.
	private static Dictionary<string, GoogleSkuInfo> LoadPriceList()
	{
		Dictionary<string, GoogleSkuInfo> list = new Dictionary<string, GoogleSkuInfo>();
		Stream stream = typeof(GoogleIAB).Assembly.GetManifestResourceStream(priceListResource);
		if (stream == null)
		{
			UnityEngine.Engine.Print("STORE: price list " + priceListResource + " is missing from " + typeof(GoogleIAB).Assembly.GetName().Name);
			return list;
		}
		using (StreamReader reader = new StreamReader(stream))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) { continue; }
				string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				decimal amount;
				if (parts.Length != 2 || !decimal.TryParse(parts[1].TrimStart('$'), NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
				{
					UnityEngine.Engine.Print("STORE: skipping unreadable price list line: " + line);
					continue;
				}
				list[parts[0]] = new GoogleSkuInfo(parts[0], parts[1], (long)(amount * 1000000));
			}
		}
		return list;
	}
}
