/*
 * Forwards a coin purchase for product T1 to MyIAPManager on vault.data.watcherObject.
 */
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;

public class buy : MonoBehaviour
{
    public void buyCoins()
    {
        vault.data.watcherObject.GetComponent<MyIAPManager>().OnPurchaseClicked("T1");
    }
}
