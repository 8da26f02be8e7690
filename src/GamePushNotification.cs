/*
 * Schedules local reminders when the game is paused and clears them at start and on resume, so one
 * pause leaves one pending set. On pause it adds a daily noon sign-in reminder unless every
 * sign-in reward is taken, a daily 8 PM battle reminder, and a one-off reminder for when stamina
 * will be full. Sign-in progress comes from PlayerPrefs and stamina from the shared user profile.
 * A static helper schedules test notices, and OnAction logs pressed actions as analytics events.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏推送通知
/// </summary>
public class GamePushNotification : MonoBehaviour
{
    const string signInTitle = "签到奖励";
    const string signInNotification = "你今天的签到奖励还未领取哦~";
    const string energyTitle = "体力已满";
    const string energyNotification = "亲爱的弹球法师，您的体力已经回满啦！";
    const string returnTitle = "准备战斗";
    const string returnNotification = "你守卫的村庄快要被僵尸入侵了，马上来消灭僵尸吧！";
    private Color color = new Color32 (0xff, 0x44, 0x44, 0xff);
    void Awake ()
    {
        //进入游戏时清空所有的通知
        RemoveNotifications ();
    }

    void OnApplicationPause (bool paused)
    {
        if (paused) {
            //游戏暂停后添加所有通知
            AddNotifications ();
        } else {
            //游戏重新进入时清空所有通知
            RemoveNotifications ();
        }
    }

    void AddNotifications ()
    {
        DateTime now = DateTime.Now;

        //重复使用的周期为一天
        TimeSpan repeatInterval = new TimeSpan (1, 0, 0, 0);


        //当前日期中午12点
        DateTime signTodayTime = DateTime.Today.AddHours (12);
        //第二天中午12点
        DateTime signTomorrowTime = DateTime.Today.AddDays (1).AddHours (12);

        //当前日期晚上8点
        DateTime returnTodayTime = DateTime.Today.AddHours (20);
        //第二天晚上8点
        DateTime returnTomorrowTime = DateTime.Today.AddDays (1).AddHours (20);

        if (!IsSignInAllFinished()) {
            //签到奖励未全部领取完
            TimeSpan signTime;
            // Today's noon is used only when today's sign-in is still open and noon has not
            // passed; at 09:30 the first reminder fires in 2h30m, at 13:00 it fires in 23h, at
            // tomorrow's noon.
            if (IsTodayLaterThanLastSignInDay() && now.CompareTo(signTodayTime) < 0) {

                //当日时间早于12点
                signTime = signTodayTime.Subtract(now);
            } else {

                //其他情况
                signTime = signTomorrowTime.Subtract(now);
            }

            LocalNotification.SendRepeatingNotification(
                signTime,
                repeatInterval,
                signInTitle,
                signInNotification,
                color,
                true, true, true, string.Empty, null, "default",
                new LocalNotification.Action("NotificationPressed", "title", this));
        }

        TimeSpan returnTime;
        // Same rule for 8 PM: at 21:15 the first reminder is 22h45m away, then it repeats daily.
        if (now.CompareTo (returnTodayTime) < 0) {
            //当日时间早于晚上8点
            returnTime = returnTodayTime.Subtract (now);
        } else {
            //其他情况
            returnTime = returnTomorrowTime.Subtract (now);
        }

        LocalNotification.SendRepeatingNotification(
            returnTime,
            repeatInterval,
            returnTitle,
            returnNotification,
            color,
            true, true, true, string.Empty, null, "default",
            new LocalNotification.Action("NotificationPressed", "title", this));

        GameContext gameContext = GameContext.Instance;
        UserProfiles userProfiles = gameContext.GetUserProfiles ();
        int leftStamina = gameContext.MAX_STAMINA - userProfiles.Stamina;
        if (leftStamina > 0) {
            // Each missing stamina point counts as one hour: if MAX_STAMINA were 10 and Stamina 7,
            // the reminder fires in 3 hours; full stamina schedules nothing.
            TimeSpan timeToFillStamina = new System.TimeSpan(leftStamina, 0, 0);

            LocalNotification.SendNotification(
                timeToFillStamina,
                energyTitle,
                energyNotification,
                color,
                true, true, true, string.Empty, null, "default",
                new LocalNotification.Action("NotificationPressed", "title", this));
        }
    }

    void RemoveNotifications ()
    {
        LocalNotification.ClearNotifications ();
    }

    bool IsSignInAllFinished ()
    {
        // Sign-in counts as finished once the stored day index passes 6; a missing key reads as 0.
        return PlayerPrefs.GetInt ("CurrentDay") > 6;
    }

    bool IsTodayLaterThanLastSignInDay ()
    {
        // Compares day-of-year numbers, so a stored 120 with today at 121 means today's sign-in is
        // still open.
        return DateTime.Now.DayOfYear > PlayerPrefs.GetInt ("LastSignDay");
    }	

    public static void NotificationMessage (String message, DateTime newDate,Boolean isRepeatDay)
    {
        // Only a future newDate schedules anything: a one-off test notice, then a notice repeating
        // daily at noon.
        if ( newDate > System.DateTime.Now )   
        {
			LocalNotification.SendNotification(1, 10L, "这是notificationtest的标题", "这是notificationtest的消息",new UnityEngine.Color32(0xff, 0x44, 0x44, 0xff),true,true,true,string.Empty,null,"default");

            if ( System.DateTime.Now.Hour >= 12 )
            {
               // Seconds to tomorrow's noon: at 15:20:00, (24-3)*3600 - 20*60 = 74400 s, which is
               // 20h40m.
               long seconds = ( 24 - (System.DateTime.Now.Hour-12) ) * 60 * 60 - System.DateTime.Now.Minute * 60 - System.DateTime.Now.Second;
			   LocalNotification.SendRepeatingNotification(2, seconds, 1 * 24 * 3600 , "这是notificationtest的标题", "每天中午12点推送",new UnityEngine.Color32(0xff, 0x44, 0x44, 0xff),true,true,true,string.Empty,null,"default");
            }
            else
            {
                // Seconds to today's noon: at 09:15:30, 3*3600 - 900 - 30 = 9870 s.
                long seconds = ( 12 - System.DateTime.Now.Hour ) * 60 * 60 - System.DateTime.Now.Minute * 60 - System.DateTime.Now.Second;
				LocalNotification.SendRepeatingNotification(2, seconds, 1 * 24 * 3600 , "这是notificationtest的标题", "每天中午12点推送",new UnityEngine.Color32(0xff, 0x44, 0x44, 0xff),true,true,true,string.Empty,null,"default");
            }   
        }
    }   

    /// <summary>
    /// Logs the identifier and sends it as an analytics design event.
    /// </summary>
    public void OnAction(string identifier)
    {
        Debug.Log("Got_A_action" + identifier);
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent(identifier);
    }     
}
