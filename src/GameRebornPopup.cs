using UnityEngine;

public class GameRebornPopup : MonoBehaviour {

    // Set time to show popup reborn ignore
    [SerializeField] private GameObject btn_not_reborn;
    [SerializeField] private float time_to_show = 3;
    float time ;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Once shown, the button stays up until the popup is enabled again.
        if (btn_not_reborn.activeSelf == true) return;
        if (time < time_to_show) time += Time.deltaTime;
        else  btn_not_reborn.SetActive(true);
    }

    /// <summary>
    /// Each time the popup opens, hides the skip button and restarts the 3 second delay.
    /// </summary>
    private void OnEnable()
    {
        btn_not_reborn.SetActive(false);
        time = 0;
    }
}
