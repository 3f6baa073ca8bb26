// Stand-in for the store SDK (GSSInAppPurchases): every purchase answers unpaid (PurchaseFailed); only a
// test's own call may make it answer paid.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseFailed(string sku);
    void PurchaseCanceled(string sku);
}

public static class GSSInAppPurchases
{
    internal static bool answerPaid;

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Debug.Log("[store] purchase of " + sku + (answerPaid ? ": paid" : ": unpaid"));
        if (answerPaid) listener.PurchaseSuccessful(sku);
        else listener.PurchaseFailed(sku);
    }
}
