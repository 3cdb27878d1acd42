using UnityEngine;

/// <summary>
/// Asks the app store for the premium unlock. Only an owned answer sets boolBought.
/// </summary>
public class IAPManagerHelper
{
    public static IAPManagerHelper Instance = new IAPManagerHelper();

    private const string premiumProductId = "premium_unlock";

    public void BuyNonConsumable()
    {
        PremiumAnswer(AppStore.Purchase(premiumProductId));
    }

    public void RestorePurchases()
    {
        PremiumAnswer(AppStore.Restore(premiumProductId));
    }

    void PremiumAnswer(bool owned)
    {
        if (!owned)
        {
            Debug.Log("IAP: nothing was bought");
            return;
        }
        HelperData.data.boolBought = true;
        HelperData.data.Save();
        EventManager.TriggerEvent("PremiumUnlocked", null);
    }
}
