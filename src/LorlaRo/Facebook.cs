/*
 * Holds shared static file, directory and bitmap references, and names pending actions: none,
 * photo post, status update.
 */
using Android.Graphics;

namespace LorlaRo
{
	#region Code File Applicazione
	public static class App
	{
		public static Java.IO.File _file;
		public static Java.IO.File _dir;
		public static Bitmap bitmap;
	}
	#endregion

	#region Code File Main FB
	public enum PendingAction
	{
		NONE,
		POST_PHOTO,
		POST_STATUS_UPDATE
	}
    #endregion
}
