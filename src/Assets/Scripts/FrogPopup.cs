/*
 * Fills and drives a frog detail popup. Awake caches the starting positions of the description
 * texts and icon and wraps the scene objects into hidable and sequence groups. Show(number) then
 * loads that frog's attributes from GlobalSettings.frogAttrs and writes them into those groups.
 * Whether the frog has an ability picks one index shared by the description, background and title
 * groups, and ownership chooses between a price with a purchase word and no price with a play
 * word. The press, reset, confirm and cancel methods toggle pressed visuals and hide the popup,
 * and Refresh re-runs Show with the stored number.
 */
using UnityEngine;

public class FrogPopup : MonoBehaviour {
	public const int descriptionLineWidth = 24;
	public const float characterWidth = 0.276f;
	/// <summary>
	/// World units per icon offset step, applied to the halved offsetPara in Show.
	/// </summary>
	const float iconPixelSize = 0.05f;
	public Transform popupGroup;
	public TextMesh titleNormalText;
	public MeshRenderer titleGemRenderer;
	public Transform priceFlyGroup;
	public Transform priceGemGroup;
	public TextMesh nameText, raceText, genderText, zodiacText, descriptionText, descriptionAbilityText, abilityText;
	public TextMesh priceFlyText, priceGemText;
	public TextMesh saleSavingText;
	public MeshRenderer iconRenderer;
	public MeshRenderer backgroundRenderer;
	public MeshRenderer backgroundGemRenderer;
	public MeshRenderer shopOverlay;
	public MeshRenderer priceFlyIcon;
	public MeshRenderer priceGemIcon;
	public MeshRenderer buttonWordPurchase, buttonWordPurchasePressed, buttonWordPlay, buttonWordPlayPressed;
	public MeshRenderer buttonPressedRenderer;
	public MeshRenderer cancelPressedRenderer;
	public MeshRenderer[] genderIconRenderers, zodiacIconRenderers;

	Currency currencyShown;
	FrogAttrs frogData;
	sequence title, background, description, price, priceIcon;
	sequence buttonWords, gender, zodiac;
	hidable self;
	hidable ability;
	hidable buttonPressed;
	hidable cancelPressed;
	MeshRenderer icon;

	Material iconMaterialNormal;
	/// <summary>
	/// Resting positions captured in Awake so that Show places texts and icon relative to these
	/// bases rather than to wherever the previous Show left them.
	/// </summary>
	float descriptionPos, descriptionAbilityPos, iconHeightDefault;

	bool hasInfoButtons;

