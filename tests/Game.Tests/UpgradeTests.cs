// Upgrading a hero on the character panel's cards: a card shows the current hero's level, stars, cost
// and value; a tap with the gold and the card's stone buys the next level, short of them or at the top
// it refuses; the levels bought set the hero's HP, ball damage and effect rate in battle.
using UnityEngine;
using Xunit;

public class UpgradeTests : GameTest
{
    [Fact]
    public void ACardBuysTheNextLevelWithGoldAndStoneAndRefusesWhenShort()
    {
        MainMenu menu = MainMenu.OpenWithUpgrades(Boot);
        UserProfiles user = GameContext.Instance.GetUserProfiles();
        user.gold = 600;
        user.dmgStone = 15;
        menu.Bottom.character.button.onClick.Invoke();
        EngineHost.Step();
        PlayerAttributeContentCtr ball = menu.Cards[(int)PlayerCardType.Ball];
        Assert.Equal("500", ball.neededCoin.text);
        Assert.Equal("15/10", ball.currentProgress.text);
        Assert.Equal("24", ball.skillLevel.text);
        Assert.Equal("25", UpgradeEffectList.GetEffectList(24)[0].next); // the detail's next level
        Assert.Equal(0, MainMenu.LitStars(ball));
        Assert.Equal("10", menu.Cards[(int)PlayerCardType.Defence].skillLevel.text);
        Assert.Equal("1%", menu.Cards[(int)PlayerCardType.PassiveSkill].skillLevel.text);

        ball.levelUpButton.onClick.Invoke();
        Assert.Equal(100, user.gold);
        Assert.Equal(5, user.dmgStone);
        Assert.Equal(1, user.bulletLevel_aoshu);
        Assert.Equal(1, PlayerPrefsExtend.GetValue<AchievementProfiles>(GameContext.ACHIEV_PROFILE).upGradeTimes);
        Assert.Equal(1, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).bulletLevel_aoshu);
        Assert.Equal("800", ball.neededCoin.text);
        Assert.Equal("5/20", ball.currentProgress.text);
        Assert.Equal("30", ball.skillLevel.text);
        Assert.Equal(1, MainMenu.LitStars(ball));

        ball.levelUpButton.onClick.Invoke();
        Assert.Equal(1, user.bulletLevel_aoshu);
        Assert.Equal(100, user.gold);
        Assert.Equal("[en] tip 10", menu.Tip());
        Assert.Equal(2, menu.Canvas.GetComponentsInChildren<TipInGame>().Length);
        EngineHost.Run(1f);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheCostIsTheNextLevelsAndTheTopLevelIsRefused()
    {
        MainMenu menu = MainMenu.OpenWithUpgrades(Boot);
        UserProfiles user = GameContext.Instance.GetUserProfiles();
        user.HPLevel_huoyan = 2;
        user.bulletLevel_huoyan = 4;
        user.EffectLevel_huoyan = 3;
        var cards = new UpgradeWindowInfoPack().GetUpgradeCard(CharID.HUO_YAN);
        Assert.Equal(new[] { 2000, 1200, 2000 }, cards.ConvertAll(c => c.goldCost));
        Assert.Equal(new[] { 120, 40, 80 }, cards.ConvertAll(c => c.stoneCost));
        Assert.Equal(new[] { 48, 12, 9 }, cards.ConvertAll(c => c.value));

        user.gold = user.hpStone = 100000;
        user.HPLevel_aoshu = 7;
        menu.Bottom.character.button.onClick.Invoke();
        EngineHost.Step();
        PlayerAttributeContentCtr defence = menu.Cards[(int)PlayerCardType.Defence];
        Assert.True(defence.MaxText.activeSelf);
        Assert.False(defence.starsAndUpgradeCost.gameObject2.activeSelf);
        Assert.Equal(5, MainMenu.LitStars(defence));
        Assert.Equal("15", defence.skillLevel.text);
        defence.levelUpButton.onClick.Invoke();
        Assert.Equal(7, user.HPLevel_aoshu);
        Assert.Equal(100000, user.gold);
        Assert.Equal(0, GameContext.Instance.GetAchieveProfiles().upGradeTimes);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheBattleGetsTheHpDamageAndEffectRateOfTheLevelsBought()
    {
        Battle battle = Battle.Open(Boot, 1, c =>
        {
            c.SelectFire();
            c.GetUserProfiles().HPLevel_huoyan = 3;
            c.GetUserProfiles().bulletLevel_huoyan = 2;
            c.GetUserProfiles().EffectLevel_huoyan = 5;
        });
        BulletSkill skill = BulletsManager.instance.curSkill;
        Assert.Equal(new[] { 13, 6, 15 }, new[] { battle.Hero.maxHp, skill.Damage, skill.EffectRate });
        CharState state = GameContext.Instance.GetCharState(CharID.HUO_YAN);
        Assert.Equal(new[] { 13, 6, 6, 15 }, new[] { state.maxHp, state.dmg, state.bulletAmount, state.effectRate });
        Assert.Equal(10, GameContext.Instance.GetCharState(CharID.LEI_DIAN).maxHp);
        Assert.Empty(Exceptions);
    }
}
