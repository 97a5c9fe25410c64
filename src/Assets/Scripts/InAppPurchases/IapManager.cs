using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// PURPOSE: controls the use of InAppPurchases within the Game, by storing and retrieving the price and product identifier for each Iap,
// creating its Iap arrays from the frogsOnOffer (and flyPack and gemPack) strings recieved from the server, and handling the callbacks from the store

public class IapManager : MonoBehaviour
{
    /// <summary>
    /// Holds a type and its iap number (quantity or frog number) as returned by
    /// GetIapIndexFromProductIdentifier, not a position in the array.
    /// </summary>
    private struct IapIndex
	{
		public readonly IapType Type;
		public readonly int Number;

		public IapIndex (IapType iapType, int iapNumber)
		{
			Type = iapType;
			Number = iapNumber;
		}
	}

    public enum AndroidStore {Amazon, GooglePlay}
    
    /// <summary>
    /// Each entry fixes a type's product id format, PlayerPrefs suffix, consumability,
    /// server-string getter and splitters. Fly and gem packs are "id=number" entries split by '|'.
    /// Characters are plain numbers split by ','. A pack unit name makes the type a pack; a name
    /// callback does not.
    /// </summary>
    private static Dictionary<IapType, IapTypeData> iapTypeData = new Dictionary<IapType, IapTypeData>()
    {
        {IapType.FlyPack, new IapTypeData("HF2IAPFLIES{0}", "FP", true, GlobalSettings.GetIapFlyPackString, '|', '=', "flies", GlobalSettings.AddFlies)},
        {IapType.GemPack, new IapTypeData("HF2IAPGEMS{0}", "GP", true, GlobalSettings.GetIapGemPackString, '|', '=', "gems", GlobalSettings.AddGems)},
        {IapType.Character, new IapTypeData("HF2IAPFROG{0}", "CP", false, GlobalSettings.GetIapSaleFrogString, ',', GlobalSettings.GetFrogName, GlobalSettings.UnlockFrog)}
    };
    /// <summary> The productIdentifier used for the RemoveAds IAP. </summary>
    public static string iapRemoveAds = "hf2iapnoads";

    private const bool reformatFormattedPrices = false;
    /** Format is {[Found string, new string], ...} **/
    private static string[,] priceReformattings = {{"A$", "$"}};  
    
    private const string continueSessionButtonText = "Ok";
    private const string endSessionButtonText = "Return";
    
    private static PersistantString timeOfLastRequest = new PersistantString("timeLastRequest", "time of last request");
    private static PersistantString timeOfLastRefresh = new PersistantString("timeLastRefresh", "time of last refresh");
        
    /// <summary>
    /// A const, so the store choice is fixed at compile time and IsUsingAmazonStore is always false
    /// here.
    /// </summary>
    public const AndroidStore SelectedAndroidStore = AndroidStore.GooglePlay;
    public static string SelectedAndroidStoreAsString = AndroidStore.GooglePlay.ToString();
    
    #region instance variables
    
    private static State state = State.Waiting;
    // whether or not this IapManager should refresh its Iaps on awake
    public bool requestRefreshOnAwake;
    #endregion // instance variables
    
    #region static variables
    private static Dictionary<IapType, InAppPurchase[]> AllInAppPurchases;
    /// <summary>
    /// Static fields initialize in textual order, so iapTypeData must stay declared above this line
    /// or the count is taken from a null dictionary.
    /// </summary>
    private static int totalInAppPurchaseTypes = iapTypeData.Count;
    private static bool IapArraysCreated = false;
    // restored non-consumables
    private static List<string> restoredIaps = new List<string>();
    private static bool thisScriptConfigured;
    private static IapManager thisScript;
    private static bool iapCallbacksCreated;
    #endregion // static variables

    #region cached variables
    private string purchaseIdentifier;
    private string purchasedItemPrice;
    private string purchasedItemCurrencyCode;

	private static float?[] baseUnitPrices;
	private static int?[] bestValuePackIndexes;

    /// <summary> The time in seconds to wait for a response to a refresh (or failed restore) before failing the attempt and continuing the game </summary>
    public static int iapRequestTimeout = 5;    // seconds

    /// <summary> The time in minutes that must pass since the last refresh before the Iaps are due to be refreshed again </summary>
    public static int iapRefreshPeriodMin = 5;    // minutes
    #endregion

    #region accessors
	public static bool IsUsingAmazonStore
	{ get { return ((SelectedAndroidStore == AndroidStore.Amazon)); } }
	
	public static bool IsUsingGooglePlayStore
	{ get { return ((SelectedAndroidStore == AndroidStore.GooglePlay)); } }
    #endregion

    public static bool IsRestoringIapsNow
    { get { return state == State.Restoring; } }
    
    public static bool IsNotRestoringIapsNow
    { get { return (!IsRestoringIapsNow); } }
	
	#region casting
    public enum IapType {FlyPack, GemPack, Character}
	public enum IapPackDescription {Micro, Mini, Big, Mega, Ultra}
    #endregion // casting
	
	#region callbacks
	private OnSessionEndCallback onSessionEndCallback;
	// called when this session ends - strictly speaking when the player taps the Ok button on the fail / restore /purchase successful message
	
	private ApplyPurchaseCallback applyPurchaseCallback;
	// called by the IapManager (once success has been determined) to apply the currently-being-purchased packNumber (or frogNumber)
	
	private delegate string GetServerStringCallback();
    private delegate void AutoRestoreFromNumber(int iapNumber);
    private delegate string GetNameFromNumberCallback(int iapNumber);
	
	public delegate void OnSessionEndCallback(bool result);
	public delegate void ApplyPurchaseCallback(int number);
	#endregion // callbacks

	/// <summary> Called from frogSelect and metaHome after successful refresh to reapply player prefs for IAPs </summary>
	public static void OnRefreshServerParameters()
	{
		// Forced so a type whose server string has changed is rebuilt even though the arrays
		// already exist.
		TryCreateIapArrays(true);
	}

    private static void TryConfigureThisScript()
    {
        // Only logs; the arrays are still built, because they are static and do not depend on the
        // instance.
        if (thisScript == null)
        { Debug.LogError("IAPM ERROR: attempt to call IapManager function when there is NO IapManager gameObject in the current scene!\nPlease create a gameObject in this scene and attach the script IapManager.cs"); }
        
        TryCreateIapArrays();
    }
    
    /// <summary> Sets this script as the currently active IapManager.  This version is needed to support testing scripts.
    /// Typically called at awake by OnEnable() </summary>
	private void OnEnable()
    {
        // The component itself becomes the static instance; OnDisable clears it again.
        thisScript = gameObject.GetComponent<IapManager>();
        
        TryConfigureThisScript();
    }
    private void OnDisable()
    { DiscardSessionCallbacks(); DiscardIapCallbacks(); thisScript = null; thisScriptConfigured = false; iapCallbacksCreated = false; }
	
	private void TrySetOnSessionEndCallback(OnSessionEndCallback functionToCallWhenSessionEnds)
	{
		// A null argument keeps the callback already set instead of clearing it.
		if (functionToCallWhenSessionEnds != null)
		{ onSessionEndCallback = functionToCallWhenSessionEnds; }
	}
	
	private void TrySetApplyPurchaseCallback(ApplyPurchaseCallback functionToCallToApplyPurchase)
	{
		if (functionToCallToApplyPurchase != null)
		{ applyPurchaseCallback = functionToCallToApplyPurchase; }
	}
	
