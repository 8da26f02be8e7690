/*
 * Static reward helpers used once an ad finishes: each Pay method logs an analytics event, applies
 * one reward to the shared user profile from GameContext.Instance, and three of the four then
 * persist it with SaveAll. The Is and Get helpers read the same profile and level state to decide
 * which ads may be offered. Every static method fetches GameContext.Instance itself rather than
 * using the ctx field, so that singleton must exist before any of them runs.
 */
using System;
using FenreVik;
using UnityEngine;

public class AdMgr : MonoBehaviour
{
    private GameContext ctx;

    public AdMgr(GameContext g)
    {
        ctx = g;
    }

    public static bool IsTutorialFinish()
    {
        var ctx = GameContext.Instance;
        // True only once curLevelIndex passes 3; at index 3 it still returns false.
        return ctx.GetUserProfiles().curLevelIndex > 3;
    }

    public static bool IsAdNotRemoved()
    {
        var ctx = GameContext.Instance;

        // A removeAd value of 0 or below means ads are still active; 1 or more turns them off.
        return ctx.GetUserProfiles().removeAd < 1;
    }

    public static bool IsStarAdLogicReady()
    {
        var ctx = GameContext.Instance;

        int idx;
        var levelResult = TestGameManager.instance.currentLevelResult;
        // Ready only when the current level is not already at 3 stars, the level result reports
        // enough kills, and the hero took damage; the idx out value is not used.
        if (ctx.GetLevelStars(ctx.GetUserProfiles().curGameLevelIndex) != 3 &&
            levelResult.IsKillEnough(out idx) && !levelResult.IsNoDamaged()) {
            return true;
        }
        return false;
    }

    public static int GetADGoldAmount()
    {
        var ctx = GameContext.Instance; 
        int chapterIdx = ctx.GetChapter(ctx.GetUserProfiles().curGameLevelIndex);
        // The reward is indexed by the chapter of the current level, so that chapter index must be
        // within AdGoldReward's bounds or the indexer throws.
        return ctx.AdGoldReward[chapterIdx];
    }

    public static void PayGold()
    {
        AreAnalyticsUnityClient.AresDesignEvent("FinishDoubleAd");

        // The close callback is one-shot: it is invoked and then cleared, so a later reward cannot
        // call the same handler again.
        if (UIActions.CloseADButton != null) {
            UIActions.CloseADButton();
            UIActions.CloseADButton = null;
        }

        GameContext ctx = GameContext.Instance;
        // Adds the chapter-based amount to Gold, then refreshes the top asset bar and plays the
        // coin animation on the win/lose panel.
        ctx.GetUserProfiles().Gold += GetADGoldAmount();
        WinLosePaneCallBack.Instance.RefreshTopAssetBar();
        WinLosePaneCallBack.Instance.FlyingADCoin();
    }

    public static void PayStar()
    {
        AreAnalyticsUnityClient.AresDesignEvent("FinishAddstarAd");

        if (UIActions.CloseADButton != null) {
            UIActions.CloseADButton();
            UIActions.CloseADButton = null;
        }

        GameContext ctx = GameContext.Instance;
        ctx.SetLevelResult3Stars();
        WinLosePaneCallBack.Instance.ADRewardFullStar();
        // The star-ad time is stored as a DateTime.Now string in the current culture's format
        // before saving.
        ctx.GetUserProfiles().lastStarAdDatetime = DateTime.Now.ToString();
        ctx.SaveAll();
    }

    public static void PayStamina()
    {
        AreAnalyticsUnityClient.AresDesignEvent("FinishEnergyAd");

        if (UIActions.WatchedGetStaminaAD != null) {
            UIActions.WatchedGetStaminaAD();
            UIActions.WatchedGetStaminaAD = null;
        }
        GameContext ctx = GameContext.Instance;
        // Each stamina ad grants a fixed 3 stamina, with no cap applied here.
        ctx.GetUserProfiles().Stamina += 3;
        ctx.GetUserProfiles().lastStaminaAdDatetime = DateTime.Now.ToString();
        ctx.SaveAll();
    }

    public static void PayRevive()
    {
        AreAnalyticsUnityClient.AresDesignEvent("FinishReviveAd");

        TestGameManager.instance.Revive(5);
        GameContext ctx = GameContext.Instance;
        ctx.GetUserProfiles().lastReviveAdDatetime = DateTime.Now.ToString();
        ctx.SaveAll();
    }
}
