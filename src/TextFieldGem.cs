/*
 * Shows the player's coin total in a text field at start and whenever DisplayGemCollected is
 * called, through a lazily found instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextFieldGem : MonoBehaviour
{
    public Text txtGemCollected;
    static TextFieldGem mInstance;
    /// <summary>
    /// The first access searches the scene and caches the result; it returns null when no instance
    /// exists.
    /// </summary>
    public static TextFieldGem Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<TextFieldGem>();
            }
            return mInstance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }
    public void DisplayGemCollected()
    {
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }

}