	private void TrySetPurchaseCallbacks(ApplyPurchaseCallback functionToCallToApplyPurchase, OnSessionEndCallback functionToCallWhenSessionEnds)
	{
		TrySetApplyPurchaseCallback(functionToCallToApplyPurchase);
		TrySetOnSessionEndCallback(functionToCallWhenSessionEnds);
	}
	
	private void DiscardSessionCallbacks()
	{
		if (onSessionEndCallback != null) { onSessionEndCallback = null; }
		if (applyPurchaseCallback != null) { applyPurchaseCallback = null; }
	}
	
	private void OnSessionEnd(bool result)
	{
		if (onSessionEndCallback != null) { onSessionEndCallback(result); }
	}
	
	private void ApplyPurchase(int purchaseNumber)
	{
		if (applyPurchaseCallback != null) { applyPurchaseCallback(purchaseNumber); }
	}

	#region Generic IapManager retrieval routines

    private void CreateIapCallbacks()
    {
	}

    private void DiscardIapCallbacks()
    {
	}
    
    #region GoogleIAB callbacks

    /// <summary> Called with the products received from the Iap server </summary>
    /// <param name="productsOwned"> The purchases the player already owns, which are restored (and consumed where consumable) </param>
    /// <param name="productQueries"> The product details (ids and prices) of the products on offer </param>
    public static void StoreRefreshedIaps(List<GooglePurchase> productsOwned, List<GoogleSkuInfo> productQueries)
    {
        // A null list is treated the same as an empty one.
        int productsOwnedCount = (productsOwned == null ? 0 : productsOwned.Count);
        int productQueriesCount = (productQueries == null ? 0 : productQueries.Count);
        bool productsOwnedExist = (productsOwnedCount > 0);
        bool productQueriesExist = (productQueriesCount > 0);
        
        if (productsOwnedExist && productQueriesExist)
        { Debug.Log(string.Format("IAPM: storing {0} new and {1} old product queries", productQueriesCount, productsOwnedCount)); }
        else if (productsOwnedExist)
        { Debug.Log(string.Format("IAPM: storing {0} old products to restore", productsOwnedCount)); }
        else if (productQueriesExist)
        { Debug.Log(string.Format("IAPM: storing {0} new products to refresh", productQueriesCount)); }
        else
        { Debug.Log(string.Format("IAPM: storing no new or old products back", productQueriesCount)); }

        bool removeAds = false;
        
        if (productsOwnedExist)
        {
            for (int i = 0; i < productsOwned.Count; i++)
            {
                // Ids are lowercased because every stored product identifier is lowercase and the
                // comparisons below are case-sensitive.
                string productId = productsOwned[i].productId.ToLowerInvariant();
                IapIndex? iapIndex = GetIapIndexFromProductIdentifier(productId);
                if (iapIndex != null)
                { iapTypeData[((IapIndex)iapIndex).Type].TryAutoRestore(((IapIndex)iapIndex).Number); }
                else
                { Debug.LogError(string.Format("IAPM ERROR: unable to auto-restoring purchase '{0}' (couldn't find its matching iapType and iapNumber", productId)); }
                
                if (productId.Equals(iapRemoveAds))
                { removeAds = true; }
                
                // Consumables are consumed once they have been applied above, so they are not
                // reported as owned again and applied a second time.
                if (IsProductConsumable(productId))
                { GoogleIAB.consumeProduct(productId); }
            }
        }
        
        ProductInfo[] productInfoList = null;
        if (productQueriesExist)
        {
            productInfoList = new ProductInfo[productQueries.Count];
            for (int count = 0; count < productQueries.Count; count++)
            {
                string productId = productQueries[count].productId.ToLowerInvariant();
                string formattedPrice = productQueries[count].price;
                // priceAmountMicros is millionths of the currency unit: 1990000 becomes 1.99.
                float numericPrice = productQueries[count].priceAmountMicros / 1000000f;
                productInfoList[count] = new ProductInfo(productId, formattedPrice, numericPrice);
            }
            
            // Prices must be stored before the unit values are calculated from them.
            StoreRefreshedPrices(productInfoList);
        }
        // This takes its state only from the owned list in this refresh. A refresh that reports no
        // owned products therefore turns ads back on.
        if (!removeAds)
        { GlobalSettings.ReinstateAds(); PlayerPrefs.Save(); }
        else
        { GlobalSettings.RemoveAds(); PlayerPrefs.Save(); }
    }

    private static void StoreRefreshedPrices(ProductInfo[] productInfoList)
    {
        int matchingProductFound = 0;
        // this loop though productInfoList: we will store any received price info locally
        foreach (ProductInfo productInfo in productInfoList)
        {
            // this loop through the IAPs in all categories in the current server allocation
            foreach (IapType iapType in AllInAppPurchases.Keys)
            {
                for (int iapIndex = 0; iapIndex < AllInAppPurchases[iapType].Length; iapIndex++)
                {
                    // Matching is on the lowercase identifier on both sides. A store product with
                    // no matching iap is ignored, and a product that matches several entries
                    // prices them all.
                    if (productInfo.productIdentifier.Equals(AllInAppPurchases[iapType][iapIndex].GetProductIdentifier()))
                    {
                        string formattedPrice = productInfo.formattedPrice;
                        AllInAppPurchases[iapType][iapIndex].SetPrice(formattedPrice, productInfo.numericPrice);
                        matchingProductFound++;
                    }
                }
            }
        }
        
        // Unit values and best-value flags are recalculated from the prices just stored, then the
        // refresh time and PlayerPrefs are saved together.
        CalculateAllUnitPrices();
        
        StoreTimeOfLastRefresh();
        PlayerPrefs.Save();
    }
    #endregion // GoogleIAB callbacks

	#endregion // Generic IapManager retrieval routines

    #region InAppPurchase info retrieval functions
	/// <summary> Returns the InAppPurchases-class (a life, a frog, modifier, etc) corresponding to the passed arguments </summary>
	/// <param name="iapType"> the InAppPurchase-type (life, frog, etc) of IAP we are retrieving </param>
	/// <param name="iapIndex"> its number within the allInAppPurchases Array (will correspond to its packNumber, or frogNumber for pack- and frog-types </param>
	public static InAppPurchase GetIap(IapType iapType, int iapIndex)
	{
		TryCreateIapArrays();
		// iapIndex is the array position. An unknown type or an out-of-range position throws.
		return AllInAppPurchases[iapType][iapIndex];
	}
	
	/// <summary> Returns a count of every InAppPurchases-class in the current AllInAppPurchases </summary>
	public static int GetTotalIaps()
	{
		TryCreateIapArrays();
		int totalIaps = 0;
		foreach (IapType iapType in AllInAppPurchases.Keys)
		{ totalIaps += GetTotalIaps(iapType); }
		return totalIaps;
	}
	
	/// <summary> Returns a count of every InAppPurchases-class of the passed iapType in the current AllInAppPurchases </summary>
	public static int GetTotalIaps(IapType productType)
	{
		TryCreateIapArrays();
		// A type whose array was never created counts as 0 instead of throwing.
		return (!AllInAppPurchases.ContainsKey(productType) ? 0 : AllInAppPurchases[productType].Length);
	}
    
    
    /// <summary> Returns the productIdentifier for the given type and index of IAP product (i.e. FP, GP, CP) </summary>
    public static string GetIapProductIdentifier(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetProductIdentifier();
    }
    
    public static int GetIapNumber(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetNumber();
    }
    public static float GetIapNumberAsFloat(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetNumberAsFloat();
    }
    public static string GetIapNumberAsString(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetNumberAsString();
    }

