// Stand-in for the Facebook SDK 3 binding (Xamarin.FacebookBinding): a sign-in with the device's Facebook user, or a cancelled login.
// Setting "facebook.user": the user as the Graph API's /me gives it, a JSON object, e.g.
//   {"id":"1001","name":"Mario Rossi","gender":"male","email":"mario@example.com","location":"Milano, Italy","locale":"it_IT"}
// Unset: every login ends cancelled.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Xamarin.FacebookBinding.Model;

namespace Xamarin.FacebookBinding
{
    public enum SessionState { Created, CreatedTokenLoaded, Opening, Opened, OpenedTokenUpdated, ClosedLoginFailed }

    public partial class Session : Java.Lang.Object
    {
        public interface IStatusCallback { void Call(Session session, SessionState state, Java.Lang.Exception exception); }

        /// <summary>Callbacks of resumed UiLifecycleHelpers: they hear whichever session is active.</summary>
        internal static readonly List<IStatusCallback> HelperCallbacks = new List<IStatusCallback>();
        // Set while a cancelled login is reported: a login opened from that report stays on its login screen.
        static bool reportingCancel;

        readonly List<IStatusCallback> callbacks = new List<IStatusCallback>();

        public Session(Context currentContext) { }

        public static Session ActiveSession { get; set; }
        public SessionState State { get; private set; }
        public bool IsOpened => State == SessionState.Opened || State == SessionState.OpenedTokenUpdated;
        /// <summary>The signed-in user, read from the setting when the session opened.</summary>
        internal IGraphUser User { get; private set; }

        public void AddCallback(IStatusCallback callback) { if (callback != null && !callbacks.Contains(callback)) callbacks.Add(callback); }

        public static Session OpenActiveSession(Activity activity, bool allowLoginUI, IStatusCallback callback)
        {
            if (!allowLoginUI) return null;
            var session = new Session(activity);
            ActiveSession = session;
            session.AddCallback(callback);
            session.Open();
            return session;
        }

        /// <summary>The login screen: it answers with the user of the setting, or is cancelled when there is none.</summary>
        internal void Open()
        {
            SetState(SessionState.Opening, null);
            string json;
            if (Host.Settings.TryGetValue("facebook.user", out json) && !string.IsNullOrEmpty(json))
            {
                User = new GraphUser(JsonNode.Parse(json).AsObject());
                SetState(SessionState.Opened, null);
            }
            else if (!reportingCancel)
            {
                reportingCancel = true;
                try { SetState(SessionState.ClosedLoginFailed, new FacebookOperationCanceledException("User canceled log in.")); }
                finally { reportingCancel = false; }
            }
        }

        void SetState(SessionState state, Java.Lang.Exception exception)
        {
            State = state;
            // The activities' callbacks hear a change before the login button fetches the user.
            var listeners = (this == ActiveSession ? HelperCallbacks : Enumerable.Empty<IStatusCallback>()).Concat(callbacks).Distinct().ToArray();
            foreach (var c in listeners) c.Call(this, state, exception);
        }
    }

    /// <summary>Keeps an activity's status callback on the active session while the activity is resumed.</summary>
    public partial class UiLifecycleHelper : Java.Lang.Object
    {
        readonly Activity activity;
        readonly Session.IStatusCallback callback;

        public UiLifecycleHelper(Activity activity, Session.IStatusCallback callback) { this.activity = activity; this.callback = callback; }

        public void OnCreate(Bundle savedInstanceState) { if (Session.ActiveSession == null) Session.ActiveSession = new Session(activity); }
        public void OnResume() { if (callback != null && !Session.HelperCallbacks.Contains(callback)) Session.HelperCallbacks.Add(callback); }
        /// <summary>The stand-in's login answers at once, so no result is waited for.</summary>
        public void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public void OnPause() { Session.HelperCallbacks.Remove(callback); }
        public void OnDestroy() { }
    }

    public partial class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException(string message) : base(message) { }
    }

    public partial class FacebookOperationCanceledException : FacebookException
    {
        public FacebookOperationCanceledException(string message) : base(message) { }
    }

    public partial class FacebookAuthorizationException : FacebookException
    {
        public FacebookAuthorizationException(string message) : base(message) { }
    }
}

namespace Xamarin.FacebookBinding.Model
{
    public interface IGraphObject
    {
        Java.Lang.Object GetProperty(string propertyName);
    }

    public interface IGraphUser : IGraphObject
    {
        string Name { get; set; }
    }

    /// <summary>A Graph API object over its JSON; it prints itself as the real one does.</summary>
    internal class GraphObject : Java.Lang.Object, IGraphObject
    {
        protected readonly JsonObject State;
        readonly string className;
        public GraphObject(JsonObject state, string className = "GraphObject") { State = state; this.className = className; }

        public Java.Lang.Object GetProperty(string propertyName)
        {
            var node = State[propertyName];
            if (node is JsonObject o) return new GraphObject(o);
            return node == null ? null : new GraphValue(node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString());
        }

        public override string ToString() { return "GraphObject{graphObjectClass=" + className + ", state=" + State.ToJsonString() + "}"; }
    }

    internal class GraphUser : GraphObject, IGraphUser
    {
        public GraphUser(JsonObject state) : base(state, "GraphUser") { }
        public string Name { get => GetProperty("name")?.ToString(); set => State["name"] = value; }
    }

    /// <summary>A plain property value (text, number, boolean).</summary>
    internal class GraphValue : Java.Lang.Object
    {
        readonly string text;
        public GraphValue(string text) { this.text = text; }
        public override string ToString() { return text; }
    }
}

namespace Xamarin.FacebookBinding.Widget
{
    /// <summary>The Facebook login button: a click opens a new session and then fetches its user.</summary>
    public partial class LoginButton : Android.Widget.Button
    {
        public interface IUserInfoChangedCallback { void OnUserInfoFetched(IGraphUser user); }

        public LoginButton(Context context, IAttributeSet attrs) : base(context, attrs) { Click += delegate { LogIn(); }; }

        public IUserInfoChangedCallback UserInfoChangedCallback { get; set; }
        /// <summary>The stand-in's login grants what is asked.</summary>
        public void SetReadPermissions(params string[] permissions) { }

        void LogIn()
        {
            var session = new Session(Context);
            Session.ActiveSession = session;
            session.AddCallback(new UserInfoFetcher(this));
            session.Open();
        }

        /// <summary>Hands the session's user to UserInfoChangedCallback: the user once opened, null otherwise.</summary>
        class UserInfoFetcher : Java.Lang.Object, Session.IStatusCallback
        {
            readonly LoginButton owner;
            public UserInfoFetcher(LoginButton owner) { this.owner = owner; }
            public void Call(Session session, SessionState state, Java.Lang.Exception exception)
            {
                if (state != SessionState.Opening) owner.UserInfoChangedCallback?.OnUserInfoFetched(session.IsOpened ? session.User : null);
            }
        }
    }
}
