// Reminders: a pause schedules the sign-in, battle and full-stamina reminders; a resume clears them.
using UnityEngine;
using Xunit;

public class ReminderTests : GameTest
{
    [Fact]
    public void PauseSchedulesTheRemindersAndResumeClearsThem()
    {
        // A notification queued before Boot checks that booting clears what is pending: the list
        // is empty right after.
        EngineHost.Notifications.Add(new EngineHost.Notification());
        GameContext context = Boot();
        Assert.Empty(EngineHost.Notifications);
        // Three points below the maximum at one point an hour gives the third reminder its 3 *
        // 3600 second delay.
        context.GetUserProfiles().stamina = context.MAX_STAMINA - 3;

        EngineHost.SendApplicationPause(true);
        Assert.Equal(3, EngineHost.Notifications.Count);
        Assert.Equal(3 * 3600, EngineHost.Notifications[2].DelaySeconds);
        // The first two reminders repeat every 24 hours.
        Assert.Equal(24 * 3600, EngineHost.Notifications[0].RepeatSeconds);
        Assert.Equal(24 * 3600, EngineHost.Notifications[1].RepeatSeconds);
        EngineHost.Notifications.ForEach(n => Assert.Equal(new[] { "NotificationPressed" }, n.Actions));

        EngineHost.SendApplicationPause(false);
        Assert.Empty(EngineHost.Notifications);
    }

    [Fact]
    public void FullStaminaAndAFinishedSignInLeaveOnlyTheBattleReminder()
    {
        Boot();
        // CurrentDay 7 marks all seven sign-in days done.
        PlayerPrefs.SetInt("CurrentDay", 7);

        EngineHost.SendApplicationPause(true);

        // Every remaining reminder repeats, and only one is left.
        EngineHost.Notifications.ForEach(n => Assert.NotEqual(0, n.RepeatSeconds));
        Assert.Single(EngineHost.Notifications);
    }
}
