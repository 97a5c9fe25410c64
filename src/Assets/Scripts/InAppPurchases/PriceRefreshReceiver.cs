using UnityEngine;

// PURPOSE: asks the store for the inventory of every current Iap (their prices, and the purchases the player owns) for any scene;
// the scene that asks receives the answer through GoogleIABManager's queryInventory events and stores it through the IapManager

public static class PriceRefreshReceiver
{
    /// <summary> Asks the store for the inventory of every current Iap when there is an Internet connection and the Iaps are due to be refreshed.
    /// Returns true if the request was sent </summary>
    /// <param name="force"> if true the request is sent even if the Iaps were refreshed within the last iapRefreshPeriodMin minutes </param>
    public static bool TryRefreshIapPrices(bool force = false)
    {
        // Offline refusal comes first, so even a forced request is not sent without a connection.
        if (!Helpers.HasInternetConnection())
        {
            Debug.Log("IAPM DEBUG: unable to request refresh of IAPs as no Internet Connection");
            return false;
        }
        // The force flag skips only this refresh-period check.
        if (!force && !IapManager.TimeToRefresh())
        {
            Debug.Log(string.Format("IAPM DEBUG: decided not to refresh IAPs as they were already refreshed within the last {0} minutes", IapManager.iapRefreshPeriodMin));
            return false;
        }
        // The request time is stored before the query goes out, whatever answer later arrives.
        IapManager.StoreTimeOfLastRequest();
        string[] productIdentifiers = IapManager.GetAllIapProductIdentifiers();
        Debug.Log(string.Format("IAPM DEBUG: requesting refresh of {0} IAPs", productIdentifiers.Length));
        GoogleIAB.queryInventory(productIdentifiers);
        // True means only that the request was sent; prices and purchases arrive later through
        // GoogleIABManager's queryInventory events.
        return true;
    }
}
