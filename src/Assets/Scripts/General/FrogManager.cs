using System.Collections.Generic;
using UnityEngine;

public class FrogManager : MonoBehaviour
{
    private const bool debugEnabled = false;

    private const string buttonName = "FrogButton_"; // For naming buttons.
    private const int buttonsPerRow = 3;
    private const float scrollPadding = 3f; // The scrollMax is increased by this amount, so there's some extra space at the very top/bottom of the list.
    private const float introTime = 0.5f; // How long it takes for the frog shop GUI to start in the "default" scroll position when you open it.
    private const float extraPaddingY = 0f; // Extra space between vertical frog buttons.
    private const int frogsTotal = 46;
    
    /*
        Max length of the scrollBar local position is from -4.6 to 3, so the length of the bar is 7.6. However, the
        bar width is about 1, so the bar can only move from -4.1 to 3, so a position range of 7.1.
    */
    public static range scrollBarPos = new range(-4.6f, 3);

    public FrogButton masterButton;
    public Transform scrollBar;
    public Transform scrollBarParentGroup;

    public Transform frogsOwnedTextGroup;
    public TextMesh frogsOwnedTextMesh; // How many frogs you've "unlocked" out of how many there are to unlock. Authorative on platforms that can edit it.
    public TextMesh frogsOwnedTextMeshBackground; // The background mesh for the "owned" frog number which is shown to any user on any platform.
    public TextMesh frogsTotalTextMesh; // How many frogs there are to unlock. Authorative on platforms that can edit it.
    public TextMesh frogsTotalTextMeshBackground; // The background mesh for the "total" frog number which is shown to any user on any platform.

    #region Static
    // How many frogs you've "unlocked" out of how many there are to unlock. Authorative on platforms that can edit it.
    public static TextMesh frogsOwnedText;
    // The background mesh for the "owned" frog number which is shown to any user on any platform.
    public static TextMesh frogsOwnedTextBackground;
    // How many frogs there are to unlock. Authorative on platforms that can edit it.
    public static TextMesh frogsTotalText;
    // The background mesh for the "total" frog number which is shown to any user on any platform.
    public static TextMesh frogsTotalTextBackground;

    static sequence highlighter;
    static Transform highlighterTransform;

    static hidable scrollBarGroup;

    public static bool frogDataHasLoadedPreviously {get; private set;}

    public static FrogButton[] buttons;
    public static int frogsShown {get; private set;} // How many frogs are actually shown to the user.
    public static int frogsOwned {get; private set;}
    public static float scrollMax; // The farthest (in one direction) that the frog shop GUI scroll bar can go.
    static Vector3 scrollBarPosDefault;
    #endregion

    float startingScrollPercent;
    float startingScrollEnd;

    static bool initialized = false;

    static int selectedLast = -1; // The last button to be selected. Thus when a new button is selected, the last button can be de-selected.

    bool animatingIntro;
    timer introTimer = new timer(introTime);
    
    void Start()
    {
        // Statics outlive the scene, so this is cleared first. Update then does nothing until the
        // buttons below are laid out.
        initialized = false;
        scrollBarPosDefault = this.scrollBar.localPosition;
        scrollBarGroup = new hidable(scrollBarParentGroup);

        // All four text meshes are taken together. UpdateOwnedText checks only frogsOwnedText, so
        // the other three must be set whenever it is.
        if (this.frogsOwnedTextMesh != null)
        {
            frogsOwnedText = this.frogsOwnedTextMesh;
            frogsOwnedTextBackground = this.frogsOwnedTextMeshBackground;
            frogsTotalText = this.frogsTotalTextMesh;
            frogsTotalTextBackground = this.frogsTotalTextMeshBackground;

            if (this.frogsOwnedTextGroup != null)
                Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.4f, 1.5f, frogsOwnedTextGroup.transform, Camera.main);
        }

        // Sized for every frog, but only the first frogsShown slots get a button. The rest stay
        // null, hence the null checks when scrolling and refreshing.
        buttons = new FrogButton[frogsTotal];        
        // Must run before the ordering loop, which reads GlobalSettings.frogAttrs.
        RefreshFrogData();

