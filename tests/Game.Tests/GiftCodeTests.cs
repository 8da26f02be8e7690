// Gift codes: the settings panel's code window. Off Android the code's own branch grants its reward;
// on Android the service checks the code and answers with an id (OnRedeemCodeSuccess, sent to the
// GameContext object as the service does) that pays what the id names, or with a failure and a tip.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GiftCodeTests : GameTest
{
    static MainMenu Open(System.Func<GameContext> boot)
    {
        MainMenu menu = MainMenu.Open(boot).StandSettings();
        EngineHost.Step();
        return menu;
    }

    [Fact]
    public void ACodeEnteredInTheSettingsGrantsItsReward()
    {
        MainMenu menu = Open(Boot);
        GameObject panel = menu.Ui.popOutPanel.settingPanel.SetPanel;
        Assert.False(panel.activeSelf);
        menu.Side.Setting.onClick.Invoke();
        Assert.True(panel.activeSelf);
        menu.Settings.OpenCDK();
        Assert.True(menu.CodeWindow.activeSelf);
        MainMenu.Field<InputField>(menu.Settings, "inputField").text = "GIFT";
        menu.Settings.GetRedeemCodeReward();
        Assert.False(menu.CodeWindow.activeSelf);

        UserProfiles profile = GameContext.Instance.GetUserProfiles();
        Assert.Equal(500, profile.Gold);
        Assert.Equal(50, profile.Diamond);
        Assert.Equal("500 50 ", menu.RewardsShown());
        menu.Rewards.transform.Find("Panel/ScreenBtn").GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(1f);
        Assert.Equal(new[] { "500", "50" }, new[] { menu.Top.coin.CoinNum.text, menu.Top.diamond.DiamondNum.text });
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheServicesAnswerPaysWhatTheIdNamesOrShowsATip()
    {
        MainMenu menu = Open(Boot);
        Stage.Stand<GrowUpPackage>("GrowUpPackage", p => p.productId = "5", menu.Canvas.transform);
        EngineHost.Step();
        GameObject service = GameContext.Instance.gameObject;
        UserProfiles profile = GameContext.Instance.GetUserProfiles();

        service.SendMessage("OnRedeemCodeSuccess", "12");
        Assert.Equal(new[] { 500, 50 }, new[] { profile.Gold, profile.Diamond });
        Assert.Equal("500 50 ", menu.RewardsShown());
        // A store item's id pays that item (twice over, as its first purchase does).
        service.SendMessage("OnRedeemCodeSuccess", menu.Goods[1][0].productId);
        Assert.Equal(50 + 2 * GameContext.Instance.storeConfig.DiamondPacks[0].diamondReward, profile.Diamond);

        service.SendMessage("OnRedeemCodeSuccess", "5");
        Assert.Equal(1000, profile.Gold);
        Assert.Equal(50, profile.hpStone);
        // The union code pays pack 5.
        service.SendMessage("OnRedeemCodeSuccess", "6");
        Assert.Equal(1500, profile.Gold);
        Assert.Equal(100, profile.hpStone);
        // An id nothing registered pays nothing.
        service.SendMessage("OnRedeemCodeSuccess", "99");
        Assert.Equal(1500, profile.Gold);
        Assert.Empty(Exceptions);

        Open(Restart);
        Assert.Equal(1500, GameContext.Instance.GetUserProfiles().Gold);
        GameContext.Instance.gameObject.SendMessage("OnRedeemCodeFailed", "1");
        Assert.Equal("输入错误的或已使用的兑换码", MainMenu.Last.Tip());
        Assert.Empty(Exceptions);
    }
}
