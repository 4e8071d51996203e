// Stand-in for the app store's billing: it shows no store, writes one line for the offer and answers unpaid.
// Only a test's own call sets paid.
using UnityEngine;

public static class InAppPurchaseManager
{
    internal static bool paid;

    //offer the category; true when it is bought
    public static bool BuyCategory(string folderName)
    {
        MonoBehaviour.print("store: " + folderName + " is offered (no store here)");
        // Always false unless set.
        return paid;
    }
}
