// Stand-in for the Prime31 Google IAB plugin's result types (GooglePurchase, GoogleSkuInfo): only the members the game reads.
using System;

/// <summary> A purchase the player owns (stand-in). </summary>
public class GooglePurchase
{
	public string productId { get; private set; }

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}

	public override string ToString() { return "GooglePurchase " + productId; }
}

/// <summary> The store's details of a product on offer (stand-in). </summary>
public class GoogleSkuInfo
{
	public string productId { get; private set; }
	/// <summary> The price as the store shows it, e.g. "$0.99". </summary>
	public string price { get; private set; }
	/// <summary> The price in millionths of the currency unit, e.g. 990000 for "$0.99". </summary>
	public long priceAmountMicros { get; private set; }

	public GoogleSkuInfo(string productId, string price, long priceAmountMicros)
	{
		this.productId = productId;
		this.price = price;
		this.priceAmountMicros = priceAmountMicros;
	}

	public override string ToString() { return "GoogleSkuInfo " + productId + " " + price; }
}
