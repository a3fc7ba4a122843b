// Stand-in for the phone's local notifications: scheduled notifications are held by id and logged;
// nothing is delivered.
using System.Collections.Generic;
using UnityEngine;

public static class Notifications
{
	public enum NotificationId
	{
		Gift
	}

	static readonly Dictionary<NotificationId, string> scheduled = new Dictionary<NotificationId, string>();

	/// <summary>Schedules the notification after delaySeconds, replacing one with the same id.</summary>
	public static void Schedule(NotificationId id, string message, int delaySeconds)
	{
		scheduled[id] = message;
		Debug.Log("Notification " + id + " scheduled in " + delaySeconds + " s: " + message);
	}

	public static void Clear(NotificationId id)
	{
		if (scheduled.Remove(id))
			Debug.Log("Notification " + id + " cleared");
	}
}
