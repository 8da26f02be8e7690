// The pause: the pause button and the back key stop time and input under the pause panel, resume
// gives them back; restart and quit ask first, and each Yes does only what its question asked.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : GameTest
{
    /// <summary>
    /// A shot aimed straight up from the firing point, used to check whether input reaches the
    /// battle.
    /// </summary>
    static readonly Vector3 Up = new Vector3(0f, 2f, 0f);

    /// <summary>
    /// Each key change gets its own step, so the press is seen in one frame and the release in the
    /// next; two calls in a row then count as two separate presses.
    /// </summary>
    static void PressBack()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        EngineHost.ReleaseKey(KeyCode.Escape);
        EngineHost.Step();
    }

    /// <summary>
    /// Collects the build index of every scene loaded from this call on, so loads made while
    /// opening the battle are not counted.
    /// </summary>
    static List<int> RecordLoads()
    {
        List<int> loads = new List<int>();
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.buildIndex);
        return loads;
    }

    [Fact]
    public void PauseStopsTimeAndInputResumeGivesThemBackRestartAndQuitAskFirst()
    {
        Battle battle = Battle.Open(Boot, 2);
        battle.Begin();
        GameObject panel = battle.Pause.gameObject;
        Assert.False(panel.activeSelf);
        List<int> loads = RecordLoads();

        Object.FindObjectOfType<BattlePauseButton>().OnClick();
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // While paused, a shot makes no ball.
        battle.Shoot(Up);
        Assert.Empty(battle.Balls());
        battle.Pause.OnResumeClick();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // The back key pauses the same way; pressing it again resumes, and a shot then makes
        // exactly one ball.
        PressBack();
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        PressBack();
        Assert.False(panel.activeSelf);
        battle.Shoot(Up);
        Assert.Single(battle.Balls());

        PressBack();
        battle.Pause.OnRestartClick();
        Assert.True(battle.Pause.ConfirmWindow.activeSelf);
        // A step with the question open loads nothing; only Yes reloads.
        EngineHost.Step();
        Assert.Empty(loads);
        battle.Pause.YesButton.onClick.Invoke();
        EngineHost.Step();
        // Yes reloads the battle scene (index 3), which stands a new Battle and puts time back to
        // 1.
        Assert.Equal(new[] { 3 }, loads);
        Assert.NotSame(battle, Battle.Last);
        Assert.Equal(1f, Time.timeScale);

        battle = Battle.Last;
        battle.Begin();
        PressBack();
        battle.Pause.OnExitClick();
        Assert.True(battle.Pause.ConfirmWindow.activeSelf);
        // Answering restart earlier does not make quit's question load the battle again.
        EngineHost.Step();
        Assert.Equal(new[] { 3 }, loads);
        battle.Pause.YesButton.onClick.Invoke();
        Assert.True(RunUntilScene(5, 1f));
        Assert.Equal(new[] { 3, 5 }, loads);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void AYesAfterAnAnsweredQuestionDoesOnlyWhatTheLastOneAsked()
    {
        Battle battle = Battle.Open(Boot, 2);
        battle.Begin();
        List<int> loads = RecordLoads();
        PressBack();
        battle.Pause.OnRestartClick();
        // No closes the restart question, so the quit question's Yes loads only scene 5 and never
        // the restart's scene 3.
        battle.Pause.NoButton.onClick.Invoke();
        Assert.False(battle.Pause.ConfirmWindow.activeSelf);
        battle.Pause.OnExitClick();
        battle.Pause.YesButton.onClick.Invoke();
        EngineHost.Step();
        Assert.Equal(new[] { 5 }, loads);
        Assert.Empty(Exceptions);
    }
}
