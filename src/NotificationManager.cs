using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class NotificationManager
{
    public static void RequestPermissions() { }
    public static void ScheduleLocalNotification(string id, string title, string message, int delaySeconds, IDictionary userInfo, VoxelBusters.NativePlugins.eNotificationRepeatInterval repeat) { }
    public static void CancelAllLocalNotifications() { }
}
