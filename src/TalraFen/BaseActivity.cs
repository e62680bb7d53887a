using Android.App;

namespace TalraFen
{
	/// <summary>
	/// Base of the app's plain screens (home page, news, events, basket, settings...).
	/// </summary>
	public class BaseActivity : Activity
	{
	}
}
