// The back key: each press undoes the newest open panel; on the main menu with nothing open it asks
// the Java side (the bridge stand-in) to leave the game.
using System.Linq;
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
    /// <summary>
    /// Holds Escape for one frame, then runs half a second so a closing panel can finish shrinking.
    /// </summary>
    static void PressBack()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        EngineHost.ReleaseKey(KeyCode.Escape);
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// The leave request is seen only in the log, as the "onExit" call sent to the Java side.
    /// </summary>
    static bool AskedToLeave { get { return EngineHost.Logs.Any(l => l.Contains("onExit")); } }

    [Fact]
    public void EachPressClosesTheNewestPanelThenTheMenuLeavesTheGame()
    {
        MainMenu menu = MainMenu.Open(Boot);
        menu.Top.hp.button.onClick.Invoke();
        Assert.True(menu.BuyHp.gameObject.activeSelf);
        menu.Ui.animationCloseCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        PressBack();
        Assert.False(menu.BuyHp.gameObject.activeSelf);
        Assert.False(menu.Ui.popOutPanel.BgPanel.activeSelf);
        menu.Top.hp.button.onClick.Invoke(); // opened again, at full size
        Assert.Equal(Vector3.one, menu.BuyHp.transform.localScale);
        // This press closes the panel again, so the map steps below are the only ones open.
        PressBack();

        menu.Chapter.ChapterEnterMapBtn.onClick.Invoke();
        Assert.True(menu.Chapter.ChooseLevelMap.activeSelf);
        // The map is a step of its own: back returns to the chapter overview without asking to
        // leave.
        PressBack();
        Assert.False(menu.Chapter.ChooseLevelMap.activeSelf);
        Assert.True(menu.Chapter.ChapterOverview.activeSelf);
        Assert.False(AskedToLeave);

        // With nothing left to undo, this press asks to leave.
        PressBack();
        Assert.True(AskedToLeave);
        Assert.Contains(EngineHost.Logs, l => l.Contains("dispose currentActivity")); // the bridge objects are released
        Assert.Contains(EngineHost.Logs, l => l.Contains("dispose com.unity3d.player.UnityPlayer"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void APanelClosedByItsOwnButtonTakesItsStepAway()
    {
        MainMenu menu = MainMenu.Open(Boot);
        GameObject settings = menu.Ui.popOutPanel.settingPanel.SetPanel;
        menu.Side.Setting.onClick.Invoke();
        Assert.True(settings.activeSelf);
        // Closing through the panel itself, not the key, still removes its step. Otherwise the
        // final press would close a panel instead of leaving.
        menu.Ui.ClosePanel();
        menu.Top.hp.button.onClick.Invoke(); // opened while the settings still shrink: it stays open
        EngineHost.Run(0.5f);
        Assert.True(menu.BuyHp.gameObject.activeSelf);
        menu.Ui.ClosePanel();
        menu.Chapter.ChapterEnterMapBtn.onClick.Invoke();
        // The map's own back button removes its step too, leaving the single press below to ask to
        // leave.
        menu.Chapter.backToMainUI_btn.onClick.Invoke();
        EngineHost.Run(0.5f);
        Assert.False(settings.activeSelf);
        Assert.True(menu.Chapter.ChapterOverview.activeSelf);

        PressBack();
        Assert.True(AskedToLeave);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheMapsOfChaptersTwoToFourGoBackAsChapterOnesByKeyOrByTheirButton()
    {
        MainMenu menu = MainMenu.Open(Boot);
        // The second chapter's map counts as one step, like chapter one's.
        menu.Chapter.ChapterEnterMapBtn2.onClick.Invoke();
        PressBack();
        Assert.True(menu.Chapter.ChapterOverview.activeSelf);
        Assert.False(AskedToLeave);

        menu.Chapter.ChapterEnterMapBtn3.onClick.Invoke();
        // Closed by its button, chapter three's map leaves no step, so one press asks to leave.
        menu.Chapter.backToMainUI_btn.onClick.Invoke();
        PressBack();
        Assert.True(AskedToLeave);
        Assert.Empty(Exceptions);
    }
}
