/*
 * Drives a character-swap button with a cooldown. After each swap, the avatar icon's fill grows
 * from 0 to 1 over timeSwapCooldown seconds. Once the cooldown ends, the button becomes pressable
 * unless the player is touching or this button's character is already active. A press records idMC
 * as the active character and asks the match state to swap. The button is hidden below level 3,
 * and a match-state subscription refreshes it on a new level or rebirth and disables it on a win
 * or pause.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonSwapMC : SpecialComponentBase {

	#region  Variable
	public float timeSwapCooldown;
	public int  idMC;
	public Image iconAvatar;
	public Sprite iconDefault;
	public Sprite iconUsing;
	public Image backgroundAvatar;
	public GameObject block_swap;
	Button this_button;
	#endregion

	#region  Properties
	/// <summary>
	/// Reads interactable from the Button when one exists and returns true otherwise; setting it
	/// also shows block_swap while disabled, so block_swap must be assigned.
	/// </summary>
	private bool IsEnable{
		get{ if(this_button != null)
				 return this_button.interactable;
                return true;
		}
		set{
                if(this_button != null)
				    this_button.interactable = value;
				block_swap.SetActive(!value);
			}
	}
	#endregion


	/// <summary>
	/// Seconds since the last swap; starting it at the full cooldown makes the button ready at
	/// once.
	/// </summary>
	float iconFillValue;
    protected override void OnInit()
    {
        this_button = GetComponent<Button>();
        iconFillValue = timeSwapCooldown;
        DisplayButton();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += DisplayWithNewLevel;
    }
    void DisplayWithNewLevel(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL
          || eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            DisplayButton();
            iconFillValue = timeSwapCooldown;
        }

        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEWIN || eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEPAUSE)
        {
          
            IsEnable = false;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= DisplayWithNewLevel;
    }
    protected override void OnPlaying()
    {
        if (idMC == GameMatchManager.Instance.idCharacterTypeActive)
            iconAvatar.sprite = iconUsing;
        else
            iconAvatar.sprite = iconDefault;
        iconAvatar.SetNativeSize();
        // Example: with timeSwapCooldown 5 and 2.5 seconds since a press, fillAmount is 0.5.
        iconAvatar.fillAmount = iconFillValue / timeSwapCooldown;
		if (iconFillValue < timeSwapCooldown)
		{
			iconFillValue += Time.deltaTime;
			
		}else{
			if(GameController.Instance.isTouching || idMC == GameMatchManager.Instance.idCharacterTypeActive){
				IsEnable = false;
			}else{
				IsEnable = true;
			}
		}
	}
	
	#region Custom Method
	public void PressDown(){
		
		// A press during cooldown, while touching, or on the active character returns here and
		// does nothing.
		if(!IsEnable)
			return;
		SoundEffectManager.Instance.PlaySoundEffect(1,6,0.5f);
		iconFillValue = 0;
		IsEnable = false;
		iconAvatar.sprite = iconUsing;
		GameMatchManager.Instance.idCharacterTypeActive = idMC;
		GameMatchStateControl.SwapMC();
		GameController.Instance.idBtnSkill = idMC;
		// On level 3 a swap also completes the swap tutorial step in HudInGame.
		if(PlayerBaseManager.Instance.playerInfo.levelSelected == 3){
			HudInGame.Instance.SwapTutorialDone();
		}
	}

	public void DisplayButton(){
		if(PlayerBaseManager.Instance.playerInfo.levelSelected < 3){
			gameObject.SetActive(false);
		}else{
			gameObject.SetActive(true);
			if(GameController.Instance.isTouching || idMC == GameMatchManager.Instance.idCharacterTypeActive){
				IsEnable = false;
			}else{
				IsEnable = true;
			}
		}
	}
	#endregion
}
