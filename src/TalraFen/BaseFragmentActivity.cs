using System;
using Android.Content;
using Android.Provider;
using Android.Support.V4.App;

namespace TalraFen
{
	/// <summary>
	/// Base of the app's screens that hold pagers, maps or fragments (support FragmentActivity).
	/// </summary>
	public class BaseFragmentActivity : FragmentActivity
	{
		/// <summary>
		/// Asks for a picture from the gallery or the camera, as the chat screen does: the camera writes to
		/// App._file, in a "nortalix" folder of the public Pictures directory. The answer reaches
		/// OnActivityResult with request code 0.
		/// </summary>
		protected void startPhotoChooser()
		{
			App._dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "nortalix");
			if (!App._dir.Exists())
			{
				App._dir.Mkdirs();
			}
			Intent gallery = new Intent();
			gallery.SetType("image/*");
			gallery.SetAction(Intent.ActionGetContent);
			Intent camera = new Intent(MediaStore.ActionImageCapture);
			App._file = new Java.IO.File(App._dir, String.Format("myPhoto_{0}.jpg", Guid.NewGuid()));
			camera.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));
			Intent chooserIntent = Intent.CreateChooser(gallery, "Select photo");
			chooserIntent.PutExtra(Intent.ExtraInitialIntents, new Intent[] { camera });
			StartActivityForResult(chooserIntent, 0);
		}
	}
}
