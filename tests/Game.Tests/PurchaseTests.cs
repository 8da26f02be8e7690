// Buying in battle: with no super ball (overload) or spell use left, the buy tips sell 3 uses for
// 20 diamonds; with fewer diamonds the grey button only tells the player so.
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    /// <summary>
    /// Profile builds the setup callback that Battle.Open applies to the game context. It puts the
    /// player on level index 8 and sets the given super ball, spell and diamond counts on the user
    /// profile.
    /// </summary>
    static System.Action<GameContext> Profile(int superBalls, int spells, int diamonds)
    {
        return c =>
        {
            UserProfiles profile = c.GetUserProfiles();
            profile.curLevelIndex = 8;
            profile.guoZaiAmount = superBalls;
            profile.skillAmount = spells;
            profile.diamond = diamonds;
        };
    }

    [Fact]
    public void WithNoUseLeftTheTipsSellThreeUsesForTwentyDiamondsOrRefuse()
    {
        // 25 diamonds pay for exactly one buy at 20 and leave 5, so the super ball buy succeeds
        // and the spell buy that follows must be refused.
        Battle battle = Battle.Open(Boot, 1, Profile(0, 0, 25));
        battle.Begin();
        BuySkillTips super = Battle.BuyTips<BuySkillTips>("BuySuperBall");
        BuySpellTips spell = Battle.BuyTips<BuySpellTips>("BuySpell");
        // One step lets the tips react to the zero counts before the asserts read which buttons
        // show.
        EngineHost.Step();
        // The profile is read from the running context, so the asserts see each buy's change
        // directly.
        UserProfiles profile = GameContext.Instance.GetUserProfiles();

        Assert.True(super.AddMagicEnergyBtn.gameObject.activeSelf);
        super.AddMagicEnergyBtn.onClick.Invoke();
        Assert.True(super.BuyEnergyTips.activeSelf);
        super.UseDiamondBuyBtn.onClick.Invoke();
        // 0 + 3 = 3 uses and 25 - 20 = 5 diamonds; the hero's counter and the win panel's diamond
        // text must follow the profile.
        Assert.Equal(3, profile.guoZaiAmount);
        Assert.Equal(5, profile.diamond);
        Assert.Equal("3", battle.Hero.gzUseLeftText.text);
        Assert.Equal("5", battle.WinPanel.transform.Find("diamond/diamondText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(super.BuyEnergyTips.activeSelf);
        // After one more frame a use is left, so the add button hides and the super button enters
        // super mode.
        EngineHost.Step();
        Assert.False(super.AddMagicEnergyBtn.gameObject.activeSelf);
        battle.Hero.guozaiBtn.OnPointerDown(null);
        Assert.IsType<SuperMode>(battle.Manager.CurMode);

        // The spell's tips still offer the buy they showed at 25 diamonds: the tap refuses it.
        spell.AddMagicEnergyBtn.onClick.Invoke();
        spell.UseDiamondBuyBtn.onClick.Invoke();
        Assert.Equal(0, profile.skillAmount);
        // After the refused tap the buy button hides and CannotBuy shows instead.
        Assert.False(spell.UseDiamondBuyBtn.gameObject.activeSelf);
        Assert.True(spell.CannotBuy.activeSelf);
        spell.AddMagicEnergyBtn.onClick.Invoke();
        // The reopened tips now offer only the grey button, whose tap shows an in-game tip and
        // leaves the diamonds at 5.
        spell.grayButton.onClick.Invoke();
        Assert.Equal("[en] tip 0", Object.FindObjectOfType<TipInGame>().content.text);
        Assert.Equal(5, profile.diamond);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheTipsShowOnlyWithNoUseLeftAndTheBuyNeedsTwentyDiamonds()
    {
        // With one spell use left the spell's add button stays hidden; dropping the count to 0
        // shows it after one step.
        Battle battle = Battle.Open(Boot, 1, Profile(0, 1, 20));
        battle.Begin();
        BuySkillTips super = Battle.BuyTips<BuySkillTips>("BuySuperBall");
        BuySpellTips spell = Battle.BuyTips<BuySpellTips>("BuySpell");
        EngineHost.Step();
        UserProfiles profile = GameContext.Instance.GetUserProfiles();
        Assert.False(spell.AddMagicEnergyBtn.gameObject.activeSelf);
        profile.skillAmount = 0;
        EngineHost.Step();
        Assert.True(spell.AddMagicEnergyBtn.gameObject.activeSelf);

        // Exactly the price.
        spell.AddMagicEnergyBtn.onClick.Invoke();
        spell.UseDiamondBuyBtn.onClick.Invoke();
        // 0 + 3 uses and 20 - 20 = 0 diamonds: a balance equal to the price is enough.
        Assert.Equal(3, profile.skillAmount);
        Assert.Equal(0, profile.diamond);

        // One diamond short (the revive's notice refreshes the tips).
        profile.diamond = 19;
        super.OnNotify();
        super.AddMagicEnergyBtn.onClick.Invoke();
        // At 19, one under the price of 20, the buy button stays hidden, CannotBuy shows and the
        // super ball count stays 0.
        Assert.False(super.UseDiamondBuyBtn.gameObject.activeSelf);
        Assert.True(super.CannotBuy.activeSelf);
        Assert.Equal(0, profile.guoZaiAmount);
        Assert.Empty(Exceptions);
    }
}
