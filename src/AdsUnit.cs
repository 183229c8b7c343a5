/*
 * A scene component that forwards banner and rewarded-video requests to the AdsManager singleton,
 * creating it if needed. When auto_show is set, it shows a banner at the configured position on
 * Start.
 */
using UnityEngine;

public class AdsUnit : MonoBehaviour {
    [SerializeField]
    private bool auto_show;
    [SerializeField]
    private IronSourceBannerPosition banner_position = IronSourceBannerPosition.TOP;
	// Use this for initialization
	void Start () {
	    if (auto_show)
	    {
            AdsManager.Instance.Banner_Show(banner_position);
	    }
    }


    public void BannerTop_Show()
    {
        AdsManager.Instance.Banner_Show(IronSourceBannerPosition.TOP);
    }

    public void BannerBottom_Show()
    {
        AdsManager.Instance.Banner_Show(IronSourceBannerPosition.BOTTOM);
    }

    public void Banner_Hide()
    {
        AdsManager.Instance.Banner_Hide();
    }

    public void PushTypeVideo(int typeParam)
    {
        AdsManager.Instance.PushTypeVideo(typeParam);
    }

}
