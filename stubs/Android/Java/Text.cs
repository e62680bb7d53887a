// Stand-in for Java.Text: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.
namespace Java.Text
{
    public partial class SimpleDateFormat : Java.Lang.Object { }
}
