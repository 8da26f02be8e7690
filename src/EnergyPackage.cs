/*
 * Shows an energy-pack purchase entry and grants its goods once a purchase succeeds. On Android,
 * OnEnable hides the entry unless the Java side reports the app store as available. Buy checks
 * that the store works, starts the Android purchase and logs an analytics event, then leaves the
 * delivery callback in the static ExtraEnergyPackageOnBuySucceed; in the editor that callback runs
 * at once. Delivery adds 50 stamina, shows the award panel, turns on infinite stamina with a due
 * time one day ahead, and saves. It then closes the entry, and a PlayerPrefs flag keeps the entry
 * closed on later init calls.
 */
using System;
using FenreVik;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 进来主菜单时做的处理
/// </summary>
public class EnergyPackage : GuoNeiLiBao
{
    /// <summary>
    /// 购买成功时反射调用
    /// </summary>
    public static UnityAction ExtraEnergyPackageOnBuySucceed;

    private void OnEnable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // When the Java call returns false, the entry is deactivated on Android; on other
            // platforms it stays as the scene set it.
            gameObject.SetActive(AndroidCall.Call<bool>("GetAppStoreState"));
        }
    }
    public override void Buy()
    {
        base.Buy();
        // base.Buy() has already run when this check fails, but no purchase or callback is set up.
        if (!AndroidCall.StoreWorked())
        {
            GamePopOutTips.Instance.CreateTip("该计费暂不可用");
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            GameContext.Instance.Buy("magic.vs.monster.brickbreaker.bobble.free.android.6.99.strengthbag");
            AreAnalyticsUnityClient.AresDesignEvent(string.Format("Purchasemagic.vs.monster.brickbreaker.bobble.free.android.6.99.strengthbagFinish"));//观察用 9.19
        }
        // Assignment replaces any earlier pending callback, so only the most recent Buy can
        // deliver goods.
        ExtraEnergyPackageOnBuySucceed = (() =>
        {
            deliverGoodsActions();
        });

        if (Application.isEditor)
        {
            ExtraEnergyPackageOnBuySucceed();
            // Cleared after use so a second invoke cannot grant the 50 stamina twice.
            ExtraEnergyPackageOnBuySucceed = null;
        }
    }

    private void deliverGoodsActions()
    {
        var info = GameUITool.FindObjectInScene<PlayerGetAssetDisplay>();
        info.SetTextDisplay(2);
        AwardsForPlayer afp = new AwardsForPlayer();
        afp.contentInfoDic.Add(AwardsForPlayer.AwardItem.stamina, 50);//体力50
        GameContext.Instance.GetUserProfiles().Stamina += 50;
        info.SetActive().SetAwardsContent(afp).SetContentsImageInfo().
            FullScreenClick.AddListener(() =>
            {
                GameUIController.Instance.RefreshUserInfo();
            });
        GameContext.Instance.GetUserProfiles().isInfinitePower = 1;//10分钟体力无限

        //设置无限体力时间
        UserProfiles uf = GameContext.Instance.GetUserProfiles();
        // Due time is 24 hours from now; all these times are stored as DateTime.ToString() text,
        // so they use the current culture's format.
        var dueTime = System.DateTime.Now.AddDays(1);
        uf.isInfinitePower = 1;
        uf.isIn24hourCountDown = 1;
        uf.startDatetime = DateTime.Now.ToString();
        uf.m_10minutesTimeStamp = DateTime.Now.ToString();
        uf.dueDatetime = dueTime.ToString();//结束时间
        Debug.Log("获得10分钟无限体力");

        GameContext.Instance.SaveAll();

        CloseEntry();
    }


    public override void CloseEntry()
    {
        base.CloseEntry();
        // This flag is what init reads, so closing the entry also marks the pack as bought for
        // later sessions.
        PlayerPrefs.SetInt(hasBuyEnergyPackage, 1);
    }

    public override void init()
    {
        // GetInt returns 0 for a missing key, so on a fresh install the entry stays open.
        if (PlayerPrefs.GetInt(hasBuyEnergyPackage) == 1)
        {//已买
            CloseEntry();
        }
    }

    public void SetFalse()
    {
        init();
    }
}
