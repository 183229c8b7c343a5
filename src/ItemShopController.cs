/*
 * A shop list item that destroys itself when any tab other than its own is opened through the
 * shop-tab event.
 */
using UnityEngine;

public class ItemShopController : MonoBehaviour
{
    public string thisTabName;
    // Start is called before the first frame update
    void Start()
    {
        ButtonShopTab.EventTab += DestroyWithShopTabEvent;
    }
    private void DestroyWithShopTabEvent(string tabname)
    {
        // For example, opening GEM_TAB destroys every item whose thisTabName is not GEM_TAB.
        if (!tabname.Equals(thisTabName))
            Destroy(this.gameObject);
    }
    private void OnDestroy()
    {
        ButtonShopTab.EventTab -= DestroyWithShopTabEvent;
    }
}
