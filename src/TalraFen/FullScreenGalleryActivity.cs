/*
 * Shows a swipeable full-screen gallery of the images named in the launching Intent. OnCreate
 * reads an XML-serialized list of file strings, a module type and a start index, gives them to a
 * pager adapter and opens at that page. Tapping the close image finishes the activity, and
 * exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;

namespace TalraFen
{

	[Android.App.Activity(Label = "FullScreenGalleryActivity")]
	public class FullScreenGalleryActivity : BaseFragmentActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			try {               
				base.OnCreate(bundle);

				SetContentView(Resource.Layout.FullScreenGallery);

				//get data
				var moduleType = Intent.GetStringExtra("moduleType");
				var imagesList = Intent.GetStringExtra("imagesList");
				var currentItm = Intent.GetIntExtra("currentItm", 0);//default the first image

				List<string> files = new List<string>();
				// A null or empty extra leaves files as an empty list, so the adapter always gets
				// a list and simply has no pages.
				if (!string.IsNullOrEmpty(imagesList))
				{
					files = Utils.XmlDeserializeFromString<List<string>>(imagesList);                
				}   

				ImageView btnCloseGallery = FindViewById<ImageView>(Resource.Id.imgClose);
				ViewPager viewPager = FindViewById<ViewPager>(Resource.Id.pager);
				viewPager.Adapter = new FullScreenGaleryPagerAdapter(SupportFragmentManager, files, moduleType);
				// The adapter is set first, so the start index refers to the loaded list.
				viewPager.CurrentItem = currentItm;
				btnCloseGallery.Click += OnImgCloseGalleryClick;
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}


		public void OnImgCloseGalleryClick(object sender, EventArgs e)
		{
			try {                
				Finish();
			} catch (Exception ex) {
				Utils.writeToDeviceLog (ex);
			}
		}
	}

}
