// Stamina over time: one point an hour below the maximum, a day away counted whole, the day change.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StaminaTests : GameTest
{
    [Fact]
    public void StaminaRecoversAPointAnHourAndTheInGameTimerShowsIt()
    {
        GameContext context = Boot();
        context.GetUserProfiles().stamina = 5;
        // 130 minutes since the last recovery at one point an hour gives 2 points, 5 to 7. The
        // third hour is 10 minutes in, so about 50 minutes remain and the timer reads 49 or 50
        // minutes.
        PlayerPrefs.SetString("ssr", DateTime.Now.AddMinutes(-130).ToString());
        RecoverTimeInGame timer = Stage.Stand<RecoverTimeInGame>("RecoverTime", t =>
        {
            t.gameObject.AddComponent<Text>();
            t.powerFullFlag.SetActive(false);
        });
        EngineHost.Run(0.5f);

        Assert.Equal(7, context.GetUserProfiles().stamina);
        // The recovered stamina is saved to the stored profile as well, not only held in memory.
        Assert.Equal(7, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).stamina);
        Assert.Matches("^(49|50):[0-5][0-9]$", timer.GetComponent<Text>().text);
        // HpWinPanel shows the stamina count.
        Assert.Equal("7", timer.HpWinPanel.text);
        timer.powerFullFlag.SetActive(true); // full: the timer hides, and shows again once stamina drops
        EngineHost.Step();
        Assert.False(timer.GetComponent<Text>().isActiveAndEnabled);
        timer.powerFullFlag.SetActive(false);
        EngineHost.Step();
        Assert.True(timer.GetComponent<Text>().isActiveAndEnabled);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void ADayAwayCountsAsADayAndFullStaminaStopsTheClock()
    {
        GameContext context = Boot();
        context.GetUserProfiles().stamina = 0;
        // Saving at 0 makes the stored profile start empty, so the later read shows the refill was
        // saved.
        context.SaveAll();
        PlayerPrefs.SetString("ssr", DateTime.Now.AddHours(-25).ToString());

        context.UpdateStaminaRecover();
        // The first call refills from 0 over 25 hours. Once stamina is full the second returns "",
        // and "ssr" is set to "undefined".
        Assert.Equal("", context.UpdateStaminaRecover());

        Assert.Equal(context.MAX_STAMINA, context.GetUserProfiles().stamina);
        Assert.Equal("undefined", PlayerPrefs.GetString("ssr"));
        Assert.Equal(context.MAX_STAMINA, PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE).stamina);
        // Last year's 31 December is at least one day back, so it is due.
        Assert.True(context.CheckDateDue(new DateTime(DateTime.Today.Year - 1, 12, 31).ToString(), 1));
        Assert.Equal(0, context.GetLevelStars(50)); // still locked
        Assert.True(context.CheckTimeDue(DateTime.Now.AddHours(-25).ToString(), 24));
        // With a 24-hour limit, 25 hours back is due and 23 hours back is not.
        Assert.False(context.CheckTimeDue(DateTime.Now.AddHours(-23).ToString(), 24));
    }

    [Fact]
    public void ANewDayRefillsStaminaAndTheDailyBuys()
    {
        GameContext context = Boot();
        UserProfiles user = context.GetUserProfiles();
        user.lastCheckDay = DateTime.Today.DayOfYear - 1;
        user.stamina = 3;
        PlayerPrefs.SetInt(GameContext.MAX_BUY_STAMINA_TIMES, 0);
        context.buyStaminaMaxTimes = 4; // the inspector's daily limit

        // lastCheckDay set to yesterday makes this read refill stamina to the maximum and reset
        // the daily buys to buyStaminaMaxTimes, 4.
        Assert.Equal(context.MAX_STAMINA, context.GetUserProfiles().stamina);
        Assert.Equal(4, PlayerPrefs.GetInt(GameContext.MAX_BUY_STAMINA_TIMES));

        user.stamina = 3;
        // On the same day no refill happens, so 3 stays 3.
        Assert.Equal(3, context.GetUserProfiles().stamina);
        user.lastCheckDay = DateTime.Today.DayOfYear - 1;
        user.stamina = 15;
        // A stamina of 15 comes back unchanged, even with the day changed.
        Assert.Equal(15, context.GetUserProfiles().stamina);
    }
}
