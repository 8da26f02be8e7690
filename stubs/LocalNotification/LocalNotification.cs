// Stands in for the Android local-notification plug-in: nothing is sent; each scheduled
// notification is recorded in EngineHost.Notifications, which ClearNotifications empties.
using System;
using UnityEngine;

public static class LocalNotification
{
    static int lastId;

    static LocalNotification()
    {
        EngineHost.Resetting += EngineHost.Notifications.Clear;
    }

    public class Action
    {
        internal readonly string identifier;

        /// <summary>
        /// Only the identifier is kept; the title and handler are ignored here, whereas the plug-in
        /// shows the title on the action's button and reports a tap to the handler.
        /// </summary>
        public Action(string identifier, string title, MonoBehaviour handler)
        {
            this.identifier = identifier;
        }
    }

    public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel, params Action[] actions)
    {
        Schedule(id, delaySeconds, 0, title, message, actions);
    }

    public static void SendNotification(TimeSpan delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel, params Action[] actions)
    {
        Schedule(++lastId, (long)delay.TotalSeconds, 0, title, message, actions);
    }

    public static void SendRepeatingNotification(int id, long delaySeconds, long timeoutSeconds, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel, params Action[] actions)
    {
        Schedule(id, delaySeconds, timeoutSeconds, title, message, actions);
    }

    public static void SendRepeatingNotification(TimeSpan delay, TimeSpan timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, string soundName, string channel, params Action[] actions)
    {
        Schedule(++lastId, (long)delay.TotalSeconds, (long)timeout.TotalSeconds, title, message, actions);
    }

    public static void ClearNotifications()
    {
        EngineHost.Notifications.Clear();
    }

    static void Schedule(int id, long delaySeconds, long repeatSeconds, string title, string message, Action[] actions)
    {
        EngineHost.Notifications.Add(new EngineHost.Notification
        {
            Id = id, DelaySeconds = delaySeconds, RepeatSeconds = repeatSeconds, Title = title, Message = message,
            Actions = Array.ConvertAll(actions, a => a.identifier)
        });
    }
}
