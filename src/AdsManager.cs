/*
 * Wraps the IronSource ad SDK in one persistent scene object that handles interstitials, banners
 * and rewarded videos. Start initializes the SDK for all three ad units, subscribes to its static
 * callbacks and preloads an interstitial, and OnDestroy removes those subscriptions. Interstitials
 * keep a completion callback that runs once, when the ad closes, fails to show, or right away if
 * no ad is ready. Banners are driven by two flags, banner_loaded and banner_show, which the SDK
 * load callbacks read. Rewarded videos record a reward type in PushTypeVideo, and the SDK end and
 * reward callbacks read it in CheckRewardType and then reset it to 0.
 */
using System;
using UnityEngine;
#region DELEGATE
#endregion

public class AdsManager : MonoBehaviour {
#region DELEGATE
    /// <summary>
    /// The float passed to EventReward is the run's coin total after the x2 reward in
    /// CheckRewardType.
    /// </summary>
    public delegate void DisplayAfterReward(float eventParam);
    public static event DisplayAfterReward EventReward;
#endregion

#region VARIABLES
    #region INSTANCE
    private static AdsManager mInstance = null;

    public static AdsManager Instance
    {

        // If no instance is registered, the getter searches the scene and then creates a new
        // GameObject. AddComponent runs Awake, which assigns mInstance, so later calls return that
        // same object.
        get
        {
            if (mInstance == null)
            {
                //Kiem tra trong game neu chua check chua ton tai se khoi tao moi

                mInstance = FindObjectOfType<AdsManager>();

                if (mInstance == null)
                {

                    GameObject container = new GameObject("AdsManager");

                    container.AddComponent<AdsManager>();

                    return container.GetComponent<AdsManager>();

                }
            }
            return mInstance;
        }
    }
    #endregion

    #region INSTANCE_VARIABLES
    [SerializeField]
    private string appKey = "YOUR_IRONSOURCE_APP_KEY";
    [SerializeField]
    private string ironSUserId = String.Empty;
    [SerializeField]
    private int rewarded_coin;
    private int typeVideo;
    private bool banner_show;
    private bool banner_loaded;
    /// <summary>
    /// Set to false for a duplicate removed in Awake and for a destroyed instance, so the public
    /// entry points that check it do nothing.
    /// </summary>
    private bool is_enable = true;
    /// <summary>
    /// Holds the caller's callback between showing an interstitial and its close or failure event.
    /// It is cleared after it runs, so it fires at most once for each show.
    /// </summary>
    private Action on_complete_intersititial;
    /// <summary>
    /// This is the position of the banner that was last requested. Banner_Show compares against it
    /// to decide whether the existing banner must be thrown away.
    /// </summary>
    private IronSourceBannerPosition banner_position = IronSourceBannerPosition.TOP;
    #endregion
#endregion

#region UNITY_METHODS
    private void Awake()
    {
        // A different instance is already registered, so this copy destroys itself, and is_enable
        // = false makes its Start skip SDK setup.
        if (mInstance!=null && mInstance.GetInstanceID() != GetInstanceID())
        {
            Destroy(gameObject);
            is_enable = false;
            return;
        }
        mInstance = this;
        // Keeps the single instance alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    void Start () {
        if (!is_enable)
        {
            return;
        }
        IronSource.Agent.init (appKey,IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.BANNER);
        IronSource.Agent.setUserId(ironSUserId);

        //Su kien
        IronSourceEvents.onInterstitialAdClosedEvent += IronSourceEvents_onInterstitialAdClosedEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += IronSourceEvents_onInterstitialAdShowFailedEvent;

        IronSourceEvents.onRewardedVideoAdEndedEvent += IronSourceEvents_onRewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += IronSourceEvents_onRewardedVideoAdRewardedEvent;

        IronSourceEvents.onBannerAdLoadedEvent += IronSourceEvents_onBannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += IronSourceEvents_onBannerAdLoadFailedEvent;

        // Preloads an interstitial so the first ShowIntersititialAds call can find one ready.
        IronSource.Agent.loadInterstitial();
	}
    void OnDestroy()
    {
        //Su kien
        IronSourceEvents.onInterstitialAdClosedEvent -= IronSourceEvents_onInterstitialAdClosedEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= IronSourceEvents_onInterstitialAdShowFailedEvent;

        IronSourceEvents.onRewardedVideoAdEndedEvent -= IronSourceEvents_onRewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= IronSourceEvents_onRewardedVideoAdRewardedEvent;
        
        IronSourceEvents.onBannerAdLoadedEvent -= IronSourceEvents_onBannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent -= IronSourceEvents_onBannerAdLoadFailedEvent;
        is_enable = false;

        // Only the registered instance clears mInstance, so destroying a duplicate leaves the real
        // one in place.
        if (mInstance !=null && mInstance.GetInstanceID()==GetInstanceID())
        {
            mInstance = null;
        }
    }
#endregion

#region INTERSEASTIAL
    /// <summary>
    /// If no ad is ready, on_complete runs at once and a load is requested for next time. Otherwise
    /// it waits for the close or show-failed event.
    /// </summary>
    public void ShowIntersititialAds(Action on_complete)
    {
        if (!is_enable)
        {
            return;
        }
        on_complete_intersititial = on_complete;
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        else
        {
            IronSource.Agent.loadInterstitial();
            if (on_complete_intersititial != null)
            {
                on_complete_intersititial();
            }
            on_complete_intersititial = null;
        }
    }

