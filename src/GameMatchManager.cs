/*
 * Tracks one match: elapsed play time, keys collected against the level's requirement, the
 * character's position and reborn point, and the gem and key labels. Restart goes through
 * RestartMatch, which raises GAMENEWLEVEL, spawns the level again, refreshes the HUD and clears
 * the run's temporary gems after a short delay. Replaying and advancing first merge temporary gems
 * into the saved total, and above level 5 they restart through an interstitial ad callback. Reborn
 * either spends saved gems or follows a video, and in both cases raises REBORNCHARACTER.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMatchManager : MonoBehaviour
{
    [SerializeField] private float play_time;
    private int levelCurrent;

    public int idCharacterTypeActive;

    private static GameMatchManager mInstance;
    public static GameMatchManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<GameMatchManager>();
            }
            return mInstance;
        }
    }

    public float PlayTime
    {
        get 
        {
            return play_time; 
        }
    }

    //Character infomartion Data
    public bool mcFaceRight;
    /// <summary>
    /// Current character position, which the joystick's move tutorial compares against its target.
    /// </summary>
    public Vector3 mcLocal;

    //Control variable
    public int keyNumberNeed;
    public int keyCollected;

    /// <summary>
    /// The joystick places the move tutorial target a fixed distance to the right of this point.
    /// </summary>
    public Vector3 rebornLocal;
    public Text txtKeyCollected;
    public Text txtGemCollected;
    public Text txtRebornGemNotify;

    //[===================] Unity Method [===================]

    void Start()
    {
        DisplayGem();
        txtRebornGemNotify.text = " ";

        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ClearWithReborn;
    }

    void Update()
    {
        // The field is private and only RestartMatch resets it to zero.
        play_time += Time.deltaTime;
    }

    private void ClearWithReborn(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        // On game over the gems collected this run are dropped, so the label falls back to the
        // saved total.
        if(eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER)
        {
            PlayerBaseManager.Instance.ClearTemp();
            DisplayGem();
        }
    }

    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ClearWithReborn;
    }

    //[===================] Restart Method [===================]
    public void RestartMatch()
    {
        play_time = 0f;
        keyCollected = 0;
        // The coroutine's first wait means the clearing happens 0.2 seconds later, after the
        // new-level event and the level spawn below have run.
        StartCoroutine(ResetTempData());

        // The event is raised first, so listeners reset their state and the old level's
        // LevelCapacity requests its own destruction before the new prefab is instantiated.
        GameMatchStateControl.MakeNewLevel();
        GameLevelManager.Instance.OnCreateNewLevel();
        HudInGame.Instance.DisplayChapterLevel();
        HudInGame.Instance.CheckTutorialShow();

        FBManager.Instance.RetryGame(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }

    public void RePlayMatch()
    {
        // Temporary gems are saved into the total before the restart clears them.
        PlayerBaseManager.Instance.MergeCoin();
        // Above level 5 the restart runs as the ad's callback, so it happens only when AdsManager
        // invokes that callback.
        if(PlayerBaseManager.Instance.playerInfo.levelSelected > 5)
        {
            AdsManager.Instance.ShowIntersititialAds(RestartMatch);
        }
        else
        {
            RestartMatch();
        }

        FBManager.Instance.RePlayGame(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }

    //[===================] Gameplay Method [===================]

    //------ Bonus ------

    public void BonusKey(int numberParam)
    {
        // There is no upper bound, so the label can show more than keyNumberNeed.
        keyCollected += numberParam;
        DisplayKey();
    }

    void CallMethodDoneKeyCollectTutorial()
    {
        HudInGame.Instance.CollectedKeyDone();
    }

    //---- Character ----

    public void DisplayKey()
    {
        txtKeyCollected.text = keyCollected + " / "+keyNumberNeed;
    }

    public void DisplayGem()
    {
        txtGemCollected.text = (PlayerBaseManager.Instance.playerInfo.coin + PlayerBaseManager.Instance.tempInfo.coinCollected).ToString();
    }

    public void RebornCharacter(float priceReborn)
    {
        // The price is checked against the saved coin total alone, even though the label also
        // shows this run's gems. On success the coin is deducted and saved, the spend is recorded
        // for achievements, and REBORNCHARACTER is raised. With too few coins, only the notice
        // text changes.
        if (PlayerBaseManager.Instance.playerInfo.coin >= priceReborn)
        {
            PlayerBaseManager.Instance.DecreaseCoin(priceReborn);
            PlayerBaseManager.Instance.SaveData();

            AchievementBaseManager.Instance.BonusArchievermentGenerousity(priceReborn);
            AchievementBaseManager.Instance.SaveData();

            DisplayGem();
            GameMatchStateControl.RebornMC();
            if (txtRebornGemNotify != null)
            {
                txtRebornGemNotify.text = " ";
            }

            FBManager.Instance.RebornWithGem(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
        }
        else
        {
            if (txtRebornGemNotify != null)
            {
                txtRebornGemNotify.text = "So sorry! Gem is not enought";
            }
        }
    }

    public void RebornWithVideo()
    {
        GameMatchStateControl.RebornMC();

        FBManager.Instance.RebornWithVideos(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }

    public void GoToNextLevel()
    {
        // 44 is the last level index, so from there the loading UI is shown instead. Example: from
        // level 5 the selection becomes 6, and because 6 is above 5 the restart waits for the ad.
        if(PlayerBaseManager.Instance.playerInfo.levelSelected < 44)
        {
            PlayerBaseManager.Instance.UpLevelSelected(1);
            PlayerBaseManager.Instance.MergeCoin();

            if (PlayerBaseManager.Instance.playerInfo.levelSelected > 5)
            {
                AdsManager.Instance.ShowIntersititialAds(RestartMatch);
            }
            else
            {
                RestartMatch();
            }

            FBManager.Instance.FbLogLevelSelected(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
        }
        else
        {
            LoadingScene.Instance.ActiveLoadingUI();
        }
    }

    System.Collections.IEnumerator ResetTempData()
    {
        yield return new WaitForSeconds(0.2f);
        PlayerBaseManager.Instance.ClearTemp();
        DisplayGem();
    }
}
