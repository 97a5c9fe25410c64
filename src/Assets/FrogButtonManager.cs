/*
 * Builds and scrolls the frog shop grid. Start reloads frog data, orders the frogs, clones the
 * master button once per shown frog, counts owned frogs, and works out where the current frog sits
 * so the list can open scrolled toward it. After a 0.5 second intro that eases the list into that
 * position, Update follows ScrolledInput's smoothed scroll. Most state is static, so other scripts
 * reach buttons by display index through the static methods, and purchases or selections refresh
 * every button and the highlight.
 */
using UnityEngine;

using System.Collections.Generic;

public class FrogButtonManager : MonoBehaviour 
{
	 const bool debugEnabled = false;

	const string buttonName = "FrogButton_";
	
	public static bool frogDataHasLoadedPreviously { get; private set; }

	public FrogButton masterButton;

	const int buttonsPerRow = 3;
	const float scrollPadding = 3;
	const float introTime = 0.5f;
	const float extraPaddingY = 0;
	
	/// <summary>
	/// Static; -1 means no highlight has been recorded yet.
	/// </summary>
	private static int selectedLast = -1;

	/// <summary>
	/// The local y range that the scroll bar travels, filled from the scroll percent in
	/// ScrollButtons.
	/// </summary>
	public static range scrollBarPos = new range(-4.6f, 3);
	
	public UnityEngine.Transform scrollBar;
	public UnityEngine.Transform scrollBarParentGroup;

	public UnityEngine.Transform frogsOwnedTextGroup;
	public UnityEngine.TextMesh frogsOwnedTextMesh;
	public UnityEngine.TextMesh frogsOwnedTextMeshBackground;
	public UnityEngine.TextMesh frogsTotalTextMesh;
	public UnityEngine.TextMesh frogsTotalTextMeshBackground;
	
	static sequence highlighter;
	static Transform highlighterTransform;
	static hidable scrollBarGroup;

	public static TextMesh frogsOwnedText;
	public static TextMesh frogsOwnedTextBackground;
	public static TextMesh frogsTotalText;
	public static TextMesh frogsTotalTextBackground;

	/// <summary>
	/// Sized for all 64 frogs, but only the first frogsShown slots get buttons; the rest stay null,
	/// which is why loops over it check for null.
	/// </summary>
	public static FrogButton[] buttons;

	public static int frogsShown { get; private set; }
	public static int frogsOwned { get; private set; }

	const int frogsTotal = 64;

	public Material frogRgbNormalMaterial;
	public Material frogRbgParachuteMaterial;
	
	public static Material frogRgbNormalMaterialStatic;
	public static Material frogRbgParachuteMaterialStatic;

	public static float scrollMax;

	static Vector3 scrollBarPosDefault;
	
	private float startingScrollPercent;
	private float startingScrollEnd;
	
	private static bool initialized;
	private bool animatingIntro;
	
	timer introTimer = new timer(introTime);

	void Start () {

		// Update does nothing until this flag is set again at the end of Start.
		initialized = false;

		frogRgbNormalMaterialStatic = frogRgbNormalMaterial;
		frogRbgParachuteMaterialStatic = frogRbgParachuteMaterial;
		
		scrollBarPosDefault = scrollBar.localPosition;

		scrollBarGroup = new hidable(scrollBarParentGroup);

		// help with Shop/Play transitions
		if (frogsOwnedTextMesh != null)
		{
			frogsOwnedText = frogsOwnedTextMesh;
			frogsOwnedTextBackground = frogsOwnedTextMeshBackground;

			frogsTotalText = frogsTotalTextMesh;
			frogsTotalTextBackground = frogsTotalTextMeshBackground;

			Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT,0.4f, 1.5f, frogsOwnedTextGroup.transform, Camera.main);
		}

		buttons = new FrogButton[frogsTotal];
		

		// Instantiate frog buttons
	
		RefreshFrogData();

		Vector3 buttonStartPosition = masterButton.transform.localPosition;
		// The master button's x is used as negative spacing, so a master at x = -1.2 gives buttons
		// 1.2 apart both across and down.
		float buttonDistanceApart = -buttonStartPosition.x;
		
		int gridX = 1;
		float buttonScrollEndY = 0;
		
		// Sort array
		List<int> frogsToShow = new List<int>();

		stringedList frogsEnumeratedButNotToBeSorted = new stringedList();
		
