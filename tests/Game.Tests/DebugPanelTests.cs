// The debug panel: the debug button opens its scroll and Close hides it; each action adds its field's
// number to the profile fields it names, saves and refreshes the menu; a non-number changes nothing.
using System;
using UnityEngine;
using Xunit;

public class DebugPanelTests : GameTest
{
    [Fact]
    public void ActionsAddTheirNumbersSaveAndRefreshTheMenu()
    {
        MainMenu menu = MainMenu.Open(Boot);
        // The panel stands under the menu's canvas, so its actions can refresh the menu's top bar.
        DebugTest panel = Stage.Stand<DebugTest>("Debug", null, menu.Canvas.transform);
        EngineHost.Step();
        Assert.False(panel.Scroll.activeSelf);
        panel.debugButton.onClick.Invoke();
        Assert.True(panel.Scroll.activeSelf);
        panel.Close();
        Assert.False(panel.Scroll.activeSelf);

        panel.coinInput.text = "150";
        panel.coin.onClick.Invoke();
        panel.diamondInput.text = "20";
        panel.diamond.onClick.Invoke();
        // A negative number subtracts: 20 then -5 leaves 15 diamonds.
        panel.diamondInput.text = "-5";
        panel.diamond.onClick.Invoke();
        panel.stoneInput.text = "7";
        // One stone number is added to all three stone kinds, giving 7 each.
        panel.stone.onClick.Invoke();
        panel.comboInput.text = panel.killInput.text = panel.upgradeInput.text = "3";
        panel.combo.onClick.Invoke();
        panel.kill.onClick.Invoke();
        panel.upgrade.onClick.Invoke();
        // Unlocking 2 sets curLevelIndex to 2 and counts 2 completed and 2 perfect levels in the
        // achievements.
        panel.unlockNInput.text = "2";
        panel.unlockN.onClick.Invoke();
        // An empty field and a non-number both throw FormatException out of the click. The totals
        // below show the profile was left unchanged.
        panel.stoneInput.text = "";
        Assert.Throws<FormatException>(() => panel.stone.onClick.Invoke());
        panel.coinInput.text = "lots";
        Assert.Throws<FormatException>(() => panel.coin.onClick.Invoke());

        // The coin and diamond counters animate, so the test runs a second before reading them.
        EngineHost.Run(1f); // the menu's numbers count up
        Assert.Equal(new[] { "150", "15" }, new[] { menu.Top.coin.CoinNum.text, menu.Top.diamond.DiamondNum.text });
        UserProfiles user = PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE);
        AchievementProfiles done = PlayerPrefsExtend.GetValue<AchievementProfiles>(GameContext.ACHIEV_PROFILE);
        Assert.Equal(new[] { 150, 15, 7, 7, 7, 2 }, new[] { user.gold, user.diamond, user.hpStone, user.dmgStone, user.effectStone, user.curLevelIndex });
        Assert.StartsWith("7779", user.encodedLevelResult);
        // Gold added by the coin action also counts toward gainGold, giving 150.
        Assert.Equal(new[] { 150, 3, 3, 3, 2, 2 }, new[] { done.gainGold, done.comboTimes, done.killMonsters, done.upGradeTimes, done.completeLevel, done.perfectCompleteLevel });
        // 500 is past the last level, so the index stops at 101.
        panel.unlockNInput.text = "500"; // past the last level: every level
        panel.unlockN.onClick.Invoke();
        Assert.Equal(101, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).curLevelIndex);
        Assert.Empty(Exceptions);
    }
}
