/*
 * Plays one-shot effect clips, chosen by group and clip index from soundGroup, only while effect
 * sound is enabled in the player info, and mutes or unmutes the shared source.
 */
using UnityEngine;

[System.Serializable]
public class SoundGroupInFo{
	public string groupName;
	public SoundFileInFo[] SoundFileFile;
}

[System.Serializable]
public class SoundFileInFo{
	public string soundName;
	public AudioClip  soundClip;
}
public class SoundEffectManager : MonoBehaviour {

	#region  Unity Method
	public AudioSource fxAudio;
	public SoundGroupInFo[] soundGroup;
	static SoundEffectManager mInstance = null;
    public static SoundEffectManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType(typeof(SoundEffectManager)) as SoundEffectManager;
            return mInstance;
        }
    }
	#endregion
    #region Custom Method

	public void PlaySoundEffect(int groupsound ,int clipsound, float volumesound = 0.5f){
		if(PlayerBaseManager.Instance.playerInfo.isOnEffectSound){
			// Skips empty arrays and missing clips, but groupsound and clipsound must still be in
			// range; for example, PlaySoundEffect(1,6) needs at least two groups and seven clips
			// in group 1.
			if(soundGroup.Length >0 && soundGroup[groupsound].SoundFileFile.Length > 0 && soundGroup[groupsound].SoundFileFile[clipsound].soundClip != null){
				fxAudio.PlayOneShot(soundGroup[groupsound].SoundFileFile[clipsound].soundClip,volumesound);
			}
			
		}
	}
	public void OffMute(){
		fxAudio.mute = false;
	}

	public void OnMute(){
		fxAudio.mute = true;
	}

	#endregion
}
