/*
 * Runs the pack shop. Start builds one ButtonData per pack and exposes the scene's buttons through
 * static fields. The static Display methods then switch every pack between flies and gems, show or
 * hide each button, pick which of the first two slots is visible and refresh prices. ButtonData
 * holds a pack's text for both currencies and forwards amount, price and product lookups to
 * IapManager using its current currency and IAP index. All of this is static, so Start must have
 * run before any other static call.
 */
using UnityEngine;

public class PackManager : MonoBehaviour 
{
	
	public static Currency currencyDisplayed
	{
		get;
		private set;
	}
	
	public Renderer gemInfoRenderer;
	
	public static PackButton[] buttons;
	/// <summary>
	/// Sized to packsTotal, while LoadButtonData fills six entries and Display indexes one scene
	/// button per pack, so packsTotal and the array length must match that.
	/// </summary>
	public PackButton[] packButtons = new PackButton[GlobalSettings.packsTotal];
	
	public static hidable gemInfo;
	
	public static ButtonData[] buttonData;
	
	// Use this for initialization
	void Start () 
	{
		LoadButtonData();
		
		gemInfo = new hidable(true, gemInfoRenderer);
		buttons = packButtons;
		
		// Starting at Null means the first DisplayFlies or DisplayGems call is never skipped by
		// the same-currency check in Display.
		currencyDisplayed = Currency.Null;
		
	}
	
	public static void DisplayFlies()
	{
		Display(Currency.Flies);
	}

	public static void DisplayGems()
	{
		Display(Currency.Gems);
	}

	private static void Display(Currency currency)
	{
		// Asking for the currency already shown does nothing, including no price refresh.
		if(currencyDisplayed == currency)
		{
			return;
		}
		
		currencyDisplayed = currency;
		
		bool gemMode = (currency == Currency.Gems);
		for(int i = 0; i < GlobalSettings.packsTotal; i++)
		{
			bool shown = true;
			if(gemMode)
			{
				// In gem mode only packs 0 to 3 are shown; with six packs, Mega and Ultra are
				// hidden.
				shown = (i <= 3);
				buttonData[i].FlagGems();
			}else
			{
				buttonData[i].FlagFlies();
			}
			
			if(shown)
			{
				Debug.Log("SHOWING BUTTON WITH PACK NUM:" + i);
				buttons[i].Show();
			}else
			{
				Debug.Log("HIDING BUTTON WITH PACK NUM:" + i);
				buttons[i].Hide();
			}
		}
		
		// Runs after the loop, so its choice overrides the visibility the loop gave to buttons 0
		// and 1.
		ChooseTopButton();
		
		RefreshPriceLabels(true);
		
		if(gemMode)
		{
			gemInfo.Show();
		}else
		{
			gemInfo.Hide();
		}
	}
	
	public static void RefreshPriceLabels(bool priceRefreshSuccessful = true)
	{
		//Refresh their prices.
		if(priceRefreshSuccessful)
		{
			// With false nothing is refreshed; otherwise every button, hidden ones too, re-reads
			// its price.
			for(int i = 0; i < buttons.Length; i++)
			{
				buttons[i].DisplayPrice();
			}
			
		}
	}
	
	private static void LoadButtonData()
	{
		buttonData = new ButtonData[GlobalSettings.packsTotal];
		
		// The second argument is the IAP index: -1 marks the rate-the-app entry and 0 to 4 the
		// purchasable packs.
		buttonData[0] = new ButtonData(0, -1, "Rate", "Rate App for", "Free Flies", "Have for free", "Because reasons", PackID.Rate);
		buttonData[1] = new ButtonData(1,  0, "Micro", "Micro Pack of", "Flies", "Micro Pack of", "Gems", PackID.Micro);
		buttonData[2] = new ButtonData(2,  1, "Mini",  "Mini Pack of", "Flies", "Mini Pack of", "Gems", PackID.Mini);
		buttonData[3] = new ButtonData(3,  2, "Big",   "Big Pack of", "Flies", "Big Pack of", "Gems", PackID.Big);
		buttonData[4] = new ButtonData(4,  3, "Mega",  "Mega Pack of", "Flies", "Mega Pack of", "Gems", PackID.Mega);
		buttonData[5] = new ButtonData(5,  4, "Ultra", "Ultra Pack of", "Flies", "Ultra Pack of", "Gems", PackID.Ultra);
	}
	
	public static void ChooseTopButton()
	{
		int rateIndex;
		int purchaseIndex;
		
		// Exactly one of buttons 0 and 1 ends up shown. Button 0 appears only with flies, an
		// unrated game and enableRateAppFlyPurchase equal to 1; in every other case button 1 is
		// shown and button 0 hidden.
		if(currencyDisplayed == Currency.Flies)
		{
			if(!GlobalSettings.GetHasRatedGame() && GlobalSettings.enableRateAppFlyPurchase == 1)
			{
				purchaseIndex = 0;
				rateIndex = 1;
			}else
			{
				purchaseIndex = 1;
				rateIndex = 0;
			}
		}else
		{
			purchaseIndex = 1;
			rateIndex = 0;
		}

		buttons[purchaseIndex].Show();
		buttons[rateIndex].Hide();
	}
	
