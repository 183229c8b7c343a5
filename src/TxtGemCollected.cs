/*
 * Shows the coins collected on the result screen and the label of the double-reward button. On an
 * ad reward event it shows the rewarded amount and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
public class TxtGemCollected : MonoBehaviour
{
    public Text thisText;
    public Text btn_X2Reward_Text;
    public Button btnX2Reward;
    void Start()
    {
        AdsManager.EventReward += DisplayReward;
    }
    /// <summary>
    /// Handles AdsManager.EventReward. After a reward, the button stays off until other code
    /// re-enables it.
    /// </summary>
    private void DisplayReward(float eventparam)
    {
        thisText.text = "Collected + " + eventparam;
        btnX2Reward.interactable = false;
    }
    private void OnEnable()
    {
        // Runs on each enable, so the text follows the current temp value. Amounts under 10 are
        // shown as 10: 4 shows "+ 10", and 25 shows "+ 25".
        if (PlayerBaseManager.Instance.tempInfo.coinCollected < 10f)
        {
            thisText.text = "Collected + 10";
            btn_X2Reward_Text.text = "+ 10";
        }
        else
        {
            thisText.text = "Collected + " + PlayerBaseManager.Instance.tempInfo.coinCollected;
            btn_X2Reward_Text.text = "+ " +  PlayerBaseManager.Instance.tempInfo.coinCollected;
        }
    }
    private void OnDestroy()
    {
        AdsManager.EventReward -= DisplayReward;
    }
}
