// Stand-in for the Android device: starting the app, the activity back stack, services and broadcasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    public static partial class Host
    {
        public static Application Application { get; private set; }
        /// <summary>The activity on top of the back stack, or null.</summary>
        public static Activity Top { get { lock (Stack) return Stack.LastOrDefault(); } }
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();

        /// <summary>Starts the app: its Application, then the activity marked MainLauncher; waits until idle.</summary>
        public static void Launch(Assembly app, IDictionary<string, string> settings)
        {
            AppAssembly = app;
            Settings.Clear();
            if (settings != null) foreach (var kv in settings) Settings[kv.Key] = kv.Value;
            RunOnMain(() =>
            {
                lock (Stack) Stack.Clear();
                lock (Overlays) Overlays.Clear();
                // A new start of the app: the services of an earlier one stop, preferences are read again.
                foreach (var s in services.Values) try { s.OnDestroy(); } catch (Exception ex) { Crash(ex); }
                Toasts.Clear(); ExternalIntents.Clear(); services.Clear(); NotificationManager.Shown.Clear();
                picked = 0;
                lock (Crashes) Crashes.Clear();
                SharedPreferences.Forget();
                manifest = null;
                var appType = app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract);
                Application = appType != null ? (Application)Create(appType) : new Application();
                Application.PerformCreate();
            });
            var main = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (main == null) throw new InvalidOperationException("No activity has MainLauncher = true");
            var intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetFlags(ActivityFlags.NewTask);
            intent.Component = new ComponentName(Application, main);
            StartActivity(null, intent, -1);
            WaitIdle();
        }

        /// <summary>The device restarts: the app's activities and services end with its process, then BOOT_COMPLETED
        /// reaches the app's receivers.</summary>
        public static void Boot()
        {
            RunOnMain(() =>
            {
                lock (Stack) Stack.Clear();
                lock (Overlays) Overlays.Clear();
                foreach (var s in services.Values) try { s.OnDestroy(); } catch (Exception ex) { Crash(ex); }
                services.Clear(); NotificationManager.Shown.Clear();
            });
            SendBroadcast(new Intent(Intent.ActionBootCompleted));
        }

        /// <summary>An instance of an app class: by its () constructor, else its (IntPtr, JniHandleOwnership) one.</summary>
        public static object Create(Type type)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var ctor = type.GetConstructor(flags, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            return type.GetConstructor(flags, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)
                .Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
        }

        /// <summary>The app's class of this full or short name, or null.</summary>
        public static Type AppType(string name)
        {
            if (name == null || AppAssembly == null) return null;
            return AppAssembly.GetType(name) ?? AppAssembly.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name || t.FullName.EndsWith("." + name));
        }

        /// <summary>Queues the start (activities start after the caller's current callback, as on Android).
        /// An intent naming no activity of the app goes to another app: it's recorded in ExternalIntents.</summary>
        public static void StartActivity(Activity from, Intent intent, int requestCode)
        {
            var type = intent.Component?.Resolve();
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                lock (ExternalIntents) ExternalIntents.Add(intent.ToString());
                if (from != null && requestCode >= 0) Post(() => AnswerForResult(from, intent, requestCode));
                return;
            }
            Post(() => Navigate(from, intent, type, requestCode));
        }

        static int picked;

        /// <summary>Another app answers an intent for a result; ours stops meanwhile. A gallery pick (GET_CONTENT or
        /// PICK, alone or in a chooser) answers the next file of the setting pick=FILE[,FILE...], entered in the media
        /// provider, with its content URI; with none left, the camera (IMAGE_CAPTURE, alone or among the chooser's
        /// initial intents) writes the file of the setting camera=FILE to its output; else the user came back: cancelled.</summary>
        static void AnswerForResult(Activity from, Intent intent, int requestCode)
        {
            if (from.IsDestroyed) return;
            var target = intent.Action == Intent.ActionChooser ? intent.GetParcelableExtra(Intent.ExtraIntent) as Intent : intent;
            var camera = (intent.Extras.Values.GetValueOrDefault(Intent.ExtraInitialIntents) as Android.OS.IParcelable[] ?? new[] { target })
                .OfType<Intent>().FirstOrDefault(i => i.Action == Android.Provider.MediaStore.ActionImageCapture);
            string pick, shot;
            lock (Settings) { Settings.TryGetValue("pick", out pick); Settings.TryGetValue("camera", out shot); }
            var files = pick != null ? pick.Split(',') : new string[0];
            var result = Result.Canceled;
            Intent data = null;
            if (target != null && (target.Action == Intent.ActionGetContent || target.Action == Intent.ActionPick) && picked < files.Length)
            {
                var values = new ContentValues();
                values.Put(Android.Provider.MediaStore.Images.Media.InterfaceConsts.Data, System.IO.Path.GetFullPath(files[picked++]));
                data = new Intent().SetData(from.ContentResolver.Insert(Android.Provider.MediaStore.Images.Media.ExternalContentUri, values));
                result = Result.Ok;
            }
            else if (camera != null && shot != null && camera.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(output.Path));
                System.IO.File.Copy(shot, output.Path, true);
                result = Result.Ok;
            }
            from.pendingResults.Add(() => from.PerformActivityResult(requestCode, result, data));
            if (from == Top) { Stop(from); Resume(from); }
        }

        static void Navigate(Activity from, Intent intent, Type type, int requestCode)
        {
            var flags = intent.Flags;
            var old = Top;
            var finish = new List<Activity>();
            Activity target = null;
            List<Activity> stack;
            lock (Stack) stack = Stack.ToList();
            var found = stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
                finish.AddRange(stack);
            else if ((flags & ActivityFlags.ClearTop) != 0 && found != null)
            {
                finish.AddRange(stack.Skip(stack.IndexOf(found) + 1));
                if ((flags & ActivityFlags.SingleTop) != 0) target = found; else finish.Add(found);
            }
            else if ((flags & ActivityFlags.ReorderToFront) != 0 && found != null)
                target = found;
            else if ((flags & ActivityFlags.SingleTop) != 0 && old != null && old.GetType() == type)
                target = old;

            if (old != null && !finish.Contains(old) && (NoHistory(old) || old.IsFinishing) && old != target) finish.Add(old);
            if (old != null) Pause(old);
            if (target != null)
            {
                lock (Stack) { Stack.Remove(target); Stack.Add(target); }
                Restart(target);
                target.PerformNewIntent(intent);
                Resume(target);
            }
            else
            {
                var a = (Activity)Create(type);
                a.Intent = intent;
                if (requestCode >= 0) { a.resultTo = from ?? old; a.requestCode = requestCode; }
                lock (Stack) Stack.Add(a);
                a.PerformCreate(null);
                // Finished in OnCreate: it's destroyed without being started.
                if (a.IsFinishing) a.stopped = true;
                else
                {
                    a.PerformStart();
                    a.resumed = true;
                    a.PerformResume();
                }
            }
            foreach (var a in finish) Destroy(a);
            if (old != null && old != Top && !old.IsDestroyed) Stop(old);
        }

        static bool NoHistory(Activity a)
        {
            return a.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || (a.Intent != null && (a.Intent.Flags & ActivityFlags.NoHistory) != 0);
        }

        static void Pause(Activity a) { if (a.resumed) { a.resumed = false; a.PerformPause(); } }
        static void Stop(Activity a) { Pause(a); if (!a.stopped) { a.stopped = true; a.PerformStop(); } }
        static void Restart(Activity a) { if (a.stopped) { a.stopped = false; a.PerformRestart(); a.PerformStart(); } }
        static void Resume(Activity a)
        {
            Restart(a);
            var results = a.pendingResults.ToList();
            a.pendingResults.Clear();
            foreach (var r in results) r();
            if (!a.resumed) { a.resumed = true; a.PerformResume(); }
        }

        static void Destroy(Activity a)
        {
            if (a.IsDestroyed) return;
            a.IsFinishing = true;
            Stop(a);
            lock (Stack) Stack.Remove(a);
            a.IsDestroyed = true;
            if (a.resultTo != null && !a.resultTo.IsDestroyed)
            {
                int code = a.requestCode; var result = a.resultCode; var data = a.resultData; var to = a.resultTo;
                to.pendingResults.Add(() => to.PerformActivityResult(code, result, data));
            }
            lock (Overlays) Overlays.RemoveAll(o => o is Dialog d && d.Context == a);
            a.PerformDestroy();
        }

        /// <summary>Queues the end of the activity: the one below it resumes (with its result, if it waits for one).</summary>
        public static void Finish(Activity a)
        {
            Post(() =>
            {
                if (a.IsDestroyed) return;
                bool top = a == Top;
                Pause(a);
                if (top)
                {
                    Activity below;
                    lock (Stack) below = Stack.Count > 1 ? Stack[Stack.Count - 2] : null;
                    if (a.resultTo != null && a.resultTo == below)
                    {
                        int code = a.requestCode; var result = a.resultCode; var data = a.resultData;
                        below.pendingResults.Add(() => below.PerformActivityResult(code, result, data));
                        a.resultTo = null;
                    }
                    if (below != null) Resume(below);
                }
                Destroy(a);
            });
        }

        public static ComponentName StartService(Context context, Intent intent)
        {
            var type = intent.Component?.Resolve();
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return null;
            Post(() =>
            {
                Service s;
                bool created = false;
                lock (services)
                    if (!services.TryGetValue(type, out s)) { services[type] = s = (Service)Create(type); created = true; }
                if (created) s.OnCreate();
                s.OnStartCommand(intent, StartCommandFlags.None, ++s.StartId);
            });
            return intent.Component;
        }

        public static bool StopService(Intent intent)
        {
            var type = intent.Component?.Resolve();
            Service s;
            lock (services)
                if (type == null || !services.TryGetValue(type, out s)) return false;
                else services.Remove(type);
            Post(s.OnDestroy);
            return true;
        }

        internal static void StopService(Service s)
        {
            lock (services)
                if (!services.TryGetValue(s.GetType(), out var running) || running != s) return;
                else services.Remove(s.GetType());
            Post(s.OnDestroy);
        }

        /// <summary>Delivers the intent on the main thread to the app's BroadcastReceiver classes whose [IntentFilter]
        /// has it (or the one the intent names).</summary>
        public static void SendBroadcast(Intent intent)
        {
            Post(() =>
            {
                var named = intent.Component?.Resolve();
                var types = AppAssembly.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                    && (t == named || named == null && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))));
                foreach (var t in types) ((BroadcastReceiver)Create(t)).OnReceive(Application, intent);
            });
        }
    }
}
