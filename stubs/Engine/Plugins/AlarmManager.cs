// Stand-in for AlarmManager (local notifications plugin): keeps the scheduled notifications; none
// is ever shown. Cleared on engine reset.
using System.Collections.Generic;
using UnityEngine;

public static class AlarmManager
{
	public class Notification
	{
		public string title;
		public string text;
		public long delaySeconds;
	}

	// Scheduled and not cancelled, in order
	public static readonly List<Notification> notifications = new List<Notification>();

	static AlarmManager()
	{
		EngineLoop.OnReset += CancelAllNotifications;
	}

	public static void SendNotification(string title, string text, long delaySeconds)
	{
		notifications.Add(new Notification { title = title, text = text, delaySeconds = delaySeconds });
	}

	public static void CancelAllNotifications()
	{
		notifications.Clear();
	}
}
