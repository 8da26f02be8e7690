// Daily sign-in: one claim a day, day 1 to 7 each paying its reward; claimed days show as taken,
// today's as ready, later ones as waiting; after the seventh the entry stays away.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SignInTests : GameTest
{
    /// <summary>
    /// Days reads each day's private objects. An active hasChecked gives "taken"; otherwise an
    /// active blueBtn gives "ready", else "waiting". The words are joined with spaces, so index d
    /// after a split is day d + 1.
    /// </summary>
    static string Days(MainMenu menu)
    {
        return string.Join(" ", menu.SignInDays.Select(d => MainMenu.Field<GameObject>(d, "hasChecked").activeSelf ? "taken"
            : MainMenu.Field<GameObject>(d, "blueBtn").activeSelf ? "ready" : "waiting"));
    }

    /// <summary>
    /// The one step lets the sign-in parts run their start-up and set each day's state before Days
    /// reads them.
    /// </summary>
    static MainMenu Open(Func<GameContext> boot)
    {
        MainMenu menu = MainMenu.Open(boot).StandSignIn();
        EngineHost.Step();
        return menu;
    }

    /// <summary>
    /// Claim opens the window and taps sign-in, then runs one second so the window's close
    /// finishes.
    /// </summary>
    static void Claim(MainMenu menu)
    {
        menu.SignInEntry.onClick.Invoke();
        MainMenu.Field<UnityEngine.UI.Button>(menu.SignIn, "signInBtn").onClick.Invoke();
        EngineHost.Run(1f);
    }

    [Fact]
    public void TodaysClaimPaysTheDayAndShowsItTaken()
    {
        MainMenu menu = Open(Boot);
        GameObject window = MainMenu.Field<GameObject>(menu.SignIn, "windowObjs");
        Assert.Equal("ready waiting waiting waiting waiting waiting waiting", Days(menu));
        menu.SignInEntry.onClick.Invoke();
        Assert.True(window.activeSelf);
        // A linear close curve from 0 to 1 gives Close_Drag an animation to play. After the
        // one-second run, reopening must bring the window back to full scale.
        menu.SignIn.animationCloseCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        menu.SignIn.Close_Drag(); // closed without a claim, then opened again
        EngineHost.Run(1f);
        menu.SignInEntry.onClick.Invoke();
        Assert.Equal(Vector3.one, window.transform.localScale);

        MainMenu.Field<UnityEngine.UI.Button>(menu.SignIn, "signInBtn").onClick.Invoke();
        // Day one pays 10 diamonds, which is diamonds[0] in the next test, and the entry hides
        // once today is claimed.
        Assert.Equal(10, GameContext.Instance.GetUserProfiles().Diamond);
        Assert.Equal("taken waiting waiting waiting waiting waiting waiting", Days(menu));
        Assert.False(menu.SignInEntry.gameObject.activeSelf);
        EngineHost.Run(1f);
        Assert.False(window.activeSelf);
        Assert.Equal("10", menu.Top.diamond.DiamondNum.text);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void OneClaimADayTheNextDayMovesOnAndAfterTheSeventhNothingMore()
    {
        // Restart opens on the same stored data, so the same day's claim is not offered again.
        Claim(Open(Boot));
        MainMenu menu = Open(Restart);
        Assert.False(menu.SignInEntry.gameObject.activeSelf);

        // These are running balances after each claim: index d is the total after day d + 1. Day 2
        // adds 300 gold (0 to 300), and day 4 adds only diamonds (10 to 30).
        int[] gold = { 0, 300, 800, 800, 1400, 2200, 3200 };
        int[] diamonds = { 10, 10, 10, 30, 30, 30, 60 };
        for (int day = 1; day < 7; day++)
        {
            // Setting the last sign day to yesterday makes the restart treat today as a new day
            // without moving the clock.
            PlayerPrefs.SetInt(SignInWindowCtr.LastSignDay, DateTime.Today.DayOfYear - 1);
            menu = Open(Restart);
            Assert.True(menu.SignInEntry.gameObject.activeSelf);
            Assert.Equal("ready", Days(menu).Split(' ')[day]);
            Claim(menu);
            UserProfiles profile = GameContext.Instance.GetUserProfiles();
            Assert.Equal(gold[day], profile.Gold);
            Assert.Equal(diamonds[day], profile.Diamond);
        }
        Assert.Equal("taken taken taken taken taken taken taken", Days(menu));

        // A further day after the seventh claim still leaves the entry hidden and every day taken.
        PlayerPrefs.SetInt(SignInWindowCtr.LastSignDay, DateTime.Today.DayOfYear - 1);
        menu = Open(Restart);
        Assert.False(menu.SignInEntry.gameObject.activeSelf);
        Assert.Equal("taken taken taken taken taken taken taken", Days(menu));
        Assert.Empty(Exceptions);
    }
}
