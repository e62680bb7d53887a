// Stand-in for Android.Telephony: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Telephony
{
    public partial class SmsManager : Java.Lang.Object { }
}
