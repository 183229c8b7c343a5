using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows a gem pack's amount and price.
/// </summary>
public class ItemIAP : MonoBehaviour
{
    SoundEffectManager soundEffectConstructor;
    ShopContainer shopContainerConstructor;
    public float numberOfPack;
    public float numberOfPrice;
    public Image iconOfPack;
    public Text txtDisplayNumber;
    public Text txtDisplayPrice;
    // Start is called before the first frame update
    void Start()
    {
        soundEffectConstructor = SoundEffectManager.Instance;
        shopContainerConstructor = ShopContainer.Instance;
        txtDisplayNumber.text = numberOfPack.ToString();
        // The price is shown as the float followed by "$", with no currency formatting.
        txtDisplayPrice.text = numberOfPrice + "$";
    }
    public void PurchesPack()
    {
        shopContainerConstructor.DisplayGemCollected();
        soundEffectConstructor.PlaySoundEffect(4, 0, 0.5f);
    }
}
