/*
 * Controls a double-reward button on the result popup. Pressing it disables the button. It is
 * enabled again when a new level starts, or two seconds later for the shop variant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultPopup : MonoBehaviour
{
    public Button btnX2Reward;
    public bool isBtnShop;
    void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += EnableWithNewGame;
    }
    private void EnableWithNewGame(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL)
        {
            btnX2Reward.interactable = true;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= EnableWithNewGame;
    }
    public void DisableAfterPress()
    {
        if (btnX2Reward != null)
        {
            btnX2Reward.interactable = false;
            // The coroutine runs on this object, so the delayed re-enable is lost if the object is
            // deactivated or destroyed first.
            StartCoroutine(AutoInteracable());
        }
    }
    IEnumerator AutoInteracable()
    {
        yield return new WaitForSeconds(2);
        // When isBtnShop is false, the button stays off until the next GAMENEWLEVEL event.
        if(isBtnShop == true)
        {
            btnX2Reward.interactable = true;
        }
    }
}
