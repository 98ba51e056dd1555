/*
 * Thin static wrappers over the native plugin's notification service for asking permission,
 * scheduling one local notification and cancelling all of them. The fire time comes from the
 * device's local clock plus delaySeconds, so a delay of 60 schedules it one minute after the call;
 * the repeat interval and user info are passed through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class NotificationManager
{
    public static void RequestPermissions()
    {
        NPBinding.NotificationService.RequestPermission();
    }

    public static void ScheduleLocalNotification(string id, string title, string message, int delaySeconds, IDictionary userInfo, eNotificationRepeatInterval repeat)
    {
        NPBinding.NotificationService.ScheduleLocalNotification(new LocalNotification
        {
            Id = id,
            Title = title,
            Message = message,
            FireDate = DateTime.Now.AddSeconds(delaySeconds),
            UserInfo = userInfo,
            RepeatInterval = repeat,
        });
    }

    public static void CancelAllLocalNotifications()
    {
        NPBinding.NotificationService.CancelAllLocalNotifications();
    }
}
