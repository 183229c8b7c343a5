/*
 * A popup that destroys its own GameObject when the match broadcasts a new level or a character
 * rebirth. It subscribes to the shared match-state event in Start and unsubscribes when destroyed.
 */
using UnityEngine;
using TapticPlugin;
public class PopupController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ControlWithMatch;
    }
    private void ControlWithMatch(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if ((eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL)
            || (eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER))
        {
            Destroy(this.gameObject);
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ControlWithMatch;
    }
}
