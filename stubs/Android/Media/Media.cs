// Stand-in for Android.Media, Android.Media.Session, Android.Media.Effect: the app imports them and calls nothing of them; one class keeps each namespace in the assembly.

namespace Android.Media
{
    public partial class ExifInterface : Java.Lang.Object { }
}

namespace Android.Media.Session
{
    public partial class MediaSession : Java.Lang.Object { }
}

namespace Android.Media.Effect
{
    public partial class EffectContext : Java.Lang.Object { }
}
