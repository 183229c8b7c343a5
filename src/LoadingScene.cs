using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the loading panel and loads the scene this scene leads to.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    public GameObject loadingPanel;
    public SCENE targetScene;

    private static LoadingScene mInstance;
    public static LoadingScene Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<LoadingScene>();
            }
            return mInstance;
        }
    }

    public void ActiveLoadingUI()
    {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(targetScene.ToString());
    }
}
