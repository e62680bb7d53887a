// Stand-in for Org.Json: the app imports it and calls nothing of it; one class keeps the namespace in the assembly.

namespace Org.Json
{
    public partial class JSONObject : Java.Lang.Object { }
}