		// Selection sort: each of the 64 passes picks the valid, ordered frog not yet chosen with
		// the lowest order, keeping the lower index on ties. A pass that finds none records its
		// own index in the separate list instead. For example, frogs 9 (order 1) and 5 (order 2)
		// come out as 9 then 5.
		for (int i = 0; i < frogsTotal; i++)
		{
			int nextBestSortedFrog = -1;
			int nextBestOrder = -1;
			bool passedInitial = false;
			
			for (int j = 0; j < frogsTotal; j++)
			{
				FrogAttrs attrs = GlobalSettings.frogAttrs[j];
				
				if (attrs.valid && attrs.ordered)
				{
					if (!passedInitial || attrs.order < nextBestOrder) 
					{
						if (!frogsToShow.Contains(j))
						{
							nextBestSortedFrog = j;
							nextBestOrder = attrs.order;
							passedInitial = true;
						}
					}
				}
			}
			
			if (passedInitial)
			{
				frogsToShow.Add(nextBestSortedFrog);
			} 
			else
			{
				frogsEnumeratedButNotToBeSorted.Add(i);
			}
		}

		int currentFrog = GlobalSettings.GetCurrentFrog();
		
		bool foundHighlightButtonPosition = false;
		float highlightPosY = 0;
		
		frogsShown = frogsToShow.Count;
		frogsOwned = 0;

		Transform[] frogButtonTrans = new Transform[frogsShown];

		for (int i = 0; i < frogsShown; i++)
		{
			buttons[i] = HelpUnity.InstantiateObject(masterButton.gameObject).GetComponent<FrogButton>();

			// gridX starts at 1 and rises by one per button, and HelpMath.ToGrid turns it into a
			// column and row for three buttons per row; y drops by one spacing per row.
			HelpMath.IntPair gridPosition = HelpMath.ToGrid(gridX, buttonsPerRow);

			float posX = buttonStartPosition.x + buttonDistanceApart * gridPosition.x;
			float posY = buttonStartPosition.y - buttonDistanceApart * gridPosition.y;
			buttons[i].transform.localPosition = new Vector3(posX, posY, buttonStartPosition.z);

			buttons[i].name = string.Concat(buttonName, i);

			int characterNumber = frogsToShow[i];
			
			buttons[i].Initialize(characterNumber);
			
			gridX += 1;
			buttonScrollEndY = buttons[i].positionDefault.y;
			
			if (GlobalSettings.frogAttrs[frogsToShow[i]].isOwned)
			{
				frogsOwned++;
			}
			
			frogButtonTrans[i] = buttons[i].transform;
			if (characterNumber == currentFrog)
			{
				highlightPosY = buttons[i].transform.localPosition.y;
				foundHighlightButtonPosition = true;
			}
		}
		
		UpdateOwnedText();

		ShopScript.frogButtons = frogButtonTrans;
		
		Helpers.HideItem(masterButton.transform);

		// The scroll distance is the gap between the last and first buttons' y, plus 3 units of
		// padding.
		scrollMax = buttonScrollEndY - buttons[0].positionDefault.y + scrollPadding;
		
		// handle scroll
		startingScrollPercent = 0;
		startingScrollEnd= 1;
		if (foundHighlightButtonPosition == true)
		{
			// This is the current frog's y as a fraction between the first and last buttons. From
			// halfway on, the intro eases from end 0 instead of 1.
			startingScrollPercent = HelpMath.ToPercent(highlightPosY, buttons[0].positionDefault.y, buttonScrollEndY);
			if (startingScrollPercent >= 0.5f) 
			{
				startingScrollEnd = 0;
			}
		}

		HighlightSelected();
		
		initialized = true;

