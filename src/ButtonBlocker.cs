/*
 * Shows the blocker object when OnBlocker is called and hides it when the shared match-state event
 * reports a win or a pause. The handler is attached in Start and detached in OnDestroy.
 */
using UnityEngine;



public class ButtonBlocker : MonoBehaviour {

	public GameObject btnBlocker;
	// Use this for initialization
	void Start () {
		GenericDelegate<GameMatchEventState.GAMEMATCH_STATE >.EventDelegate += OffBlocker;
	}

	 void OffBlocker(GameMatchEventState.GAMEMATCH_STATE eventparam){
		if(eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEWIN || eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEPAUSE ){
			btnBlocker.SetActive(false);
		}
	}
	public void OnBlocker () {
		btnBlocker.SetActive(true);
	}

	void OnDestroy(){
		GenericDelegate<GameMatchEventState.GAMEMATCH_STATE >.EventDelegate -= OffBlocker;
	}
}
