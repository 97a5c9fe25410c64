using UnityEngine;

/// <summary>
/// Every field is readonly, so changing a pack means building a new PackAttrs.
/// </summary>
public struct PackAttrs
{
    public readonly PackID ID;
    public readonly string productID;
    public readonly int ammount;
    public readonly float price; // Not including tax.
    public readonly string priceText; // In American dollars or whatever the currency is.

    public PackAttrs(PackID ID, string productID, int ammount, float price, string priceText)
    {
        this.ID = ID;
        this.productID = productID;
        this.ammount = ammount;
        this.price = price;
        this.priceText = priceText;
    }
}
