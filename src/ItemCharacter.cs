/*
 * Renders one character slot in the shop and handles its clicks, reading the slot's unlock state,
 * price and equipped index from CharacterBaseManager preferences. On click, an unlocked slot is
 * equipped, while a locked one is bought with coins or IAP balance if the player can afford it,
 * then unlocked, equipped and saved. Every instance subscribes to the static EventBuyCharacter in
 * Start and leaves it in OnDestroy. When one slot raises the event, each live slot of the same
 * type redraws, so only the chosen one shows as equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCharacter : MonoBehaviour {
    /// <summary>
    /// Index into both charactersGroup and characterCore; each button is set up with its own pair
    /// of values.
    /// </summary>
    public int idCharacterType;
    /// <summary>
    /// Index of this slot within the group's characters array, also compared against
    /// idCharacterEquipted.
    /// </summary>
    public int idButton;
    public Image iconEquipted;
    public Image iconOfPrice;

    public Image iconCharacter;

    public Sprite iconGold;
    public Sprite iconIAP;

    public Text statusOfPrice;
    public Text txtCharacterName;
    public GameObject buttonBlocker;

    public delegate void BuyCharacterReport(int idCharacterType, int idButton);
    /// <summary>
    /// Static, so it is shared by every ItemCharacter; it is raised with the type and slot just
    /// equipped.
    /// </summary>
    public static event BuyCharacterReport EventBuyCharacter;

    void Start () {
        DisplayInStart();
        // Subscribing after the initial draw means this instance only reacts to later equips;
        // OnDestroy removes it so the static event drops destroyed buttons.
        EventBuyCharacter += DisplayAfterEquipt;
    }

    void DisplayInStart() {
        // When the group has no characters or this slot is null, nothing is drawn or changed.
        if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters.Length > 0 
        && (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton] != null)) {
            txtCharacterName.text = CharacterBaseManager.Instance.characterCore[idCharacterType].characters[idButton].characterName;

            if (CharacterBaseManager.Instance.characterCore[idCharacterType].characters[idButton].iconPreview != null) {
                iconCharacter.sprite = CharacterBaseManager.Instance.characterCore[idCharacterType].characters[idButton].iconPreview;
                iconCharacter.SetNativeSize();
            }
            
            // An unlocked slot hides its price icon and shows either the equipped state or the
            // "Unlocked" label.
            if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked) {
                iconOfPrice.color = Color.clear;
                // The equipped state is only set when the group's stored idCharacterType equals
                // this index; otherwise the blocker and label keep their scene values.
                if (idCharacterType == CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterType) {
                    if (idButton == CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterEquipted) {
                        buttonBlocker.SetActive(true);
                        statusOfPrice.text = " ";
                        iconEquipted.color = new Color(255f, 255f, 255f, 255f);
                    }
                    else {
                        buttonBlocker.SetActive(false);
                        statusOfPrice.text = "Unlocked";
                        iconEquipted.color = Color.clear;
                    }
                }
            }
            else {
                // A locked slot shows its price number; the icon sprite is set only for Gold or
                // IAP, so any other moneyType keeps the current sprite.
                buttonBlocker.SetActive(false);
                statusOfPrice.text = CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice.ToString();

                iconOfPrice.color = new Color(255f, 255f, 255f, 255f);
                iconEquipted.color = Color.clear;

                if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].moneyType ==
                TypeOfPrice.Gold) {
                    iconOfPrice.sprite = iconGold;
                }

                if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].moneyType ==
                TypeOfPrice.IAP) {
                    iconOfPrice.sprite = iconIAP;
                }
            }
        }
    }

    public void InteractiveWithButton() {
            // The click sound plays on every press, including when the slot is empty.
            SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK, 0.5f);
            if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters.Length > 0 
            && (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton] != null)) {
            
                // Already unlocked: only equip and broadcast, with no cost.
                if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked) {
                    SendIdCharacterEquipted();
                    EventBuyCharacter(idCharacterType, idButton);
                }
            
                else {
                    if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].moneyType ==
                    TypeOfPrice.Gold) {
                        // Example: coin 500 and price 300 unlocks the slot and leaves 200; coin
                        // 200 and price 300 only shows the not-enough notice.
                        if (PlayerBaseManager.Instance.playerInfo.coin >= CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice) {
                            // isUnlocked is set before SendIdCharacterEquipted so its SaveData
                            // call stores the unlock with the equip, and so DisplayAfterEquipt
                            // treats this slot as unlocked.
                            CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked = true;
                            PlayerBaseManager.Instance.DecreaseCoin(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice);
                            SendIdCharacterEquipted();
                            EventBuyCharacter(idCharacterType, idButton);

                            // Refreshes shop and gem text after the deduction so the new balance
                            // is shown.
                            ShopContainer.Instance.DisplayGemCollected();
                            TextFieldGem.Instance.DisplayGemCollected();

                            // Saves the player's reduced balance; character data was already saved
                            // in SendIdCharacterEquipted.
                            PlayerBaseManager.Instance.SaveData();
                            iconOfPrice.color = Color.clear;

                            // The achievement receives the amount spent, which is the slot's
                            // price.
                            AchievementBaseManager.Instance.BonusArchievermentGenerousity(
                                CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice);
                            ShopContainer.Instance.EndDisplayCharacterGemNotify();
                            FBManager.Instance.LogBuyItemWithName(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].characterName);
                        }
                        else  ShopContainer.Instance.DisplayCharacterGemNotify();
                    }

                    if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].moneyType ==
                     TypeOfPrice.IAP) {
                        // Same purchase order as the gold path, but without balance display
                        // refresh, achievement or logging; an unaffordable IAP price does nothing
                        // visible.
                        if (PlayerBaseManager.Instance.playerInfo.iap >= CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice) {
                            CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked = true;
                            PlayerBaseManager.Instance.DecreaseIAP(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice);
                            SendIdCharacterEquipted();
                            EventBuyCharacter(idCharacterType, idButton);

                            PlayerBaseManager.Instance.SaveData();
                            iconOfPrice.color = Color.clear;
                        }
                    }
                }
            }
    }

    /// <summary>
    /// Writes this slot as the group's equipped one only when the stored type matches, but saves
    /// character data and plays a quieter click in every case.
    /// </summary>
    void SendIdCharacterEquipted() {
        if (idCharacterType == CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterType) {
            CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterEquipted = idButton;
        }

        CharacterBaseManager.Instance.SaveData();
        SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK, 0.2f);
    }

    /// <summary>
    /// Runs on every subscribed button; locked slots and other types are skipped, so their price
    /// display stays as drawn.
    /// </summary>
    void DisplayAfterEquipt(int idCharacterTypeParam, int idButtonParam) {
        if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked) {
            if (idCharacterTypeParam == idCharacterType) {
                // The matching slot gets the blocker and equipped icon; other unlocked slots of
                // the type drop back to "Unlocked".
                if (idButtonParam == idButton) {
                    buttonBlocker.SetActive(true);
                    statusOfPrice.text = " ";
                    iconEquipted.color = new Color(255f, 255f, 255f, 255f);
                }

                else {
                    buttonBlocker.SetActive(false);
                    statusOfPrice.text = "Unlocked";
                    iconEquipted.color = Color.clear;
                }
            }
        }
    }

    void OnDestroy() {
        // Without this removal the static event would keep calling a destroyed button.
        EventBuyCharacter -= DisplayAfterEquipt;
    }
}
