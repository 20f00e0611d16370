// Stand-in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications): a device stand-in
// that keeps the scheduled and cancelled notifications in <persistentDataPath>/notifications.txt, one line each:
// id, time it fires (UTC, ISO 8601), delay in seconds, title, message, status (scheduled or cancelled); tab-separated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon
	{
		Bell,
		Clock,
		Event,
		Heart,
		Message,
		Star
	}

	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title;
		public string Message;
		public string Ticker;
		public bool Sound = true;
		public bool Vibrate = true;
		public bool Light = true;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
		public string LargeIcon;
	}

	public static class NotificationManager
	{
		public class Entry
		{
			public int Id;
			public DateTime FireTime;
			public double DelaySeconds;
			public string Title;
			public string Message;
			public string Status;

			public override string ToString()
			{
				return Id + "\t" + FireTime.ToString("o", CultureInfo.InvariantCulture) + "\t" + DelaySeconds.ToString(CultureInfo.InvariantCulture)
					+ "\t" + Clean(Title) + "\t" + Clean(Message) + "\t" + Status;
			}
		}

		public const string Scheduled = "scheduled";
		public const string Cancelled = "cancelled";

		public static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "notifications.txt"); }
		}

		/// <summary>Schedules a notification; returns its id.</summary>
		public static int SendCustom(NotificationParams notificationParams)
		{
			List<Entry> list = List();
			list.Add(new Entry
			{
				Id = notificationParams.Id,
				FireTime = DateTime.UtcNow + notificationParams.Delay,
				DelaySeconds = notificationParams.Delay.TotalSeconds,
				Title = notificationParams.Title,
				Message = notificationParams.Message,
				Status = Scheduled
			});
			Save(list);
			return notificationParams.Id;
		}

		/// <summary>Marks every scheduled notification as cancelled.</summary>
		public static void CancelAll()
		{
			List<Entry> list = List();
			foreach (Entry e in list)
				if (e.Status == Scheduled)
					e.Status = Cancelled;
			Save(list);
		}

		/// <summary>Every notification the device knows, scheduled or cancelled, in the order they were sent.</summary>
		public static List<Entry> List()
		{
			List<Entry> list = new List<Entry>();
			if (!File.Exists(FilePath))
				return list;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				int id;
				DateTime time;
				double delay;
				if (f.Length < 6 || !int.TryParse(f[0], out id))
					continue;
				DateTime.TryParse(f[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time);
				double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out delay);
				list.Add(new Entry { Id = id, FireTime = time, DelaySeconds = delay, Title = f[3], Message = f[4], Status = f[5] });
			}
			return list;
		}

		/// <summary>The lines of the list, as kept in the file.</summary>
		public static List<string> ListLines()
		{
			return List().Select(e => e.ToString()).ToList();
		}

		static void Save(List<Entry> list)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, list.Select(e => e.ToString()));
		}

		static string Clean(string s)
		{
			return (s ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
		}
	}
}
