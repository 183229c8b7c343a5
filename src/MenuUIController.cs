/*
 * Button handlers that show or hide a UI object, optionally pausing or resuming game time, and
 * then play the click sound. A null object makes each call do nothing, including the sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using UnityEngine.UI;

public class MenuUIController : MonoBehaviour
{
    public void ShowUINonScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {

            objectUI.SetActive(true);
            PlayClickSound();
        }
    }
    public void CloseUINonScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {

            objectUI.SetActive(false);
            PlayClickSound();
        }

    }
    public void ShowUIWithScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {
            objectUI.SetActive(true);
            // Pauses scaled time while the panel is open; CloseUIWithScaleTime sets it back to 1,
            // so the two are used as a pair.
            Time.timeScale = 0;
            PlayClickSound();
        }
    }
    public void CloseUIWithScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {
            objectUI.SetActive(false);
            // Sets full speed rather than restoring whatever scale was in use before.
            Time.timeScale = 1;

            PlayClickSound();
        }

    }
    private void PlayClickSound()
    {
        SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK, 0.5f);
    }

}
