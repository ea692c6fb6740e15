// Stands in for the device's local notifications (the studio's Android notification plugin):
// keeps and prints the reminder the home screen schedules.
using UnityEngine;

namespace PRIDALIN
{
	public class PRIDALINAndroidNotification
	{
		public static PRIDALINAndroidNotification Instance { get; } = new PRIDALINAndroidNotification();
		public string title, message;

		public void ScheduleLocalNotification(string title, string message)
		{
			this.title = title;
			this.message = message;
			Debug.Log("Local notification scheduled: " + title + " / " + message);
		}
	}
}
