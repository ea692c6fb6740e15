// Stands in for the device's local notifications (the studio's Android notification plugin):
// the reminder the home screen schedules. Until the home screen issue fills it, each member throws.
using System;

namespace PRIDALIN
{
	public class PRIDALINAndroidNotification
	{
		public static PRIDALINAndroidNotification Instance
		{
			get { throw new NotImplementedException(); }
		}

		public void ScheduleLocalNotification(string title, string message)
		{
			throw new NotImplementedException();
		}
	}
}
