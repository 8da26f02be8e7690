// The store: its lists fill from the store data; gold is bought with diamonds; paid goods are
// refused while billing is unavailable and come only through the billing's success callback.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Set by OpenStore and shared by each test's later steps.
    /// </summary>
    MainMenu menu;
    UserProfiles user;

    /// <summary>
    /// Sets the diamond balance before the store button is clicked. The Step lets the store build
    /// its lists before menu.Goods and menu.Packs are read.
    /// </summary>
    void OpenStore(int diamonds)
    {
        menu = MainMenu.Open(Boot);
        user = GameContext.Instance.GetUserProfiles();
        user.diamond = diamonds;
        menu.Bottom.store.button.onClick.Invoke();
        EngineHost.Step();
    }

    /// <summary>
    /// Calls the billing's success callback with a JSON body holding only a product id and an order
    /// id, the one way these tests grant paid goods.
    /// </summary>
    static void Bought(string productId)
    {
        GameContext.Instance.OnBuyComplete("{\"productId\":\"" + productId + "\",\"orderId\":\"1\"}");
    }

    /// <summary>
    /// Names of the pack tiles now under the packs list, in hierarchy order.
    /// </summary>
    string[] PacksShown()
    {
        StoreBagsItemCtr[] packs = menu.Packs.GetComponentsInChildren<StoreBagsItemCtr>();
        return System.Array.ConvertAll(packs, p => p.text_name.text);
    }

    [Fact]
    public void TheStoreSellsGoldForDiamondsAndPaidGoodsOnlyThroughBilling()
    {
        OpenStore(100);
        // Goods[0] is the gold list and Goods[1] the diamond list, and the first gold item gives
        // 1200 gold for 60 diamonds.
        StoreItemCtr gold = menu.Goods[0][0], diamonds = menu.Goods[1][0];
        Assert.Equal("1200", gold.text1.text);
        Assert.Equal("60", gold.text_price.text);
        Assert.Equal("60", diamonds.text1.text);
        Assert.Equal(new[] { "Novice Pack", "Skill Pack", "Stamina Pack", "Grow-up Pack" }, PacksShown());
        int gold0 = user.gold;

        // With 100 diamonds the first gold item leaves 40 and adds 1200 gold. The saved profile
        // already holds 40, so the purchase is stored at once, and the rewards window shows the
        // amount followed by a space.
        gold.buy.onClick.Invoke();
        Assert.Equal(40, user.diamond);
        Assert.Equal(gold0 + 1200, user.gold);
        Assert.Equal(40, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).diamond);
        Assert.Equal("1200 ", menu.RewardsShown());
        // The coin counter is checked only after the rewards window is closed and a second of
        // frames has run.
        menu.Rewards.transform.Find("Panel/ScreenBtn").GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(1f);
        Assert.Equal((gold0 + 1200).ToString(), menu.Top.coin.CoinNum.text);

        // A diamond item and the first pack take the paid path: each must be refused with the
        // billing tip and leave diamonds and the novice pack flag unchanged.
        menu.Store.categoryBtns[1].onClick.Invoke();
        diamonds.buy.onClick.Invoke();
        menu.Packs.GetComponentInChildren<StoreBagsItemCtr>().buy.onClick.Invoke();
        Assert.Equal("该计费暂不可用", menu.Tip());
        Assert.Equal(40, user.diamond);
        Assert.Equal(0, GameContext.Instance.GetStoreProfiles().isNovicePackSold);

        // A success callback for the novice pack adds 60 diamonds (40 to 100) and 1500 gold on top
        // of the earlier 1200. After a frame the novice pack is gone and the luxury pack fills the
        // last place.
        Bought(GameContext.Instance.storeConfig.novicePack199.productID);
        Assert.Equal(100, user.diamond);
        Assert.Equal(gold0 + 2700, user.gold);
        EngineHost.Step();
        Assert.Equal(new[] { "Skill Pack", "Stamina Pack", "Grow-up Pack", "Luxury Pack" }, PacksShown());
        StoreBagsItemCtr[] tiles = menu.Packs.GetComponentsInChildren<StoreBagsItemCtr>();
        Assert.Equal(tiles.Length, tiles.Select(p => p.goodsID).Distinct().Count()); // each pack its own tile
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void EachGoldPackCostsItsPriceInDiamondsForTwentyGoldADiamond()
    {
        OpenStore(0);
        // Prices in diamonds; each pack gives 20 gold per diamond, so 60 gives 1200 and 680 gives
        // 13600.
        int[] prices = { 60, 120, 360, 680 };
        for (int i = 0; i < 4; i++)
        {
            StoreItemCtr item = menu.Goods[0][i];
            int gold = user.gold;
            // One diamond short, the not-enough window opens and nothing changes. At exactly the
            // price, the purchase empties the balance.
            user.diamond = prices[i] - 1;
            item.buy.onClick.Invoke();
            Assert.True(menu.NotEnough.gameObject.activeSelf);
            Assert.Equal(prices[i] - 1, user.diamond);
            Assert.Equal(gold, user.gold);
            menu.NotEnough.Close();

            user.diamond = prices[i];
            item.buy.onClick.Invoke();
            Assert.False(menu.NotEnough.gameObject.activeSelf);
            Assert.Equal(0, user.diamond);
            Assert.Equal(gold + 20 * prices[i], user.gold);
            Assert.Equal((20 * prices[i]).ToString(), item.text1.text);
            Assert.Equal(prices[i].ToString(), item.text_price.text);
        }
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void WhileBillingIsUnavailableEveryPaidItemAndPackRefusesAndGrantsNothing()
    {
        OpenStore(0);
        // The grow-up and energy offers are stood outside the store so that their own Buy paths
        // are tried too. The JSON snapshot of both profiles catches any field a refused purchase
        // might change.
        GrowUpPackage growUp = Stage.Stand<GrowUpPackage>("GrowUpPackage", p => p.productId = GameContext.Instance.storeConfig.growUpPack.productID, menu.Canvas.transform);
        EnergyPackage energy = Stage.Stand<EnergyPackage>("EnergyPackage", null, menu.Canvas.transform);
        EngineHost.Step();
        string before = JsonUtility.ToJson(user) + JsonUtility.ToJson(GameContext.Instance.GetStoreProfiles());

        menu.Goods[1][3].buy.onClick.Invoke();
        Assert.Equal("该计费暂不可用", menu.Tip());
        foreach (StoreBagsItemCtr pack in menu.Packs.GetComponentsInChildren<StoreBagsItemCtr>())
        {
            pack.buy.onClick.Invoke();
        }
        growUp.Buy();
        energy.Buy();
        EngineHost.Run(1f);

        // Seven tips are expected: one for the diamond item, one for each of the four pack tiles
        // and one for each of the two offers.
        Assert.Equal(7, menu.Canvas.GetComponentsInChildren<TipInGame>().Length);
        Assert.Null(PlayerGetAssetDisplay.ShoppingDetailsShow);
        // A refused purchase must leave no success callback set and both offers still on screen.
        Assert.Null(GrowUpPackage.ExtraGrowPackageOnBuySucceed);
        Assert.Null(EnergyPackage.ExtraEnergyPackageOnBuySucceed);
        Assert.True(growUp.gameObject.activeSelf && energy.gameObject.activeSelf);
        Assert.Equal(before, JsonUtility.ToJson(user) + JsonUtility.ToJson(GameContext.Instance.GetStoreProfiles()));
        Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("purchase"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ABoughtItemGrantsWhatItHoldsDiamondsDoubleOnlyOnTheirFirstPurchase()
    {
        OpenStore(0);
        StoreConfig store = GameContext.Instance.storeConfig;
        // The first pack gives 120 on its first purchase and 60 on the second, so the first buy
        // doubles. The second pack adds 264 the first time (180 to 444) and 132 after a restart
        // (444 to 576), so the first-purchase record outlives a restart.
        Bought(store.DiamondPacks[0].productID);
        Assert.Equal(120, user.diamond);
        Bought(store.DiamondPacks[0].productID);
        Assert.Equal(180, user.diamond);
        Bought(store.DiamondPacks[1].productID);
        Assert.Equal(444, user.diamond);
        // removeAd counts defined purchases: 3 here, then 8 after five more, because the unknown
        // product adds nothing.
        Assert.Equal(3, user.removeAd);

        MainMenu.Open(Restart);
        user = GameContext.Instance.GetUserProfiles();
        Assert.Equal(444, user.diamond);
        Bought(store.DiamondPacks[1].productID);
        Assert.Equal(576, user.diamond);

        // Grow-up and luxury grant no stones and leave the novice flag at 0. The skill and stamina
        // packs give 50 of each stone, 50 stamina and infinite power, and neither changes gold.
        Bought(store.growUpPack.productID);
        Bought(store.luxuryPack.productID);
        Assert.Equal(0, user.hpStone);
        Assert.Equal(0, GameContext.Instance.GetStoreProfiles().isNovicePackSold);
        int gold = user.gold, stamina = user.stamina;
        Bought(store.SkillPack.productID);
        Bought(store.StaminaPack.productID);
        // An unknown product id is only logged.
        Bought("no.such.product");
        Assert.Equal(new[] { 50, 50, 50 }, new[] { user.hpStone, user.dmgStone, user.effectStone });
        Assert.Equal(stamina + 50, user.stamina);
        Assert.Equal(1, user.isInfinitePower);
        Assert.Equal(gold, user.gold);
        Assert.Equal(8, user.removeAd);
        Assert.Contains(EngineHost.Logs, l => l.Contains("purchased undefined product:no.such.product"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void DirectDeliveryGrantsTheGoodsItsNumberNames()
    {
        GameContext context = Boot();
        UserProfiles user = context.GetUserProfiles();
        int diamonds = user.Diamond, stamina = user.stamina;

        // Together the numbers 2, 9 and 99 must add 132 diamonds and 50 stamina, set infinite
        // power and store the energy-package flag in PlayerPrefs.
        context.DirectDelivery("2");
        context.DirectDelivery("9");
        context.DirectDelivery("99");

        Assert.Equal(diamonds + 132, user.Diamond);
        Assert.Equal(stamina + 50, user.stamina);
        Assert.Equal(1, user.isInfinitePower);
        Assert.Equal(1, PlayerPrefs.GetInt(GuoNeiLiBao.hasBuyEnergyPackage));
    }
}
