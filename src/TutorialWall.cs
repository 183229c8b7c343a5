/*
 * In level 0, keeps this wall shown until tutorial entry 2 is done, then hides it once a shared
 * event reports the end of the push tutorial.
 */
using UnityEngine;

public class TutorialWall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		if( PlayerBaseManager.Instance.playerInfo.levelSelected == 0 )
		{
			if (PlayerBaseManager.Instance.tutorials[2] != TutorialState.Done)
			{
				this.gameObject.SetActive(true);
			}
			else
			{
				this.gameObject.SetActive(false);
			}
			// Only level 0 subscribes; OnDestroy removes the handler so the static delegate stops
			// calling a destroyed wall.
			GenericDelegate<MCEventState.MC_STATE>.EventDelegate += InteracableObject;
		}
    }

    private void InteracableObject(MCEventState.MC_STATE eventparam)
	{
		if (eventparam == MCEventState.MC_STATE.ENDPUSH_TUTORIAL)
		{
			UnActiveWall();
		}
	}

	private void UnActiveWall()
	{
		this.gameObject.SetActive(false);
	}

    private void OnDestroy()
	{
		GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= InteracableObject;
	}
}
