//One frog of the shop's catalogue, as GlobalSettings.GetFrogAttrs parses it from its strings.
public struct FrogAttrs
{
	/// <summary>
	/// Appended to the rounded saving percent to form the sale label, such as "15% OFF".
	/// </summary>
	const string savingStringEnd = "% OFF";
	
	public readonly int number;
	public readonly string name;
	public readonly string race;
	public readonly string genderString;
	public readonly string zodiacString;
	public readonly int genderInt;
	public readonly int zodiacInt;
	public readonly string descriptionWrapped;
	public readonly int descriptionWrappedWidth;
	public readonly string ability;
	public readonly bool hasAbility;
	
	public readonly int order;
	public readonly bool ordered;
	public readonly int offset;
	public readonly int offsetPara;
	/// <summary>
	/// A frog counts as valid only when its name was found and its price was both found and parsed.
	/// </summary>
	public readonly bool valid;
	
	//the price to pay now: the sale price while on sale
	public readonly int price;
	public readonly Currency currency;
	public readonly bool onSale;
	public readonly string saleSavingString;
	
	public readonly bool isNew;
	/// <summary>
	/// Unlike the readonly fields, ownership and the just-purchased flag can be changed after
	/// construction.
	/// </summary>
	public bool isOwned;
	public bool wasJustPurchased;
	
	public bool isGemPrice { get { return currency == Currency.Gems; } }
	public bool isFlyPrice { get { return currency == Currency.Flies; } }
	public bool isMystery { get { return currency == Currency.Mystery; } }
	public bool isUnownedMystery { get { return isMystery && !isOwned; } }
	
	public FrogAttrs(int number, string name, string origin, Gender gender, Zodiac zodiac, string info, string reason,
	                 int order, int offset, int offsetPara, int price, Currency currency, int salePrice, Currency saleCurrency, bool owned, bool isNew,
	                 bool thereIsAName, bool hasInfo, bool hasGender, bool hasZodiac, bool hasInfo1, bool hasAdvancement,
	                 bool hasOrder, bool hasOffset, bool offsetValid, bool hasPrice, bool priceParsed, bool foundSale, bool isOnSale)
	{
		this.number = number;
		this.name = name;
		race = origin;
		genderString = HelpString.FromCamelCase(gender.ToString(), false);
		zodiacString = zodiac.ToString();
		genderInt = (int)gender;
		zodiacInt = (int)zodiac;
		
		intString wrapped = HelpString.ToWrappedAndWidth(info, FrogPopup.descriptionLineWidth);
		descriptionWrapped = wrapped.valueString;
		descriptionWrappedWidth = wrapped.value;
		ability = reason;
		// The ability counts only when the advancement flag is set and the reason text is not
		// empty.
		hasAbility = hasAdvancement && !string.IsNullOrEmpty(reason);
		
		this.order = order;
		ordered = hasOrder;
		this.offset = offset;
		this.offsetPara = offsetPara;
		valid = thereIsAName && hasPrice && priceParsed;
		
		// A sale whose currency is anything other than Flies or Gems is ignored, so the normal
		// price stays.
		onSale = foundSale && isOnSale && (saleCurrency == Currency.Flies || saleCurrency == Currency.Gems);
		saleSavingString = null;
		if(onSale)
		{
			// A saving is shown only when both prices use the same currency. For example, price
			// 300 and sale 250 give 5000 / 300 = 16, rounded down to 15. With price 100 and sale
			// 97, the saving rounds to 0 and the label stays null.
			if(saleCurrency == currency && price > 0 && salePrice < price)
			{
				int percent = (price - salePrice) * 100 / price;
				percent -= percent % 5; //rounded down to fives, like FrogSaleOfferManager's saving
				if(percent > 0)
				{
					saleSavingString = percent + savingStringEnd;
				}
			}
			// The price and currency parameters are overwritten here, so the fields below store
			// the sale values.
			price = salePrice;
			currency = saleCurrency;
		}
		this.price = price;
		this.currency = currency;
		
		this.isNew = isNew;
		isOwned = owned;
		wasJustPurchased = false;
	}
}
