/*
 * Sends Facebook SDK analytics. Start, and resuming from pause, initialize the SDK if needed and
 * then report an app activation. The logging methods build event names by joining a fixed "17_"
 * prefix with their argument or the selected level. Instance only searches the scene, so it
 * returns null when no FBManager exists.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

public class FBManager : MonoBehaviour
{
    #region INSTANCE
    private static FBManager mInstance = null;

    public static FBManager Instance
    {

        get
        {
            if (mInstance == null)
            {
                //Kiem tra trong game neu chua check chua ton tai se khoi tao moi

                mInstance = FindObjectOfType<FBManager>();

            }
            return mInstance;
        }
    }
    #endregion
    void Start()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // Initialize the Facebook SDK
            FB.Init(() => FB.ActivateApp());
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus false means the app is resuming.
        if (!pauseStatus)
        {
            // Check the Facebook SDK has been initialized
            if (FB.IsInitialized)
            {
                // Signal an app activation App Event
                FB.ActivateApp();
            }
            else
            {
                // Initialize the Facebook SDK
                FB.Init(() => FB.ActivateApp());
            }
        }
    }

    /// <summary>
    /// packValueAmount goes in as the second argument of FB.LogPurchase, its currency parameter.
    /// packageName is sent as an extra parameter.
    /// </summary>
    public void FbPostIAPRecord(string packageName = "", float packPriceAmount = 0.00f, string packValueAmount = "")
    {
        var parameters = new Dictionary<string, object>();
        parameters["robinhood.adventures.warriors"] = packageName;
        FB.LogPurchase(packPriceAmount, packValueAmount, parameters);
    }

    public void FbLogLevelUnLocked(string levelUnLocked)
    {
        // For example, "3" logs the event "17_LevelUnlocked_3".
        FB.LogAppEvent("17_LevelUnlocked_" + levelUnLocked);
    }
    public void FbLogLevelSelected(string levelSelected)
    {
        FB.LogAppEvent("17_LevelSelected_" + levelSelected);
    }
    public void FbShoppingFollow(string currentLevel,string itemPack)
    {
        FB.LogAppEvent("17_LevelUnlocked_" + currentLevel + "_ItemPack_" + itemPack);
    }

    public void FbWatchingVideoFollow(string TypeVideo)
    {
        FB.LogAppEvent("17_" + TypeVideo);
    }

    public void RebornWithVideos(string level)
    {
        FB.LogAppEvent("17_Revive_video_level_" + level);
    }
    public void RebornWithGem(string level)
    {
        FB.LogAppEvent("17_Revive_gem_level_" + level);
    }
    public void RetryGame(string level)
    {
        FB.LogAppEvent("17_Retry_level_" + level);
    }
    public void RePlayGame(string level)
    {
        FB.LogAppEvent("17_RePlay_again_level_" + level);
    }
    public void LogLoadScene(string scene)
    {
        FB.LogAppEvent("17_Go_to_" + scene);
    }
    public void LogOpenPopup(string popupName)
    {
        FB.LogAppEvent("17_Open_Popup_" + popupName);
    }
    public void LogBuyItemWithName(string namePack)
    {
        FB.LogAppEvent("17_Buy_" + namePack);
    }
    public void LogWinLevel()
    {
        // The win event also passes the match PlayTime as the event's value.
        FB.LogAppEvent("17_Level_Win_" + PlayerBaseManager.Instance.playerInfo.levelSelected, GameMatchManager.Instance.PlayTime);
    }
    public void LogLoseLevel()
    {
        FB.LogAppEvent("17_Level_Lose_" + PlayerBaseManager.Instance.playerInfo.levelSelected);
    }
    public void LogPlayVideoX2()
    {
        FB.LogAppEvent("17_Video_X2_Gem_Level_" + PlayerBaseManager.Instance.playerInfo.levelSelected);
    }
}
