/*
 * Replays the background clip for the current scene on a timer while background sound is enabled
 * in the player info. scenePlay picks the intro, level-select or in-game clip. The in-game clip
 * comes from soundStage, indexed by the selected stage. OnMute and OffMute set the audio source's
 * mute.
 */
using UnityEngine;


[System.Serializable]
public class SoundStageBackground{
	public string soundName;
	public AudioClip  soundClip;
}


public class SoundBackgroundManager : SpecialComponentBase {

	public enum SOUNDBACKGROUND_LOCAL
	{
		INTRO_SCENE,
		SELECTLEVEL_SCENE,
		GAME_SCENE
	};

    #region Properties

	/// <summary>
	/// Counts down to the next play; it starts at 0, so the first playing frame starts a clip at
	/// once.
	/// </summary>
	private float timePlayCooldown;
	public float timePlayAgain;

	public SOUNDBACKGROUND_LOCAL scenePlay;

	public AudioSource audioSource;

	public AudioClip introSceneSound;
	public AudioClip selectLevelSceneSound;
	public SoundStageBackground[] soundStage;

	public GameObject popupOption;
    #endregion

    #region  Unity Method
    static SoundBackgroundManager mInstance = null;
    public static SoundBackgroundManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType(typeof(SoundBackgroundManager)) as SoundBackgroundManager;
            return mInstance;
        }
    }
	#endregion
    #region Custom Method
    protected override void OnInit()
    {
		if(popupOption != null){
			popupOption.SetActive(false);
			
		}
	}

    protected override void OnPlaying()
    {
		if(PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound){
				if (timePlayCooldown > 0 )
				{
					timePlayCooldown -= Time.deltaTime;
				}else{

				switch(scenePlay){

					case SOUNDBACKGROUND_LOCAL.INTRO_SCENE:
						audioSource.PlayOneShot(introSceneSound,0.3f);
						break;
					case SOUNDBACKGROUND_LOCAL.SELECTLEVEL_SCENE:
						audioSource.PlayOneShot(selectLevelSceneSound,0.4f);
						break;
					case SOUNDBACKGROUND_LOCAL.GAME_SCENE:
						// stageSelected must be a valid index into soundStage.
						audioSource.PlayOneShot(soundStage[PlayerBaseManager.Instance.playerInfo.stageSelected].soundClip,0.1f);
						break;
				}
					
					// Each play resets the wait; with timePlayAgain 60, starts come 60 seconds
					// apart whatever the clip length.
					timePlayCooldown = timePlayAgain;
				}
		}
	}

	public void OnMute(){
		audioSource.mute = true;
	}
	 public void OffMute(){
		audioSource.mute = false;
	}
	#endregion
}
