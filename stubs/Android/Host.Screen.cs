// Stand-in for the Android device: the screen as text, and the launcher's commands (tap, type, item, pull, page,
// button, back, start, push, boot, wait, screen).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Runtime
{
    public static partial class Host
    {
        /// <summary>The top activity's views, then the overlays, toasts, notifications, intents handed to other
        /// apps since the last command, and crashes.</summary>
        public static string Screen()
        {
            return RunOnMain(() =>
            {
                var sb = new StringBuilder();
                var top = Top;
                sb.AppendLine("== " + (top == null ? "(no activity)" : top.GetType().Name) + " ==");
                top?.ContentView?.Describe(sb, 1);
                foreach (var o in OverlayList()) o.Describe(sb, 1);
                lock (Toasts) foreach (var t in Toasts) sb.AppendLine("[toast] " + t);
                foreach (var n in NotificationManager.Lines()) sb.AppendLine(n);
                lock (ExternalIntents) foreach (var i in ExternalIntents) sb.AppendLine("[intent] " + i);
                lock (Crashes) foreach (var c in Crashes) sb.AppendLine("[crash] " + c);
                return sb.ToString();
            });
        }

        static List<IScreenPart> OverlayList() { lock (Overlays) return Overlays.ToList(); }

        /// <summary>The view with this Resource.Id name: in the topmost overlay that has it, else in the top activity.</summary>
        public static View FindView(string idName)
        {
            int id = ResourceValue("Id", idName);
            if (id == 0) throw new ArgumentException("no Resource.Id." + idName);
            var overlays = OverlayList();
            overlays.Reverse();
            foreach (var o in overlays) { var v = Shown(o.Content, id) ?? o.Content?.FindViewById(id); if (v != null) return v; }
            return Shown(Top?.ContentView, id) ?? Top?.ContentView?.FindViewById(id) ?? throw new ArgumentException("no view #" + idName + " on the screen");
        }

        /// <summary>The first view of this id that shows (it and its parents visible), as a finger finds it among list rows.</summary>
        static View Shown(View view, int id)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return null;
            if (view.Id == id) return view;
            for (int i = 0; view is ViewGroup g && i < g.ChildCount; i++) { var v = Shown(g.GetChildAt(i), id); if (v != null) return v; }
            return null;
        }

        static T FindView<T>(string idName) where T : View
        {
            return FindView(idName) as T ?? throw new ArgumentException("#" + idName + " is not a " + typeof(T).Name);
        }

        /// <summary>Runs one launcher command on the main thread, waits until the app is idle and returns the screen.</summary>
        public static string Execute(string commandLine)
        {
            var words = (commandLine ?? "").Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return Screen();
            string cmd = words[0].ToLowerInvariant(), rest = words.Length > 1 ? commandLine.Trim().Substring(words[0].Length).Trim() : "";
            if (cmd == "quit") return "";
            lock (Toasts) Toasts.Clear();
            lock (ExternalIntents) ExternalIntents.Clear();
            lock (Crashes) Crashes.Clear();
            string error = null;
            try
            {
                switch (cmd)
                {
                    case "tap": RunOnMain(() => FindView(Arg(words, 1)).Tap()); break;
                    case "type":
                        RunOnMain(() => FindView<Android.Widget.TextView>(Arg(words, 1)).Text = rest.Substring(words[1].Length).TrimStart());
                        break;
                    case "item": RunOnMain(() => FindView<Android.Widget.AdapterView>(Arg(words, 1)).TapItem(int.Parse(Arg(words, 2)))); break;
                    case "pull": RunOnMain(() => FindView<Android.Widget.AbsListView>(Arg(words, 1)).Pull(int.Parse(Arg(words, 2)))); break;
                    case "page": RunOnMain(() => FindView<Android.Support.V4.View.ViewPager>(Arg(words, 1)).CurrentItem = int.Parse(Arg(words, 2))); break;
                    case "button":
                        RunOnMain(() =>
                        {
                            var overlays = OverlayList();
                            overlays.Reverse();
                            // With nothing open over it, the text is pressed in the top activity (a bar entry without an id).
                            if (!overlays.Any(o => o.Press(rest)) && !NotificationManager.Tap(rest) && (overlays.Count > 0 || Top?.ContentView?.Press(rest) != true))
                                throw new ArgumentException("no button \"" + rest + "\"");
                        });
                        break;
                    case "back": RunOnMain(Back); break;
                    case "start":
                        {
                            var type = AppType(Arg(words, 1));
                            if (type == null) throw new ArgumentException("no activity " + words[1]);
                            var intent = new Intent(Application, type).SetFlags(ActivityFlags.NewTask);
                            PutExtras(intent, words.Skip(2));
                            StartActivity(null, intent, -1);
                            break;
                        }
                    case "push":
                        {
                            var intent = new Intent("com.google.android.c2dm.intent.RECEIVE");
                            PutExtras(intent, words.Skip(1));
                            SendBroadcast(intent);
                            break;
                        }
                    case "boot": Boot(); break;
                    case "wait": case "screen": break;
                    default: throw new ArgumentException("unknown command " + cmd);
                }
            }
            // A command that names no view, row or button is an error; what the app's code throws is a crash.
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException && ex.TargetSite?.Module.Assembly == typeof(Host).Assembly) { error = "error: " + ex.Message; }
            catch (Exception ex) { Crash(ex); }
            if (cmd != "screen") WaitIdle();
            return (error == null ? "" : error + System.Environment.NewLine) + Screen();
        }

        static string Arg(string[] words, int i) { if (i >= words.Length) throw new ArgumentException("missing argument"); return words[i]; }

        /// <summary>Extras from key=value words; a word with no '=' belongs to the value before it (values may hold spaces).</summary>
        static void PutExtras(Intent intent, IEnumerable<string> words)
        {
            string key = null, value = null;
            foreach (var w in words)
            {
                int eq = w.IndexOf('=');
                if (eq > 0) { if (key != null) intent.PutExtra(key, value); key = w.Substring(0, eq); value = w.Substring(eq + 1); }
                else if (key != null) value += " " + w;
                else throw new ArgumentException("expected key=value: " + w);
            }
            if (key != null) intent.PutExtra(key, value);
        }

        /// <summary>Back cancels the topmost dialog (or closes the topmost focusable popup), else goes to the top activity.</summary>
        static void Back()
        {
            var overlay = OverlayList().LastOrDefault();
            if (overlay is Dialog dialog) dialog.OnBackPressed();
            else if (overlay is Android.Widget.PopupWindow popup && popup.Focusable) popup.Dismiss();
            else Top?.OnBackPressed();
        }
    }
}
