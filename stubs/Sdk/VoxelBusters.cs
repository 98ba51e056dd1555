// Stand-in for the VoxelBusters native plugins (namespace VoxelBusters.NativePlugins): the device's toast,
// local notifications and share sheet. Each is printed; notifications and shares are also recorded in a public list.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters { internal class NamespaceOfTheUsing { } }

namespace VoxelBusters.NativePlugins
{
    public enum eToastMessageLength { SHORT }
    public enum eNotificationRepeatInterval { NONE }

    public static class NPBinding
    {
        public static readonly UIHandler UI = new UIHandler();
        public static readonly NotificationService NotificationService = new NotificationService();
        public static readonly Sharing Sharing = new Sharing();
    }

    public class UIHandler
    {
        /// <summary>
        /// The length is ignored, and only the message is printed. No toast appears for any time.
        /// </summary>
        public void ShowToast(string message, eToastMessageLength length)
        {
            Console.WriteLine("[toast] " + message);
        }
    }

    public class LocalNotification
    {
        public string Id;
        public string Title;
        public string Message;
        public DateTime FireDate;
        public IDictionary UserInfo;
        public eNotificationRepeatInterval RepeatInterval;
    }

    public class NotificationService
    {
        public readonly List<LocalNotification> Scheduled = new List<LocalNotification>();

        /// <summary>
        /// Permission is given here without asking. On a device the person may refuse it.
        /// </summary>
        public void RequestPermission()
        {
            Console.WriteLine("[notification] permission given");
        }

        public void ScheduleLocalNotification(LocalNotification notification)
        {
            Scheduled.Add(notification);
            // the fire date printed to the nearest minute
            Console.WriteLine("[notification] " + notification.Id + " at " + notification.FireDate.AddSeconds(30).ToString("ddd yyyy-MM-dd HH:mm") + ": " + notification.Title + " / " + notification.Message);
        }

        public void CancelAllLocalNotifications()
        {
            Scheduled.Clear();
            Console.WriteLine("[notification] all cancelled");
        }
    }

    public class Sharing
    {
        public readonly List<string> Shared = new List<string>();

        public void ShareText(string subject, string text)
        {
            Shared.Add(subject + "\n" + text);
            Console.WriteLine("[share] " + subject + ": " + text);
        }
    }
}
