/*
 * Keeps four achievement counters and stores them in PlayerPrefs as XML through
 * GenericXMLSerializer, under a key given to Init. Init must run first: until it gets a non-empty
 * key, SaveData and LoadData return without doing anything. On a first run with nothing stored,
 * Init saves the current counters and reads them back, so achievementInfo becomes the loaded copy.
 * The Bonus methods only add to memory, and nothing is stored until SaveData runs.
 */
using UnityEngine;

/// <summary>
/// Saved to PlayerPrefs as XML: one counter per achievement.
/// </summary>
[System.Serializable]
public class AchievementDB
{
    public float generousity;
    public float perfection;
    public float newplayer;
    public float effort;
}

public class AchievementBaseManager : MonoBehaviour
{
    public AchievementDB achievementInfo;

    private static AchievementBaseManager mInstance;
    public static AchievementBaseManager Instance
    {
        get
        {
            // The instance is found once and cached; while no manager exists, every access
            // searches the scene again.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<AchievementBaseManager>();
            }
            return mInstance;
        }
    }

    private string pref_key = System.String.Empty;
    public void Init(string pref_key)
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }
        this.pref_key = pref_key;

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

    public void SaveData()
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }
        GenericXMLSerializer<AchievementDB>.SaveData(achievementInfo, pref_key);
    }

    public void LoadData()
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }
        achievementInfo = GenericXMLSerializer<AchievementDB>.LoadData(pref_key);
    }

    public void BonusArchievermentGenerousity(float number)
    {
        achievementInfo.generousity += number;
    }

    public void BonusArchievermentPerfection(float number)
    {
        achievementInfo.perfection += number;
    }

    public void BonusArchievermentNewplayer(float number)
    {
        achievementInfo.newplayer += number;
    }

    public void BonusArchievermentEffort(float number)
    {
        achievementInfo.effort += number;
    }
}
