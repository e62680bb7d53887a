/*
 * Shows the two content-update notifications: an ongoing one while the update downloads and a
 * tappable one when it is ready. NotificationHandler is the handler Utils.updateApplicationContent
 * calls to show and cancel the first. The static constructor hooks ShowUpdateReady to
 * Utils.UpdateIsReadyEvent. That constructor runs on the first use of TalraFenManager, so the hook
 * exists only from then on.
 */
using System;
using Android.App;
using Android.Content;

namespace TalraFen
{
	/// <summary>
	/// App-wide services: the notification that shows while the content update is downloaded
	/// (Utils.updateApplicationContent shows it and cancels it at the end), and the one that tells
	/// the update is ready (Utils.UpdateIsReadyEvent).
	/// </summary>
	public static class TalraFenManager
	{
		public static INotificationHandler NotificationHandler = new ContentUpdateNotificationHandler();

		/// <summary>
		/// Runs once per process, so the handler is never added to the event twice.
		/// </summary>
		static TalraFenManager()
		{
			Utils.UpdateIsReadyEvent += ContentUpdateNotificationHandler.ShowUpdateReady;
		}

		class ContentUpdateNotificationHandler : INotificationHandler
		{
			/// <summary>
			/// Separate ids let CancelNotification remove the ongoing notice without dismissing the
			/// ready one.
			/// </summary>
			const int NOTIFICATION_ID = 1000;
			const int UPDATE_READY_ID = 1001;

			/// <summary>
			/// The staged contents show from the next start (finalizeContentUpdate); the tap starts
			/// the app again.
			/// </summary>
			public static void ShowUpdateReady()
			{
				try
				{
					Context context = ApplicationContextProvider.getContext();
					string text = Utils.selectedLanguage == "it" ? "Sono arrivati nuovi contenuti" : "New contents have arrived";
					Intent splash = new Intent(context, typeof(SplashActivity));
					// ClearTask with NewTask drops the existing activity stack, so the tap starts
					// the app from the splash screen.
					splash.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
					Notification.Builder builder = new Notification.Builder(context)
						.SetContentTitle(Utils.getApplicationName())
						.SetContentText(text)
						.SetSmallIcon(Resource.Drawable.icon)
						.SetContentIntent(PendingIntent.GetActivity(context, UPDATE_READY_ID, splash, PendingIntentFlags.UpdateCurrent))
						.SetAutoCancel(true);
					((NotificationManager)context.GetSystemService(Context.NotificationService)).Notify(UPDATE_READY_ID, builder.Build());
				}
				catch (Exception ex)
				{
					Utils.writeToDeviceLog(ex);
				}
			}

			public void ShowNotification()
			{
				try
				{
					Context context = ApplicationContextProvider.getContext();
					string text = Utils.selectedLanguage == "it" ? "Aggiornamento dei contenuti in corso" : "Updating the contents";
					// SetOngoing keeps the user from swiping it away, so it stays until
					// CancelNotification removes it.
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