        Vector3 masterPos = this.masterButton.transform.localPosition;
        // Button spacing is taken from the master button's x offset, so moving the master changes
        // both the grid origin and the gaps.
        float pos = -masterPos.x;
        int buttonRow = 1;
        float scrollBarTop = 0;

        // Order that frogs should show up by if order is specified.
        List<int> orderedFrogs = new List<int>();
        // Selection sort. Each pass takes the not-yet-listed frog marked ordered with the lowest
        // order, and the strict less-than keeps the lower index on ties. So orders frog5=0,
        // frog2=1, frog9=1 give 5, 2, 9. Frogs not marked ordered never get a button, and the loop
        // stops once none are left.
        for (int number = 0; number < frogsTotal; number++)
        {
            int orderedFrog = -1;
            int orderTotal = -1;
            bool anyOrderedFind = false;

            // Indexes up to frogsTotal. RefreshFrogData only logs a length mismatch, so a shorter
            // frogAttrs throws here.
            for (int i = 0; i < frogsTotal; i++)
            {
                FrogAttrs attrs = GlobalSettings.frogAttrs[i];
                if (attrs.ordered)
                {
                    if (!anyOrderedFind || attrs.order < orderTotal)
                    {
                        if (!orderedFrogs.Contains(i))
                        {
                            orderedFrog = i;
                            orderTotal = attrs.order;
                            anyOrderedFind = true;
                        }
                    }
                }
            }

            if (anyOrderedFind)
                orderedFrogs.Add(orderedFrog);
            else
                break;
            
        }

        int selectedFrog = GlobalSettings.GetCurrentFrog();
        bool foundSelected = false;
        float selectedPos = 0;
        // Only ordered frogs count, both for the total shown and for frogsOwned.
        frogsShown = orderedFrogs.Count;
        frogsOwned = 0;
        Transform[] frogButtons = new Transform[frogsShown];
        for (int buttonNum = 0; buttonNum < frogsShown; buttonNum++)
        {
            FrogButton buttonScript = HelpUnity.InstantiateObject(this.masterButton.gameObject).GetComponent<FrogButton>();
            buttons[buttonNum] = buttonScript;

            intPair gridLoc = HelpMath.ToGrid(buttonRow, buttonsPerRow, true);
            buttonScript.transform.localPosition = new Vector3(masterPos.x + pos * gridLoc.x, masterPos.y - pos * gridLoc.y, masterPos.z);
            buttonScript.name = FrogManager.buttonName + buttonNum;
            
            int frogNum = orderedFrogs[buttonNum];
            buttonScript.Initialize(frogNum);

            buttonRow++;

            // Buttons are placed in list order, so this ends as the last button's resting y.
            scrollBarTop = buttonScript.positionDefault.y;

            if (GlobalSettings.frogAttrs[orderedFrogs[buttonNum]].isOwned)
                frogsOwned++;

            frogButtons[buttonNum] = buttonScript.transform;
            
            if (frogNum == selectedFrog)
            {
                selectedPos = buttonScript.transform.localPosition.y;
                foundSelected = true;                
            }
        }

        UpdateOwnedText();

        ShopScript.frogButtons = frogButtons;

        Helpers.HideItem(this.masterButton.transform);

        // Span between the first and last button's resting y, plus padding. This needs at least
        // one ordered frog, otherwise buttons[0] is null.
        scrollMax = (scrollBarTop - buttons[0].positionDefault.y) + scrollPadding;

        startingScrollPercent = 0;
        startingScrollEnd = 1;

        // If the current frog has no button, the intro targets percent 0.
        if (foundSelected)
        {
            startingScrollPercent = HelpMath.ToPercent(selectedPos, buttons[0].positionDefault.y, scrollBarTop);
            // When the intro timer elapses, the scroll is set to startingScrollPercent;
            // startingScrollEnd is the other value passed to the interpolation. It is 0 when the
            // selected frog lies past halfway, so 0.7 gives 0, and otherwise stays 1.
            if (startingScrollPercent >= 0.5f)
                startingScrollEnd = 0f;
        }

