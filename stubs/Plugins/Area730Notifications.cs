// Stand-in for Area730's Android local notifications (Area730.Notifications): scheduled notifications are
// listed in AndroidNotifications.Scheduled and printed, not delivered.
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
	public enum NotificationDefaults
	{
		DEFAULT_ALL = -1,
		DEFAULT_SOUND = 1,
		DEFAULT_VIBRATE = 2,
		DEFAULT_LIGHTS = 4
	}

	public class Notification
	{
		public int Id;
		public string Title, Body, Ticker, Group, LargeIcon, SmallIcon, Sound;
		public int Defaults;
		public long Delay;
		public bool AlertOnlyOnce, Repeating, AutoCancel;

		internal Notification Copy()
		{
			return (Notification)MemberwiseClone();
		}
	}

	public class NotificationBuilder
	{
		readonly Notification m_N;

		public NotificationBuilder(int id, string title, string body)
		{
			m_N = new Notification { Id = id, Title = title, Body = body };
		}

		public NotificationBuilder setTicker(string ticker) { m_N.Ticker = ticker; return this; }
		public NotificationBuilder setDefaults(int defaults) { m_N.Defaults = defaults; return this; }
		public NotificationBuilder setAlertOnlyOnce(bool once) { m_N.AlertOnlyOnce = once; return this; }
		public NotificationBuilder setDelay(long ms) { m_N.Delay = ms; return this; }
		public NotificationBuilder setRepeating(bool repeating) { m_N.Repeating = repeating; return this; }
		public NotificationBuilder setAutoCancel(bool autoCancel) { m_N.AutoCancel = autoCancel; return this; }
		public NotificationBuilder setGroup(string group) { m_N.Group = group; return this; }
		public NotificationBuilder setLargeIcon(string icon) { m_N.LargeIcon = icon; return this; }
		public NotificationBuilder setSmallIcon(string icon) { m_N.SmallIcon = icon; return this; }
		public NotificationBuilder setSound(string sound) { m_N.Sound = sound; return this; }

		public Notification build()
		{
			return m_N.Copy();
		}
	}

	public static class AndroidNotifications
	{
		public static readonly List<Notification> Scheduled = new List<Notification>();

		public static void scheduleNotification(Notification n)
		{
			Scheduled.Add(n);
			Engine.Print("[notification] " + n.Id + " " + n.Title + " " + n.Body + " in " + n.Delay / 1000 + " s");
		}

		public static void clear(int id)
		{
			Scheduled.RemoveAll(n => n.Id == id);
		}
	}
}
