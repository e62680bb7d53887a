/*
 * Shows one row of up to three picture thumbnails from a shared list, one fragment per row, and
 * lets the user clear a picture from that row. newInstance stores the row number in the fragment's
 * arguments but puts the picture list, host context and module type in static fields, so every
 * instance reads whatever the most recent call stored. OnCreate reads the row number back,
 * OnCreateView decodes that row's pictures and wires each delete button to a list index, and
 * OnDelete1Click blanks that entry and asks the host activity to refresh its pager. ContactsList,
 * a plain contact record used by ListContactAdapter, also lives here.
 */
namespace TalraFen
{
	using System;
	using System.Collections.Generic;

	using Android.Graphics;
	using Android.OS;
	using Android.Support.V4.App;
	using Android.Views;
	using Android.Widget;

	public class ContentAddFragment : Fragment
	{
		/// <summary>
		/// Argument key under which the row number travels from newInstance to OnCreate.
		/// </summary>
		private static String IMAGE_DATA_EXTRA = "resId";

		/// <summary>
		/// Zero-based row index, or -1 when the fragment has no arguments.
		/// </summary>
		private int mImageNum;

		private ImageView imgLeft;
		private ImageView imgRight;
		private ImageView imgCenter;
		private ImageView PrevItem;
		private ImageView NextItem;

		/// <summary>
		/// Shared by all instances and replaced on each newInstance call; OnCreateView reads it and
		/// OnDelete1Click changes its entries.
		/// </summary>
		private static List<ContentPicture> images;
		/// <summary>
		/// Host activity, cast in OnDelete1Click to the type that matches adapterForModuleType.
		/// </summary>
		private static Android.Content.Context contex;

		public delegate void OnLeftSelect (string item);

		public delegate void OnRightSelect (string item);

		public event OnLeftSelect OnLeftSelectEvent;

		public event OnRightSelect OnRightSelectEvent;

		/// <summary>
		/// Chooses which activity type OnDelete1Click casts the context to before calling
		/// refreshPager.
		/// </summary>
		public static Utils.PhotosAdapterModuleType adapterForModuleType;

		public override void OnCreate (Bundle savedInstanceState)
		{
			try {
				base.OnCreate (savedInstanceState);
				mImageNum = Arguments != null ? Arguments.GetInt (IMAGE_DATA_EXTRA) : -1;
			} catch (Exception c) {
				Utils.writeToDeviceLog (c);
			}
		}

		/// <summary>
		/// The row number goes into the Bundle, which Android keeps with the fragment, while the
		/// list, context and module type go into statics; any failure is logged and the fragment is
		/// still returned.
		/// </summary>
		public static ContentAddFragment newInstance (int imageNum, Android.Content.Context _context, List<ContentPicture> imagesList, Utils.PhotosAdapterModuleType _adapterForModuleType)
		{
			var f = new ContentAddFragment ();

			try {
				var args = new Bundle ();
				args.PutInt (IMAGE_DATA_EXTRA, imageNum);
				images = imagesList;
				f.Arguments = args;
				contex = _context;
				adapterForModuleType = _adapterForModuleType;
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}

			return f;
		}

		/*OnLeftSelect*/
		private void OnLeftClick (string image)
		{
			OnLeftSelectEvent (image);
		}

