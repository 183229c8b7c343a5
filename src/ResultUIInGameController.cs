/*
 * Shows the end-of-match dialogs in response to match-state events. All dialogs start hidden. On
 * game over, win, rebirth or new level it opens, delays or closes the matching dialog, toggles the
 * banner ad and records achievement progress. Delays come from coroutines and Invoke, so a later
 * event can arrive before a delayed dialog appears. ShowGameOverDialog and Goto_Intro are public
 * entry points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TapticPlugin;
public class ResultUIInGameController : MonoBehaviour
{
    public GameObject tutorialReborn;
    public GameObject gameRebornDialog;
    public GameObject gameOverDialog;
    public GameObject gameRattingDialog;
    public GameObject gameWinDialog;
    public GameObject gameIGM;
    public SceneTransporter scene_transporter;
    void Start()
    {
        // Each dialog is hidden only if it is assigned, so a scene can leave unused ones empty.
        if (tutorialReborn != null)
        {
            tutorialReborn.SetActive(false);
        }
        if (gameRebornDialog != null)
        {
            gameRebornDialog.SetActive(false);
        }
        if (gameOverDialog != null)
        {
            gameOverDialog.SetActive(false);
        }
        if (gameWinDialog != null)
        {
            gameWinDialog.SetActive(false);
        }
        if (gameRattingDialog != null)
        {
            gameRattingDialog.SetActive(false);
        }
        if (gameIGM != null)
        {
            gameIGM.SetActive(false);
        }
        // Subscribes only after everything is hidden; OnDestroy removes the handler from the
        // shared static event.
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ShowEventDialog;
    }
    public void ShowEventDialog(GameMatchEventState.GAMEMATCH_STATE eventState)
    {
        switch (eventState)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                // The selected level index picks the path. Above 4, the rebirth dialog appears
                // after 2 seconds and the banner is shown. Exactly 4 shows the rebirth tutorial
                // after 2 seconds and hides the banner. Below 4 goes to game over after 2 seconds;
                // for example, level 3 ends in ActiveOverDialog.
                if (PlayerBaseManager.Instance.playerInfo.levelSelected > 4)
                {
                    StartCoroutine(ActiveRebornDialog());
                    AdsManager.Instance.Banner_Show(IronSourceBannerPosition.BOTTOM);

                }
                else if (PlayerBaseManager.Instance.playerInfo.levelSelected == 4)
                {
                    // Invoke finds the method by its string name, so renaming ActiveRebornTutorial
                    // or ActiveOverDialog breaks these delayed calls.
                    this.Invoke("ActiveRebornTutorial", 2);
                    AdsManager.Instance.Banner_Hide();
                }
                else
                {
                    this.Invoke("ActiveOverDialog", 2.0f);
                    AdsManager.Instance.Banner_Show(IronSourceBannerPosition.BOTTOM);
                }
                // Added and saved on every game over, whatever the level.
                AchievementBaseManager.Instance.BonusArchievermentPerfection(1);
                AchievementBaseManager.Instance.SaveData();
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
                // Level index 14 opens the rating dialog instead of the win dialog, so that win
                // skips the win log, sound and achievement bonuses.
                if (PlayerBaseManager.Instance.playerInfo.levelSelected == 14)
                {
                    StartCoroutine(ActiveRattingDialog());
                }
                else
                {
                    StartCoroutine(ActiveWinDialog());
                }
                AdsManager.Instance.Banner_Hide();
                break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                // Both the reborn and game-over dialogs are closed, whichever one was open.
                gameRebornDialog.SetActive(false);
                gameOverDialog.SetActive(false);
                AdsManager.Instance.Banner_Hide();
                break;
            // A new level closes every dialog except the rating dialog.
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                gameIGM.SetActive(false);
                gameOverDialog.SetActive(false);
                gameWinDialog.SetActive(false);
                gameRebornDialog.SetActive(false);
                tutorialReborn.SetActive(false);
                break;
        }
    }


    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ShowEventDialog;
    }
    private void ActiveRebornTutorial()
    {
        tutorialReborn.SetActive(true);
    }
    IEnumerator ActiveRebornDialog()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 would hold the dialog back.
        yield return new WaitForSeconds(2);
        if (gameRebornDialog != null)
        {
            gameRebornDialog.SetActive(true);
        }
    }
    IEnumerator ActiveWinDialog()
    {
        // The win dialog appears after 4 seconds. The log, sound and bonuses run only if the
        // dialog is assigned.
        yield return new WaitForSeconds(4);
        if (gameWinDialog != null)
        {
            FBManager.Instance.LogWinLevel();
            gameWinDialog.SetActive(true);
            // Both checks use levelUnlocked, not levelSelected. With levelUnlocked 2 both bonuses
            // are added, with 10 only the effort bonus, and from 30 on neither.
            if (PlayerBaseManager.Instance.playerInfo.levelUnlocked < 3)
            {
                AchievementBaseManager.Instance.BonusArchievermentNewplayer(1);
                AchievementBaseManager.Instance.SaveData();
            }
            if (PlayerBaseManager.Instance.playerInfo.levelUnlocked < 30)
            {
                AchievementBaseManager.Instance.BonusArchievermentEffort(1);
                AchievementBaseManager.Instance.SaveData();
            }
            SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, 1, 0.5f);
        }
    }
    IEnumerator ActiveRattingDialog()
    {
        yield return new WaitForSeconds(4);
        gameRattingDialog.SetActive(true);
    }
    /// <summary>
    /// Hides the reborn dialog and shows the game-over dialog half a second later.
    /// </summary>
    public void ShowGameOverDialog()
    {
        gameRebornDialog.SetActive(false);
        this.Invoke("ActiveOverDialog", 0.5f);
    }
    private void ActiveOverDialog()
    {
        // The lose log and sound run even when gameOverDialog is unassigned.
        FBManager.Instance.LogLoseLevel();
        SoundEffectManager.Instance.PlaySoundEffect((int)SoundEffectEnums.SOUND.UI, 2, 0.5f);
        if (gameOverDialog != null)
        {
            gameOverDialog.SetActive(true);
        }
    }

    public void Goto_Intro()
    {
        // GoToIntro is passed as the callback to the interstitial ad call instead of being called
        // directly.
        AdsManager.Instance.ShowIntersititialAds(scene_transporter.GoToIntro);
    }

}