    /// <summary>
    /// A failed show is handled like a close, so the caller's flow still continues and a new ad is
    /// loaded.
    /// </summary>
    void IronSourceEvents_onInterstitialAdShowFailedEvent(IronSourceError obj)
    {
        IronSourceEvents_onInterstitialAdClosedEvent();
    }

    void IronSourceEvents_onInterstitialAdClosedEvent()
    {
        IronSource.Agent.loadInterstitial();
        if (on_complete_intersititial != null)
        {
            on_complete_intersititial();
        }
        on_complete_intersititial = null;
    }
    #endregion

    #region BANNER
    /// <summary>
    /// If the position changes, for example from TOP to BOTTOM while shown, the old banner is
    /// hidden and destroyed and both flags reset. A new load then starts at BOTTOM and the loaded
    /// callback displays it. At the same position with a banner loaded, it is only displayed again.
    /// </summary>
    public void Banner_Show(IronSourceBannerPosition banner_position)
    {
        if (this.banner_position!=banner_position)
        {
            if (banner_show)
            {
                IronSource.Agent.hideBanner();
            }
            if (banner_loaded)
            {
                IronSource.Agent.destroyBanner();
            }
            banner_loaded = false;
            banner_show = false;
        }
        this.banner_position = banner_position;
        if (banner_loaded)
        {
            IronSource.Agent.displayBanner();
            banner_show = true;
        }
        else
        {
            // banner_loaded becomes true as soon as a load is requested. The failure callback
            // resets it.
            banner_loaded = true;
            banner_show = true;
            IronSource.Agent.loadBanner(IronSourceBannerSize.SMART, banner_position);
        }
    }

    /// <summary>
    /// The loaded banner is kept, so a later Banner_Show at the same position only has to display
    /// it.
    /// </summary>
    public void Banner_Hide()
    {
        IronSource.Agent.hideBanner();
        banner_show = false;
    }

    /// <summary>
    /// Resets both flags so the next Banner_Show starts a fresh load.
    /// </summary>
    private void Banner_Destroy()
    {
        banner_loaded = false;
        banner_show = false;
        IronSource.Agent.destroyBanner();
    }

    /// <summary>
    /// Retries right away at the current position. banner_show is left as is, so a later success
    /// still displays the banner if it is wanted.
    /// </summary>
    void IronSourceEvents_onBannerAdLoadFailedEvent(IronSourceError obj)
    {
        banner_loaded = false;
        IronSource.Agent.loadBanner(IronSourceBannerSize.SMART, banner_position);
    }

    void IronSourceEvents_onBannerAdLoadedEvent()
    {
        banner_loaded = true;
        // If Banner_Hide ran while loading, banner_show is false and the banner stays hidden.
        if (banner_show)
        {
            IronSource.Agent.displayBanner();
        }
    }
    #endregion

    #region VIDEO_REWARD
    /// <summary>
    /// Type codes follow CheckRewardType: 1 gives coins, 2 revives, 3 multiplies the run's coins,
    /// and 0 does nothing. If no video is available, nothing is shown and the type stays stored.
    /// </summary>
    public void PushTypeVideo(int typeParam)
    {
        if (!is_enable)
        {
            return;
        }
        typeVideo = typeParam;
        IronSource.Agent.shouldTrackNetworkState(true);
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
    }

    /// <summary>
    /// Both the ended and the rewarded events call CheckRewardType. Since it resets typeVideo to 0,
    /// whichever event comes second finds case 0, so each video grants its reward once.
    /// </summary>
    void IronSourceEvents_onRewardedVideoAdEndedEvent()
    {
        CheckRewardType();
    }

    void IronSourceEvents_onRewardedVideoAdRewardedEvent(IronSourcePlacement obj)
    {
        CheckRewardType();
    }

    private void CheckRewardType()
    {
        switch (typeVideo)
        {
            case 0://Nothing
                break;
            case 1: //Gem
                // Adds the serialized rewarded_coin amount to the saved coin balance, then saves.
                PlayerBaseManager.Instance.playerInfo.coin += rewarded_coin;
                PlayerBaseManager.Instance.SaveData();
                Time.timeScale = 1;
                ShopContainer.Instance.DisplayGemCollected();
                TextFieldGem.Instance.DisplayGemCollected();
                FBManager.Instance.FbWatchingVideoFollow("Play_Video_Get_Gem");
                break;
            case 2://Reborn
                Time.timeScale = 1;
                // Keeps the physics step tied to time scale: 0.02 × 1 = 0.02 seconds.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                GameMatchManager.Instance.RebornWithVideo();

                break;
            case 3://x2 Gem
                // Small totals get a flat +10 rather than doubling. For example, 4 becomes 14,
                // while 15 becomes 30.
                if (PlayerBaseManager.Instance.tempInfo.coinCollected < 10)
                {
                    PlayerBaseManager.Instance.tempInfo.coinCollected += 10;
                }
                else
                {
                    PlayerBaseManager.Instance.tempInfo.coinCollected *= 2;
                }
                EventReward(PlayerBaseManager.Instance.tempInfo.coinCollected);
                GameMatchManager.Instance.DisplayGem();
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                FBManager.Instance.LogPlayVideoX2();
                break;
            default:
                break;
        }
        // Resetting the type stops a later SDK event from granting the same reward again.
        typeVideo = 0;
    }
    #endregion
}