    public static string GetIapFormattedPrice(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetFormattedPrice();
    }
    public static float GetIapNumericPrice(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetNumericPrice();
    }
    public static string GetIapNumericPriceAsString(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetNumericPriceAsString();
    }
    public static float GetIapUnitValue(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetUnitValue();
    }
    public static string GetIapUnitValueAsString(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetUnitValueAsString();
    }
    public static bool IapIsBestValue(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].IsBestValue();
    }
    public static bool IapIsVerified(IapType iapType, int iapIndex)
    {
		TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].IsVerified();
    }

    /// <summary> Returns true if the the passed productIdentifierd is currently used by any Iap across all Types </summary>
    public static bool IsPurchaseValid(string productIdentifier)
    {
		// Case-sensitive against the lowercase identifiers.
		TryCreateIapArrays();
		foreach (InAppPurchase[] iaps in AllInAppPurchases.Values)
		{
			foreach (InAppPurchase iap in iaps)
			{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; } }
		}
		return false;
	}
	
	/// <summary> Returns true if the the passed productIdentifier is currently used by any Iap of the Type identified by productType </summary>
	public static bool IsPurchaseValid(string productIdentifier, IapType productType)
	{
		TryCreateIapArrays();
		foreach (InAppPurchase iap in AllInAppPurchases[productType])
		{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; } }
		return false;
	}
	
	/// <summary> Searches through all Types of Iap and when it finds matching productIndetfiers it returns that Iap's description </summary>
	public static string GetIapFromProductIdentifier(string productIdentifier)
	{
		TryCreateIapArrays();
		foreach (InAppPurchase[] iaps in AllInAppPurchases.Values)
		{
			foreach (InAppPurchase iap in iaps)
			{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetDescription(); } }
		}
		return null;
	}

	/// <summary> Searches through all Types of Iap and when it finds matching productIndetfiers it returns that Iap's description (e.g. 'a big pack of 8 flies') </summary>
	public static string GetDescriptionFromProductIdentifier(string productIdentifier)
	{
		TryCreateIapArrays();
		foreach (InAppPurchase[] iaps in AllInAppPurchases.Values)
		{
			foreach (InAppPurchase iap in iaps)
			{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetDescription(); } }
		}
		return null;
	}
	/// <summary> Searches through the Iaps of the speicified productType and when it finds a matching productIndetfier it returns that Iap's description (e.g. 'a big pack of 8 flies') </summary>
	public static string GetDescriptionFromProductIdentifier(string productIdentifier, IapType productType)
	{
		TryCreateIapArrays();
		foreach (InAppPurchase iap in AllInAppPurchases[productType])
		{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetDescription(); } }
		return null;
	}
	
    /// <summary> Returns the quantity of frogs (if character type), or flies (if fly-pack type), or gems (if gem-pack type), associated with the passed productIdentifier </summary>
    public static int GetNumberFromProductIdentifier(string productIdentifier)
    {
		TryCreateIapArrays();
		foreach (InAppPurchase[] iaps in AllInAppPurchases.Values)
		{
			foreach (InAppPurchase iap in iaps)
			{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetNumber(); } }
		}
		// -1 when no iap uses the identifier; the lookup is case-sensitive, so pass lowercase ids.
		return -1;
    }
    public static int GetNumberFromProductIdentifier(string productIdentifier, IapType productType)
    {
		TryCreateIapArrays();
		foreach (InAppPurchase iap in AllInAppPurchases[productType])
		{ if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetNumber(); } }
		return -1;
    }
    
    /// <summary> Searches through all restorable (i.e. non-consumable) Iaps and when it finds matching productIndetfiers returns that Iap's product number (e.g. frogNumber) </summary>
    public static int GetRestorableNumberFromProductIdentifier(string productIdentifier)
    {
        TryCreateIapArrays();
        foreach (IapType iapType in AllInAppPurchases.Keys)
        {
            if (iapTypeData[iapType].IsRestorable)
            {
                foreach (InAppPurchase iap in AllInAppPurchases[iapType])
                { if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetNumber(); } }
            }
        }
        // -1 when no restorable iap uses the identifier.
        return -1;
    }

    private static IapIndex? GetIapIndexFromProductIdentifier(string productIdentifier)
    {
        TryCreateIapArrays();
        foreach (IapType iapType in AllInAppPurchases.Keys)
        {
            foreach (InAppPurchase iap in AllInAppPurchases[iapType])
            {
                if (productIdentifier.Equals(iap.GetProductIdentifier()))
                {
                    // Number here is GetNumber(), the quantity or frog number, not the loop
                    // position.
                    IapIndex? iapIndex = new IapIndex(iapType, iap.GetNumber());
                    return iapIndex;
                }
            }
        }
        return null;
    }
	
	/// <summary> Returns true iff the passed productIdentifier (as received from GoogleIAB or AmazonIap or IAP)
    /// relates to a restorable item (i.e. a Character) </summary>
    public static bool IsProductRestorable(string productIdentifier)
	{
        // Does not call TryCreateIapArrays, so the arrays must already exist when this is called.
        foreach (IapType iapType in AllInAppPurchases.Keys)
        {
            if (iapTypeData[iapType].IsRestorable)
            {
                foreach (InAppPurchase iap in AllInAppPurchases[iapType])
                { if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; } }
            }
        }
		return false;
	}
	
	/// <summary> Returns true iff the passed productIdentifier (as received from GoogleIAB or AmazonIap or IAP)
    /// relates to a consumable item (e.g. flies) </summary>
    public static bool IsProductConsumable(string productIdentifier)
	{
        // Does not call TryCreateIapArrays; in StoreRefreshedIaps the lookup just above has
        // already built them.
        foreach (IapType iapType in AllInAppPurchases.Keys)
        {
            if (iapTypeData[iapType].IsConsumable)
            {
                foreach (InAppPurchase iap in AllInAppPurchases[iapType])
                { if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; } }
            }
        }
		return false;
	}
	#endregion // InAppPurchase info retrieval functions

    #region InAppPurchase array handling functions
	/// <summary> Returns a string array containing every current IAPs productIdentifier in the current AllInAppPurchases </summary>
    public static string[] GetAllIapProductIdentifiers()
    {
		TryCreateIapArrays();
		int totalIaps = 0;
        foreach (InAppPurchase[] iaps in AllInAppPurchases.Values)
        {
            foreach (InAppPurchase iap in iaps)
            { totalIaps++; }
        }
		
        // Counted first so the array is sized exactly before it is filled in the same order.
        string[] productIdentifiers = new string[totalIaps];
        int count = 0;
    	foreach (InAppPurchase[] iaps in AllInAppPurchases.Values)
    	{
            foreach (InAppPurchase iap in iaps)
            {
                productIdentifiers[count] = iap.GetProductIdentifier();
                count++;
    		}
        }
    	return productIdentifiers;
	}
	
	/// <summary> Returns a string array containing every current IAPs productIdentifier for only the requested Types in the current AllInAppPurchases </summary>
	public static string[] GetIapProductIdentifiers(params IapType[] productTypes)
    {
		TryCreateIapArrays();
		int totalIaps = 0;
        // Sizing pass: the break counts each type at most once even if it is listed twice in
        // productTypes. Output follows the dictionary's order, not the order of the arguments.
        foreach (KeyValuePair<IapType, InAppPurchase[]> entry in AllInAppPurchases)
        {
            foreach (IapType iapType in productTypes)
            {
                if (iapType.Equals(entry.Key))
                {
                    totalIaps += entry.Value.Length;
                    break;
	}
	}
        }
		
        string[] productIdentifiers = new string[totalIaps];
        int count = 0;
        foreach (KeyValuePair<IapType, InAppPurchase[]> entry in AllInAppPurchases)
        {
            foreach (IapType iapType in productTypes)
            {
                if (iapType.Equals(entry.Key))
                {
                    foreach (InAppPurchase iap in entry.Value)
                    {
                        productIdentifiers[count] = iap.GetProductIdentifier();
                        count++;
                    }
                    break;
            }
            }
        }
        return productIdentifiers;
    }

    /// <summary> Returns a string array containing every current IAPs productIdentifier for all Restorable (i.e. non-consumable) Types in the current AllInAppPurchases </summary>
    public static string[] GetAllRestorableIapProductIdentifiers()
    {
        TryCreateIapArrays();
        int totalIaps = 0;
        // Only non-consumable types (characters) are included.
        foreach (KeyValuePair<IapType, InAppPurchase[]> entry in AllInAppPurchases)
        {
            if (iapTypeData[entry.Key].IsRestorable)
            { totalIaps += entry.Value.Length; }
        }

        string[] productIdentifiers = new string[totalIaps];
        int count = 0;
        foreach (KeyValuePair<IapType, InAppPurchase[]> entry in AllInAppPurchases)
        {
            if (iapTypeData[entry.Key].IsRestorable)
            {
                foreach (InAppPurchase iap in entry.Value)
                {
                    productIdentifiers[count] = iap.GetProductIdentifier();
                    count++;
                }
            }
        }

        return productIdentifiers;
    }
    
    
    /// <summary> Create the arrays containing "In App Purchase" objects, using the server strings </summary>
    private static void TryCreateIapArrays(bool forceRetry = false)
    {
        if (!IapArraysCreated || forceRetry)
        {
            int createdArrays = 0;
            string createdTypes = null;
            foreach (IapType iapType in iapTypeData.Keys)
            {
                bool created = CreateIapsArray(iapType);
                if (created)
            {
                    createdArrays++;
                    if (string.IsNullOrEmpty(createdTypes))
                    { createdTypes = iapType.ToString(); }
                    else
                    { createdTypes += ", " + iapType.ToString(); }
                }
            }
            
            if (createdArrays > 0)
            { Debug.Log(string.Format("IAPM DEBUG: created {0} new IAPs arrays for: {1}", createdArrays, createdTypes)); }
            
            // The flag is set even if no type produced an array. After that, only a forced retry
            // rebuilds, and then only for types whose server string changed.
            if (!IapArraysCreated)
            { IapArraysCreated = true; }
        }
    }
    
    /// <summary> Returns true if we had to (or were forced to) recreate the arrays </summary>
    private static bool CreateIapsArray(IapType iapType)
    {
        string iapString = iapTypeData[iapType].GetServerString();
        // the result of this function holds whether or not we actually (re)created the iapType-Array
        bool recreatedIapsArray = false;
        
        // Only rebuilds when the server string has changed. An empty or never-set in-use string
        // never counts as equal, so that case always rebuilds, including a null server string,
        // which then only logs.
        if (iapTypeData[iapType].ServerStringCurrentlyInUseDoesNotEqual(iapString))
        {
            string oldString = iapTypeData[iapType].ServerStringCurrentlyInUse;
            
            if (iapString == null)
            { Debug.LogError(string.Format("IAPM ERROR: recieved a null IAP-list string for {0}-type IAPS from the server - unable to create array of {0} IAPS", iapType)); }
            else
            {
                char splitter = iapTypeData[iapType].ServerStringEntrySplitter;
                bool hasEntryPartSplitter = iapTypeData[iapType].ServerStringEntryPartSplitter.HasValue;
                // When no part splitter is set, '=' is used; only pack entries are split into
                // parts.
                char partSplitter = (hasEntryPartSplitter ? (char)(iapTypeData[iapType].ServerStringEntryPartSplitter) : '=');
                string[] iapStrings = iapString.Split(splitter);
                if (iapStrings.Length == 0)
                { Debug.LogError(string.Format("IAPM ERROR: unable to find any IAP entries in the {0}-type IAP-list string recieved from the server: {1}", iapType, iapString)); }
                else
                {
                    int iapStringsLength = iapStrings.Length;
                    string[] productIdentifiers = new string[iapStringsLength];
                    int[] iapNumbers = new int[iapStringsLength];
                    int[] iapPackNumbers = new int[iapStringsLength];
                    int failures = 0;
                    string failedParses = null;

                    // Parse full (productId=number eg hf2iapflies30=30) strings :: and Parse-out pack numbers from the productId eg 30 from hf2iapflies30
                    for (int i = 0; i < iapStringsLength; i++)
                    {
                        bool parsingFailed = false;
                        int tempInt;
                        if (iapTypeData[iapType].IsPack)
                        {
                            string[] temps = iapStrings[i].Split(partSplitter);
                            // A pack entry must have exactly one part splitter, as in
                            // "hf2iapflies30=30"; anything else fails the whole array.
                            if (temps.Length == 2)
                            {
                                if (int.TryParse(temps[1], out tempInt))
                                {
                                    iapNumbers[i] = tempInt;
                                    productIdentifiers[i] = temps[0];
                                    string productId = temps[0];
                                    int _iapPackNumber = tempInt;
                                    // now parse out the pack number from the trailing digits of the productId eg hf2iapflies30
                                    for (int j = 1; j <= productId.Length; j++)
                                    {
                                        if (int.TryParse(productId.Substring(productId.Length - j, j), out tempInt))
                                        {
                                            _iapPackNumber = tempInt;
                                        }
                                        else
                                        { break; }
                                    }
                                    iapPackNumbers[i] = _iapPackNumber;
                                }
                                else
                                { parsingFailed = true; }
                            }
                            else
                            { parsingFailed = true; }
                        }
                        else if (int.TryParse(iapStrings[i], out tempInt))
                        { iapNumbers[i] = tempInt; }
                        else
                        { parsingFailed = true; }
                        
                        if (parsingFailed)
                        {
                            failures++;
                            string thisEntry = string.Format("{0} ('{1}')", i, iapStrings[i]);
                            if (failedParses == null)
                            { failedParses = thisEntry; }
                            else
                            { failedParses += ", " + thisEntry; }
                        }
                    }

                    // All or nothing: one bad entry leaves the previous array and the previous
                    // in-use string untouched. Because the in-use string is not updated, the next
                    // call parses the same server string again.
                    if (failures == 0)
                    {
                        InAppPurchase[] iaps = new InAppPurchase[iapStringsLength];
                        // Create individual In-App Purchases for the entire new (or newly-expanded) array
                        for (int i = 0; i < iapStringsLength; i++)
                        {
                            if (iapTypeData[iapType].IsPack)
                            { iaps[i] = new InAppPurchase(iapType, i, iapNumbers[i], iapPackNumbers[i], productIdentifiers[i]); }
                            else
                            { iaps[i] = new InAppPurchase(iapType, i, iapNumbers[i]); }
                        }
                        
                        // store the new string as the current string in use now
                        iapTypeData[iapType].SetServerStringCurrentlyInUse(iapString);
                        // we only create the iap-array if we haven't already done so
                        if (AllInAppPurchases == null)
                        { AllInAppPurchases = new Dictionary<IapType, InAppPurchase[]>(); }

                        // Replacing the whole array drops the old InAppPurchase objects. Their
                        // persisted prices live on under the same number-based keys.
                        if (AllInAppPurchases.ContainsKey(iapType))
                        {
                            Debug.Log(string.Format("IAPM DEBUG: overriding IAPs array for {0}s", iapType));
                            AllInAppPurchases[iapType] = iaps;
                        }
                        else
                        { AllInAppPurchases.Add(iapType, iaps); }

                        recreatedIapsArray = true;
                        }
                        else
                        { Debug.LogError(string.Format("IAPM ERROR: unable to parse the following {0} elements in frogsOnOfferString '{1}':\n  {2}", failures, iapString, failedParses)); }
                    
                } // iapStrings.Length > 0
            } // iapString != null
        } // iapString differs from the string currently in use
        
        return recreatedIapsArray;
    }
    #endregion // InAppPurchase array handling functions

    #region IAP Array writing functions
    
	/// <summary> Work out unit values (including best vlaue) and apply them where appropriate </summary>
	private static void CalculateAllUnitPrices()
	{
        foreach (IapType iapType in AllInAppPurchases.Keys)
		{
            if (iapTypeData[iapType].IsPack)
            { CalculateUnitPrice(iapType); }
        }
	}
    
	/// <summary> Work out unit values (including best vlaue) and apply them where appropriate </summary>
    private static void CalculateUnitPrice(IapType iapType)
	{
		float? mostUnitValue = null, leastUnitValue = null;
		int? mostUnitValueIndex = null;
	
        for (int i = 0; i < AllInAppPurchases[iapType].Length; i++)
		{
            float unitValue = AllInAppPurchases[iapType][i].CalculateAndGetUnitValue();
			if (unitValue > 0)
			{
                // The index follows the lowest price per unit, so the cheapest-per-unit pack is
                // the one marked best value. Entries at or below zero are skipped; this includes
                // -1, which is what an unpriced pack returns.
                if ((leastUnitValue == null) || (unitValue < leastUnitValue))
				{
                    leastUnitValue = unitValue;
					mostUnitValueIndex = i;
				}
				// Holds the highest price per unit seen. That becomes the stored price of one
				// unit, so with unit values 0.066 and 0.05 it stores 0.066.
				if ((mostUnitValue == null) || (unitValue > mostUnitValue))
				{
					mostUnitValue = unitValue;
				}
			}
            // Every flag is cleared here, so only the single winner set below ends up true. If no
            // pack has a positive unit value, all flags stay false and the stored index and unit
            // price keep their old values.
            AllInAppPurchases[iapType][i].SetIsBestValue(false);
		}

		if (mostUnitValueIndex != null)
		{
            SetBestValuePackIndex(iapType, (int)mostUnitValueIndex);
            AllInAppPurchases[iapType][(int)mostUnitValueIndex].SetIsBestValue(true);
		}
		
		if (mostUnitValue != null)
		{
            SetPriceOfOneUnit(iapType, (float)mostUnitValue);
		}
    }
    #endregion // IAP Array writing functions

	#region Time keeping
	/// <summary> Call when starting an IAP request - for keeping track of IAP timeouts </summary>
	public static void StoreTimeOfLastRequest() { timeOfLastRequest.Set(GetCurrentTimeString()); }
	/// <summary> Call after IAPs have been updated with new server information - for keeping track of price updates </summary>
	public static void StoreTimeOfLastRefresh() { timeOfLastRefresh.Set(GetCurrentTimeString()); }

    private static string GetCurrentTimeString()
	{
        // The "s" sortable pattern in UTC matches the TryParseExact with "s" and the invariant
        // culture in GetSecondsSince, so the value reads back the same under any locale.
        return DateTime.UtcNow.ToString("s");
	}

	/// <summary> Returns the number of seconds (real not game time) since the passed event was last fired </summary>
	private static int GetSecondsSince(PersistantString queryEvent)
	{
		int answer;
		string previousTimeString = queryEvent.Get();
		if (string.IsNullOrEmpty(previousTimeString))
		{
			Debug.Log(string.Format("IAPM: attempt to get pervious '{0}' when no such time has yet been stored in PlayerPrefs - meaning this is the first '{0}'", queryEvent.Name));
			// A missing time gives int.MaxValue so that both the timeout and the refresh checks
			// pass on first use.
			answer = int.MaxValue;
		}
		else
		{
			DateTime previousTime;
			if (DateTime.TryParseExact(previousTimeString, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out previousTime))
			{ answer = (int)((DateTime.UtcNow - previousTime).TotalSeconds); }
			else
			{
				Debug.LogError(string.Format("IAPM ERROR: unable to parse the following the dateTimeString for the last {0} back into a dateTime.  String: '{1}'", queryEvent.Name, previousTimeString));
				answer = int.MaxValue;
			}
		}
		return answer;
	}
	
	/// <summary> true if the time (in seconds) since the last Iap request is longer than iapRequestTimeout </summary>
	public static bool RequestHasTimedOut()
	{
        int secondsSince = GetSecondsSince(timeOfLastRequest);
		// Strictly greater than: with a 5-second timeout, a request times out only at 6 seconds or
		// more.
		return (secondsSince > iapRequestTimeout);
	}
	
	/// <summary> true if we haven't refreshed our iaps for more than iapRefreshPeriodMin minutes </summary>
	public static bool TimeToRefresh()
	{
        int secondsSince = GetSecondsSince(timeOfLastRefresh);
        // Integer division truncates, so 359 seconds counts as 5 minutes and is not yet due.
        // Refresh starts at 360 seconds.
        int timeSince = secondsSince / 60;
        return (timeSince > iapRefreshPeriodMin);
	}
	
	public static bool IsReady()
	{
		bool result;
		
		// Terminal states and Waiting are always ready. Refreshing, Purchasing and Restoring count
		// as ready only once the last request has timed out.
		switch (state)
		{
			case State.Restored:
			case State.Successful:
			case State.Failed:
			case State.Cancelled:
			case State.Skipped:
			case State.Waiting:
				result = true;
				break;
			default:
				result = RequestHasTimedOut();
				break;
		}
		
		return result;
	}
	#endregion // Time keeping

    #region pack-type variables
    public static void SetPriceOfOneUnit(IapType iapType, float newPriceOfOneUnit) { iapTypeData[iapType].SetPriceOfOneUnit(newPriceOfOneUnit); }
    public static float GetPriceOfOneUnit(IapType iapType) { return iapTypeData[iapType].GetPriceOfOneUnit(); }

    public static void SetBestValuePackIndex(IapType iapType, int indexOfBestValuePack) { iapTypeData[iapType].SetBestValuePackIndex(indexOfBestValuePack); }
    public static int GetBestValuePackIndex(IapType iapType) { return iapTypeData[iapType].GetBestValuePackIndex(); }
    #endregion // pack-type variables

	#region classes
    /// <summary> A generic class with all the details about a particular Type of IAP product (used by AllInAppPurchases) </summary>
    public class InAppPurchase
    {
        private const string defaultFloatToStringFormat = "0.00";			// e.g. '1.234' => '1.23'

		public readonly IapType IapType;
        public readonly int Index;
        public readonly int Number;
        public readonly int PackNumber;
        private readonly string productIdentifier;
        private readonly string productIdentifierLowerInvariant;
        private readonly string productDescription;
        private PersistantString formattedPrice;
        private PersistantFloat numericPrice;
		private PersistantFloat unitValue;
		private PersistantBool isBestValue;
		
		public InAppPurchase(IapType iapType, int iapIndex, int iapNumber, int? iapPackNumber = null, string iapProductId = null)
		{
			IapType = iapType;
			Index = iapIndex;
			Number = iapNumber;
            // -1 marks a type with no pack number (characters).
            PackNumber = (iapPackNumber == null ? -1 : (int)iapPackNumber);
			if (iapProductId == null)
            { productIdentifier = string.Format(iapTypeData[iapType].ProductIdFormat, iapNumber); }
            else
            { productIdentifier = iapProductId; }
            // The stored identifier is always lowercase, whatever case the server string or format
            // used.
            productIdentifierLowerInvariant = productIdentifier.ToLowerInvariant();
            
            int iapProductNumber = (iapPackNumber == null ? iapNumber : (int)iapPackNumber);
            // PlayerPrefs keys are built from the pack number (or the number for characters), not
            // from the array index. FP pack 30 uses "IAPFP30", "IAPFP30F", "IAPFP30B" and
            // "IAPFP30U", so prices survive the array being rebuilt in a different order. Two
            // entries with the same number share keys.
            string playerPrefsKey = string.Format(iapTypeData[iapType].PlayerPrefsKeyFormat, iapProductNumber);
            string playerPrefsKeyNumeric = string.Format(iapTypeData[iapType].PlayerPrefsNumericKeyFormat, iapProductNumber);
            string playerPrefsKeyIsBestValue = string.Format(iapTypeData[iapType].PlayerPrefsIsBestValueKeyFormat, iapProductNumber);
            string playerPrefsKeyUnitValue = string.Format(iapTypeData[iapType].PlayerPrefsUnitValueKeyFormat, iapProductNumber);

            formattedPrice = new PersistantString(playerPrefsKey, "formattedPrice", GetProductIdentifier());
            numericPrice = new PersistantFloat(playerPrefsKeyNumeric, "numericPrice", GetProductIdentifier());
            isBestValue = new PersistantBool(playerPrefsKeyIsBestValue, "isBestValue flag", GetProductIdentifier());
            unitValue = new PersistantFloat(playerPrefsKeyUnitValue, "unitValue", GetProductIdentifier());

            if (iapTypeData[iapType].IsPack)
            {
                string packDescription = null;
                // Array positions 0 to 4 map to Micro to Ultra. Position 2 with 30 flies reads "a
                // Big pack of 30 flies"; positions past 4 get no size word: "a pack of 30 flies".
                if (Enum.IsDefined(typeof(IapPackDescription), iapIndex))
                {
                    packDescription = ((IapPackDescription)iapIndex).ToString() + " ";
                }
                productDescription = string.Format(iapTypeData[iapType].PackDescriptionFormat, packDescription, Number);
            }
            else
            {
                productDescription = iapTypeData[iapType].FunctionToGetNameFromNumber(Number);
            }
		}

        public void SetFormattedPrice(string formattedPrice) { this.formattedPrice.Set(formattedPrice); }
        public void SetNumericPrice(float numericPrice) { this.numericPrice.Set(numericPrice); }
        public void SetIsBestValue(bool isBestValue = true) { this.isBestValue.Set(isBestValue); }
        
        public void SetPrice(string formattedPrice, float numericPrice) { SetFormattedPrice(formattedPrice); SetNumericPrice(numericPrice); }

        
        public void CalculateUnitValue()
        {
            float floatResult;
            if (numericPrice.TryGet(out floatResult))
            {
                // Price per unit: 1.99 / 30 ≈ 0.066. With no stored price the previous unit value
                // is kept. In float arithmetic a Number of 0 gives infinity rather than throwing.
                float newUnitValue = floatResult / GetNumberAsFloat();
                unitValue.Set(newUnitValue);
            }
        }
        
        public string GetFormattedPrice() { return formattedPrice.Get(); }
        public float GetNumericPrice() { return numericPrice.Get(); }
        public string GetNumericPriceAsString() { return numericPrice.GetAsString(); }

        public float GetUnitValue() { return unitValue.Get(); }
        public string GetUnitValueAsString() { return unitValue.GetAsString(); }
        
        public bool IsBestValue() { return isBestValue.Get(); }
        
		
		/// <summary> Recalculates the unit value (price per unit) and returns it </summary>
        public float CalculateAndGetUnitValue() { CalculateUnitValue(); return GetUnitValue(); }
        public string GetDescription() { return productDescription; }
        public string GetProductIdentifier() { return productIdentifierLowerInvariant; }
        public int GetNumber() { return Number; }
        public float GetNumberAsFloat() { return Number; }
        public string GetNumberAsString() { return Number.ToString(); }
        public bool IsVerified()
        {
            // An iap counts as verified once the store has returned a formatted price for it,
            // either in this session or stored earlier.
            return (!string.IsNullOrEmpty(GetFormattedPrice()));
        }

        public override string ToString()
        {
            return string.Format("IAP (id: {0}, price: {1} ({2}), number: {3})", GetProductIdentifier(), formattedPrice.GetForDebug(), numericPrice.GetAsString(), GetNumberAsString());
        }
        public string ToString(bool showAllVariables)
        {
            if (showAllVariables)
            { return string.Format("IAP (id: {0}, price: {1} ({2}), unit value: {3} (best: {4}), number: {5}, packNumber: {6}", GetProductIdentifier(), formattedPrice.GetForDebug(), numericPrice.GetAsString(), unitValue.GetAsString(), isBestValue.GetAsString(), GetNumberAsString(), PackNumber.ToString()); }
            else
            { return ToString(); }
        }
    }

    private class IapTypeData
    {
        private const string priceOfOneUnitKeyFormat = "BU{0}";
        private const string bestValuePackIndexKeyFormat = "B{0}I";
        private const string playerPrefsKeyPrefix = "IAP";
        private const string playerPrefsKeyNumericSuffix = "F";
        private const string playerPrefsKeyIsBestValueSuffix = "B";
        private const string playerPrefsKeyUnitValueSuffix = "U";
        private const string packDescriptionFormat = "a {0}pack of {1} ";

        public string ProductIdFormat { get; private set; }
        public string PlayerPrefsKeyFormat { get; private set; }
        public string PlayerPrefsNumericKeyFormat { get; private set; }
        public string PlayerPrefsIsBestValueKeyFormat { get; private set; }
        public string PlayerPrefsUnitValueKeyFormat { get; private set; }
        public char ServerStringEntrySplitter { get; private set; }
        public char? ServerStringEntryPartSplitter { get; private set; }
        public bool IsConsumable { get; private set; }
        public bool IsRestorable { get { return (!IsConsumable); } }
        public bool IsPack { get; private set; }
        public string PackUnitName { get; private set; }
        public string PackDescriptionFormat { get; private set; }

        public string ServerStringCurrentlyInUse { get; private set; }
        public GetServerStringCallback FunctionToGetServerString { get; private set; }
        public GetNameFromNumberCallback FunctionToGetNameFromNumber { get; private set; }
        private AutoRestoreFromNumber functionToAutoRestoreFromNumber;
        private PersistantFloat priceOfOneUnit;
		private PersistantInt bestValuePackIndex;
        
        public void InitializeIapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, char? serverStringEntryPartSplitter, string iapPackUnitName, GetNameFromNumberCallback functionToGetNameFromNumber, AutoRestoreFromNumber functionToAutoRestoreFromNumber)
        {
            ProductIdFormat = productIdFormat;
            // With suffix "FP" this gives "IAPFP{0}", and the numeric, best-value and unit-value
            // formats append "F", "B" and "U".
            PlayerPrefsKeyFormat = playerPrefsKeyPrefix + playerPrefsSuffix + "{0}";
            PlayerPrefsNumericKeyFormat = PlayerPrefsKeyFormat + playerPrefsKeyNumericSuffix;
            PlayerPrefsIsBestValueKeyFormat = PlayerPrefsKeyFormat + playerPrefsKeyIsBestValueSuffix;
            PlayerPrefsUnitValueKeyFormat = PlayerPrefsKeyFormat + playerPrefsKeyUnitValueSuffix;
            ServerStringEntrySplitter = serverStringEntrySplitter;
            ServerStringEntryPartSplitter = serverStringEntryPartSplitter;
            IsConsumable = iapTypeIsConsumable;
            PackUnitName = iapPackUnitName;
            // The overloads that take a name callback pass no unit name, so those types are never
            // packs.
            IsPack = (!string.IsNullOrEmpty(PackUnitName));
            FunctionToGetServerString = functionToGetServerString;
            FunctionToGetNameFromNumber = functionToGetNameFromNumber;
            this.functionToAutoRestoreFromNumber = functionToAutoRestoreFromNumber;
            
            if (IsPack)
            {
                PackDescriptionFormat = packDescriptionFormat + PackUnitName;
                // With suffix "FP" these keys are "BUFP" and "BFPI". Only pack types get them; for
                // other types the getters return -1 and the setters do nothing.
                string priceOfOneUnitKey = string.Format(priceOfOneUnitKeyFormat, playerPrefsSuffix);
                string bestValuePackintKey = string.Format(bestValuePackIndexKeyFormat, playerPrefsSuffix);
				
				priceOfOneUnit = new PersistantFloat(priceOfOneUnitKey, playerPrefsSuffix + " price of one unit");
                bestValuePackIndex = new PersistantInt(bestValuePackintKey, playerPrefsSuffix + " best value pack index");
            }
            
            ServerStringCurrentlyInUse = null;
        }
        
        public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, string iapPackUnitName, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
        { InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, null, iapPackUnitName, null, functionToAutoRestoreFromNumber); }

        public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, char? serverStringEntryPartSplitter, string iapPackUnitName, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
        { InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, serverStringEntryPartSplitter, iapPackUnitName, null, functionToAutoRestoreFromNumber); }

        public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, GetNameFromNumberCallback functionToGetNameFromNumber, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
        { InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, null, null, functionToGetNameFromNumber, functionToAutoRestoreFromNumber); }

        public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, char? serverStringEntryPartSplitter, GetNameFromNumberCallback functionToGetNameFromNumber, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
        { InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, serverStringEntryPartSplitter, null, functionToGetNameFromNumber, functionToAutoRestoreFromNumber); }
        
        public void SetServerStringCurrentlyInUse(string serverStringJustUsed) { ServerStringCurrentlyInUse = serverStringJustUsed; }
        public bool ServerStringCurrentlyInUseDoesNotEqual(string newServerString) { return (!ServerStringCurrentlyInUseEquals(newServerString)); }
        public bool ServerStringCurrentlyInUseEquals(string newServerString)
        {
            // A null or empty in-use string never equals anything, so a type that has never been
            // built always differs.
            return ((!string.IsNullOrEmpty(ServerStringCurrentlyInUse)) && (ServerStringCurrentlyInUse.Equals(newServerString)));
	}

        #region pack-type variables
        public void SetPriceOfOneUnit(float newPriceOfOneUnit) { if (IsPack) { priceOfOneUnit.Set(newPriceOfOneUnit); } }
        public float GetPriceOfOneUnit() { if (IsPack) { return priceOfOneUnit.Get(); } else { return -1.0f; } }

        public void SetBestValuePackIndex(int indexOfBestValuePack) { if (IsPack) { bestValuePackIndex.Set(indexOfBestValuePack); } }
        public int GetBestValuePackIndex() { if (IsPack) { return bestValuePackIndex.Get(); } else { return -1; } }
        #endregion // pack-type variables

        public string GetServerString() { return FunctionToGetServerString(); }
        public bool TryAutoRestore(int iapNumber)
        {
            // False when the type has no auto-restore callback, so nothing was applied.
            bool response = false;
            if (functionToAutoRestoreFromNumber != null)
            { functionToAutoRestoreFromNumber(iapNumber); response = true; }
            return response;
        }
        
        public override string ToString()
        {
            string partSplitter = (ServerStringEntryPartSplitter == null ? "NULL" : ServerStringEntryPartSplitter.ToString());
            return string.Format("IapTypeData (productIdFormat: {0}, playerPrefsKeyFormat: {1}, playerPrefsNumericKeyFormat: {2},\n  playerPrefsIsBestValueKeyFormat: {3}, playerPrefsUnitValueKeyFormat: {4},\n  serverStringEntrySplitter: '{5}', serverStringEntryPartSplitter: '{6}', isConsumable: {7}, isPack: {8}", ProductIdFormat, PlayerPrefsKeyFormat, PlayerPrefsNumericKeyFormat, PlayerPrefsIsBestValueKeyFormat, PlayerPrefsUnitValueKeyFormat, ServerStringEntrySplitter, partSplitter, IsConsumable, IsPack);
        }
    }
    
    private abstract class ClassTypePersistant
	{
		private const bool debugsEnabled = true;
		private const bool debugSuccess = false;
		
		protected bool hasNoLocalValue;
        protected abstract void SaveToPlayerPrefs();
        protected abstract bool TryLoadFromPlayerPrefs();

        protected ClassTypePersistant() { }
        public string Name { get; private set; }
        protected string playerPrefsKey { get; private set; }
		
        protected void InitializePersistant(string playerPrefsKey, string variableName, string ownerName)
		{
            if (string.IsNullOrEmpty(ownerName))
            {
                // i.e. if "" or NULL
                Name = variableName;
            }
            else
            {
                // Gives names such as "hf2iapflies30's numericPrice", used only in log text.
                Name = ownerName + "'s " + variableName;
            }
            
			this.playerPrefsKey = playerPrefsKey;
			hasNoLocalValue = true;
		}
		
		/// <summary> Writes the current local value to playerPrefs </summary>
        /// <param name="debugValue"> the value being saved (not currently employed) </param>
        protected void SaveValue(object debugValue)
        {
            // This only stages the value in PlayerPrefs; it is written to disk when a caller runs
            // PlayerPrefs.Save, as StoreRefreshedPrices does.
            SaveToPlayerPrefs();
            hasNoLocalValue = false;
        }

		/// <summary> If the local value has already been initialized it doesn't touch it - else tries to load it from playerPrefs; returns false only if that load fails </summary>
		protected bool TryLoadValue()
		{
			// After a successful load or a Set, the cached value is used and PlayerPrefs is not
			// read again. A failed load leaves hasNoLocalValue true, so every later Get retries
			// PlayerPrefs.
			bool result = true;
			
			if (hasNoLocalValue)
			{
                result = TryLoadFromPlayerPrefs();
				hasNoLocalValue = !result;
			}
			return result;
		}

        /// <summary> Gets the debug string  used when a value is to be saved </summary>
        protected string GetDebugSavingString(object debugValue, bool playerPrefsSuccess)
        {
            if (playerPrefsSuccess)
            { return string.Format("IAPM DEBUG: wrote {0}'s value of {1} to playerPrefs using key: {2}", Name, debugValue, playerPrefsKey); }
            else
            { return string.Format("IAPM DEBUG: skipped writing {0}'s invalid value of {1} to playerPrefs using key: {2}", Name, debugValue, playerPrefsKey); }
        }
		
		// get the debug string (or error) for when a calling Try(out value) function returns false
		protected string GetDebugLoadingString(bool playerPrefsSuccess, bool localSuccess)
		{
			if (localSuccess)
			{ return string.Format("IAPM DEBUG: read {0}'s value from local variable", Name); }
			else if (playerPrefsSuccess)
			{ return string.Format("IAPM DEBUG: read {0}'s value from playerPrefs using key: {1}", Name, playerPrefsKey); }
			else
			{ return string.Format("IAPM DEBUG: unable to find {0} in playerPrefs using key: {1}", Name, playerPrefsKey); }
		}
    }
    
	/// <summary> Stores and retrieves (e.g. to and from playerPrefs) a string value. </summary>
    private class PersistantString : ClassTypePersistant
	{
        private string localValue;
        private const string invalidValue = null;
        
        public PersistantString(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
        public PersistantString(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }

        /// <summary> Stores the passed newValue in the local variable and playerprefs </summary>
        public void Set(string newValue)
		{
			// null is the "missing" marker, so Set(null) is ignored and Get returns null when
			// nothing is stored.
			if (newValue != invalidValue)
			{
				localValue = newValue;
                SaveValue(newValue);
			}
		}
		/// <summary> Calls TryGet to provide a local value and returns only that value (ignoring the success of the read) </summary>
        public string Get()
        {
            string answer;
            TryGet(out answer);
            return answer;
        }
		/// <summary> Tries reading a value from the local variable else from playerPrefs, before updating and returning the passed value </summary>
        public bool TryGet(out string gotValue)
        {
            bool success = TryLoadValue ();
            gotValue = localValue;
            return success;
        }
		
        protected override void SaveToPlayerPrefs() { PlayerPrefs.SetString(playerPrefsKey, localValue); }
        protected override bool TryLoadFromPlayerPrefs()
        {
            localValue = PlayerPrefs.GetString(playerPrefsKey, invalidValue);
            return (localValue != invalidValue);
        }
		
		/// <summary> Get the value for logging, replacing an empty or missing value with "NULL" </summary>
		public string GetForDebug()
		{
			// Empty and missing values both show as "NULL" in logs.
			string result = Get();
			if (string.IsNullOrEmpty(result))
			{ result = "NULL"; }
			return result;
		}
	}

    /// <summary> Stores and retrieves (e.g. to and from playerPrefs) a float value. </summary>
	private class PersistantFloat : ClassTypePersistant
	{
		private float localValue;
        private const float invalidValue = -1.0f;

        public PersistantFloat(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
        public PersistantFloat(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant (playerPrefsKey, variableName, null); }

        /// <summary> Stores the passed newValue in the local variable and playerprefs </summary>
        public void Set(float newValue)
		{
			// -1 doubles as the "missing" marker, so Set(-1) is ignored, and a stored -1 reads
			// back as a failed load. Get returns -1 when nothing is stored.
			if (newValue != invalidValue)
			{
				localValue = newValue;
                SaveValue(newValue);
			}
		}
		
		/// <summary> Calls TryGet to provide a local value and returns only that value (ignoring the success of the read) </summary>
        public float Get()
        {
            float answer;
            TryGet(out answer);
            return answer;
        }
		/// <summary> Tries reading a value from the local variable else from playerPrefs, before updating and returning the passed value </summary>
        public bool TryGet(out float gotValue)
        {
            bool success = TryLoadValue();
            gotValue = localValue;
            return success;
        }

        protected override void SaveToPlayerPrefs() { PlayerPrefs.SetFloat(playerPrefsKey, localValue); }
        protected override bool TryLoadFromPlayerPrefs()
        {
            localValue = PlayerPrefs.GetFloat(playerPrefsKey, invalidValue);
            return (localValue != invalidValue);
        }

        /// <summary> Returns the result of a get (which accesses the local or tries the playerPrefs) as a string formatted to two decimal places </summary>
        public string GetAsString()
        {
            // Missing values show as "-1.00".
            return Get().ToString("0.00");
        }
	}

    /// <summary> Stores and retrieves (e.g. to and from playerPrefs) a int value. </summary>
	private class PersistantInt : ClassTypePersistant
	{
		private int localValue;
        private const int invalidValue = -1;

        public PersistantInt (string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
        public PersistantInt(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }
        
        /// <summary> Stores the passed newValue in the local variable and playerprefs </summary>
        public void Set(int newValue)
		{
			// -1 is the "missing" marker: Set(-1) is ignored and Get returns -1 when nothing is
			// stored.
			if (newValue != invalidValue)
			{
				localValue = newValue;
                SaveValue(newValue);
			}
		}
		
		/// <summary> Gets the current value (from local or playerPrefs), increments it and stores the result </summary>
		public void Append()
		{
            // With nothing stored, Get returns -1, so the first Append stores 0.
            int intValue = Get();
            Set (intValue + 1);
		}
		
        /// <summary> Calls TryGet to provide a local value and returns only that value (ignoring the success of the read) </summary>
        public int Get()
        {
            int answer;
            TryGet(out answer);
            return answer;
        }
        /// <summary> Tries reading a value from the local variable else from playerPrefs, before updating and returning the passed value </summary>
        public bool TryGet(out int gotValue)
        {
            bool success = TryLoadValue();
            gotValue = localValue;
            return success;
        }
        
        protected override void SaveToPlayerPrefs() { PlayerPrefs.SetInt(playerPrefsKey, localValue); }
        protected override bool TryLoadFromPlayerPrefs()
        {
            localValue = PlayerPrefs.GetInt(playerPrefsKey, invalidValue);
            return (localValue != invalidValue);
        }

        /// <summary> Returns the result of a get (which accesses the local or tries the playerPrefs) as a string </summary>
        public string GetAsString()
        {
            return Get().ToString();
        }
	}

    /// <summary> Stores and retrieves (e.g. to and from playerPrefs) a bool value. </summary>
	private class PersistantBool : ClassTypePersistant
	{
		private bool localValue;
		
        public PersistantBool(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
        public PersistantBool(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }
        
        /// <summary> Stores the passed newValue in the local variable and playerprefs </summary>
        public void Set(bool newValue)
		{
			localValue = newValue;
            SaveValue(newValue);
		}
		
        /// <summary> Calls TryGet to provide a local value and returns only that value (ignoring the success of the read) </summary>
        public bool Get()
        {
            bool answer;
            TryGet(out answer);
            return answer;
        }
        /// <summary> Tries reading a value from the local variable else from playerPrefs, before updating and returning the passed value </summary>
        public bool TryGet(out bool gotValue)
        {
            bool success = TryLoadValue();
            gotValue = localValue;
            return success;
        }

        protected override void SaveToPlayerPrefs()
        {
            // Stored as an int, 1 for true and 0 for false, because it is read back by comparing
            // with 1.
            int intValue = (localValue ? 1 : 0);
            PlayerPrefs.SetInt(playerPrefsKey, intValue);
        }
        protected override bool TryLoadFromPlayerPrefs()
        {
            // Loading never fails: a missing key reads as false, and so does any stored int other
            // than 1.
            localValue = (PlayerPrefs.GetInt(playerPrefsKey, 0) == 1);
            return true;
        }
        
        /// <summary> Returns the result of a get (which accesses the local or tries the playerPrefs) as a string </summary>
        public string GetAsString()
        {
            return Get().ToString();
        }
	}
	
    private enum State { Waiting, Refreshing, Purchasing, Restoring, Restored, Successful, Failed, Cancelled, Skipped }
	public struct ProductInfo
	{
		public string productIdentifier;		
		public string formattedPrice;
        public float numericPrice;

		public ProductInfo(string productIdentifier, string formattedPrice, float numericPrice)
		{
			this.productIdentifier = productIdentifier;
			this.formattedPrice = formattedPrice;
            this.numericPrice = numericPrice;
		}
	}
	#endregion // classes
}
