/*
 * Static helpers for local notifications. They turn a wall-clock fire time into a delay in whole
 * seconds, pass it to AlarmManager with a fixed title, and cancel all pending notifications. Each
 * step is logged when Config.SHOULD_LOG_NOTIFICATIONS is set. The badge methods set any count of
 * zero or less to -1, log it, and use the plain scheduling path.
 */
using UnityEngine;
using System;

public class DZNotifier
{
    public DZNotifier()
    {
    }

    public static void CancelAllLocalNotifications()
    {
		if (Config.SHOULD_LOG_NOTIFICATIONS) DZDebug.Log("------CANCEL ALL NOTIFICATIONS");
        AlarmManager.CancelAllNotifications();
    }

    public static void ScheduleLocalNotificationWithBadge(string actionName, string alertBody, int badgeNumber, DateTime fireDate, string soundFile)
    {
		if (badgeNumber <= 0) badgeNumber = -1;
		
		if (Config.SHOULD_LOG_NOTIFICATIONS) DZDebug.Log("---SCHEDULE "+alertBody+" AND BADGE "+badgeNumber + " at "+fireDate.Ticks);
     
        ScheduleLocalNotification(actionName, alertBody, fireDate, soundFile);
    }

    public static void ScheduleLocalNotification(string actionName, string alertBody, DateTime fireDate, string soundFile)
    {
		if (Config.SHOULD_LOG_NOTIFICATIONS) DZDebug.Log("---SCHEDULE "+alertBody+" at "+fireDate.Ticks);
		
		// The delay is measured against DateTime.Now, so fireDate must be local time. Integer
		// division drops the fraction: 90.7 seconds ahead gives 90, and anything under one second
		// ahead or in the past gives 0, so nothing is sent.
		long ticks = fireDate.Ticks - (long)DateTime.Now.Ticks;
		long seconds = ticks / (long)System.TimeSpan.TicksPerSecond;
	
		
		if (seconds > 0) {
			AlarmManager.SendNotification("Disco Zoo", alertBody, seconds);
		}
    }

    public static void ClearBadges()
    {
		ScheduleBadge(0, DateTime.Now);
    }

    public static void ScheduleBadge(int badgeNumber, DateTime fireDate)
    {    
		if (badgeNumber <= 0) badgeNumber = -1;
		
		if (Config.SHOULD_LOG_NOTIFICATIONS) DZDebug.Log("---SCHEDULE badge:"+badgeNumber + " at "+fireDate.Ticks);
    }
}
