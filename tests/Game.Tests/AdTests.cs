// Ads: off Android no ad is ever ready, so the ad buttons stay hidden; the ad service's reward callback
// (sent here by the test, as the service would) pays through AdMgr and each play counts against the
// day's plays of its kind, which a new day resets.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Both checks are needed: the hidden first child keeps the button unseen, and a disabled
/// raycastTarget keeps it from taking clicks.
/// </summary>
public class AdTests : GameTest
{
    [Fact]
    public void AdButtonsStayHiddenAndTheRewardPaysStaminaAndCountsTheDaysPlays()
    {
        MainMenu menu = MainMenu.Open(Boot);
        GameContext context = GameContext.Instance;
        AndroidAdMobMgr ads = context.GetComponent<AndroidAdMobMgr>();
        menu.Top.hp.button.onClick.Invoke();
        ADButton button = menu.BuyHp.GetComponentInChildren<ADButton>(true);
        Assert.False(button.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(button.GetComponent<Image>().raycastTarget);

        // Calling PlayAD2GetStamina directly skips the hidden button. The energy play is counted
        // at once, down to 4, and a TipInGame showing tip 4 appears on the menu canvas.
        button.PlayAD2GetStamina();
        Assert.Equal(4, ads.EnergyAdPlayTimes);
        Assert.Contains(menu.Canvas.GetComponentsInChildren<TipInGame>(), t => t.content.text == "[en] tip 4");
        // The test sends the reward callback itself. Stamina is then checked both in memory and in
        // the saved profile, so the reward must be saved at once.
        ads.OnRewardedVideoReward();
        Assert.Equal(13, context.GetUserProfiles().Stamina);
        Assert.Equal(13, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).stamina);
        EngineHost.Run(2f);
        Assert.False(button.transform.GetChild(0).gameObject.activeSelf);

        // Setting lastCheckDay to yesterday's day of year makes the next GetUserProfiles call see
        // a new day. That bare call is there only to reset the energy plays to MaxEnergy.
        context.GetUserProfiles().lastCheckDay = DateTime.Today.DayOfYear - 1;
        context.GetUserProfiles();
        Assert.Equal(AndroidAdMobMgr.MaxEnergy, ads.EnergyAdPlayTimes);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AfterAWinTheRewardsPayTheChaptersGoldAndThreeStarsEachCountingItsOwnKind()
    {
        // The level is trimmed so that one kill wins it, and its three-star reward pays 4 book
        // pages. A stored level result is also written before the scene loads.
        Battle battle = Battle.Open(Boot, 26, c =>
        {
            c.levelDatas[26].preSpawnMobs = new string[0];
            c.levelDatas[26].mobDeploy = new[] { "1,0,0,0,0,0" };
            c.levelDatas[26].needKill = 1;
            c.levelDatas[26].star3reward.bookPageReward = 4;
            c.GetUserProfiles().encodedLevelResult = "0" + new string('7', 25) + "0" + new string('9', 75);
        });
        battle.WinPanel.TopAssetBar = new[] { battle.WinPanel.transform, battle.WinPanel.transform };
        battle.Begin();
        battle.Hero.hp = 5;
        battle.Shoot(new Vector3(0f, 2f, 0f));
        EngineHost.Run(1f);
        battle.Mobs()[0].currenthp = 1;
        // The only monster is left at 1 hp, so this one hit meets needKill. Eight seconds let the
        // win panel settle with two of three stars.
        Battle.Hit(battle.Balls()[0], battle.Mobs()[0]);
        EngineHost.Run(8f);
        GameContext context = GameContext.Instance;
        AndroidAdMobMgr ads = context.GetComponent<AndroidAdMobMgr>();
        Assert.Equal(new[] { true, true, false }, context.GetLevelResult(26));
        // No kind of ad is ready, yet each Play call below still counts a play.
        Assert.False(ads.IsGoldAdReady() || ads.IsStarAdReady() || ads.IsReviveAdReady() || ads.IsStaminaAdReady() || ads.IsInterstitialAdAvailable());
        UserProfiles user = context.GetUserProfiles();
        int gold = user.Gold;

        ads.PlayGainGoldAd();
        ads.OnRewardedVideoReward();
        Assert.Equal(gold + 200, user.Gold);
        // The star ad adds the third star, counts one perfect level, pays the three-star reward
        // and lights the panel's third star.
        ads.PlayGainStarAd();
        ads.OnRewardedVideoReward();
        Assert.Equal(new[] { true, true, true }, context.GetLevelResult(26));
        Assert.Equal(1, context.GetAchieveProfiles().perfectCompleteLevel);
        Assert.Equal(new[] { gold + 200 + 640 - 470, 5, 4 }, new[] { user.Gold, user.Diamond, user.BookPage });
        Assert.True(battle.WinPanel.objStars.GetChild(2).gameObject.activeSelf);
        EngineHost.Run(2f);
        // Each play lowers only its own kind's count. DailyRefresh then lifts gold and star back
        // to 10.
        Assert.Equal(new[] { 9, 9, 10, 5 }, new[] { ads.GoldAdPlayTimes, ads.StarAdPlayTimes, ads.ReviveAdPlayTimes, ads.EnergyAdPlayTimes });

        ads.DailyRefresh();
        Assert.Equal(new[] { 10, 10, 10, 5 }, new[] { ads.GoldAdPlayTimes, ads.StarAdPlayTimes, ads.ReviveAdPlayTimes, ads.EnergyAdPlayTimes });
        Assert.Empty(Exceptions);
    }
}
