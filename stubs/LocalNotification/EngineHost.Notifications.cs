// Host-facing part of the engine stand-in (not Unity's API): the local notifications the game
// has scheduled through the notification plug-in stand-in.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public class Notification
        {
            public int Id;
            public long DelaySeconds, RepeatSeconds;
            public string Title, Message;
            public string[] Actions; // the identifiers of its actions
        }

        // Pending notifications, oldest first; RepeatSeconds is 0 for a one-off notification.
        public static readonly List<Notification> Notifications = new List<Notification>();
    }
}