	public static void Press(int buttonNum)
	{
		buttons[buttonNum].Press();
	}
	
	public static void Reset(int buttonNum)
	{
		buttons[buttonNum].Reset();
	}
	
	public static ButtonData GetData(int buttonNum)
	{
		return buttonData[buttonNum];
	}
	
	public class ButtonData
	{
		public readonly int ButtonNumber;
		public readonly int IapNumber;
		public readonly string Name;
		public readonly PackID PackId;

		public bool InGemMode
		{
			get; private set;
		}
		
		public Currency Currency
		{
			get ; private set;
		}
		
		private string flyDescriptionPart1;
		private string flyDescriptionPart2;

		private string gemDescriptionPart1;
		private string gemDescriptionPart2;
		
		private IapManager.IapType iapType;
		
		public ButtonData(int number,
		                   int iapNumber,
		                   string name,
		                   string flyDescriptionStringPart1, 
		                   string flyDescriptionStringPart2,
		                   string gemDescriptionStringPart1, 
		                   string gemDescriptionStringPart2,
		                   PackID packId
		)
		{
			ButtonNumber = number;
			Name = name;
			IapNumber = iapNumber;
			PackId = packId;
			
			flyDescriptionPart1 = flyDescriptionStringPart1;
			flyDescriptionPart2 = flyDescriptionStringPart2;
			
			gemDescriptionPart1 = gemDescriptionStringPart1;
			gemDescriptionPart2 = gemDescriptionStringPart2;
			
			// Every entry starts in fly mode.
			FlagFlies();
		}
		
		public string GetDescription(int descriptionPart)
		{
			if(InGemMode)
			{
				if(descriptionPart == 1)
				{
					return gemDescriptionPart1;
				}else
				{
					return gemDescriptionPart2;
				}
			}else
			{
				if(descriptionPart == 1)
				{
					return flyDescriptionPart1;
				}else
				{
					return flyDescriptionPart2;
				}
			}
		}
		
		/// <summary>
		/// Gem packs accept IAP indices 0 to 2 and fly packs 0 to 4. In gem mode Big (index 2) is
		/// the last valid pack; the rate entry (-1) is never valid.
		/// </summary>
		private bool IsPackValid()
		{
			if(InGemMode)
			{
				return IapNumber >= 0 && IapNumber <= 2;
			}
			
			return IapNumber >= 0 && IapNumber <= 4;
		}

		
		public string GetProductIdentifier()
		{
			if(IsPackValid())
			{
				return IapManager.GetIapProductIdentifier(iapType, IapNumber);
			}
			return null;
		}
		
		/// <summary>
		/// Example: the rate entry gives 1000 with flies and 1 with gems, while Mega in gem mode
		/// (index 3) fails the check and gives -1.
		/// </summary>
		public int GetAmmount()
		{
			//If this isn't an IAP button or it's the 'rate 4 flies' button then ammount is always -1
			if(IsPackValid())
			{
				return IapManager.GetIapNumber(iapType, IapNumber);
			}
			
			if(IapNumber == -1)
			{
				//Rating gets you 1000 flies or 1 gem
				return (InGemMode ? 1 : 1000);
			}
			
			return -1;
		}
		
		public string GetAmmountAsString()
		{
			return GetAmmount().ToString();
		}
		
		/// <summary>
		/// Returns null for an invalid pack other than the rate entry; PackButton.DisplayPrice then
		/// leaves its label unchanged.
		/// </summary>
		public string GetFormattedPrice()
		{
			if(IsPackValid())
			{
				return IapManager.GetIapFormattedPrice(iapType, IapNumber);
			}
			
			if(IapNumber == -1)
			{
				return "FREE";
			}

			return null;
		}
		
		/// <summary>
		/// -1 means no numeric price, which includes the free rate entry.
		/// </summary>
		public float GetNumericPrice()
		{
			if(IsPackValid())
			{
				return IapManager.GetIapNumericPrice(iapType, IapNumber);
			}
			return -1;
		}
		
		public bool IsBestValue()
		{
			if(IsPackValid())
			{
				return IapManager.IapIsBestValue(iapType, IapNumber);
			}
			
			return false;
		}
		
		/// <summary>
		/// Switches the text, reported currency and IapManager pack type together;
		/// PackManager.Display calls this or FlagGems on every entry before showing buttons.
		/// </summary>
		public void FlagFlies()
		{
			InGemMode = false;
			Currency = Currency.Flies;
			iapType = IapManager.IapType.FlyPack;
		}
		
		public void FlagGems()
		{
			InGemMode = true;
			Currency = Currency.Gems;
			iapType = IapManager.IapType.GemPack;
		}
	}
}
