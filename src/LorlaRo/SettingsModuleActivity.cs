/*
 * Sets up a settings screen that fades in its root layout and builds a list of Language objects
 * from the first entry of the client settings JSON. OnCreate loads application data through Utils,
 * inflates the layout and reads each "languages" element, and any missing field keeps the Language
 * default. OnNewIntent replays the fade and reloads the data when the running activity receives a
 * new intent. OnDestroy walks the view tree to release drawables and child views. Exceptions in
 * these steps are passed to Utils.writeToDeviceLog instead of propagating.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;

using Android.Graphics;
using Android.Graphics.Drawables;

using Android.OS;
using Android.Text;
using Android.Util;

using Android.Views;
using Android.Views.Animations;

using Android.Widget;

using Java.Net;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



namespace TalraFen
{
	[Activity(Label = "SettingsModuleActivity", HardwareAccelerated = true, Theme = "@style/noAnimTheme")]
	public class SettingsModuleActivity : BaseActivity
	{
		/// <summary>
		/// Root layout is kept so OnNewIntent can restart the fade and OnDestroy can unbind the
		/// tree; it stays null if OnCreate threw before FindViewById.
		/// </summary>
		LinearLayout bgLayout;

		List<Language> languagesList;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			try {

				Utils.loadApplicationData ();

				SetContentView (Resource.Layout.settings_module);

				bgLayout = FindViewById<LinearLayout> (Resource.Id.mainLayout);


				Animation settingsActivityBackgroundAnimation = AnimationUtils.LoadAnimation (this, Resource.Animation.FadeIn);
				bgLayout.Animation = settingsActivityBackgroundAnimation;
				bgLayout.StartAnimation (settingsActivityBackgroundAnimation);

				// Each level is checked so that a client configuration lacking "settings" or
				// "languages" leaves languagesList null instead of throwing.
				if (Utils.clientSettingsJsonObject != null && Utils.clientSettingsJsonObject ["settings"] != null && Utils.clientSettingsJsonObject ["settings"].HasValues && Utils.clientSettingsJsonObject ["settings"] [0] ["languages"] != null) {
					languagesList = new List<Language> ();

					JToken langJsonArray = Utils.clientSettingsJsonObject ["settings"] [0] ["languages"];

					// Only the first element of "settings" is read, and each element of its
					// "languages" array becomes one Language, in array order.
					foreach (JToken lang in langJsonArray) {
						Language l = new Language ();
						if (lang ["id"] != null) {
							int id;
							// A missing "id" leaves the default 1, but a present value that does
							// not parse sets Id to 0, since TryParse writes 0 on failure.
							Int32.TryParse (lang ["id"].ToString (), out id);
							l.Id = id;
						}

						if (lang ["name"] != null) {
							l.Name = lang ["name"].ToString ();
						}

						if (lang ["shortName"] != null) {
							l.ShortName = lang ["shortName"].ToString ();
						}

						languagesList.Add (l);
					}
				}

				if (languagesList != null && languagesList.Count > 0) {

				}
			} catch (Exception e) {

				Utils.writeToDeviceLog (e);

			}
		}

		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);

			try {

				// Replaces the activity's Intent so later reads of Intent see the new one rather
				// than the one the activity was started with.
				Intent = intent;

				Animation settingsActivityBackgroundAnimation = AnimationUtils.LoadAnimation (this, Resource.Animation.FadeIn);
				bgLayout.Animation = settingsActivityBackgroundAnimation;
				bgLayout.StartAnimation (settingsActivityBackgroundAnimation);

				Utils.loadApplicationData ();

				GC.Collect ();

			} catch (Exception e) {

				Utils.writeToDeviceLog (e);

			}


		}

		protected override void OnPause ()
		{
			base.OnPause ();

		}

		protected override void OnStop ()
		{
			base.OnStop ();

			GC.Collect ();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();

			try {

				if (bgLayout != null) {
					unbindDrawables (bgLayout);
				}

				GC.Collect ();

			} catch (Exception e) {

				Utils.writeToDeviceLog (e);

			}

		}

		/// <summary>
		/// Works depth-first: it clears the background's callback so the drawable no longer refers
		/// to the view, recurses into each child and disposes its managed wrapper, then empties the
		/// group; a group whose RemoveAllViews throws UnsupportedOperationException keeps its
		/// children.
		/// </summary>
		private void unbindDrawables (View rootView)
		{

			try {

				if (rootView.Background != null) {
					rootView.Background.SetCallback (null);
				}
				if (rootView is ViewGroup) {
					for (int i = 0; i < ((ViewGroup)rootView).ChildCount; i++) {
						unbindDrawables (((ViewGroup)rootView).GetChildAt (i));
						((ViewGroup)rootView).GetChildAt (i).Dispose ();
					}
					try {
						((ViewGroup)rootView).RemoveAllViews ();
					} catch (Java.Lang.UnsupportedOperationException) {
					}
				}

			} catch (Exception e) {

				Utils.writeToDeviceLog (e);

			}

		}
	}

	public class Language
	{

		/// <summary>
		/// These defaults remain when a JSON element lacks the matching key.
		/// </summary>
		int id = 1;
		string name = string.Empty;
		string shortName = string.Empty;

		public Language ()
		{
		}

		public int Id {

			get { return this.id;  }
			set { this.id = value; }


		}

		public string Name {

			get { return this.name;  }
			set { this.name = value; }


		}

		public string ShortName {

			get { return this.shortName;  }
			set { this.shortName = value; }


		}

	}


}
