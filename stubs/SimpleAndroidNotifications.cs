// Stand-in for the Simple Android Notifications plug-in: the device is not rebuilt, so a sent
// notification is kept as pending and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell }

	public static class NotificationManager
	{
		static readonly List<string> pending = new List<string>();

		public static void Send(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
		{
			pending.Add(title + ": " + message);
			Console.WriteLine("notification in " + delay + ": " + title + ": " + message);
		}

		public static void CancelAll()
		{
			pending.Clear();
		}
	}
}
