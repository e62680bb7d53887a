// Stand-in for PushSharp.Client (GCM on the device): registration gives an id; the receiver hands a message to the push service.
using System;
using Android.App;
using Android.Content;

namespace PushSharp.Client
{
    public partial class GCMConstants
    {
        public const string PERMISSION_GCM_INTENTS = "com.google.android.c2dm.permission.SEND";
        public const string INTENT_FROM_GCM_MESSAGE = "com.google.android.c2dm.intent.RECEIVE";
        public const string INTENT_FROM_GCM_REGISTRATION_CALLBACK = "com.google.android.c2dm.intent.REGISTRATION";
        public const string INTENT_FROM_GCM_LIBRARY_RETRY = "com.google.android.gcm.intent.RETRY";
        public const string EXTRA_REGISTRATION_ID = "registration_id";
    }

    public static partial class PushClient
    {
        /// <summary>The id of the last registration, kept in the preferences as the real library keeps it.</summary>
        public static string GetRegistrationId(Context context) { return Preferences(context).GetString("regId", ""); }
        internal static void SetRegistrationId(Context context, string id) { Preferences(context).Edit().PutString("regId", id).Commit(); }
        static ISharedPreferences Preferences(Context context) { return context.GetSharedPreferences("com.google.android.gcm", FileCreationMode.Private); }

        /// <summary>Registers the device for the senders; GCM answers the app's receiver with a new registration id.</summary>
        public static void Register(Context context, params string[] senderIds)
        {
            var intent = new Intent(GCMConstants.INTENT_FROM_GCM_REGISTRATION_CALLBACK);
            intent.PutExtra(GCMConstants.EXTRA_REGISTRATION_ID, "APA91b" + Guid.NewGuid().ToString("N"));
            context.SendBroadcast(intent);
        }
    }

    /// <summary>The app's GCM receiver: it hands each intent to its service TIntentService, at once on the main
    /// thread (not on the service's worker thread), so the screen after a push shows what it did.</summary>
    public abstract partial class PushHandlerBroadcastReceiverBase<TIntentService> : BroadcastReceiver where TIntentService : PushHandlerServiceBase
    {
        public override void OnReceive(Context context, Intent intent)
        {
            ((PushHandlerServiceBase)Activator.CreateInstance(typeof(TIntentService))).Handle(context, intent);
        }
    }

    public abstract partial class PushHandlerServiceBase : IntentService
    {
        public PushHandlerServiceBase(params string[] senderIds) { SenderIds = senderIds; }
        public string[] SenderIds { get; }

        protected abstract void OnMessage(Context context, Intent intent);
        protected abstract void OnError(Context context, string errorId);
        protected abstract void OnRegistered(Context context, string registrationId);
        protected abstract void OnUnRegistered(Context context, string registrationId);
        protected virtual bool OnRecoverableError(Context context, string errorId) { return true; }

        protected override void OnHandleIntent(Intent intent) { Handle(ApplicationContext, intent); }

        /// <summary>A registration answer keeps the id and reaches OnRegistered; a message reaches OnMessage.</summary>
        internal void Handle(Context context, Intent intent)
        {
            if (intent.Action == GCMConstants.INTENT_FROM_GCM_REGISTRATION_CALLBACK)
            {
                string id = intent.GetStringExtra(GCMConstants.EXTRA_REGISTRATION_ID);
                PushClient.SetRegistrationId(context, id);
                OnRegistered(context, id);
            }
            else if (intent.Action == GCMConstants.INTENT_FROM_GCM_MESSAGE) OnMessage(context, intent);
        }
    }
}
