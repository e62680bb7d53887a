// Stand-in for Android.Content.BroadcastReceiver and the dialog interfaces of Android.Content.
using System;

namespace Android.Content
{
    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>No app handles the intent (the stand-in hands every intent with an action to another app).</summary>
    public partial class ActivityNotFoundException : Android.Util.AndroidException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public partial interface IDialogInterface : Android.Runtime.IJavaObject
    {
    }

    public static partial class DialogInterface
    {
        public const int ButtonPositive = -1, ButtonNegative = -2;
    }

    public partial interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public partial interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}
