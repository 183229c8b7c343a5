/*
 * Locks the attached Button until the tutorial entry at index 6 is Done.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBlockButton : MonoBehaviour
{
    Button thisButton;
    // Start is called before the first frame update
    void Start()
    {
        
        thisButton = gameObject.GetComponent<Button>();
        // Checked only in Start, so the button stays locked until the scene reloads even if the
        // tutorial finishes meanwhile.
        if (PlayerBaseManager.Instance.tutorials[6] != TutorialState.Done)
        {
            thisButton.interactable = false;
        }
        else
        {
            thisButton.interactable = true;
        }
        }
}
