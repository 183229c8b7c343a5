/*
 * Runs the shop screen. It shows the player's gem count. On shop-tab events it either spawns one
 * button per character entry and hides the IAP packages, or shows the IAP packages. It also shows
 * a short not-enough-gems notice and exposes a lazily found instance that ItemIAP uses to refresh
 * the count. IAPPackList holds a pack's amount, price and icon.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Serializable, so arrays of it can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class IAPPackList
{
    public float numberOfPack;
    public float numberOfPrice;
    public Sprite iconOfPack;
}
public class ShopContainer : MonoBehaviour
{
    public Text txtGemCollected;
    public Text txtCharacterGemNotify;
    public GameObject itemContainer;
    public ItemCharacter itemCharacterPrefab;
    public GameObject itemWatchVideo;
    public ItemIAP itemIAPPrefab;
    public GameObject[] iapPackage;
    public IAPPackList[] iapPack;
    static ShopContainer mInstance;
    /// <summary>
    /// Caches the first ShopContainer found in the scene and returns null if there is none. A
    /// destroyed instance compares equal to null under Unity's overloaded operator, so a new search
    /// runs then.
    /// </summary>
    public static ShopContainer Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShopContainer>();
            }
            return mInstance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        DisplayGemCollected();
        ButtonShopTab.EventTab += InsertItem;
        txtCharacterGemNotify.text = " ";
    }
    /// <summary>
    /// Refreshes the gem text whenever the shop is re-enabled, because Start runs only once.
    /// </summary>
    private void OnEnable()
    {
        DisplayGemCollected();
    }
    private void InsertItem(string stringParam)
    {
        // Two independent checks: a tab name that matches neither string does nothing.
        if (stringParam.Equals("CHARACTER_TAB"))
        {
            InsertCharacter();
        }
        if (stringParam.Equals("GEM_TAB"))
        {
            InsertIAPPack();
        }
    }
    private void InsertCharacter()
    {
        // Creates one ItemCharacter per non-null character, passing group index i and slot index
        // j, and skips null groups and null entries. For example, groups of sizes 2 and 3 spawn 5
        // buttons: (0,0), (0,1), (1,0), (1,1), (1,2).
        if (CharacterBaseManager.Instance.characterPref.charactersGroup.Length > 0)
        {
            for (int i = 0; i < CharacterBaseManager.Instance.characterPref.charactersGroup.Length; i++)
            {
                if (CharacterBaseManager.Instance.characterPref.charactersGroup[i] != null)
                {
                    for (int j = 0; j < CharacterBaseManager.Instance.characterPref.charactersGroup[i].characters.Length; j++)
                    {
                        if (CharacterBaseManager.Instance.characterPref.charactersGroup[i].characters[j] != null)
                        {
                            // Parented to itemContainer, so new items follow that container's
                            // transform and layout.
                            ItemCharacter tempButton = Instantiate(itemCharacterPrefab, itemContainer.transform);
                            tempButton.idCharacterType = i;
                            tempButton.idButton = j;
                        }

                    }
                }
            }

        }
        // Hides the IAP package objects while the character list is shown.
        for (int i = 0; i < iapPackage.Length; i++)
        {
            if (iapPackage[i] != null)
            {
                iapPackage[i].SetActive(false);
            }
        }

    }
    private void InsertIAPPack()
    {
        for (int i = 0; i < iapPackage.Length; i++)
        {

            if (iapPackage[i] != null)
            {
                iapPackage[i].SetActive(true);
            }
        }
    }
    public void DisplayCharacterGemNotify()
    {
        txtCharacterGemNotify.text = "So sorry! Gem is not enought";
        // Clears the notice after one second through Invoke by name; calling again within that
        // second schedules another clear.
        Invoke("EndDisplayCharacterGemNotify", 1.0f);
    }
    public void EndDisplayCharacterGemNotify()
    {
        txtCharacterGemNotify.text = " ";
    }
    private void OnDestroy()
    {
        ButtonShopTab.EventTab -= InsertItem;
    }
    public void DisplayGemCollected()
    {
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }

}
