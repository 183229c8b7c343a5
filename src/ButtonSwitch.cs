/*
 * Toggles either background music or effect sounds, chosen by typeSelected, and keeps the button
 * icon in step. Start applies the saved player-info flag to the icon and to the matching sound
 * manager's mute. OnSwitch flips that flag, applies it the same way and saves the player data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSwitch : MonoBehaviour {

	private bool isSwitchOn;
	public enum TYPE_BUTTON
	{
		BACKGROUND_MUSIC,
		EFFECT_SOUND
	};
	public TYPE_BUTTON typeSelected;
	public Sprite iconSwitchOn;
	public Sprite iconSwitchOff;
	public Image iconButton;
	// Use this for initialization
	void Start () {
		// Only reads the stored flag here; an off flag mutes the matching audio source when the
		// scene starts.
		switch(typeSelected){
			case TYPE_BUTTON.BACKGROUND_MUSIC:
				if(PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound){
					iconButton.sprite = iconSwitchOn;
					iconButton.SetNativeSize();
					SoundBackgroundManager.Instance.OffMute();
				}else{
					iconButton.sprite = iconSwitchOff;
					iconButton.SetNativeSize();
					SoundBackgroundManager.Instance.OnMute();
				}
				break;
			case TYPE_BUTTON.EFFECT_SOUND:
				if(PlayerBaseManager.Instance.playerInfo.isOnEffectSound){
					iconButton.sprite = iconSwitchOn;
					iconButton.SetNativeSize();
					SoundEffectManager.Instance.OffMute();
				}else{
					iconButton.sprite = iconSwitchOff;
					iconButton.SetNativeSize();
					SoundEffectManager.Instance.OnMute();
				}
				break;
		}
	}

	public void OnSwitch(){
		switch(typeSelected){
			case TYPE_BUTTON.BACKGROUND_MUSIC:
				// The flag is flipped before it is read, so the icon and mute follow the new
				// value; for example, on becomes off, which shows iconSwitchOff and mutes the
				// music.
				PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound = !PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound;
				if(PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound){
					iconButton.sprite = iconSwitchOn;
					iconButton.SetNativeSize();
					SoundBackgroundManager.Instance.OffMute();
				}else{
					iconButton.sprite = iconSwitchOff;
					iconButton.SetNativeSize();
					SoundBackgroundManager.Instance.OnMute();
				}
				break;
			case TYPE_BUTTON.EFFECT_SOUND:
				PlayerBaseManager.Instance.playerInfo.isOnEffectSound = !PlayerBaseManager.Instance.playerInfo.isOnEffectSound;
				if(PlayerBaseManager.Instance.playerInfo.isOnEffectSound){
					iconButton.sprite = iconSwitchOn;
					iconButton.SetNativeSize();
					SoundEffectManager.Instance.OffMute();
				}else{
					iconButton.sprite = iconSwitchOff;
					iconButton.SetNativeSize();
					SoundEffectManager.Instance.OnMute();
				}
				break;
				
		}
		// Saved after either case so the toggle persists.
		PlayerBaseManager.Instance.SaveData();
	}

}
