using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows a gem pack's amount and price.
/// </summary>
public class ItemIAP : MonoBehaviour
{
    SoundEffectManager soundEffectManager;
    ShopContainer shopContainer;
    public float numberOfPack;
    public float numberOfPrice;
    public Image iconOfPack;
    public Text txtDisplayNumber;
    public Text txtDisplayPrice;
    // Start is called before the first frame update
    void Start()
    {
        soundEffectManager = SoundEffectManager.Instance;
        shopContainer = ShopContainer.Instance;
        txtDisplayNumber.text = numberOfPack.ToString();
        // The price is shown as the float followed by "$", with no currency formatting.
        txtDisplayPrice.text = numberOfPrice + "$";
    }
    public void PurchesPack()
    {
        shopContainer.DisplayGemCollected();
        soundEffectManager.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK, 0.5f);
    }
}
