// Stand-in for Android.Graphics.Pdf: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Android.Graphics.Pdf
{
    public partial class PdfDocument : Java.Lang.Object { }
}
