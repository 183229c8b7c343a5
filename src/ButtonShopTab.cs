/*
 * A shop tab button that broadcasts its tab name through a static event when pressed. Every live
 * tab listens and shows the held sprite if the name matches its own, or the default sprite if it
 * does not. The GEM_TAB starts out shown as held without raising the event.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonShopTab : MonoBehaviour
{
    public delegate void OpenShopTab(string tabName);
    /// <summary>
    /// The event is static and shared by all instances and other shop classes, so each subscriber
    /// removes itself in OnDestroy to avoid calls into destroyed objects.
    /// </summary>
    public static event OpenShopTab EventTab;
    public string thisTabName;
    public Image iconTab;
    public Sprite iconDefault;
    public Sprite iconHolding;
    public GameObject buttonBlocker;
    void Start()
    {
        if(thisTabName.Equals("GEM_TAB") && iconTab!= null)
        {
            iconTab.sprite = iconHolding;
            // SetNativeSize resizes the Image to the sprite just assigned, so switching between
            // the two sprites keeps each at its own pixel size.
            iconTab.SetNativeSize();
        }
        EventTab += DisplayWithShopTabEvent;
    }
    private void DisplayWithShopTabEvent(string tabname)
    {
        if (tabname.Equals(thisTabName))
        {
            if (iconTab != null)
            {
                iconTab.sprite = iconHolding;
                iconTab.SetNativeSize();
            }
        }
        else
        {
            if (iconTab != null)
            {
                iconTab.sprite = iconDefault;
                iconTab.SetNativeSize();
            }
        }
    }
    private void OnDestroy()
    {
        EventTab -= DisplayWithShopTabEvent;
    }
    public void SendEventShopTab()
    {

        EventTab(thisTabName);
        if(buttonBlocker!= null)
        {
            // The blocker is moved onto the pressed tab's position.
            buttonBlocker.transform.position = this.transform.position;
        }
        SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK, 0.5f);
    }

}
