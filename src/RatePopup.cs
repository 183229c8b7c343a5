/*
 * Opens the store page built from the running app's identifier when the rate button is clicked.
 */
using UnityEngine;

public class RatePopup : MonoBehaviour
{
    
    public void OnClick_RateNow()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
