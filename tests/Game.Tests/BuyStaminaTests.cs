// Buying stamina: 20 diamonds for 10 stamina, at most 3 times a day; too few diamonds or no buys left
// refuse and tell why; the day change gives the buys back.
using System;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests open the panel from the top bar or build it in battle, then read the profile,
/// PlayerPrefs and the panel's texts.
/// </summary>
public class BuyStaminaTests : GameTest
{
    MainMenu menu;
    UserProfiles user;

    /// <summary>The menu open with the buy-stamina panel opened from the top bar.</summary>
    void OpenPanel(int stamina, int diamonds)
    {
        // The panel is opened through the top bar's hp button. The tests run the engine for about
        // a second after each change to stamina or diamonds before reading the panel.
        menu = MainMenu.Open(Boot).StandBuyStamina();
        user = GameContext.Instance.GetUserProfiles();
        user.stamina = stamina;
        user.diamond = diamonds;
        menu.Top.hp.button.onClick.Invoke();
        EngineHost.Run(1.1f);
    }

    void Buy()
    {
        // The buy button first opens the getStamina confirm panel, and only its button completes
        // the purchase.
        menu.BuyHp.BuyBtn.onClick.Invoke();
        Assert.True(menu.BuyHp.getStamina.panel.activeSelf);
        menu.BuyHp.getStamina.button.onClick.Invoke();
        EngineHost.Run(1f);
    }

    [Fact]
    public void TwentyDiamondsBuyTenStaminaAndThePanelAndTopBarFollow()
    {
        OpenPanel(4, 25);
        Assert.True(menu.BuyHp.gameObject.activeSelf);
        Assert.Equal("4/10", menu.BuyHp.staminaFill.text.text);
        Assert.True(menu.BuyHp.BuyBtn.gameObject.activeSelf);

        Buy();
        Assert.False(menu.BuyHp.getStamina.panel.activeSelf);
        // The purchase gives 4 + 10 = 14 stamina and 25 - 20 = 5 diamonds. It saves the profile,
        // leaves 2 of the 3 daily buys and shows 14 over the cap of 10. With stamina at or above
        // 10, the buy button hides.
        Assert.Equal(14, user.stamina);
        Assert.Equal(5, user.diamond);
        Assert.Equal(14, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).stamina);
        Assert.Equal(2, PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES));
        Assert.Equal(2, menu.BuyHp.GetParameterAtStart());
        Assert.Equal("14/10", menu.BuyHp.staminaFill.text.text);
        Assert.False(menu.BuyHp.BuyBtn.gameObject.activeSelf);
        Assert.Equal("14", menu.Top.hp.HpNum.text);
        Assert.Equal("5", menu.Top.diamond.DiamondNum.text);

        // The tween is made outside the panel, so destroying the panel must leave it running.
        bool done = false; // the panel going away finishes no other part's tween
        DOTween.To(() => 0f, x => { }, 1f, 5f).OnComplete(() => done = true);
        UnityEngine.Object.Destroy(menu.BuyHp.gameObject);
        EngineHost.Step();
        Assert.False(done);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void InBattleTheGrayButtonTellsTheReasonOfTheMoment()
    {
        Battle.Open(Boot, 1);
        // The panel is built by hand in the battle scene, with the DoShake that its grey button
        // shakes.
        BuyHpPanelCtr panel = Stage.Stand<BuyHpPanelCtr>("BuyHpPanel", p =>
        {
            p.gameObject.AddComponent<DoShake>();
            MainMenu.BuyHpParts(p);
        });
        EngineHost.Step(); // its Start hides it; the player opens it
        panel.gameObject.SetActive(true);
        user = GameContext.Instance.GetUserProfiles();
        Func<string> tip = () =>
        {
            panel.GrayBuyBtn.onClick.Invoke();
            return MainMenu.BuyHpTip(panel);
        };
        user.stamina = 10;
        user.diamond = 100;
        EngineHost.Run(1.1f);
        // The tip is worked out on each press: "tip 5" with full stamina, "tip 0" with 3 diamonds,
        // and "tip 5" again once diamonds return.
        Assert.Equal("[en] tip 5", tip());
        user.diamond = 3;
        EngineHost.Run(1f);
        Assert.Equal("[en] tip 0", tip());
        user.diamond = 100;
        EngineHost.Run(1f);
        Assert.Equal("[en] tip 5", tip());
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TooFewDiamondsOrFullStaminaRefuseAndTellWhy()
    {
        OpenPanel(4, 19);
        menu.BuyHp.BuyBtn.onClick.Invoke();
        // Nineteen diamonds is one short of the price. The warning shows instead of the confirm
        // panel, and Escape closes only the warning.
        Assert.True(menu.BuyHp.diamondNotEnough.activeSelf);
        Assert.False(menu.BuyHp.getStamina.panel.activeSelf);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        EngineHost.ReleaseKey(KeyCode.Escape);
        Assert.False(menu.BuyHp.diamondNotEnough.activeSelf);
        Assert.True(menu.BuyHp.gameObject.activeSelf);

        user.stamina = 10;
        user.diamond = 100;
        EngineHost.Run(1f);
        Assert.False(menu.BuyHp.BuyBtn.gameObject.activeSelf);
        // With full stamina, the grey button spends nothing and leaves all 3 buys.
        menu.BuyHp.GrayBuyBtn.onClick.Invoke();
        Assert.Equal("[en] tip 5", menu.BuyHpTip());
        Assert.Equal(new[] { 10, 100 }, new[] { user.stamina, user.diamond });
        Assert.Equal(3, menu.BuyHp.GetParameterAtStart());
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ThreeBuysADayThenRefusalUntilTheDayChangesEvenAcrossTheNewYear()
    {
        OpenPanel(0, 100);
        for (int i = 0; i < 3; i++)
        {
            user.stamina = 0;
            EngineHost.Run(1f);
            Buy();
        }
        user.stamina = 0;
        EngineHost.Run(1f);
        Assert.False(menu.BuyHp.BuyBtn.gameObject.activeSelf);
        menu.BuyHp.GrayBuyBtn.onClick.Invoke();
        Assert.Equal("[en] tip 6", menu.BuyHpTip());
        // Three buys cost 3 × 20 = 60 of the 100 diamonds, and the counter saved in PlayerPrefs
        // reaches 0.
        Assert.Equal(new[] { 0, 40 }, new[] { user.stamina, user.diamond });
        Assert.Equal(0, PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES));

        // Last checked on a day of last year that falls later in the year than today.
        user.lastCheckDay = DateTime.Today.DayOfYear + 1;
        GameContext.Instance.buyStaminaMaxTimes = 4; // the inspector's daily limit
        // After a second the day change is noticed, and the buys reset to the new limit of 4. A
        // fourth purchase then goes through: 40 - 20 = 20 diamonds.
        EngineHost.Run(1f);
        Assert.Equal(4, PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES));
        Assert.Equal(4, menu.BuyHp.GetParameterAtStart());
        user.stamina = 0;
        EngineHost.Run(1f);
        Buy();
        Assert.Equal(new[] { 10, 20 }, new[] { user.stamina, user.diamond });
        Assert.Empty(Exceptions);
    }
}
