// Stand-in for the app store (not rebuilt): every purchase and restore answers unpaid. Only the
// tests (the Tests assembly, through InternalsVisibleTo) can set it to paid.
using UnityEngine;

public static class AppStore
{
    internal static bool paid;

    /// <summary>Asks the store for a product; true when the store says it is owned.</summary>
    public static bool Purchase(string productId)
    {
        Debug.Log("Store: purchase " + productId + (paid ? " owned" : " not paid"));
        return paid;
    }

    public static bool Restore(string productId)
    {
        Debug.Log("Store: restore " + productId + (paid ? " owned" : " nothing to restore"));
        return paid;
    }
}
