// Stand-in for the app store: it has no local prices, so the caller's default is given, and it takes
// no payment: every purchase answers unpaid (false) unless a test's own call sets isPaid.
using System;

public enum IAP_ITEM
{
    REMOVE_ADS,
    DIAMONDS_500,
    DIAMOND_1500,
    COLLECTION_PACK,
    DECOTION_PACK,
    VIP_PASS
}

public class IAPService
{
    public static IAPService Instance { get; } = new IAPService();
    public bool isPaid;

    public string GetLocalPriceString(string productID, string defaultPrice) => defaultPrice;
    public float GetLocalPriceInt(string productID, float defaultPrice) => defaultPrice;
    public void BuyItemWithProductID(IAP_ITEM item, Action<bool> onResult) => onResult(isPaid);
}
