using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Util;
using PushSharp.Client;

namespace TalraFen
{
	/// <summary>
	/// Receives the push messages (GCM) for PushHandlerService, as PushSharp.Client requires.
	/// </summary>
	[BroadcastReceiver(Permission = GCMConstants.PERMISSION_GCM_INTENTS)]
	[IntentFilter(new string[] { GCMConstants.INTENT_FROM_GCM_MESSAGE }, Categories = new string[] { "@PACKAGE_NAME@" })]
	[IntentFilter(new string[] { GCMConstants.INTENT_FROM_GCM_REGISTRATION_CALLBACK }, Categories = new string[] { "@PACKAGE_NAME@" })]
	[IntentFilter(new string[] { GCMConstants.INTENT_FROM_GCM_LIBRARY_RETRY }, Categories = new string[] { "@PACKAGE_NAME@" })]
	public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushHandlerService>
	{
		/// <summary>
		/// The GCM project number of the client's server (aggiungere il sender id qui).
		/// </summary>
		public static string[] SENDER_IDS = new string[] { "000000000000" };
	}

	/// <summary>
	/// Turns each push message into a notification whose tap opens SplashActivity with the
	/// extras it reads: the message's type, entry, module, notification id and, for orders, status,
	/// message and date.
	/// </summary>
	[Service]
	public class PushHandlerService : PushHandlerServiceBase
	{
		static int notificationCounter;

		public PushHandlerService() : base(PushHandlerBroadcastReceiver.SENDER_IDS)
		{
		}

		protected override void OnRegistered(Context context, string registrationId)
		{
			// The id is sent to the server with the user's registration (LanguageSetupActivity).
			Log.Info("PushSharp-GCM", "Registered: " + registrationId);
		}

		protected override void OnUnRegistered(Context context, string registrationId)
		{
			Log.Info("PushSharp-GCM", "Unregistered: " + registrationId);
		}

		protected override void OnMessage(Context context, Intent intent)
		{
			try
			{
				string message = intent.GetStringExtra("message") ?? "";
				string notificationId = intent.GetStringExtra("notificationId") ?? "";

				Intent splash = new Intent(context, typeof(SplashActivity));
				splash.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
				splash.PutExtra("fromNotificationUpdate", true);
				splash.PutExtra("notifTypeString", intent.GetStringExtra("type") ?? "");
				splash.PutExtra("notifEntryIndex", intent.GetStringExtra("entryId") ?? "");
				splash.PutExtra("notificationId", notificationId);
				splash.PutExtra("moduleId", intent.GetStringExtra("moduleId") ?? "");
				splash.PutExtra("status", intent.GetStringExtra("status") ?? "");
				splash.PutExtra("message", message);
				splash.PutExtra("date", intent.GetStringExtra("date") ?? "");
				if (intent.GetStringExtra("orderId") != null)
				{
					// An order's new status opens the basket on that order, which moves it to its step.
					splash = new Intent(context, typeof(MyBasketModuleActivity));
					splash.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					int moduleId, catalogId;
					if (int.TryParse(intent.GetStringExtra("moduleId"), out moduleId)) splash.PutExtra("moduleId", moduleId);
					if (int.TryParse(intent.GetStringExtra("catalogId"), out catalogId)) splash.PutExtra("catalogId", catalogId);
					splash.PutExtra("fromNotification", true);
					splash.PutExtra("orderId", intent.GetStringExtra("orderId"));
					splash.PutExtra("status", intent.GetStringExtra("status") ?? "");
					splash.PutExtra("message", message);
					splash.PutExtra("date", intent.GetStringExtra("date") ?? "");
				}

				// Each notification keeps its own id, so a second one does not replace the first.
				int id;
				if (!int.TryParse(notificationId, out id))
				{
					id = Interlocked.Increment(ref notificationCounter);
				}
				PendingIntent pendingIntent = PendingIntent.GetActivity(context, id, splash, PendingIntentFlags.UpdateCurrent);

				Notification.Builder builder = new Notification.Builder(context)
					.SetContentTitle(Utils.getApplicationName())
					.SetContentText(message)
					.SetSmallIcon(Resource.Drawable.icon)
					.SetContentIntent(pendingIntent)
					.SetAutoCancel(true);
				NotificationManager notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
				notificationManager.Notify(id, builder.Build());
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override bool OnRecoverableError(Context context, string errorId)
		{
			Log.Warn("PushSharp-GCM", "Recoverable error: " + errorId);
			return base.OnRecoverableError(context, errorId);
		}

		protected override void OnError(Context context, string errorId)
		{
			Log.Error("PushSharp-GCM", "Error: " + errorId);
		}
	}
}
