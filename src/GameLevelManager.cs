/*
 * Spawns the level prefab chosen by the player's selected level as a child of this object, on
 * Start and whenever OnCreateNewLevel is called again.
 */
using UnityEngine;

[System.Serializable]
public class GameStage
{
    public GameObject[] levelStage;
}

[System.Serializable]
public class GameLevelManager : MonoBehaviour
{
    public GameStage[] stages;

    private static GameLevelManager mInstance;
    public static GameLevelManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<GameLevelManager>();
            }
            return mInstance;
        }
    }

    private void Start()
    {
        OnCreateNewLevel();
    }

    public void OnCreateNewLevel()
    {
        // Only the first stage's array is used, indexed by levelSelected; a null slot spawns
        // nothing, and the index must be below the array length.
        if (stages.Length > 0 && stages[0].levelStage.Length > 0 && stages[0].levelStage[PlayerBaseManager.Instance.playerInfo.levelSelected] != null)
        {
            Instantiate(stages[0].levelStage[PlayerBaseManager.Instance.playerInfo.levelSelected], transform);
        }
    }
}
