/*
 * Schedules Android local notifications through SimpleAndroidNotifications. Pausing schedules one
 * energy reminder timed from the saved "tiemporestante", and quitting schedules reward reminders
 * 1, 3, 7, 15, 30 and 60 days out. Awake and resuming cancel all pending notifications and set the
 * NumOfAndroidNotifications flag to 0. saveAndroidNotifications sets the flag to 1, and the reward
 * reminders are scheduled only while it is above 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Assets.SimpleAndroidNotifications;



public class NotificationManagerSH : Singleton<NotificationManagerSH>
{
	protected static List<int> androidLocalNotifications = new List<int> ();
	int numeroBadge = 1;
	public string LaunchImagePath;
	
	protected NotificationManagerSH ()
	{
	}
	
	public  void Awake ()
	{
		numeroBadge = 1;
		cancelNotifications ();
	}
	
	private void saveAndroidNotifications ()
	{
		PlayerPrefs.SetInt ("NumOfAndroidNotifications", 1);
	}

	
	protected void cancelNotifications ()
	{
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll ();
		PlayerPrefs.SetInt ("NumOfAndroidNotifications", 0);
	}
	
	public void SetBadgeNumberZero ()
	{
		
	}
	
	public void ScheduleNotification (float minutes, string alertMsg, int dias)
	{
		// Minutes become seconds, so 1440 gives 86400 s, one day.
		float time = minutes * 60;
		NotificationParams np = new NotificationParams
		{
			Id = UnityEngine.Random.Range (0, int.MaxValue),
			Delay = TimeSpan.FromSeconds (time),
			Title = "GameNews.example",
			Message = alertMsg,
			Ticker = "Ticker",
			Sound = true,
			Vibrate = true,
			Light = true,
			SmallIcon = NotificationIcon.Star,
			SmallIconColor = new Color (0, 0.5f, 0),
			LargeIcon = "app_icon"
		};
		Assets.SimpleAndroidNotifications.NotificationManager.SendCustom (np);
		
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
		// Only with a saved tiemporestante does pausing schedule the energy reminder, after the
		// time left, and set the flag. Resuming, or lacking the key, cancels all. A stored string
		// that DateTime.Parse cannot read throws here.
		if (PlayerPrefs.HasKey ("tiemporestante")) {
			DateTime tiempoRestante = DateTime.Parse (PlayerPrefs.GetString ("tiemporestante"));
			if (pauseStatus) {
				// Only the time of day of the parsed value is used, so a stored time of 01:30
				// schedules after 90 minutes whatever the date is.
				ScheduleNotification ((float)tiempoRestante.TimeOfDay.TotalMinutes, Localization.Get("notificacionenergia"), 0);
				saveAndroidNotifications ();
			} else {
				numeroBadge = 1;
				cancelNotifications ();
			}
		} else {
			numeroBadge = 1;
			cancelNotifications ();
		}
	}
	//When the app quits
	void OnApplicationQuit ()
	{
		// The flag is set to 1 first, so the check in AsignarNotificaciones passes on every quit.
		saveAndroidNotifications ();
		AsignarNotificaciones ();
	}
	
	private void AsignarNotificaciones ()
	{
		if (PlayerPrefs.GetInt ("NumOfAndroidNotifications") > 0) {
			// Delays are in minutes: 24 * 60 = 1440 is one day, and 60 * 24 * 60 = 86400 is sixty
			// days.
			ScheduleNotification (24 * 60, Localization.Get("dailyreward1"), 1);
			ScheduleNotification (3 * 24 * 60, Localization.Get("dailyreward2"), 3);
			ScheduleNotification (7 * 24 * 60, Localization.Get("dailyreward2"), 7);
			ScheduleNotification (15 * 24 * 60, Localization.Get("dailyreward2"), 15);
			ScheduleNotification (30 * 24 * 60, Localization.Get("dailyreward2"), 30);
			ScheduleNotification (60 * 24 * 60, Localization.Get("dailyreward2"), 60);
		}
	}
	
}
