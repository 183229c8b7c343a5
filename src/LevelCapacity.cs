/*
 * Sits on a spawned level and passes that level's settings to the match. On Awake it sets the
 * starting character type and the key requirement; on Start it sets the camera bounds. It hides
 * the gem package when the selected level is below the highest unlocked one, and destroys its own
 * object when GAMENEWLEVEL is raised.
 */
using UnityEngine;

public class LevelCapacity : MonoBehaviour
{
    public int idMCFirst;
    public int keyNumberNeed;

    public Vector2 minPosition;
    public Vector2 maxPosition;

    public GameObject gemPackage;

    void Awake()
    {
        GameMatchManager.Instance.idCharacterTypeActive = idMCFirst;
        GameMatchManager.Instance.keyNumberNeed = keyNumberNeed;
        GameMatchManager.Instance.DisplayKey();

        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += OnLevelDestroy;
    }

    void Start()
    {
        CameraFollow.Instance.minPosition = minPosition;
        CameraFollow.Instance.maxPosition = maxPosition;
        if (gemPackage != null && PlayerBaseManager.Instance.playerInfo.levelSelected < PlayerBaseManager.Instance.playerInfo.levelUnlocked)
        {
            gemPackage.SetActive(false);
        }
    }

    void OnLevelDestroy(GameMatchEventState.GAMEMATCH_STATE eventState)
    {
        if (eventState == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= OnLevelDestroy;
    }
}
