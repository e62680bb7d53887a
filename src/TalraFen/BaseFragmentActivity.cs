using Android.Support.V4.App;

namespace TalraFen
{
	/// <summary>
	/// Base of the app's screens that hold pagers, maps or fragments (support FragmentActivity).
	/// </summary>
	public class BaseFragmentActivity : FragmentActivity
	{
	}
}
