using UnityEngine;
using UnityEngine.UI;
using watcherClasses;

public class buy : MonoBehaviour
{
    public void buyCoins()
    {
        vault.data.watcherObject.GetComponent<MyIAPManager>().OnPurchaseClicked("T1");
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
