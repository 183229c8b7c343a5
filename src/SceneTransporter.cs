/*
 * Scene-change helpers for buttons. Each one loads a scene by its enum name or reloads the current
 * scene, and sets time scale to 1 so the new scene does not start paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneTransporter : MonoBehaviour
{

    public void GoToGame()
    {
        // The SCENE enum name must match the scene's name in build settings, since ToString
        // supplies it.
        SceneManager.LoadScene(SCENE.GAME.ToString());
        Time.timeScale = 1;
    }
    public void GoToSelectStage()
    {
        SceneManager.LoadScene(SCENE.SELECTSTAGE.ToString());
        Time.timeScale = 1;
    }
    public void BackSelectStageWhenWin()
    {
        SceneManager.LoadScene(SCENE.SELECTSTAGE.ToString());
        // SceneManager.LoadScene finishes in the next frame, so the coin merge and the coroutine
        // start still run on this object.
        PlayerBaseManager.Instance.MergeCoin();
        // Temp values are cleared half a second later by a coroutine on this object.
        StartCoroutine(ResetTemp());
        Time.timeScale = 1;
    }
    public void GoToIntro()
    {
        SceneManager.LoadScene(SCENE.INTRO.ToString());
        Time.timeScale = 1;
    }
    public void OpenRateLink()
    {
        // Opens the store page for a fixed app id.
        Application.OpenURL("https://play.google.com/store/apps/details?id=robinhood.adventures.warriors");
    }
    public void GoToTargetScene()
    {
        // Starts no scene load itself; it only shows the loading UI.
        LoadingScene.Instance.ActiveLoadingUI();
        Time.timeScale = 1;
    }
    public void RebuildSceneActive()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
    }
    IEnumerator ResetTemp()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerBaseManager.Instance.ClearTemp();
    }
}