		StartIntro();
	}

	private void StartIntro()
	{
		animatingIntro = true;
	}
	
	private void EndIntro()
	{
		animatingIntro = false;
		ScrolledInput.SetStartingPercent(startingScrollPercent);
	}

	void Update() 
	{
		if (!initialized) 
		{
			return;
		}

		// During the intro, the position is a smoothed blend of startingScrollPercent and
		// startingScrollEnd driven by the timer's remaining fraction. When the timer elapses, it
		// lands exactly on startingScrollPercent and hands that value to ScrolledInput, so user
		// scrolling continues from there.
		if (animatingIntro)
		{
			introTimer.Update();
			float introPercent;
			if (introTimer.hasElapsed)
			{
				introPercent = startingScrollPercent;
				EndIntro();
			}
			else
			{
				introPercent = introTimer.percentLeft.Smooth(true).FromPercent(startingScrollPercent, 
				                                                               startingScrollEnd);
			}
			ScrollButtons(introPercent);
		} 
		else if (ScrolledInput.isScrollingSmoothed)
		{
			ScrollButtons(ScrolledInput.scrollPercentSmoothed);
		}
	}
	
	public static void ShowScrollbar() {
		scrollBarGroup.Show();
	}
	public static void HideScrollbar() {
		scrollBarGroup.Hide();
	}
	
	public static void RefreshFrogData()
	{
 		GlobalSettings.GetFrogAttrs(forceRefresh: true);
		// A count other than 64 is only logged; loading still counts as done.
		if (GlobalSettings.frogAttrs.Length != frogsTotal)
		{
			Debug.LogError(HelpProof.ErrorUnequal(frogsTotal, GlobalSettings.frogAttrs.Length,
											"Number of Frogs", "Number of Frog Prices"));
		}

		frogDataHasLoadedPreviously = true;
	}
	
	void ScrollButtons(float percent)
	{
		// Buttons move from their resting positions by scrollMax times percent along down, while
		// the bar's y is taken from scrollBarPos at the same percent.
		Vector3 scrollAmount = Vector3.down * scrollMax * percent;
	
		scrollBar.localPosition = new Vector3(scrollBarPosDefault.x, 
											  scrollBarPos.FromPercent(percent),
			 						          scrollBarPosDefault.z);
		
		foreach (FrogButton button in buttons) {
			if (button != null) {
				button.transform.localPosition = button.positionDefault + scrollAmount;
			}
		}
	}

	public static void PurchaseFrog(int number)
	{
		GlobalSettings.PurchaseFrog(number);
		// The owned count is raised directly rather than recounted, then the counter text and the
		// selection are updated.
		frogsOwned++;
		UpdateOwnedText();
		SelectFrog(number);
	}

	public static void SelectFrog(int number)
	{
		GlobalSettings.SetCurrentFrog(number);
		RefreshFrogButtons();
	}

	private static void RefreshFrogButtons()
	{
		for (int i = 0; i < frogsTotal; i++)
		{
			if (buttons[i] != null)
			{
				buttons[i].Refresh();
			}
		}

		HighlightSelected();
	}

	private static void HighlightSelected()
	{
		int selectedFrog = GlobalSettings.GetCurrentFrog();

		// Returns early when the current frog matches the value remembered from the last call, so
		// repeated refreshes do not select again.
		if (selectedFrog == selectedLast)
		{
			return;
		}
		
		int selectedButton = -1;
		bool found = false;

		for (int i = 0; i < buttons.Length; i++)
		{
			// Buttons are matched by frog number rather than display index, because the sorted
			// order differs from frog numbering.
			if (buttons[i] != null && buttons[i].number == selectedFrog)
			{
				buttons[i].Select();
				found = true;
				break;
			}
		}

		if (!found)
		{
			Debug.LogError(HelpProof.ErrorUnexpected(selectedFrog, "selectedFrog"));
			return;
		}
		
		if (selectedLast != -1) 
		{
			buttons[selectedLast].DeSelect();
		}
		
		selectedLast = selectedButton;
	}
	

	private static void UpdateOwnedText()
	{
		if (frogsOwnedText != null) 
		{
			string text = frogsOwned.ToString();
			// Each count is written to both the text and its background copy.
			frogsOwnedTextBackground.text = frogsOwnedText.text = text;
			
			text = frogsShown.ToString();
			frogsTotalTextBackground.text = frogsTotalText.text = text;
		}
	}
	
	/// <summary>
	/// These helpers take a display index into buttons, not a frog number; ButtonToFrogNum converts
	/// between the two.
	/// </summary>
	public static void Press(int buttonNum)
	{
		buttons[buttonNum].Press();
	}
	
	public static void Reset(int buttonNum)
	{
		buttons[buttonNum].Reset();
	}
	
	public static int ButtonToFrogNum(int buttonNum)
	{
		return buttons[buttonNum].number;
	}
	
	public static bool FrogIsOwned(int buttonNum)
	{
		return GlobalSettings.frogAttrs[buttons[buttonNum].number].isOwned;
	}
	
	public static bool FrogIsMystery(int buttonNum)
	{
		return GlobalSettings.frogAttrs[buttons[buttonNum].number].isMystery;
	}
	
	public static bool FrogIsUnownedMystery(int buttonNum)
	{
		return GlobalSettings.frogAttrs[buttons[buttonNum].number].isUnownedMystery;
	}
}