		/*OnRightSelect*/
		private void OnRightClick (string image)
		{
			OnRightSelectEvent (image);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container,
		                                   Bundle savedInstanceState)
		{

			var v = inflater.Inflate (Resource.Layout.ContentAddcontent_layout, container, false);
			try {

				imgLeft = v.FindViewById<ImageView> (Resource.Id.imgLeftContentAdd);
				imgRight = v.FindViewById<ImageView> (Resource.Id.imgRightContentAdd);
				imgCenter = v.FindViewById<ImageView> (Resource.Id.imgCenterContentAdd);

				var btnDelete1 = v.FindViewById<ImageButton> (Resource.Id.btnDeleteImgLeftContentAdd);
				var btnDelete2 = v.FindViewById<ImageButton> (Resource.Id.btnDeleteImgCenterContentAdd);
				var btnDelete3 = v.FindViewById<ImageButton> (Resource.Id.btnDeleteImgRightContentAdd);

				var TVFrame = v.FindViewById<RelativeLayout> (Resource.Id.TVLeftFrameContentAdd);
				var TVFrame2 = v.FindViewById<RelativeLayout> (Resource.Id.TVCenterFrameContentAdd);
				var TVFrame3 = v.FindViewById<RelativeLayout> (Resource.Id.TVRightFrameContentAdd);

				// A third of the value from Utils.getScreenWidth, passed through Utils.fromDpToPx
				// as both the requested width and height of each decoded bitmap.
				int screenWidth = (int)(Utils.getScreenWidth (Activity) / 3);

				/*Is this the last row*/
				if (mImageNum == (images.Count - 1) / 3) {
					/* 
					 * Condition means TRUE if after divide there is remains 0.
					 * Example: 15 items / 3 per line = 5 lines
					*/
					if (images.Count % 3 == 0) {
						// Row mImageNum is the last one when it equals (Count - 1) / 3; with 15
						// pictures that is row 4, and a full last row takes indices Count - 3 to
						// Count - 1, here 12, 13 and 14.
						var img = Utils.decodeSampledBitmapFromFile (images [images.Count - 3].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
						if (img != null) {
							imgLeft.SetImageBitmap (img);
						}

						// The index expression is evaluated when the button is clicked, not when
						// the handler is attached.
						btnDelete1.Click += (sender, e) => OnDelete1Click (images.Count - 3);

						var img2 = Utils.decodeSampledBitmapFromFile (images [images.Count - 2].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
						if (img2 != null) {
							imgCenter.SetImageBitmap (img2);
						}

						btnDelete2.Click += (sender, e) => OnDelete1Click (images.Count - 2);

						var img3 = Utils.decodeSampledBitmapFromFile (images [images.Count - 1].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
						if (img3 != null) {
							imgRight.SetImageBitmap (img3);
						}

						btnDelete3.Click += (sender, e) => OnDelete1Click (images.Count - 1);

						// Frames are made visible only for slots that received a picture; unused
						// frames keep the visibility the layout gives them.
						TVFrame.Visibility = ViewStates.Visible;
						TVFrame2.Visibility = ViewStates.Visible;
						TVFrame3.Visibility = ViewStates.Visible;
					}

					/* 
					 * Condition means TRUE if after divide there is 2.
					 * Example: 17 items / 3 per line = 5 lines 2 items
					*/
					else if (images.Count % 3 == 2) {
						// With 17 pictures the last row is 16 / 3 = 5 and holds indices 15 and 16
						// in the left and center slots, leaving the right slot untouched.
						var img = Utils.decodeSampledBitmapFromFile (images [images.Count - 2].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
						if (img != null) {
							imgLeft.SetImageBitmap (img);
						}

						btnDelete1.Click += (sender, e) => OnDelete1Click (images.Count - 2);

						var img2 = Utils.decodeSampledBitmapFromFile (images [images.Count - 1].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
						if (img2 != null) {
							imgCenter.SetImageBitmap (img2);
						}

						btnDelete2.Click += (sender, e) => OnDelete1Click (images.Count - 1);

						TVFrame.Visibility = ViewStates.Visible;
						TVFrame2.Visibility = ViewStates.Visible;
					}

					/* 
					 * Condition means TRUE if after divide there is 1.
					 * Example: 16 items / 3 per line = 5 lines 1 items
					*/
					else if (images.Count % 3 == 1) {
						// With 16 pictures the last row is 15 / 3 = 5 and holds only index 15, in
						// the left slot.
						TVFrame.Visibility = ViewStates.Visible;
						var img = Utils.decodeSampledBitmapFromFile (images [images.Count - 1].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
						if (img != null) {
							imgLeft.SetImageBitmap (img);
						}

						btnDelete1.Click += (sender, e) => OnDelete1Click (images.Count - 1);
					}
				} else {
					// Any row before the last is full, and row r covers indices 3r to 3r + 2,
					// written here as (r + 1) * 3 - 3 onwards; row 2 shows pictures 6, 7 and 8.
					var img = Utils.decodeSampledBitmapFromFile (images [(mImageNum + 1) * 3 - 3].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
					if (img != null) {
						imgLeft.SetImageBitmap (img);
					}

					btnDelete1.Click += (sender, e) => OnDelete1Click ((mImageNum + 1) * 3 - 3);

					var img2 = Utils.decodeSampledBitmapFromFile (images [(mImageNum + 1) * 3 - 2].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
					if (img2 != null) {
						imgCenter.SetImageBitmap (img2);
					}

					btnDelete2.Click += (sender, e) => OnDelete1Click ((mImageNum + 1) * 3 - 2);

					var img3 = Utils.decodeSampledBitmapFromFile (images [(mImageNum + 1) * 3 - 1].LocalName, Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (screenWidth));
					if (img3 != null) {
						imgRight.SetImageBitmap (img3);
					}

					btnDelete3.Click += (sender, e) => OnDelete1Click ((mImageNum + 1) * 3 - 1);

					TVFrame.Visibility = ViewStates.Visible;
					TVFrame2.Visibility = ViewStates.Visible;
					TVFrame3.Visibility = ViewStates.Visible;
				}


			} catch (Exception e) {
				// Failures are logged and the inflated view is still returned, possibly with some
				// slots empty.
				Utils.writeToDeviceLog (e);
			}
			return v;
		}

		/// <summary>
		/// Blanks the entry's LocalName instead of removing it, so the other pictures keep their
		/// indices, then calls refreshPager on the host activity that matches adapterForModuleType;
		/// a context of another type fails the cast and the exception is logged, and an unlisted
		/// module type refreshes nothing.
		/// </summary>
		private void OnDelete1Click (int index)
		{
			try {
				System.Console.WriteLine ("delete");
				images [index].LocalName = string.Empty;

				if (adapterForModuleType == Utils.PhotosAdapterModuleType.addContent) {
					((ContentAddActivity)contex).refreshPager ();
				} else if (adapterForModuleType == Utils.PhotosAdapterModuleType.request) {
					((RequestModuleContentActivity)contex).refreshPager ();
				} else if (adapterForModuleType == Utils.PhotosAdapterModuleType.report) {
					((ReportModuleContentActivity)contex).refreshPager ();
				} else if (adapterForModuleType == Utils.PhotosAdapterModuleType.reqRepChat) {
					((RequestReportChatActivity)contex).refreshPager ();
				}
			} catch (Exception exc) {
				Utils.writeToDeviceLog (exc);
			}
		}

		/// <summary>
		/// Runs after OnCreateView has assigned the image fields; center-crop scaling fills each
		/// view while keeping the bitmap's aspect ratio.
		/// </summary>
		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			try {
				base.OnActivityCreated (savedInstanceState);

				imgLeft.SetScaleType (ImageView.ScaleType.CenterCrop);
				imgRight.SetScaleType (ImageView.ScaleType.CenterCrop);
				imgCenter.SetScaleType (ImageView.ScaleType.CenterCrop);
			} catch (Exception e) {
				Utils.writeToDeviceLog (e);
			}
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
			GC.Collect ();
		}

		/// <summary>
		/// Drops the view references held in fields and requests a garbage collection.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();

			try {
				if (imgLeft != null) {
					imgLeft = null;
				}

				if (imgRight != null) {
					imgRight = null;
				}

				if (imgCenter != null) {
					imgCenter = null;
				}

				if (PrevItem != null) {
					PrevItem = null;
				}

				if (NextItem != null) {
					NextItem = null;
				}

				GC.Collect ();
			} catch (Exception exc) {
				Utils.writeToDeviceLog (exc);
			}

		}


	}

	/// <summary>
	/// Plain contact record shown by ListContactAdapter; CheckItem holds the row's checkbox state
	/// between redraws.
	/// </summary>
	public class ContactsList 
	{
		public ContactsList()
		{}

		public string Name { get; set; }

		public string Phone { get; set; }

		public string Mail { get; set; }

		public bool CheckItem { get; set; }
	}
}
