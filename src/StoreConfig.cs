/*
 * Holds the store's Inspector settings and pack definitions as a Unity ScriptableObject, and turns
 * them into UI list items whose callbacks drive purchases. GetStoreUIData builds three lists:
 * gold, diamond and packs. A gold item's OnBuyRequest spends in-game diamonds at once. Every other
 * item calls SendBuyRequest, which goes to the Android store, the iOS native plugin or
 * StorePanelCtr, depending on the platform. OnBuySuccess looks the product ID up in a lazily built
 * dictionary, adds the pack's rewards (twice for a diamond pack not yet bought), records the sale
 * and saves. RefreshStore separately updates the free-pack and ad stacks from stored timestamps.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using FenreVik;
using MCSingleton;


///二合一花瓶计划商店逻辑
[CreateAssetMenu(menuName = "商城配置")]
public class StoreConfig : ScriptableObject
{
    [Tooltip("免费礼包可领取库存，默认为1")] public int freePackMaxStack = 1;//库存暂时为1
    /// <summary>
    /// Read by RefreshStore as the hour count passed to CheckTimeDue and GetTimeLeftString for the
    /// free-pack entry.
    /// </summary>
    [Tooltip("免费礼包库存恢复时间，单位小时")] public int freePackRecoverPeriod = 6;//6小时一次
    [Tooltip("免费礼包每日领取次数限制")] public int freePackDailyLimit = 3;//每天限领3次

    [Tooltip("看广告最大库存")] public int watchAdMaxStack = 1;
    /// <summary>
    /// Read by RefreshStore as the hour count passed to CheckTimeDue and GetTimeLeftString for the
    /// ad entry.
    /// </summary>
    [Tooltip("看广告库存恢复时间，单位小时")] public int watchAdRecoverPeriod = 12;//12小时一次
    [Tooltip("看广告每日次数限制，默认没有限制")] public int watchAdDailyLimit = 3;

    /// <summary>
    /// novicePack199 and novicePack499 share one list entry in InitPackListData; a PlayerPrefs flag
    /// picks which product is bought, and buying either sets isNovicePackSold.
    /// </summary>
    [Tooltip("新手礼包，只能买一次")] public Package novicePack199;
    public Package novicePack499;
    /// <summary>
    /// Its list entry stays disabled until isNovicePackSold is 1; see the last step of
    /// InitPackListData.
    /// </summary>
    [Tooltip("豪华礼包，新手礼包购买后，换为豪华礼包")] public Package luxuryPack;
    [Tooltip("成长礼包")] public Package growUpPack;
    public Package SkillPack;
    public Package StaminaPack;

    /// <summary>
    /// These three arrays are walked in index order to build both lookup dictionaries; a null array
    /// would throw a NullReferenceException there.
    /// </summary>
    public Package[] freePacks;
    public Package[] DiamondPacks;
    public Package[] GoldPacks;

    [Tooltip("钻石金币兑换比率")] public float Diamond2GoldExchangeRate=34.28f;

    /// <summary>
    /// Replaced by a new outer list on every GetStoreUIData call.
    /// </summary>
    private List<List<StoreUIListItem>> storeUIListData = null;

    private List<StoreUIListItem> goldList;
    private List<StoreUIListItem> diamondList;
    private List<StoreUIListItem> packsList;

    #region 外部进来
    /// <summary>
    /// Both dictionaries are built on first request and then cached, so later edits to the pack
    /// fields do not reach them.
    /// </summary>
    private Dictionary<string, Package> productDict = null;
    private Dictionary<GoodsId, Package> goodsDict = null;
    #endregion

    /// <summary>
    /// "__internal" binds these externs to native functions linked into the iOS player; the ones
    /// called in this class are reached only under an IPhonePlayer check.
    /// </summary>
    [DllImport("__internal")]
    static extern bool IsProductAvailable();
    [DllImport("__internal")]
    static extern void RequstProductInfo(string s);
    [DllImport("__internal")]
    static extern void BuyProduct(string s);//暂时先dllimport
    [DllImport("__internal")]
    static extern void Restore();
    [DllImport("__internal")]
    static extern void InitIAPManager();
    public void InitStore()
    {
        // The native functions exist only in the iOS player, so the platform check keeps other
        // platforms from calling them.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            InitIAPManager();
    }

    //存放所有购买项目的详情，存放的是productID作为键值
    public Dictionary<string, Package> GetProductIDsDict()
    {
        if (productDict != null)
            return productDict;

        // Collection initializers call Add, so two packs with the same productID throw
        // ArgumentException here; IDs must be unique across every pack and array.
        productDict = new Dictionary<string, Package>() {
			{novicePack199.productID,novicePack199},
			{novicePack499.productID,novicePack499},
			{luxuryPack.productID,luxuryPack},
			{growUpPack.productID,growUpPack},
            { SkillPack.productID,SkillPack},
            {StaminaPack.productID,StaminaPack }
		};

        for (int i = 0; i < GoldPacks.Length; i++)
        {
            productDict.Add(GoldPacks[i].productID, GoldPacks[i]);
        }

        for (int i = 0; i < DiamondPacks.Length; i++)
        {
            productDict.Add(DiamondPacks[i].productID, DiamondPacks[i]);
        }

        for (int i = 0; i < freePacks.Length; i++)
        {
            productDict.Add(freePacks[i].productID, freePacks[i]);
        }

        // On iPhone, the dictionary just built is replaced by one keyed on productIDiOS, holding
        // the six single packs plus the gold and diamond packs. Its keys match the IDs that list
        // items pass to OnBuySuccess on that platform.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            productDict = new Dictionary<string, Package>() {
                {novicePack199.productIDiOS,novicePack199},
                {novicePack499.productIDiOS,novicePack499},
                {luxuryPack.productIDiOS,luxuryPack},
                {growUpPack.productIDiOS,growUpPack},
                { SkillPack.productIDiOS,SkillPack},
                {StaminaPack.productIDiOS,StaminaPack }
            };

            for (int i = 0; i < GoldPacks.Length; i++)
            {
                productDict.Add(GoldPacks[i].productIDiOS, GoldPacks[i]);
            }

            for (int i = 0; i < DiamondPacks.Length; i++)
            {
                productDict.Add(DiamondPacks[i].productIDiOS, DiamondPacks[i]);
            }
        }

        return productDict;
    }

    //存放所有购买项目的详情，存放的是GoodsID作为键值
    private Dictionary<GoodsId, Package> GetGoodIDsDict()
    {
        if (goodsDict != null)
            return goodsDict;

        // Same caching and uniqueness rule as GetProductIDsDict, but keyed by the GoodsId enum and
        // with no platform switch.
        goodsDict = new Dictionary<GoodsId, Package>() {
			{novicePack199.goodsID,novicePack199},
			{novicePack499.goodsID,novicePack499},
			{luxuryPack.goodsID,luxuryPack},
			{growUpPack.goodsID,growUpPack},
            {SkillPack.goodsID,SkillPack},
            {StaminaPack.goodsID,StaminaPack },
		};

        for (int i = 0; i < GoldPacks.Length; i++)
        {
            goodsDict.Add(GoldPacks[i].goodsID, GoldPacks[i]);
        }

        for (int i = 0; i < DiamondPacks.Length; i++)
        {
            goodsDict.Add(DiamondPacks[i].goodsID, DiamondPacks[i]);
        }

        for (int i = 0; i < freePacks.Length; i++)
        {
            goodsDict.Add(freePacks[i].goodsID, freePacks[i]);
        }

        return goodsDict;
    }


    private void InitDiamondData()
    {
        // Rebuilt from scratch on each call, so every item is wired to the current platform's
        // product ID.
        diamondList = new List<StoreUIListItem>();
        for (int i = 0; i < DiamondPacks.Length; i++)
        {
            // goodsId is declared inside the loop, so each lambda captures its own variable; if it
            // were declared outside the loop, every item would buy the last pack.
            string goodsId = DiamondPacks[i].productID;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                goodsId = DiamondPacks[i].productIDiOS;
            // OnRedeemSuccess passes the same ID that was sent to the store, so it matches a
            // GetProductIDsDict key on the same platform.
            StoreUIListItem item = new StoreUIListItem(DiamondPacks[i])
            {
                OnBuyRequest = () => { SendBuyRequest(goodsId); },
                OnRedeemSuccess = () => { OnBuySuccess(goodsId); },
            };
            diamondList.Add(item);
        }
    }

    private void InitGoldListData()
    {
        goldList = new List<StoreUIListItem>();
        for (int i = 0; i < GoldPacks.Length; i++)
        {
            string goodsId = GoldPacks[i].productID;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                goodsId = GoldPacks[i].productIDiOS;
            // Gold items never reach the platform store: OnBuyRequest spends diamonds in-game, and
            // OnRedeemSuccess is empty because the exchange is applied immediately.
            StoreUIListItem item = new StoreUIListItem(GoldPacks[i])
            {
                OnBuyRequest = () => { SendBuyCoinRequest(goodsId); },
                OnRedeemSuccess = () => { }
            };
            goldList.Add(item);
        }
    }
    //用钻石购买金币准备
    void SendBuyCoinRequest(string goodsId)
    {
        //钻石不足
        if (!CheckIfEnoughDiamond(goodsId))
        {
            ///弹出dialog 钻石不足
            Debug.LogFormat("<color=cyan>钻石不足以去购买金币</color>");
            // When diamonds are short, or the ID matches none of the four gold cases, only the
            // dialog is shown and no balance changes.
            GameUIController.Instance.ShowWindow("dialogNotEnough");
        }
        else
        {
            ///消耗钻石增加金币
            Debug.LogFormat("<color=cyan>//消耗钻石增加金币</color>");
            // Each case spends the same diamond count that CheckIfEnoughDiamond required for that
            // ID; for example, the 4.99 gold ID needs and spends 120 diamonds, which yields 120 ×
            // 20 = 2400 gold.
            switch (goodsId)
            {
                case "magic.vs.monster.brickbreaker.bobble.free.android.1.99.gold":
                    ExchangeDiamond2Coin(60);
                    AreAnalyticsUnityClient.BugGoods(goodsId,1,60);
                        break;
                case "magic.vs.monster.brickbreaker.bobble.free.android.4.99.gold":
                    ExchangeDiamond2Coin(120);
                    AreAnalyticsUnityClient.BugGoods(goodsId, 1,120);
                    break;
                case "magic.vs.monster.brickbreaker.bobble.free.android.9.99.gold":
                    ExchangeDiamond2Coin(360);
                    AreAnalyticsUnityClient.BugGoods(goodsId, 1,360);
                    break;
                case "magic.vs.monster.brickbreaker.bobble.free.android.16.99.gold":
                    ExchangeDiamond2Coin(680);
                    AreAnalyticsUnityClient.BugGoods(goodsId, 1,680);
                    break;
                default:
                    break;
            }
            if (PlayerGetAssetDisplay.ShoppingDetailsShow != null)
            {
                PlayerGetAssetDisplay.ShoppingDetailsShow();
                PlayerGetAssetDisplay.ShoppingDetailsShow = null;//每次调用一次之后关掉
            }
        }
    }
    /// <summary>
    /// Returns true only when Diamond is at least the price of one of the four gold IDs; for
    /// example, 100 diamonds passes the 60 case but fails the 120 case.
    /// </summary>
    bool CheckIfEnoughDiamond(string goodsId) {
        bool isEnough = false;
        var HaveDi = GameContext.Instance.GetUserProfiles().Diamond;
        switch (goodsId)
        {
            case "magic.vs.monster.brickbreaker.bobble.free.android.1.99.gold":
                if (HaveDi >= 60)
                {
                    isEnough = true;
                }
                    break;
            case "magic.vs.monster.brickbreaker.bobble.free.android.4.99.gold":
                if (HaveDi >= 120)
                {
                    isEnough = true;
                }
                break;
            case "magic.vs.monster.brickbreaker.bobble.free.android.9.99.gold":
                if (HaveDi >= 360)
                {
                    isEnough = true;
                }
                break;
            case "magic.vs.monster.brickbreaker.bobble.free.android.16.99.gold":
                if (HaveDi >= 680)
                {
                    isEnough = true;
                }
                break;
            default:
                break;
        }
        return isEnough;
    }

    /// <summary>
    /// Does no balance check of its own, so callers must call CheckIfEnoughDiamond first. Gold
    /// rises by a fixed 20 per diamond (60 diamonds give 1200 gold), and the change is saved at
    /// once.
    /// </summary>
    void ExchangeDiamond2Coin(int diamonds)
    {
        GameContext.Instance.GetUserProfiles().Diamond -= diamonds;
        GameContext.Instance.GetUserProfiles().Gold += 20 * diamonds;
        GameContext.Instance.SaveAll();
    }

    private void InitPackListData()
    {
        packsList = new List<StoreUIListItem>();
        var context = GameContext.Instance;
        // Read once, so isNovicePackSold fixes the novice item's disabled state for the list being
        // built.
        var profile = context.GetStoreProfiles();
        //新手礼包
        string noviceGoodsId = novicePack199.productID;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            noviceGoodsId = novicePack199.productIDiOS;
        StoreUIListItem noviceItem = new StoreUIListItem(novicePack199)
        {
            OnBuyRequest = () =>
            {
                // PlayerPrefs.GetInt returns 0 when the key is absent, so without the flag the
                // 4.99 novice product is bought instead of noviceGoodsId.
                if (PlayerPrefs.GetInt(NewBieTextCountTime.NewBieGift) == 0)
                {
                    SendBuyRequest(novicePack499.productID);

                }
                else
                {
                    SendBuyRequest(noviceGoodsId);
                }
            },
            OnRedeemSuccess = () => {
                // Repeats the same flag check so the reward lookup uses the product that was
                // bought, as long as the flag has not changed in between.
                if (PlayerPrefs.GetInt(NewBieTextCountTime.NewBieGift) == 0)
                    OnBuySuccess(novicePack499.productID);
                else
                    OnBuySuccess(noviceGoodsId);
            }
        };
        // A sold novice item stays in the list but disabled; isDiscount is set whether or not it
        // is sold.
        if (profile.isNovicePackSold == 1)
            noviceItem.isDisable = true;
        noviceItem.isDiscount = true;

        // Entries are added in a fixed order (novice, skill, stamina, growth, luxury), and
        // consumers of packsList see them by that index.
        packsList.Add(noviceItem);

        //技能包
        string skillgoodsId = SkillPack.productID;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            skillgoodsId = SkillPack.productIDiOS;
        StoreUIListItem skillItem = new StoreUIListItem(SkillPack)
        {
            OnBuyRequest = () => { SendBuyRequest(skillgoodsId); },
            OnRedeemSuccess = () => { OnBuySuccess(skillgoodsId); }
        };
        packsList.Add(skillItem);

        //体力包
        string staminagoodsId = StaminaPack.productID;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            staminagoodsId = StaminaPack.productIDiOS;
        StoreUIListItem staminaItem = new StoreUIListItem(StaminaPack)
        {
            OnBuyRequest = () => { SendBuyRequest(staminagoodsId); },
            OnRedeemSuccess = () => { OnBuySuccess(staminagoodsId); }
        };
        packsList.Add(staminaItem);

        //成长礼包
        string growgoodsId = growUpPack.productID;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            growgoodsId = growUpPack.productIDiOS;
        StoreUIListItem growItem = new StoreUIListItem(growUpPack)
        {
            OnBuyRequest = () => { SendBuyRequest(growgoodsId); },
            OnRedeemSuccess = () => { OnBuySuccess(growgoodsId); }
        };
        packsList.Add(growItem);

        //豪华礼包
        string luxurygoodsId = luxuryPack.productID;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            luxurygoodsId = luxuryPack.productIDiOS;
        StoreUIListItem luxuryItem = new StoreUIListItem(luxuryPack)
        {
            OnBuyRequest = () => { SendBuyRequest(luxurygoodsId); },
            OnRedeemSuccess = () => { OnBuySuccess(luxurygoodsId); }
        };
        packsList.Add(luxuryItem);

        // The luxury entry is enabled exactly when the novice entry is disabled: isNovicePackSold
        // 1 disables novice and enables luxury, while 0 does the reverse.
        luxuryItem.isDisable = !noviceItem.isDisable;
    }

    #region 获取包
    /// <summary>
    /// Rebuilds all three lists on every call so sold flags and doubling are current. Outer index 0
    /// is gold, 1 is diamond and 2 is packs.
    /// </summary>
    public List<List<StoreUIListItem>> GetStoreUIData()
    {
        InitDiamondData();
        InitGoldListData();
        InitPackListData();
        storeUIListData = new List<List<StoreUIListItem>>();
        storeUIListData.Add(goldList);
        storeUIListData.Add(diamondList);
        storeUIListData.Add(packsList);
        return storeUIListData;
    }
    #endregion

    //点击购买，向平台发购买信息请求
    public void SendBuyRequest(string p)
    {
        // Android debug builds fall through to the last branch, so on-device testing goes to
        // StorePanelCtr instead of GameContext.Buy. This method only starts a purchase; rewards
        // come from OnBuySuccess.
        if (Application.platform == RuntimePlatform.Android && Debug.isDebugBuild == false)
        {
            GameContext.Instance.Buy(p);//重新启用
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            BuyProduct(p);
        else
        {
            //不管是Gold还是Diamond的购买都走这里
            MCSingleton.Singleton<StorePanelCtr>.Instance.HasSpending();
        }
    }

    //购买成功，给奖励
    public void OnBuySuccess(string productId)
    {

        var context = GameContext.Instance;
        var profile = context.GetUserProfiles();

        // Runs before the lookup, so an unknown product ID still raises removeAd even though it
        // grants no reward.
        profile.removeAd += 1;


        Package pack;
        // productId must be the key form GetProductIDsDict uses on this platform: productIDiOS on
        // iPhone, productID elsewhere.
        if (GetProductIDsDict().TryGetValue(productId, out pack))
        {
            var storeProfile = context.GetStoreProfiles();
            profile.Gold += pack.goldReward;
            profile.stamina += pack.staminaReward;
            profile.MagicStone += pack.magicStoneReward;
            profile.Diamond += pack.diamondReward;
            profile.BookPage += pack.bookPageReward;

            // CanDouble reads the sold flags before SetEverBought sets them, so a diamond pack's
            // first purchase doubles: a diamondReward of 100 gives 200, and later purchases give
            // 100.
            if (StoreUIListItem.CanDouble(pack))
            {
                profile.Gold += pack.goldReward;
                profile.stamina += pack.staminaReward;
                profile.MagicStone += pack.magicStoneReward;
                profile.Diamond += pack.diamondReward;
                profile.BookPage += pack.bookPageReward;
            }

            SetEverBought(pack, storeProfile);
            // These two goods get effects beyond the numeric reward fields: fixed stone counts, or
            // a timed infinite-stamina state.
            if (pack.goodsID == GoodsId.skillPack199)
                GetSkillPack();
            if (pack.goodsID == GoodsId.Stamina699)
                GetInfiniteStamina();
            if (PlayerGetAssetDisplay.ShoppingDetailsShow != null)
            {
                PlayerGetAssetDisplay.ShoppingDetailsShow();
                PlayerGetAssetDisplay.ShoppingDetailsShow = null;
            }

            // Saves after the rewards, sold flags and extra effects are all applied, so they
            // persist together.
            context.SaveAll();


            // Refreshes the store list so disabled and doubled states reflect the flags just set.
            PackageGenerater.Instance.RegetStoreList();
        }
        else
        {
            // Logs and returns without SaveAll, so the earlier removeAd increment stays only in
            // memory until another save.
            Debug.LogError("product undefined: " + productId);
            return;
        }
    }

    //点击技能包后，马上生成3个spell token
    private void GetSkillPack()
    {
        UserProfiles data = GameContext.Instance.GetUserProfiles();
        // Adds a fixed 50 to each of the three stone counts; the Package stone fields are not read
        // here.
        data.hpStone += 50;
        data.dmgStone += 50;
        data.effectStone += 50;
    }

    //购买10分钟无限成长体力后，可以免费无限成长体力
    private void GetInfiniteStamina()
    {
        UserProfiles data = GameContext.Instance.GetUserProfiles();
        DateTime dt = DateTime.Now.AddDays(1);//成长体力倒计时流逝的时间只有一天
        data.isInfinitePower = 1;
        data.isIn24hourCountDown = 1;
        // Timestamps are stored with DateTime.ToString() in the current culture, so reading them
        // back needs a parse that accepts that same format.
        data.startDatetime = DateTime.Now.ToString();
        data.m_10minutesTimeStamp = DateTime.Now.ToString();
        data.dueDatetime = dt.ToString();
        Debug.Log("获得10分钟无限体力");
    }

    /// <summary>
    /// Only the gold, diamond and novice packs get sold flags, and both novice IDs set the same
    /// flag. Any other goodsID hits default and leaves the profile unchanged.
    /// </summary>
    private void SetEverBought(Package pack, StoreProfile profile)
    {
        switch (pack.goodsID)
        {
            case GoodsId.GoldPack199:
                profile.isGold1Sold = 1;
                break;
            case GoodsId.GoldPack499:
                profile.isGold2Sold = 1;
                break;
            case GoodsId.GoldPack999:
                profile.isGold3Sold = 1;
                break;
            case GoodsId.GoldPack1699:
                profile.isGold4Sold = 1;
                break;
            case GoodsId.diamondPack199:
                profile.isDiamond1Sold = 1;
                break;
            case GoodsId.diamondPack499:
                profile.isDiamond2Sold = 1;
                break;
            case GoodsId.diamondPack999:
                profile.isDiamond3Sold = 1;
                break;
            case GoodsId.diamondPack1699:
                profile.isDiamond4Sold = 1;
                break;
            case GoodsId.NovicePack199:
            case GoodsId.NovicePack499:
                profile.isNovicePackSold = 1;
                break;
            default:
                break;
        }
    }

    //每次打开menu的时候去刷新库存，并返回一个免费额度以及广告额度的条目是否是可用状态。
    public StoreUpdateInfo RefreshStore()
    {
        //马上存储免费包库存及广告库存
        var context = GameContext.Instance;
        var profile = context.GetStoreProfiles();

        // When either check reports due, everything resets together and both entries are reported
        // available. The time-left strings are not computed and stay null.
        if (context.CheckDateDue(profile.lastFreePackTime, 1) || context.CheckDateDue(profile.lastAdTime, 1))//1天重置一次，而不是0点重置
        {
            profile.nextFreePackIndex = 0;
            profile.curAdStack = 1;//mark:每次过天重置的话，没有重置数量
            profile.curFreePackStack = 1;
            profile.isVitalPackSold = 0;
            context.SaveStoreProfiles();
            // adButtonClick captures this profile instance; setting isAdDoubleActivated there does
            // not save it.
            return new StoreUpdateInfo
            {
                /// 免费额度是否可用;广告额度是否可用
                isFreePackAvaliable = true,
                isAdAvaliable = true,
                adButtonClick = () => { profile.isAdDoubleActivated = 1; }
            };
        }
        // Otherwise each entry's availability is its own timestamp checked against its recover
        // period in hours.
        var result = new StoreUpdateInfo
        {
            isFreePackAvaliable = context.CheckTimeDue(profile.lastFreePackTime, freePackRecoverPeriod),
            isAdAvaliable = context.CheckTimeDue(profile.lastAdTime, watchAdRecoverPeriod),
            freePackTimeLeft = context.GetTimeLeftString(profile.lastFreePackTime, freePackRecoverPeriod),
            adTimeLeft = context.GetTimeLeftString(profile.lastAdTime, watchAdRecoverPeriod)
        };
        // An available entry gets its stack set back to 1; an unavailable one keeps its stored
        // stack.
        if (result.isFreePackAvaliable)
        {
            profile.curFreePackStack = 1;
        }

        if (result.isAdAvaliable)
        {
            profile.curAdStack = 1;
        }

        // Saves even when neither stack changed.
        context.SaveStoreProfiles();

        return result;
    }
}

#region 商品的属性
/// <summary>
/// Persisted purchase state: the int fields act as flags, with 1 meaning sold, and the two time
/// strings mark the last free-pack claim and the last ad.
/// </summary>
public class StoreProfile
{
    public int isNovicePackSold;
    public int isGrowUpPackSold;
    public int isVitalPackSold;
    public int isGold1Sold;
    public int isGold2Sold;
    public int isGold3Sold;
    public int isGold4Sold;
    public int isDiamond1Sold;
    public int isDiamond2Sold;
    public int isDiamond3Sold;
    public int isDiamond4Sold;
    public string lastFreePackTime;
    public int nextFreePackIndex;
    public string lastAdTime;
    public int curFreePackStack = 1;
    public int curAdStack = 1;
    public int isAdDoubleActivated;

    /// <summary>
    /// Stamps both times with the current time, so timing checks on a new profile measure from its
    /// creation.
    /// </summary>
    public StoreProfile()
    {
        curFreePackStack = 1;
        curAdStack = 1;
        lastFreePackTime = DateTime.Now.ToString();
        lastAdTime = DateTime.Now.ToString();
    }
}
#endregion
#region 具体商品属性
/// <summary>
/// Serializable so Unity can edit the Package fields and arrays in the Inspector. productID is used
/// off iOS and productIDiOS on iPhone; goodsID keys GetGoodIDsDict and selects sold flags and extra
/// effects.
/// </summary>
[Serializable]
public class Package
{
    public string name_cn;
    public string name_en;
    public float price;
    public int goldReward;
    public int magicStoneReward;
    public int staminaReward;
    public int diamondReward;
    public int bookPageReward;
    public int unlimitedPowerDay;//天
    public int gzAmount;
    public int skillAmount;
    public GoodsId goodsID;
    public string productID;
    public string productIDiOS;
    public int hpStone;//生命强化石
    public int dmgStone;//攻击强化石
    public int effectStone;//技能强化石
}
#endregion

#region 商店的条目数据结构
/// <summary>
/// Returned by RefreshStore; adButtonClick is set only on the daily-reset path, and the time-left
/// strings only off it.
/// </summary>
public class StoreUpdateInfo
{
    public bool isAdAvaliable;
    public bool isFreePackAvaliable;
    public string adTimeLeft;
    public string freePackTimeLeft;
    public Action adButtonClick;
}
public class StoreUIListItem
{
    public bool isDisable;
    public bool isDouble;
    public bool isDiscount;

    public float price;
    public string name;
    public string desc;
    public Package pack;
    public string priceString;

    public Action OnBuyRequest;
    public Action OnRedeemSuccess;

    public StoreUIListItem(Package pack)
    {
        // isDouble is computed once at construction, so it stays current only because
        // GetStoreUIData rebuilds every item.
        isDouble = CanDouble(pack);
        this.pack = pack;
        price = pack.price;
        // LanguageID 0 selects the English name. Names containing the gold word show the bare
        // price, others get a 元 suffix: for example, 4.99 becomes "4.99" for gold and "4.99元"
        // otherwise.
        if (LanguageIDRecord.LanguageID == 0)
        {
            name = pack.name_en;
            if (name.Contains("Gold"))
                priceString = price.ToString();
            else
                priceString = price + "元"; ;
        }
        else
        {
            name = pack.name_cn;
            if (name.Contains("金币"))
                priceString = price.ToString();
            else
                priceString = price + "元";
        }
    }

    /// <summary>
    /// Only diamond packs whose sold flag is not 1 return true; the gold cases and every other
    /// goodsID leave result false.
    /// </summary>
    public static bool CanDouble(Package pack)
    {
        bool result = false;
        var profile = GameContext.Instance.GetStoreProfiles();
        switch (pack.goodsID)
        {
            case GoodsId.GoldPack199:
                if (profile.isGold1Sold != 1)//如果没售出
                    result = false;
                break;
            case GoodsId.GoldPack499:
                if (profile.isGold2Sold != 1)
                    result = false;
                break;
            case GoodsId.GoldPack999:
                if (profile.isGold3Sold != 1)
                    result = false;
                break;
            case GoodsId.GoldPack1699:
                if (profile.isGold4Sold != 1)
                    result = false;
                break;
            case GoodsId.diamondPack199:
                if (profile.isDiamond1Sold != 1)
                    result = true;
                break;
            case GoodsId.diamondPack499:
                if (profile.isDiamond2Sold != 1)
                    result = true;
                break;
            case GoodsId.diamondPack999:
                if (profile.isDiamond3Sold != 1)
                    result = true;
                break;
            case GoodsId.diamondPack1699:
                if (profile.isDiamond4Sold != 1)
                    result = true;
                break;
            default:
                break;
        }

        return result;
    }
}
#endregion
