/*
 * Drives one shop button for a frog. Initialize builds the display groups and remembers the
 * button's resting position. Number reads the frog's entry in GlobalSettings.frogAttrs to set its
 * name, background, price, ribbon and icon. Refresh reruns Number for the same frog, Select and
 * DeSelect switch to and from the selected background, and Press and Reset swap to and from the
 * pressed look.
 */
using UnityEngine;

public class FrogButton : MonoBehaviour 
{
	const int frogsTotal = 64;

	// GUI TExt
	public TextMesh nameText;
		
	public Transform priceFlyGroup;
	public Transform priceGemGroup;
	public Transform priceMysteryGroup;
	
	public TextMesh priceFlyText;
	public TextMesh priceGemText;

	// Background Frames
	public MeshRenderer backgroundUnlocked;
	public MeshRenderer backgroundUnlockedSpecial;
	public MeshRenderer backgroundLocked;
	public MeshRenderer backgroundSelected;
	public MeshRenderer backgroundUnlockedPressed;
	public MeshRenderer backgroundUnlockedSpecialPressed;
	public MeshRenderer backgroundLockedPressed;
	public MeshRenderer backgroundSelectedPressed;

	// Sale and New Ribbons	
	public MeshRenderer ribbonOnSale;
	public MeshRenderer ribbonNew;

	// Icon Frame
	public MeshRenderer iconFrog;
		
	public Material greyedIconMaterial;
	public Material greyedBackgroundMaterial;

		
	static UnityEngine.Color greyedTextColor = new Color(0.5f, 0.5f, 0.5f);
	static UnityEngine.Color saleTextColor = new Color(0.75f, 0, 0);
	
	sequence price;
	sequence ribbon;
	hidable icon;
	sequence background;

	public int number { get; private set; }

	FrogAttrs frogData { get { return GlobalSettings.frogAttrs[number]; } } 
	
	public Vector3 positionDefault { get; private set; }
	
	public Currency currencyShown { get; private set; }
	
	public bool selected { get; private set;}
	private bool pressed = false;
	
	public void Initialize(int characterNumber)
	{
		// Order matters here: indices 0 to 3 are locked, unlocked, special and selected, and each
		// pressed variant sits four places after its normal frame.
		background = new sequence(
									new Component[] {backgroundLocked, 
													 backgroundUnlocked,
													 backgroundUnlockedSpecial,
													 backgroundSelected,
													 backgroundLockedPressed, 
													 backgroundUnlockedPressed,
													 backgroundUnlockedSpecialPressed,
													 backgroundSelectedPressed
													});
		
		ribbon = new sequence(
							true, 
							new Component[] {ribbonOnSale, ribbonNew}
		);
	
		price = new sequence(
							priceFlyGroup,
							priceGemGroup,
							priceMysteryGroup
		);
		
		currencyShown = Currency.Null;
		
		positionDefault = transform.localPosition;
		
		Number(characterNumber);
	}
	
	public void Number(int characterNumber)
	{
		number = characterNumber;
		
		// An index outside 0 to 63 is logged, and the method returns after storing the number,
		// leaving the rest of the button unchanged.
		if (!HelpProof.VerifyIndex(number, frogsTotal))
		{
			Debug.LogError(HelpProof.ErrorRange(number, "Frog Number", frogsTotal - 1));
			return;
		}

		nameText.text = frogData.name;
		Background();

		// Set currency and price text
		if (frogData.isOwned)
		{
			price.Hide();
			ribbon.Hide();
			currencyShown = Currency.Null;
		}
		else
		{
			// Price text is rebuilt only when the currency differs from the one already shown;
			// owned frogs reset currencyShown to Null, so a later unowned state redraws it.
			if (frogData.currency != currencyShown)
			{
				string priceString = frogData.price.ToString();
				int priceGroup;
				switch (frogData.currency)
				{
					case Currency.Flies:
						priceGroup = 0;
						priceFlyText.text = priceString;
						if (frogData.onSale) priceFlyText.color = saleTextColor;
					break;
					
					case Currency.Gems:
						priceGroup = 1;
						priceGemText.text = priceString;
						if (frogData.onSale) priceGemText.color = saleTextColor;
					break;
		
					// Mystery frogs show no price text; instead the icon, the locked background
					// and the name are greyed.
					case Currency.Mystery:
						priceGroup = 2;
						iconFrog.material = greyedIconMaterial;
						backgroundLocked.material = greyedBackgroundMaterial;
						nameText.color = greyedTextColor;
		
					break;
					
					default:
						priceGroup = -1;
						Debug.LogError(HelpProof.ErrorUnexpected(frogData.currency, 
										"Frog Currency"));
					break;
				}
				price.Show(priceGroup);
				
				currencyShown = frogData.currency;
			}
			
			// Find out if need any ribbons
			if (!frogData.isOwned)
			{
				// The sale ribbon takes precedence over the new ribbon; with neither flag set, no
				// ribbon is shown here.
				if (frogData.onSale)
				{
					ribbon.Show(0);
				}
				else if (frogData.isNew)
				{
					ribbon.Show(1);
				}
			}
		}

		// Set icon frame
		if (frogData.currency == Currency.Mystery)
		{
			iconFrog.material.mainTexture = GlobalSettings.GetFrogFrame("FROG_STAND", number);
		}
		else
		{
			GlobalSettings.SetSittingFrogMaterialOn(iconFrog,
					FrogButtonManager.frogRgbNormalMaterialStatic, number);
		}
	}
	
	public void Refresh()
	{
		Number(number);
	}
	
	public void Select()
	{
		background.Show(3);
		selected = true;
	}
	
	public void DeSelect()
	{
		Background();
		selected = false;
	}
	
	private void Background()
	{
		// Frame 0 is locked; owned frogs get frame 2 when gem-priced and frame 1 otherwise.
		int frameNum = 0;
		if (frogData.isOwned)
		{
			frameNum = frogData.isGemPrice ? 2 : 1;
		}
		background.Show(frameNum);
	}
	
	public void Press()
	{
		// The pressed flag stops repeated presses from shifting the background more than once;
		// Reset only undoes a recorded press.
		if (pressed)
		{
			return;
		}
		background.ShowNext(3);
		pressed = true;
	}
	
	public void Reset()
	{
		if (!pressed)
		{
			return;
		}
		background.ShowPrevious(3);
		pressed = false;
	}
}
