using System;
using Android.App;
using Android.Content;

namespace TalraFen
{
	/// <summary>
	/// App-wide services: the notification that shows while the content update is downloaded
	/// (Utils.updateApplicationContent shows it and cancels it at the end).
	/// </summary>
	public static class TalraFenManager
	{
		public static INotificationHandler NotificationHandler = new ContentUpdateNotificationHandler();

		class ContentUpdateNotificationHandler : INotificationHandler
		{
			const int NOTIFICATION_ID = 1000;

			public void ShowNotification()
			{
				try
				{
					Context context = ApplicationContextProvider.getContext();
					string text = Utils.selectedLanguage == "it" ? "Aggiornamento dei contenuti in corso" : "Updating the contents";
					Notification.Builder builder = new Notification.Builder(context)
						.SetContentTitle(Utils.getApplicationName())
						.SetContentText(text)
						.SetSmallIcon(Resource.Drawable.icon)
						.SetOngoing(true);
					((NotificationManager)context.GetSystemService(Context.NotificationService)).Notify(NOTIFICATION_ID, builder.Build());
				}
				catch (Exception ex)
				{
					Utils.writeToDeviceLog(ex);
				}
			}

			public void CancelNotification()
			{
				try
				{
					Context context = ApplicationContextProvider.getContext();
					((NotificationManager)context.GetSystemService(Context.NotificationService)).Cancel(NOTIFICATION_ID);
				}
				catch (Exception ex)
				{
					Utils.writeToDeviceLog(ex);
				}
			}
		}
	}
}
