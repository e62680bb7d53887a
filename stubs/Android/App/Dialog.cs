// Stand-in for Android.App.Dialog, AlertDialog (with its Builder), ProgressDialog and the picker dialogs: while
// shown they are in Host.Overlays, drawn on the screen and pressed by the launcher's `button TEXT`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, IDialogInterface, IScreenPart
    {
        internal View content;
        bool created, cancelable = true;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        protected string title;
        public event EventHandler DismissEvent, CancelEvent, ShowEvent;

        public virtual void SetTitle(string title) { this.title = title; }
        public void SetCancelable(bool flag) { cancelable = flag; }
        /// <summary>
        /// The flag is ignored in this stub. On Android it decides whether a touch outside the
        /// dialog's window cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        Window window;
        public Window Window => window ?? (window = new Window(Context));

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            IsShowing = true;
            lock (Host.Overlays) Host.Overlays.Add(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>From another thread the dismissal is posted to the main thread, as on Android.</summary>
        public virtual void Dismiss()
        {
            if (!Host.IsMainThread) { Host.Post(Dismiss); return; }
            if (!IsShowing) return;
            IsShowing = false;
            lock (Host.Overlays) Host.Overlays.Remove(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            if (!IsShowing) return;
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>Back on a shown dialog cancels it, when it may be cancelled.</summary>
        public virtual void OnBackPressed() { if (cancelable) Cancel(); }

        protected static void Line(StringBuilder sb, int depth, string text) { sb.Append(' ', depth * 2).AppendLine(text); }

        public virtual void Describe(StringBuilder sb, int depth)
        {
            Line(sb, depth, "[dialog]" + (string.IsNullOrEmpty(title) ? "" : " " + title));
            content?.Describe(sb, depth + 1);
        }

        /// <summary>Presses what shows this text in its view.</summary>
        public virtual bool Press(string text) { return content != null && content.Press(text); }
        View IScreenPart.Content => content;
    }

    public partial class AlertDialog : Dialog
    {
        protected string message;
        readonly SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>>();
        protected internal AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) { this.message = message; }
        public void SetView(View view) { content = view; }
        /// <summary>
        /// The four spacing values are ignored here, unlike Android, where they set the space
        /// around the custom view.
        /// </summary>
        public void SetView(View view, int viewSpacingLeft, int viewSpacingTop, int viewSpacingRight, int viewSpacingBottom) { content = view; }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) { buttons[whichButton] = Tuple.Create(text, handler); }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { SetButton(DialogInterface.ButtonPositive, text, handler); }
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) { SetButton(DialogInterface.ButtonNegative, text, handler); }

        public override void Describe(StringBuilder sb, int depth)
        {
            Line(sb, depth, "[dialog]" + (string.IsNullOrEmpty(title) ? "" : " " + title));
            if (!string.IsNullOrEmpty(message)) Line(sb, depth + 1, message);
            content?.Describe(sb, depth + 1);
            // Negative, neutral, positive: the order Android lays them out in.
            if (buttons.Count > 0) Line(sb, depth + 1, string.Join(" ", buttons.Select(b => "[" + b.Value.Item1 + "]")));
        }

        /// <summary>A button runs its handler and closes the dialog; else what shows the text in its view is pressed.</summary>
        public override bool Press(string text)
        {
            foreach (var b in buttons)
                if (Same(b.Value.Item1, text)) { b.Value.Item2?.Invoke(this, new DialogClickEventArgs(b.Key)); Dismiss(); return true; }
            return base.Press(text);
        }

        static bool Same(string a, string b) { return string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase); }

        public partial class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { Context = context; dialog = new AlertDialog(context); }
            public Context Context { get; }

            string Text(int resId) { return Context.Resources.GetString(resId); }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetTitle(int titleId) { return SetTitle(Text(titleId)); }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetMessage(int messageId) { return SetMessage(Text(messageId)); }
            public Builder SetView(View view) { dialog.SetView(view); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(DialogInterface.ButtonPositive, text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetPositiveButton(Text(textId), handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(DialogInterface.ButtonNegative, text, handler); return this; }
            /// <summary>
            /// This stub returns the one dialog made in the constructor, so every Create and Show
            /// call gives the same object, and later setter calls still change it. Android's
            /// Builder makes a new AlertDialog on each Create.
            /// </summary>
            public AlertDialog Create() { return dialog; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public enum ProgressDialogStyle { Horizontal = 1 }

    public partial class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        public static ProgressDialog Show(Context context, string title, string message) { return Show(context, title, message, false, false); }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) { return Show(context, title, message, indeterminate, false); }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = new ProgressDialog(context) { Indeterminate = indeterminate };
            d.SetTitle(title);
            d.SetMessage(message);
            d.SetCancelable(cancelable);
            d.Show();
            return d;
        }

        public bool Indeterminate { get; set; }
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
        /// <summary>
        /// Nothing in this stub sets the style, so it stays 0 and the progress count never appears
        /// in the description. Android changes it through SetProgressStyle.
        /// </summary>
        ProgressDialogStyle Style;

        public override void Describe(StringBuilder sb, int depth)
        {
            Line(sb, depth, "[progress]" + (string.IsNullOrEmpty(title) ? "" : " " + title) + (string.IsNullOrEmpty(message) ? "" : " " + message)
                + (Style == ProgressDialogStyle.Horizontal ? " " + Progress + "/" + Max : ""));
        }
    }

    /// <summary>The date picker dialog: the date it shows; `button OK` sets it.</summary>
    public partial class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            SetButton(DialogInterface.ButtonPositive, "OK", (s, e) => callBack?.Invoke(this, new DateSetEventArgs(Date)));
            SetButton(DialogInterface.ButtonNegative, "Cancel", null);
        }
        public DateTime Date { get; set; }
        public override void Describe(StringBuilder sb, int depth) { Line(sb, depth, "[date] " + Date.ToString("yyyy-MM-dd") + " [Cancel] [OK]"); }

        public partial class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
        }
    }

    /// <summary>The time picker dialog: the time it shows; `button OK` sets it.</summary>
    public partial class TimePickerDialog : AlertDialog
    {
        /// <summary>
        /// is24HourView is ignored, and Describe always writes the hour as 0 to 23. Android shows a
        /// 12-hour clock with AM and PM when it is false.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            HourOfDay = hourOfDay; Minute = minute;
            SetButton(DialogInterface.ButtonPositive, "OK", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(HourOfDay, Minute)));
            SetButton(DialogInterface.ButtonNegative, "Cancel", null);
        }
        public int HourOfDay { get; set; }
        public int Minute { get; set; }
        public override void Describe(StringBuilder sb, int depth) { Line(sb, depth, "[time] " + HourOfDay + ":" + Minute.ToString("00") + " [Cancel] [OK]"); }

        public partial class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}
