/*
 * Holds the saved player record, the per-run temporary gem counts and the tutorial states, and
 * persists only the saved record as XML in PlayerPrefs under the key given to Init. Gems picked up
 * during a run go to tempInfo. MergeCoin adds them to the saved total and writes it, while
 * ClearTemp discards them. On match events, a new level resets every tutorial to None, and winning
 * the highest unlocked level unlocks the next one and saves.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class PlayerDB
{
    public bool isADSOff;

    /// <summary>
    /// DecreaseCoin subtracts without a floor, so callers compare against this first, as
    /// RebornCharacter does.
    /// </summary>
    public float coin;
    public float iap;

    public int stageUnlocked;
    public int stageSelected;

    public int levelUnlocked;
    public int levelSelected;

    public bool isOnBackgroundSound;
    public bool isOnEffectSound;
}

[System.Serializable]
public class PlayerDBTemp
{
    /// <summary>
    /// Gems picked up this run; SaveData serializes only playerInfo, so these are not written to
    /// PlayerPrefs.
    /// </summary>
    public float coinCollected;
    public float iapCollected;
}

public class PlayerBaseManager : MonoBehaviour
{
    public PlayerDB playerInfo;

    /// <summary>
    /// Indexed by tutorial slot from other components, and not part of the saved record.
    /// </summary>
    public TutorialState[] tutorials;

    public PlayerDBTemp tempInfo;

    private static PlayerBaseManager mInstance;
    public static PlayerBaseManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<PlayerBaseManager>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Empty until Init, which leaves SaveData and LoadData returning without touching PlayerPrefs.
    /// </summary>
    private string pref_key = System.String.Empty;
    public void Init(string pref_key)
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }
        this.pref_key = pref_key;

        // On first run the inspector defaults are written and then read back, so playerInfo ends
        // up as a deserialized object in both branches.
        if (PlayerPrefs.HasKey(this.pref_key))
        {
            LoadData();
        }
        else
        {
            SaveData();
            LoadData();
        }

    }

    void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ResetTutorial;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += UnlockNextLevel;
    }

    private void ResetTutorial(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if(eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL)
        {
            for(int i = 0; i < tutorials.Length; i++)
            {
                tutorials[i] = TutorialState.None;
            }
        }
    }

    /// <summary>
    /// Winning the newest open level opens the next one, up to the last index 44.
    /// </summary>
    private void UnlockNextLevel(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        // Example: winning level 7 with levelUnlocked at 7 raises it to 8, while winning an
        // earlier level such as 3 unlocks nothing.
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEWIN && playerInfo.levelSelected == playerInfo.levelUnlocked && playerInfo.levelUnlocked < 44)
        {
            playerInfo.levelUnlocked += 1;
            SaveData();
            FBManager.Instance.FbLogLevelUnLocked(playerInfo.levelUnlocked.ToString());
        }
    }

    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ResetTutorial;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= UnlockNextLevel;
    }

    public void SaveData()
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerDB));
        StringWriter stringWriter = new StringWriter();
        xmlSerializer.Serialize(stringWriter, playerInfo);
        PlayerPrefs.SetString(pref_key, stringWriter.ToString());
    }

    public void LoadData()
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerDB));
        string data = PlayerPrefs.GetString(pref_key);
        StringReader stringReader = new StringReader(data);
 
        if (data != null)
        {
            playerInfo = xmlSerializer.Deserialize(stringReader) as PlayerDB;
        }
    }

    public void CollectCoin(float numberCollected)
    {
        playerInfo.coin += numberCollected;
    }

    public void DecreaseCoin(float numberDecrease)
    {
        playerInfo.coin -= numberDecrease;
    }

    public void CollectIAP(float numberCollected)
    {
        playerInfo.iap += numberCollected;
    }

    public void DecreaseIAP(float numberDecrease)
    {
        playerInfo.iap -= numberDecrease;
    }

    /// <summary>
    /// tempInfo is left untouched, so ClearTemp must follow before the next merge, or the same gems
    /// are added again.
    /// </summary>
    public void MergeCoin()
    {
        CollectCoin(tempInfo.coinCollected);
        SaveData();
    }

    public void ClearTemp()
    {
        tempInfo.coinCollected = 0;
        tempInfo.iapCollected = 0;
    }

    /// <summary>
    /// There is no bound here; GoToNextLevel calls it only while the selection is below 44.
    /// </summary>
    public void UpLevelSelected(int number)
    {
        playerInfo.levelSelected += number;
    }
}
