using System;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace TalraFen
{
	/// <summary>
	/// The app's Application: created by Android before any activity, service or receiver, it keeps
	/// the application context for the code that has no activity at hand (Utils, Consts).
	/// </summary>
	[Application]
	public class ApplicationContextProvider : Application
	{
		private static Context context;

		public ApplicationContextProvider(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public override void OnCreate()
		{
			base.OnCreate();
			context = ApplicationContext;
		}

		public static Context getContext()
		{
			return context;
		}
	}
}
