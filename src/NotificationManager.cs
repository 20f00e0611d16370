/*
 * Keeps notification IDs in PlayerPrefs across app lifecycle events. Awake and resume read the
 * saved count and indexed "AndroidNotification" slots, set each slot to -1 and zero the count.
 * Pausing with a stored "tiemporestante" time passes it to ScheduleNotification and saves the
 * static ID list. Every pause, resume and quit also passes a fixed series of reward reminders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NotificationManager: Singleton<NotificationManager>
{
	public string LaunchImagePath;

	
	protected NotificationManager()
	{
	}


	
	/// <summary>
	/// Static, so all instances share it; its Count becomes the saved slot count.
	/// </summary>
	protected static List<int> androidLocalNotifications = new List<int>();

	
	private int numeroBadge = 1;

	public void Awake()
	{
		this.numeroBadge = 1;
		this.cancelNotifications();
	}

	private void saveAndroidNotifications()
	{
		// The count is written first so cancelNotifications knows how many indexed keys to read.
		PlayerPrefs.SetInt("NumOfAndroidNotifications", androidLocalNotifications.Count);
		for (int i = 0; i < androidLocalNotifications.Count; i++)
		{
			PlayerPrefs.SetInt("AndroidNotification" + i, androidLocalNotifications[i]);
		}
	}
	
	
	
	protected void cancelNotifications()
	{
		// Defaults to 0 when nothing was saved, so the loop then runs zero times.
		int numNotificaciones = PlayerPrefs.GetInt("NumOfAndroidNotifications", 0);
		for (int i = 0; i < numNotificaciones; i++)
		{
			int idNotificacion = PlayerPrefs.GetInt("AndroidNotification" + i, -1);
			if (idNotificacion >= 0)
			{
				Debug.Log("Cancelling Notification ID = " + idNotificacion);
				PlayerPrefs.SetInt("AndroidNotification" + i, -1);
			}
		}
		// Zeroing the count makes later reads skip the old slots.
		PlayerPrefs.SetInt("NumOfAndroidNotifications", 0);
	}

	public void SetBadgeNumberZero()
	{
	}

	
	public void ScheduleNotification(float minutes, string alertMsg, int dias)
	{
		// For example, 1440 minutes gives 86400 seconds.
		float segundos = minutes * 60f;
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		if (PlayerPrefs.HasKey("tiemporestante"))
		{
			// DateTime.Parse throws FormatException if the stored string is malformed.
			DateTime tiemporestante = DateTime.Parse(PlayerPrefs.GetString("tiemporestante"));
			
			if (pauseStatus)
			{
				// The stored time left is passed in minutes, so 00:10:45 gives 10.75 minutes.
				ScheduleNotification((float)tiemporestante.TimeOfDay.TotalMinutes, Localization.Get("notificacionenergia"), 0);
				saveAndroidNotifications();
			}
			else
			{
				this.numeroBadge = 1;
				this.cancelNotifications();
			}
		}
		else
		{
			this.numeroBadge = 1;
			this.cancelNotifications();
		}
		this.AsignarNotificaciones();
	}
	
	
	
	private void OnApplicationQuit()
	{
		this.AsignarNotificaciones();
		this.saveAndroidNotifications();
	}
	
	
	
	private void AsignarNotificaciones()
	{
		// Each value is the day count times 1440 minutes per day, e.g. 3 days gives 4320.
		this.ScheduleNotification(1440f, Localization.Get("dailyreward1"), 1);
		
		this.ScheduleNotification(4320f, Localization.Get("dailyreward2"), 3);
		this.ScheduleNotification(10080f, Localization.Get("dailyreward2"), 7);
		this.ScheduleNotification(21600f, Localization.Get("dailyreward2"), 15);
		this.ScheduleNotification(43200f, Localization.Get("dailyreward2"), 30);
		this.ScheduleNotification(86400f, Localization.Get("dailyreward2"), 60);
	}
	

}
