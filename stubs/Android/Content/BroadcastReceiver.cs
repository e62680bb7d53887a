// Stand-in for Android.Content.BroadcastReceiver and the dialog interfaces of Android.Content.
using System;

namespace Android.Content
{
    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
        public int ResultCode { get; set; }
        public string ResultData { get; set; }
        public void AbortBroadcast() { }
    }

    /// <summary>No app handles the intent (the stand-in hands every intent with an action to another app).</summary>
    public partial class ActivityNotFoundException : Android.Util.AndroidException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public partial interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public static partial class DialogInterface
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public partial interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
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
