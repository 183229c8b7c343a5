/*
 * Drives one level button on the stage-select screen. At start it compares its index with the
 * saved highest unlocked level to choose the highlight, the label and the blocker. On press it
 * stores the chosen level, saves, and opens the loading screen.
 */
using UnityEngine;
using TMPro;
public class ButtonLevel : MonoBehaviour
{
    public int idButton;
    public TextMeshProUGUI txtLevelDisplay;
    public GameObject buttonBlocker;
    public GameObject iconSelected;
    private void Start()
    {

        // Only the button whose index equals the unlocked level centres the main camera on itself,
        // with z fixed at -10.
        if (idButton == PlayerBaseManager.Instance.playerInfo.levelUnlocked)
        {
            Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, -10);
            iconSelected.SetActive(true);
        }
        else
        {
            iconSelected.SetActive(false);
        }
        if (idButton <= PlayerBaseManager.Instance.playerInfo.levelUnlocked)
        {
            buttonBlocker.SetActive(false);
            // Labels are one-based: index 0 shows "1", index 4 shows "5".
            txtLevelDisplay.text = (idButton + 1).ToString();
        }
        else
        {
            buttonBlocker.SetActive(true);
            txtLevelDisplay.text = " ";
        }

    }
    public void OnPointerDown()
    {
        PlayerBaseManager.Instance.playerInfo.levelSelected = idButton;
        // The chosen level is saved before the loading UI is shown, so the stored choice is
        // written first.
        PlayerBaseManager.Instance.SaveData();
        LoadingScene.Instance.ActiveLoadingUI();
        SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, (int)SoundEffectEnums.EFFECT_UI.BTN_CLICK, 0.5f);
        // Resets time scale to 1, so the next scene does not start frozen if a menu had set it to
        // 0.
        Time.timeScale = 1;
        FBManager.Instance.FbLogLevelSelected(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }
}
