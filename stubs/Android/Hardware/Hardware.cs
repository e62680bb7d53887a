// Stand-in for Android.Hardware, Android.Hardware.Camera2: the app imports them and calls nothing of them; one class keeps each namespace in the assembly.

namespace Android.Hardware
{
    public partial class SensorManager : Java.Lang.Object { }
}

namespace Android.Hardware.Camera2
{
    public partial class CameraManager : Java.Lang.Object { }
}