	public int number { get; private set; }
	void Awake () {
		descriptionPos = descriptionText.transform.localPosition.x; descriptionAbilityPos = descriptionAbilityText.transform.localPosition.x;
		// Show picks group entries by index. Background, title and description list the plain
		// variant at 0 and the ability one at 1, and buttonWords lists purchase at 0 and play at
		// 1, with the pressed words after them.
		self = new hidable(true, popupGroup);
		ability = new hidable(true, abilityText);
		title= new sequence(titleNormalText, titleGemRenderer);
		background= new sequence(true, backgroundRenderer, backgroundGemRenderer);
		description= new sequence(descriptionText, descriptionAbilityText);
		price= new sequence(priceFlyGroup, priceGemGroup);
		buttonPressed = new hidable(true, buttonPressedRenderer);
		cancelPressed = new hidable(true, cancelPressedRenderer);
		buttonWords = new sequence(buttonWordPurchase, buttonWordPlay, buttonWordPurchasePressed, buttonWordPlayPressed);
		gender = new sequence(genderIconRenderers);
		zodiac = new sequence(zodiacIconRenderers);
		icon = iconRenderer;
		iconHeightDefault = icon.transform.localPosition.y;
		iconMaterialNormal = icon.material;
	}
	public void Show(int characterNumber) {
		self.Show();
		background.Show();
		number = characterNumber;
		if (!HelpProof.VerifyIndex(number, GlobalSettings.frogsTotal)) {
			Debug.LogError(HelpProof.ErrorRange(this.number, "Frog Number", GlobalSettings.frogsTotal - 1));
			return;
		}
		frogData = GlobalSettings.frogAttrs[number];

			nameText.text = frogData.name;
			raceText.text = frogData.race;
			genderText.text = frogData.genderString;
			zodiacText.text = frogData.zodiacString;
			gender.Show(frogData.genderInt);
			zodiac.Show(frogData.zodiacInt);
			buttonPressed.Hide();

			const int maxWidth = FrogPopup.descriptionLineWidth + 1; // 25
			// Centres the wrapped block: a wrapped width of 20 gives mod 25 - 20 = 5, and
			// letterOffset 5 / 2 * 0.276 = 0.69 added to the cached X.
			int mod = (maxWidth - frogData.descriptionWrappedWidth);

			float letterOffset = mod / 2f * FrogPopup.characterWidth;
			int descriptionSequenceIndex;
			if (frogData.hasAbility) {
				descriptionAbilityText.text = frogData.descriptionWrapped;
				abilityText.text = frogData.ability;
				descriptionSequenceIndex = 1;
				ability.Show();
				HelpUnity.SetX(descriptionAbilityText.transform, descriptionAbilityPos + letterOffset, true);
			} else {
				descriptionText.text = frogData.descriptionWrapped;
				descriptionSequenceIndex = 0;
				ability.Hide();
				HelpUnity.SetX(descriptionText.transform, descriptionPos + letterOffset, true);
			}
			description.Show(descriptionSequenceIndex);
			background.Show(descriptionSequenceIndex);
			title.Show(descriptionSequenceIndex);
			titleNormalText.text = frogData.name;
			price.Show();
			string priceText = frogData.price.ToString();
			int priceSequenceIndex;
			// Mystery reuses the gem price slot. An unknown currency leaves index -1, which is
			// used only if the frog is not owned.
			switch (frogData.currency) {
				case Currency.Flies:
					priceSequenceIndex = 0;
					priceFlyText.text = priceText;
					break;
				case Currency.Gems:
					priceSequenceIndex = 1;
					priceGemText.text = priceText;
					break;
				case Currency.Mystery:
					priceSequenceIndex = 1;
					priceGemText.text = priceText;
					break;
				default:
					priceSequenceIndex = -1;
					Debug.LogError(HelpProof.ErrorUnexpected(frogData.currency, "Frog Currency"));
					break;
			}

			// Owned frogs show no price and the play word, and currencyShown is set to
			// Currency.Null.
			if (frogData.isOwned) {
				currencyShown = Currency.Null;
				price.Hide();
				buttonWords.Show(1);
			} else {
				currencyShown = frogData.currency;
				price.Show(priceSequenceIndex);
				buttonWords.Show(0);
			}

			// A null text clears any saving left from an earlier frog.
			if (frogData.onSale && !frogData.isOwned && !frogData.hasAbility) {
				saleSavingText.text = frogData.saleSavingString;
			} else {
				saleSavingText.text = null;
			}

			GlobalSettings.SetParachutingFrogMaterialOn(icon, FrogButtonManager.frogRbgParachuteMaterialStatic, number);
			// An offsetPara of 4 becomes -2 steps, rounded by HelpMath.RoundedDown, and times 0.05
			// gives 0.1 below iconHeightDefault.
			float iconHeightOffset = HelpMath.RoundedDown(frogData.offsetPara * -0.5f) * FrogPopup.iconPixelSize;
			HelpUnity.SetY(icon.transform, this.iconHeightDefault + iconHeightOffset, true);

	} // void Show()

	public void Hide () {
		self.Hide();
	}

	//------------------------------------------------

	public void PressConfirm () {
		// PressConfirm and ResetConfirm must stay paired, since one steps the button word sequence
		// forward and the other steps it back.
		buttonPressed.Show();
		buttonWords.ShowNext(1);
	}
	public void ResetConfirm () {
		buttonPressed.Hide();
		buttonWords.ShowPrevious(1);
	}
	public void Confirm () {
		Hide();
	}

	//------------------------------------------------

	public void PressCancel () {
		cancelPressed.Show();
	}
	public void ResetCancel () {
		cancelPressed.Hide();
	}
	public void Cancel () {
		// frogData is the one loaded by the last valid Show; an owned frog is selected as well as
		// closed.
		if (frogData.isOwned) {
			FrogButtonManager.SelectFrog(frogData.number);
		}
		Hide();
	}

	public void Refresh () {
		Show(number);
	}
}