        HighlightSelected();

        initialized = true;

        StartIntro();
    }

    void StartIntro()
    {
        animatingIntro = true;
    }

    void EndIntro()
    {
        animatingIntro = false;
        // Hands the final percent to ScrolledInput so user scrolling continues from where the
        // intro stopped.
        ScrolledInput.SetStartingPercent(startingScrollPercent);
    }

    void Update()
    {
        if (!initialized)
            return;

        if (animatingIntro)
        {
            introTimer.Update();

            float percent;            
            if (introTimer.hasElapsed)
            {
                // Set exactly on the last frame rather than trusting the interpolation to reach
                // it.
                percent = startingScrollPercent;
                EndIntro();
            }
            else
                percent = HelpMath.FromPercent(HelpMath.Smoothed(introTimer.percentLeft, Smooth.Start), startingScrollPercent, startingScrollEnd);
            
            ScrollButtons(percent);
        }
        else if(ScrolledInput.isScrollingSmoothed)
        {
            ScrollButtons(ScrolledInput.scrollPercentSmoothed);
        }
    }

    public static void ShowScrollbar()
    {
        scrollBarGroup.Show();
    }

    public static void HideScrollbar()
    {
        scrollBarGroup.Hide();
    }    

    public static void RefreshFrogData()
    {
        GlobalSettings.GetFrogAttrs(true);

        if (GlobalSettings.frogAttrs.Length != frogsTotal)
            Debug.LogError(HelpProof.ErrorUnequal(frogsTotal, GlobalSettings.frogAttrs.Length, "Number of Frogs", "Number of Frog Prices"));

        frogDataHasLoadedPreviously = true;
    }

    void ScrollButtons(float percent)
    {
        // Offsets are applied from each button's resting position, not its current one, so
        // repeated calls never drift.
        Vector3 relLocation = Vector3.down * scrollMax * percent;
        scrollBar.localPosition = new Vector3(scrollBarPosDefault.x, scrollBarPos.FromPercent(percent, true), scrollBarPosDefault.z);
        foreach (FrogButton button in FrogManager.buttons)
            if(button != null)
                button.transform.localPosition = button.positionDefault + relLocation;
    }

    public static void PurchaseFrog(int number)
    {
        GlobalSettings.PurchaseFrog(number);
        // Incremented rather than recounted, so number should be a shown frog not already owned,
        // or the count runs ahead.
        frogsOwned++;
        UpdateOwnedText();
        // A purchase also makes the new frog the current one.
        SelectFrog(number);
    }

    public static void SelectFrog(int number)
    {
        GlobalSettings.SetCurrentFrog(number);
        RefreshFrogButtons();
    }

    static void RefreshFrogButtons()
    {
        for (int i = 0; i < frogsTotal; i++)
            if (buttons[i] != null)
                buttons[i].Refresh();
        HighlightSelected();
    }

    static void HighlightSelected()
    {
        int toSelect = GlobalSettings.GetCurrentFrog();
        if (toSelect == selectedLast)
            return;

        int toSelectIndex = -1;
        bool found = false;
        for(int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i] != null && buttons[i].number == toSelect)
            {
                buttons[i].Select();
                found = true;
                break;
            }
        }

        if (!found)
        {
            Debug.LogError(HelpProof.ErrorUnexpected(toSelect, "selectedFrog"));
            return;
        }

        if (selectedLast != -1)
            buttons[selectedLast].DeSelect();

        selectedLast = toSelectIndex;
    }

    static void UpdateOwnedText()
    {
        if (frogsOwnedText != null)
        {
            string text;
            
            text = frogsOwned.ToString();
            
            frogsOwnedTextBackground.text = text;
            frogsOwnedText.text = text;
            
            // The total shown is frogsShown, not frogsTotal, so unordered frogs are excluded.
            text = frogsShown.ToString();
            
            frogsTotalTextBackground.text = text;
            frogsTotalText.text = text;
        }
    }

    /// <summary>
    /// buttonNum is a display-order index into buttons, not a frog number (ButtonToFrogNum converts
    /// it). Only 0 to frogsShown-1 hold buttons.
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
