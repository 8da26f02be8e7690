/// <summary>
/// 广告
/// </summary>
public interface IAdMgr
{
    bool IsInterstitialAdAvailable();
    void PlayInterstitialAd(string sceneType);

    /// <summary>
    /// Each readiness query pairs with a call below: gold, stamina and star with their Play...Ad,
    /// revive with SubscribeReviveAd.
    /// </summary>
    bool IsGoldAdReady();
    bool IsReviveAdReady();
    bool IsStaminaAdReady();
    bool IsStarAdReady();

    void PlayGainGoldAd();
    void PlayGainStaminaAd();
    void PlayGainStarAd();
    void SubscribeReviveAd();

    /// <summary>
    /// 新的一天，重置广告次数
    /// </summary>
    void DailyRefresh();
}
