/*
 * Android implementation of IAdMgr that decides when each rewarded or interstitial ad may be
 * shown, starts it through AndroidCall, and pays the reward when the native side reports back. A
 * Play...Ad method stores the pending reward kind in currentRewardType and spends one of that
 * kind's daily plays. OnRewardedVideoReward later reads that field to pick the matching AdMgr.Pay
 * method, so a second Play call before the reward arrives replaces the pending kind. Remaining
 * plays live in PlayerPrefs, and DailyRefresh restores them to the Max constants. It also delivers
 * redeem-code and rating rewards, with editor-only hotkeys that simulate redeem codes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidAdMobMgr : MonoBehaviour,IAdMgr {

    private GameContext ctx;

    [HideInInspector]
    public bool IsResurrect;
    /// <summary>
    /// Set by OnRewardedVideoClosed when the closed ad was a revive ad; this class only ever sets
    /// it to true.
    /// </summary>
    [HideInInspector]
    public bool IsResurrectADClosed;
    private int wait;

    public const int MaxRevive = 10;//最大嘉奖广告播放次数
    public const int MaxEnergy = 5;//最大体力广告播放
    public const int MaxGold = 10;//最大金币广告播放
    public const int MaxStar = 10;//最大星完成广告播放

    /// <summary>
    /// The reward kind the next OnRewardedVideoReward will pay; it stays Gold until a Play method
    /// changes it.
    /// </summary>
    private RewardType currentRewardType = RewardType.Gold;

    // Use this for initialization
    void Start () {
		ctx = GameContext.Instance;
	}

    //测试用 快速出兑换码发货
    void Update()
    {
        // Digit keys 1 to 9 simulate redeeming product ids "1" to "9", and keys A and B simulate
        // "10" and "11".
        if (!Application.isEditor)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            OnRedeemCodeSuccess("1");
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            OnRedeemCodeSuccess("2");
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            OnRedeemCodeSuccess("3");
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            OnRedeemCodeSuccess("4");
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            OnRedeemCodeSuccess("5");
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            OnRedeemCodeSuccess("6");
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            OnRedeemCodeSuccess("7");
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            OnRedeemCodeSuccess("8");
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            OnRedeemCodeSuccess("9");
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            OnRedeemCodeSuccess("10");
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            OnRedeemCodeSuccess("11");
        }
	}

    #region Interface Implementation

    public bool IsInstitialAdLoaded()
    {
        // Always reports loaded, so interstitial availability rests only on the platform,
        // ad-removal and tutorial checks.
        return true;
    }

    public void PlayInterstitialAd(string sceneType)
    {
        AndroidCall.ShowInterstitial(sceneType);
    }

    public bool IsRewardBasedVideoLoaded()
    {
        // Queries the native controller on every call; the readiness checks and
        // ShowRewardBasedVideo each call this, so one show path can query it more than once.
        bool isReady = AndroidCall.IsRewardedVideoLoaded();
        if (isReady)
        {
            Debug.Log("unity检查激励广告ready");
        }
        else
        {
            Debug.Log("unity检查激励广告not ready");
        }
        return isReady;
    }

    public void PlayRewardedAd(string sceneType)
    {
        AndroidCall.ShowRewardedVideo(sceneType);
    }

    #endregion

    #region Functions Shared

    public void ShowRewardBasedVideo(string sceneType)
    {
        Debug.Log("进入unity播放reward调用");
        // Readiness is checked again right before playing; if the video is not loaded, tip 4 is
        // shown instead, and the caller's decrement of the daily count stays in effect.
        if (IsRewardBasedVideoLoaded())
        {
            Debug.Log("启动unity播放reward");
            PlayRewardedAd(sceneType);
        }
        else
        {
            Debug.Log("播放前检查reward广告失败，弹出tips");
            GamePopOutTips.Instance.CreateTip(4);

        }
    }

    #endregion


    #region Interface Extend Implement

    public bool IsInterstitialAdAvailable()
    {
        // Requires Android, ads not removed by purchase, and the tutorial finished (level index
        // above 3).
        if (Application.platform == RuntimePlatform.Android && IsInstitialAdLoaded() == true && 
            AdMgr.IsAdNotRemoved() && AdMgr.IsTutorialFinish())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Every rewarded check needs Android, a loaded video and a remaining daily count above zero;
    /// the gold ad alone also waits for the tutorial to finish.
    /// </summary>
    public bool IsGoldAdReady()
    {
        //加载成功，时间满足，今天次数大于0
        if (Application.platform == RuntimePlatform.Android && IsRewardBasedVideoLoaded() == true && AdMgr.IsTutorialFinish() && GoldAdPlayTimes > 0)
        {
            return true;
        }
        return false;
    }
    public bool IsReviveAdReady()
    {
        if (Application.platform == RuntimePlatform.Android && IsRewardBasedVideoLoaded() == true && ReviveAdPlayTimes>0)
        {
            return true;
        }
        return false;
    }
    public bool IsStaminaAdReady()
    {
        if (Application.platform == RuntimePlatform.Android && IsRewardBasedVideoLoaded() == true && EnergyAdPlayTimes > 0)
        {
            return true;
        }
        return false;
    }
    public bool IsStarAdReady()
    {
        // The extra AdMgr.IsStarAdLogicReady check reads
        // TestGameManager.instance.currentLevelResult, so that result must exist when this is
        // called.
        if (Application.platform == RuntimePlatform.Android && IsRewardBasedVideoLoaded() == true && StarAdPlayTimes > 0 && AdMgr.IsStarAdLogicReady())
        {
            return true;
        }
        return false;
    }

    public void PlayGainGoldAd()
    {
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickDoubledAd");
        // The reward type must be set before the video starts, because the native reward callback
        // reads it to choose AdMgr.PayGold.
        currentRewardType = RewardType.Gold;

        // The daily count is spent when the ad is requested, not when the reward arrives, so a
        // video that is skipped or fails to show still uses one play.
        GoldAdPlayTimes--;

        ShowRewardBasedVideo("gift");
    }
    [ContextMenu("播放一次体力广告")]
    public void PlayGainStaminaEditor()
    {
        // Spends one stamina play without showing an ad, letting the daily limit be tested from
        // the editor context menu.
        EnergyAdPlayTimes--;
        Debug.Log("EnergyAdPlayTimes=="+EnergyAdPlayTimes);
    }
    public void PlayGainStaminaAd()
    {
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickEnergyAd");
        currentRewardType = RewardType.Energy;

        EnergyAdPlayTimes--;

        ShowRewardBasedVideo("live");
    }
    public void PlayGainStarAd()
    {
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickAddStarAd");
        currentRewardType = RewardType.Star;

        StarAdPlayTimes--;

        // The star ad passes an empty scene type to the native side, while the other ads pass a
        // named scene.
        ShowRewardBasedVideo("");

    }
    public void PlayReviveAd()
    {
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickReviveAd");
        currentRewardType = RewardType.Resurrection;

        ReviveAdPlayTimes--;

        ShowRewardBasedVideo("relive");
    }
    public void SubscribeReviveAd()
    {
        PlayReviveAd();
    }

    /// <summary>
    /// 播放完激励广告
    /// </summary>
    public void OnRewardedVideoClosed()
    {
        // Only a revive ad raises a close flag; closing any other kind changes no state here.
        if (currentRewardType == RewardType.Resurrection)
        {
            IsResurrectADClosed = true;
        }
    }
    public void OnRewardedVideoReward()
    {
        // currentRewardType is not cleared after paying, so it keeps its value until the next Play
        // call.
        switch (currentRewardType)
        {
            case RewardType.Resurrection:
                AdMgr.PayRevive();
                break;
            case RewardType.Gold:
                AdMgr.PayGold();
                break;
            case RewardType.Star:
                AdMgr.PayStar();
                break;
            case RewardType.Energy:
                AdMgr.PayStamina();
                break;
            default:
                print("AdMob returned undefined reward type");
                break;
        }
    }

    #endregion

    #region 发货相关
    public void OnPraiseReward()
    {
        // Rating reward: shows the award panel, adds 500 gold at once, and refreshes the user info
        // only when the player taps the full-screen panel.
        PlayerGetAssetDisplay display = GameUITool.FindObjectInScene<PlayerGetAssetDisplay>();
        display.SetTextDisplay(0);
        AwardsForPlayer bag = new AwardsForPlayer();
        bag.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, 500);
        GameContext.Instance.GetUserProfiles().Gold += 500;
        display.SetActive().SetAwardsContent(bag).SetContentsImageInfo().FullScreenClick.AddListener(() =>
        {
            GameUIController.Instance.RefreshUserInfo();
        });
        GameContext.Instance.SaveAll();
        //默认选择是5星后标记执行一次评价
        PlayerPrefs.SetInt("hasRateUs", 1);
    }
    public void OnRedeemCodeSuccess(string productId)
    {
        // Both the settings panel and the award display are looked up in the scene, so both must
        // be present before a code is redeemed.
        SettigPanel setting = GameUITool.FindObjectInScene<SettigPanel>();
        setting.CloseCDKWindow();
        PlayerGetAssetDisplay display = GameUITool.FindObjectInScene<PlayerGetAssetDisplay>();
        display.SetTextDisplay(0);
        AwardsForPlayer bag = null;
        // Products "12" and "13" are handled inline as fixed bundles (500 gold + 50 diamonds, 750
        // gold + 30 diamonds), and every other id goes to DeliverGoods; the currency goes straight
        // into the profile, while the bag only fills the panel.
        if (productId == "12")
        {
            bag = new AwardsForPlayer();
            bag.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, 500);
            bag.contentInfoDic.Add(AwardsForPlayer.AwardItem.diamond, 50);
            GameContext.Instance.GetUserProfiles().Gold += 500;
            GameContext.Instance.GetUserProfiles().Diamond += 50;
            display.SetActive().SetAwardsContent(bag).SetContentsImageInfo().FullScreenClick.AddListener(() =>
            {
                GameUIController.Instance.RefreshUserInfo();
            });
        }
        else if (productId == "13")
        {
            bag = new AwardsForPlayer();
            bag.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, 750);
            bag.contentInfoDic.Add(AwardsForPlayer.AwardItem.diamond, 30);
            GameContext.Instance.GetUserProfiles().Gold += 750;
            GameContext.Instance.GetUserProfiles().Diamond += 30;
            display.SetActive().SetAwardsContent(bag).SetContentsImageInfo().FullScreenClick.AddListener(() =>
            {
                GameUIController.Instance.RefreshUserInfo();
            });
        }
        else
        {
            DeliverGoods(productId);
        }
        // One save covers every branch, including goods delivered through DeliverGoods.
        GameContext.Instance.SaveAll();
    }
    
    /// <summary>
    /// tb_StoreListForAndroid -渠道2
    /// </summary>
    /// <param name="productId"></param>
    private void DeliverGoods(string productId)
    {
        //工会兑换码
        if (productId == "6")
        {
            // Product "6" first runs the action registered for "5", then also runs its own action
            // below if one exists.
            MCSingleton.Singleton<CDKExchangeMgr>.Instance.getDeliverGoodsAction("5")();
        }
        // A null action skips delivery without any message, but the store list is still refreshed.
        if (MCSingleton.Singleton<CDKExchangeMgr>.Instance.getDeliverGoodsAction(productId) != null)
        {
            MCSingleton.Singleton<CDKExchangeMgr>.Instance.getDeliverGoodsAction(productId)();
        }
        //发货完成后立即刷新商店状态
        PackageGenerater.Instance.RegetStoreList();
    }
    public void OnRedeemCodeFailed(string errorCode)
    {
        GamePopOutTips.Instance.CreateTip("输入错误的或已使用的兑换码");
    }
    #endregion

    #region 礼包检查相关

    public int ReviveAdPlayTimes
    {
        // Each counter falls back to its Max constant when its PlayerPrefs key is missing, so a
        // fresh install starts with full daily plays; every assignment writes straight back, so
        // GoldAdPlayTimes-- is a read followed by a write.
        get { return PlayerPrefs.GetInt("reviveAdPlayTimes", MaxRevive); }
        set { PlayerPrefs.SetInt("reviveAdPlayTimes", value); }
    }
    public int EnergyAdPlayTimes
    {
        get { return PlayerPrefs.GetInt("energyAdPlayTimes", MaxEnergy); }
        set { PlayerPrefs.SetInt("energyAdPlayTimes", value); }
    }
    public int GoldAdPlayTimes
    {
        get { return PlayerPrefs.GetInt("goldAdPlayTimes", MaxGold); }
        set { PlayerPrefs.SetInt("goldAdPlayTimes", value); }
    }
    public int StarAdPlayTimes
    {
        get { return PlayerPrefs.GetInt("starAdPlayTimes", MaxStar); }
        set { PlayerPrefs.SetInt("starAdPlayTimes", value); }
    }


    //每日刷新事件，更新Ad显示次数到初始化
    public void DailyRefresh()
    {
        // Only the counters are reset; no date is checked here, so the caller decides when a new
        // day has started.
        ReviveAdPlayTimes = MaxRevive;
        EnergyAdPlayTimes = MaxEnergy;
        GoldAdPlayTimes = MaxGold;
        StarAdPlayTimes = MaxStar;
    }
    #endregion
}
