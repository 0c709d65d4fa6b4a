// Billing stand-in for the app store's purchase manager: the store here takes no payment, so every purchase
// is refused (unpaid) and nothing is granted; it knows no local prices.
using UnityEngine;

public class MyIAPManager : MonoBehaviour
{
    public void OnPurchaseClicked(string productId)
    {
        Debug.Log("store: purchase of " + productId + " refused (unpaid)");
    }
    public string returnLocalPrice(string productId)
    {
        return string.Empty;
    }
}
