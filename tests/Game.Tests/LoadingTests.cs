// The loading screens: which scene the loader opens, the story scene, and the in-game loaders.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void LoaderShowsItsBarThenOpensTheStoryUntilItIsWatched()
    {
        // Each Restart boots again from the loader. Without WatchedPlot the loader ends in the
        // story, with it in the tutorial, and with Tutorial1 as well in the main menu.
        Boot();
        LoadingController loader = Object.FindObjectOfType<LoadingController>();
        // After 2.5 s the bar is about half full, and the text shows the value as a whole number
        // out of 100. For example, 0.52 gives "52/100".
        EngineHost.Run(2.5f);
        Assert.InRange(loader.loadingProgress.value, 0.4f, 0.6f);
        Assert.Equal((int)(loader.loadingProgress.value * 100) + "/100", loader.loadingProgressText.text);

        Assert.True(RunUntilScene((int)SceneBuildIndex.Plot));
        Assert.Equal("Plot", ActiveScene);

        PlayerPrefs.SetInt("WatchedPlot", 1);
        Restart();
        Assert.True(RunUntilScene((int)SceneBuildIndex.TutorialScene));
        Assert.True(GameContext.gaming);

        PlayerPrefs.SetInt("Tutorial1", 1);
        Restart();
        Assert.True(RunUntilScene((int)SceneBuildIndex.BattleMainScene));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ALaterLoadHidesTheLogoAndFollowsTheRealProgress()
    {
        PlayerPrefs.SetInt("WatchedPlot", 1);
        PlayerPrefs.SetInt("Tutorial1", 1);
        Boot();
        Assert.True(RunUntilScene(2));

        // A load started from SceneMgr after the first one hides the logo within two frames and
        // reaches scene 2 within a second.
        new GameObject("Back").AddComponent<SceneMgr>().StartLoadingScene();
        EngineHost.Step();
        EngineHost.Step();
        Assert.False(Object.FindObjectOfType<LoadingController>().transform.Find("Logo").gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2, 1f));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void StoryIsSpedUpByATapAndATapAtItsEndStartsTheFirstBattle()
    {
        Boot();
        Assert.True(RunUntilScene((int)SceneBuildIndex.Plot));
        SkeletonGraphic plot = Stage.Make<SkeletonGraphic>("Plot");
        OpeningComicMgr comic = plot.gameObject.AddComponent<OpeningComicMgr>();
        comic.BGEffect = plot.gameObject.AddComponent<AudioSource>();
        comic.BGEffect.volume = 1f;
        plot.AnimationState.SetAnimation(0, "plot", false);
        EngineHost.Step();

        // Holding a tap plays the story at three times speed and marks it watched at once. After
        // release, the background sound falls to 0 within a second while the scene stays Plot.
        EngineHost.PressMouseButton(0);
        EngineHost.Run(0.2f);
        Assert.Equal(3f, plot.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("WatchedPlot"));
        EngineHost.ReleaseMouseButton(0);
        EngineHost.Run(1f);
        Assert.Equal(0f, comic.BGEffect.volume);
        Assert.Equal("Plot", ActiveScene);

        // A tap after that loads scene 3 within a second.
        EngineHost.PressMouseButton(0);
        Assert.True(RunUntilScene(3, 1f));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void BattleLoadersOpenTheBattleAndTheMenu()
    {
        Boot();
        Assert.True(RunUntilScene((int)SceneBuildIndex.Plot));
        EnterGameLoading enter = Stage.Stand<EnterGameLoading>("Loader");
        // EnterGameLoading's bar starts at 0.089. Its text stays empty for the first steps, then
        // reads 0% and climbs to 100% before scene 3 opens.
        Assert.Equal(0.089f, enter.loadingProgress.value);
        Assert.True(EngineHost.RunUntil(() => enter.loadingProgressText.text != "", 1f));
        Assert.Equal("0%", enter.loadingProgressText.text); // the first steps show 0%
        Assert.True(EngineHost.RunUntil(() => enter.loadingProgressText.text == "100%", 10f));
        Assert.True(RunUntilScene(3, 1.5f));
        Assert.Equal("xh3_battleScene", ActiveScene);

        // BackFromGameLoading takes the same route in the other direction, ending in scene 2.
        BackFromGameLoading back = Stage.Stand<BackFromGameLoading>("Loader");
        Assert.True(EngineHost.RunUntil(() => back.loadingProgressText.text == "100%", 10f));
        Assert.True(RunUntilScene(2, 1.5f));
        Assert.Empty(Exceptions);
    }
}
