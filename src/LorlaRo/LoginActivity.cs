/*
 * Runs the sign-in screen, which leads to LanguageSetupActivity in one of two ways: directly
 * through the registration layout, or through a Facebook login that starts after a consent dialog
 * and passes the fetched profile fields on as intent extras. Session changes reach
 * OnSessionStateChange through MyStatusCallback, and fetched users arrive through
 * MyUserInfoChangedCallback. Both paths end in UpdateUI, which starts the next activity once there
 * is an open session and a user. UiLifecycleHelper receives each lifecycle call, so OnCreate must
 * create it before OnResume, OnPause, OnActivityResult or OnDestroy use it. The same file also
 * holds a pager adapter and a fragment that show stored images full screen, one page per file
 * name, with a "n / total" counter.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Xamarin.FacebookBinding;
using Xamarin.FacebookBinding.Widget;
using Xamarin.FacebookBinding.Model;
using Java.Security;
using Android.Content.PM;
using Android.Support.V4.App;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace TalraFen
{
	[Activity(Label = "Your Store", Theme = "@style/noAnimTheme", HardwareAccelerated = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class LoginActivity : BaseFragmentActivity
	{
		LinearLayout bgLayout;

		RelativeLayout regNortaLixLayout;
		LoginButton loginButton;

		/// <summary>
		/// Restored in OnCreate from the saved bundle; set back to NONE by HandlePendingAction, or
		/// when the SDK reports a cancelled or refused authorization.
		/// </summary>
		PendingAction pendingAction;

		/// <summary>
		/// This instance initializer reads the static packageName, which is already set because
		/// static initializers run before the first instance is built.
		/// </summary>
		readonly string PENDING_ACTION_BUNDLE_KEY = packageName + ":PendingAction";

		/// <summary>
		/// Set only by MyUserInfoChangedCallback; while it is null, UpdateUI never leaves this
		/// screen.
		/// </summary>
		IGraphUser user = null;

		/// <summary>
		/// Filled in UpdateUI, and a field is overwritten only when its graph property is non-null,
		/// so a missing property leaves the earlier value (null on the first pass).
		/// </summary>
		string profileName;
		string profileGender;
		string profileMail;
		string profileLocation;
		string profileCountry;

		Button loginWithFb;

		static readonly string[] ExtendedPermissions = new string[] {
			"email, user_location, publish_actions, manage_pages, public_profile"
		};

		static string packageName = Utils.GetAppPackageName();

		/// <summary>
		/// Texts for the no-internet dialog and the consent dialog's cancel button, chosen in
		/// OnCreate from the requested language.
		/// </summary>
		private String msgtitle = String.Empty;
		private String msgmsg = String.Empty;
		private String msgnegative = String.Empty;

		UiLifecycleHelper uiHelper;
		Session.IStatusCallback callback;

		/// <summary>
		/// The status callback is created here, ahead of OnCreate, because UiLifecycleHelper needs
		/// it when it is built.
		/// </summary>
		public LoginActivity ()
		{
			callback = new MyStatusCallback (this);
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			try
			{

				// "it" selects the Italian texts; any other value, including a missing extra
				// (null), selects English.
				string currentLanguage = Intent.GetStringExtra ("currentLanguage");

				if (currentLanguage == "it") {
					msgtitle = "Attenzione!";
					msgmsg = "Nessun accesso a internet.";
					msgnegative = "Esci";

				}
				else
				{
					msgtitle = "Warning!";
					msgmsg = "No access to the internet.";
					msgnegative = "Cancel";
				}

				uiHelper = new UiLifecycleHelper (this, callback);
				uiHelper.OnCreate (bundle);
				
				
				// The bundle is null on a first launch. A saved name that is not a PendingAction
				// member makes Enum.Parse throw; the outer catch then logs it and the rest of the
				// setup, including the click handlers, does not run.
				if (bundle != null) {
					
					String name = bundle.GetString (PENDING_ACTION_BUNDLE_KEY);
					
					if (!string.IsNullOrEmpty (name)) {
						pendingAction = (PendingAction)Enum.Parse(typeof(PendingAction), name);
					}
					
				}
				
				SetContentView (Resource.Layout.login);
				
				//hash key generation

				string packageName = ApplicationContextProvider.getContext ().PackageName;

				// For each signing certificate, takes the SHA digest and writes it Base64-encoded
				// to the console; nothing else in this method uses the result.
				PackageInfo info = ApplicationContextProvider.getContext().PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Signatures);

				foreach (var signature in info.Signatures)
				{
					MessageDigest md = MessageDigest.GetInstance("SHA");
					md.Update(signature.ToByteArray());
					System.Console.WriteLine("KeyHash: " + Base64.EncodeToString(md.Digest(), Base64Flags.Default));
				}
				
				bgLayout = FindViewById<LinearLayout> (Resource.Id.loginLayout);
				regNortaLixLayout = FindViewById<RelativeLayout> (Resource.Id.regNortaLixLayout);
				// The SDK LoginButton is never clicked by the user here. Its drawable is removed,
				// and it is fired through PerformClick from the loginWithFb handler.
				loginButton = (LoginButton)FindViewById (Resource.Id.login_button);
				loginWithFb = FindViewById<Button> (Resource.Id.loginWithFacebook);
				
				TextView fbLoginHiddenButton = FindViewById<TextView>(Resource.Id.fbLoginHiddenButton);
				
				loginButton.SetCompoundDrawablesWithIntrinsicBounds (0, 0, 0, 0);
				
				regNortaLixLayout.Click += OnRegConNortaLixClick;

				// The internet check comes first, then the consent dialog. Only its positive
				// button starts the Facebook login.
				loginWithFb.Click += (sender, e) => {

					if(!Utils.testForInternet()){
						Utils.displayMessage(msgtitle, msgmsg, this);
					}else{

						AlertDialog.Builder builder = new AlertDialog.Builder (this);

						if(currentLanguage == "it"){
							builder.SetMessage ("NORTALIX! recupererà i dati del tuo Account FACEBOOK (nome, mail, telefono, indirizzo) per completare la registrazione");
						}else{
							builder.SetMessage ("NORTALIX! App will retrieve your FACEBOOK Account Data (name, mail, phone, address) to complete the registration");
						}

						builder.SetPositiveButton("OK", (sender1, args) => {

							// The permissions and the user-info callback must be set before
							// PerformClick, so that the login asks for them and the fetched user
							// reaches MyUserInfoChangedCallback.
							loginButton.SetReadPermissions(ExtendedPermissions);

							loginButton.UserInfoChangedCallback = new MyUserInfoChangedCallback(this);

							loginButton.PerformClick();


							// This replaces the helper from OnCreate with a new one built from the
							// same callback and the bundle captured by this lambda; the later
							// lifecycle overrides call the new helper.
							uiHelper = new UiLifecycleHelper(this, callback);
							uiHelper.OnCreate(bundle);
						});

						builder.SetNegativeButton(msgnegative, (sender2, args) => {

						});

						builder.Show ();
					}
				};

			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}

		}

		/// <summary>
		/// The registration path clears all four share flags and opens LanguageSetupActivity with
		/// ClearTop and no profile extras, whereas the Facebook path in UpdateUI sets them all to
		/// true.
		/// </summary>
		private void OnRegConNortaLixClick(object sender, EventArgs e)
		{
			try
			{
				if(!Utils.testForInternet()){
					Utils.displayMessage(msgtitle, msgmsg, this);
				}else{
					Utils.setshareFacebook(false, false, false, false);
					Intent intent = new Intent(this, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.ClearTop);
					StartActivity(intent);
				}

			}
			catch(Exception ex)
			{
				Utils.writeToDeviceLog (ex);
			}


		}

		/// <summary>
		/// UpdateUI runs on each resume, so returning with an open session and a fetched user moves
		/// on at once.
		/// </summary>
		protected override void OnResume () {
			base.OnResume ();
			uiHelper.OnResume ();

			UpdateUI ();
		}

		/// <summary>
		/// Passes the result on, with the result code cast to int, so the SDK can finish the login
		/// that PerformClick started.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			uiHelper.OnActivityResult (requestCode, (int)resultCode, data);
		}

		protected override void OnPause () {
			base.OnPause ();
			uiHelper.OnPause ();
		}

		protected override void OnDestroy () {
			base.OnDestroy ();
			uiHelper.OnDestroy ();
		}

		/// <summary>
		/// Keeps a reference to the activity. The steps run in order: store the user, run UpdateUI
		/// (which may start LanguageSetupActivity), then clear the pending action.
		/// </summary>
		private class MyUserInfoChangedCallback : Java.Lang.Object, LoginButton.IUserInfoChangedCallback
		{   
			LoginActivity owner;
			public MyUserInfoChangedCallback(LoginActivity owner) { this.owner = owner; }

			public void OnUserInfoFetched(IGraphUser user) 
			{ 
				owner.user = user;
				owner.UpdateUI();
				owner.HandlePendingAction();
			}  
		}

		/// <summary>
		/// Moves on only when the active session is open and a user has been fetched. For example,
		/// if the session opens before the user arrives, nothing happens until the next call made
		/// by MyUserInfoChangedCallback.
		/// </summary>
		void UpdateUI ()
		{
			try
			{
				Session session = Session.ActiveSession;

				bool enableButtons = (session != null && session.IsOpened);

				if (enableButtons && user != null) {

					profileName = user.Name;

					// The profile id goes into the Graph picture path with type=large; for id 42,
					// the path segment becomes "/42/picture?type=large".
					string image64 = "http://graph.facebook.com/" +  ((IGraphObject)user).GetProperty("id") + "/picture?type=large" ;
					Utils.SaveUrlProfilImage(image64);

					if (((IGraphObject)user).GetProperty("email") != null) {
						profileMail = ((IGraphObject)user).GetProperty("email").ToString();
					}
					if (((IGraphObject)user).GetProperty("gender") != null) {
						profileGender = ((IGraphObject)user).GetProperty("gender").ToString();
					}
					if (((IGraphObject)user).GetProperty("location") != null) {
						profileLocation = ((IGraphObject)user).GetProperty("location").ToString();
					}

					if (((IGraphObject)user).GetProperty("locale") != null) {
						profileCountry = ((IGraphObject)user).GetProperty("locale").ToString();
					}

					// The whole user object is passed as its ToString text under "userFb".
					string profileUser = user.ToString();

					Intent intent = new Intent(this, typeof(LanguageSetupActivity));
					intent.SetFlags(ActivityFlags.ClearTop);
					intent.PutExtra("name", profileName);
					intent.PutExtra("gender", profileGender);
					intent.PutExtra("email", profileMail);
					intent.PutExtra("location", profileLocation);
					intent.PutExtra("country", profileCountry);
					intent.PutExtra("userFb", profileUser);

					// Sets the four share flags and the global loginWithFb flag before the
					// activity starts, so that LanguageSetupActivity reads them already set.
					Utils.setshareFacebook(true, true, true, true);
					Utils.loginWithFb = true;
					StartActivity(intent);
				}	

				// After a failed login the active session is reopened only from a cached token,
				// without showing the login UI, with the same callback.
				if (session.State == SessionState.ClosedLoginFailed) {
					// when login fails, it opens the session 
					try {
						// This uses the static packageName field, while OnCreate's key-hash loop
						// uses a local read from ApplicationContextProvider.
						PackageInfo info = this.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Signatures);
						foreach (var signature in info.Signatures) {
							MessageDigest md = MessageDigest.GetInstance("SHA");
							md.Update(signature.ToByteArray());
							Console.WriteLine("KeyHash:", Base64.EncodeToString(md.Digest(), Base64Flags.Default));
						}
						Session.OpenActiveSession(this, false, callback);
					} catch (PackageManager.NameNotFoundException e) {  
					} catch (NoSuchAlgorithmException e) {
					}
				}

			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}

		}

		/// <summary>
		/// Resets pendingAction to NONE, so any pending action is consumed at most once.
		/// </summary>
		void HandlePendingAction ()
		{

			PendingAction previouslyPendingAction = pendingAction;

			pendingAction = PendingAction.NONE;

		}

		/// <summary>
		/// On a cancellation or authorization exception while an action is pending, shows a dialog
		/// and drops the action. When the token is updated, it handles the pending action instead.
		/// In every case, UpdateUI runs at the end.
		/// </summary>
		void OnSessionStateChange (Session session, SessionState state, Exception exception)
		{
			try{

				if (pendingAction != PendingAction.NONE &&
					(exception is FacebookOperationCanceledException ||
						exception is FacebookAuthorizationException)) {

					new AlertDialog.Builder(this)
					.SetTitle(Resource.String.cancelled)
					.SetMessage(Resource.String.permission_not_granted)
					.SetPositiveButton(Resource.String.ok, (sender, e) => {})
					.Show();

					pendingAction = PendingAction.NONE;

				} else if (state == SessionState.OpenedTokenUpdated) {
					HandlePendingAction();
				}

				UpdateUI();

			}catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}

		}

		/// <summary>
		/// Adapts the SDK's status interface to the activity; each call goes straight to
		/// OnSessionStateChange.
		/// </summary>
		private class MyStatusCallback : Java.Lang.Object, Session.IStatusCallback
		{
			LoginActivity owner;
			public MyStatusCallback(LoginActivity owner) { this.owner = owner; }

			public void Call(Session session, SessionState state, Java.Lang.Exception exception) 
			{ 
				owner.OnSessionStateChange(session, state, exception);
			}
		}

	}

	//______________________________________________ Full Screen Gallery Mechanism


	public class ReqRepImageInfo : ImageInfo{
		private string answerId;

		public ReqRepImageInfo(){

		}

		public string AnswerId {
			get {
				return answerId;
			}
			set {
				answerId = value;
			}
		}
	}

	/// <summary>
	/// There is one page per image name, and each page is a new fragment built by newInstance with
	/// its position.
	/// </summary>
	class FullScreenGaleryPagerAdapter : FragmentStatePagerAdapter {
		// Store all the images name(List of string)
		List<String> imagesNames;
		string moduleType;

		public FullScreenGaleryPagerAdapter (FragmentManager fm, List<String> imagesNames, string moduleType): base (fm){
			this.imagesNames = imagesNames;
			this.moduleType = moduleType;
		}

		public override int Count{
			get{
				int count = imagesNames.Count;

				return count;
			}
		}

		public override Fragment GetItem (int p0){

			var fragment = FullScreenGalleryFragment.newInstance (p0, imagesNames, moduleType);

			return fragment;
		}
	}

	/// <summary>
	/// Shows one image, scaled to the screen width, with a 1-based position counter.
	/// </summary>
	public class FullScreenGalleryFragment : Fragment{
		static string IMAGE_DATA_EXTRA = "resId";
		private int mImageNum;
		static List<String> imagesNames ;
		ImageView imageView;
		private static string moduleType;

		public FullScreenGalleryFragment (){
			
		}

		/// <summary>
		/// The list and module type go into static fields shared by every instance, so the last
		/// call decides what all fragments show. The list and module type are also kept in Arguments.
		/// </summary>
		public static FullScreenGalleryFragment newInstance(int imageNum, List<string> imagesList, string mdlType){
			var f = new FullScreenGalleryFragment();
			try{
				// Supply num input as an argument
				Bundle args = new Bundle();

				args.PutInt(IMAGE_DATA_EXTRA, imageNum);
				args.PutStringArrayList("imagesNames", imagesList);
				args.PutString("moduleType", mdlType);
				imagesNames = imagesList;

				moduleType = mdlType;

				f.Arguments = args;
			}catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}
			return f;
		}

		/// <summary>
		/// Without Arguments, mImageNum is -1. When the arguments hold a list, it replaces the
		/// static list and module type, so a fragment recreated by the system gets its own data
		/// back.
		/// </summary>
		public override void OnCreate (Bundle savedInstanceState){
			try{
				// Retrieve arguments passed by newInstance method
				base.OnCreate(savedInstanceState);
				mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
				if (Arguments != null && Arguments.GetStringArrayList("imagesNames") != null) {
					imagesNames = new List<String>(Arguments.GetStringArrayList("imagesNames"));
					moduleType = Arguments.GetString("moduleType");
				}
			}catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState){
			View view = inflater.Inflate(Resource.Layout.image_detail_fragment, container, false);

			try{
				imageView = view.FindViewById<ImageView>(Resource.Id.imageDetail);

				TextView counter = view.FindViewById<TextView>(Resource.Id.positionTransition);

				TextView divider = view.FindViewById<TextView>(Resource.Id.divider);

				// The position is shown 1-based: page index 0 of 5 names shows "1" and " / 5".
				divider.Text = " / " + imagesNames.Count.ToString();
				counter.Text = (mImageNum + 1).ToString();
			}catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}


			return view;
		}

		public override void OnActivityCreated (Bundle savedInstanceState){
			try{
				base.OnActivityCreated(savedInstanceState);

				string imageFolderPath = string.Empty;

				// "content" and any type not listed leave the folder empty, so the path becomes
				// "/" followed by the name.
				switch(moduleType){
				case "page": imageFolderPath = Consts.PAGE_MODULE_IMG_PATH;break;
				case "news" : imageFolderPath = Consts.NEWS_MODULE_IMG_PATH;break;
				case "events": imageFolderPath = Consts.EVENTS_MODULE_IMG_PATH;break;
				case "photos": imageFolderPath = Consts.PHOTO_MODULE_IMG_PATH;break;
				case "simple-catalog": imageFolderPath = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH;break;
				case "order-catalog": imageFolderPath = Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH;break;
				case "content": imageFolderPath = string.Empty;break;
				case "request": imageFolderPath = Consts.REQUESTS_MODULE_IMG_PATH;break;
				case "report": imageFolderPath = Consts.REPORTS_MODULE_IMG_PATH;break;
					
				}

				BitmapFactory.Options options = new BitmapFactory.Options();
				// A bounds-only decode reads the image's width and height without allocating its
				// pixels.
				options.InJustDecodeBounds = true;
				BitmapFactory.DecodeFile (imageFolderPath + "/" + imagesNames[mImageNum], options);

				int screenWidth = (int)Utils.getScreenWidth(Activity) ;

				// Decoding is skipped unless both the screen width and the height from
				// Utils.getNewImageSize are positive, which leaves the ImageView empty.
				int newHeight = Utils.getNewImageSize (options.OutWidth, options.OutHeight, screenWidth);

				if (screenWidth > 0 && newHeight > 0) {
					// Both sizes are converted with Utils.fromDpToPx before the sampled decode of
					// the same file that the bounds pass read.
					using (Bitmap scaledBitmap = Utils.decodeSampledBitmapFromFile (imageFolderPath + "/" + imagesNames [mImageNum], Utils.fromDpToPx (screenWidth), Utils.fromDpToPx (newHeight))) {
						imageView.SetImageBitmap (scaledBitmap);
					}
				}

			}catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}
		}

		/// <summary>
		/// Drops the ImageView reference and requests a garbage collection when the view goes away.
		/// </summary>
		public override void OnDestroyView(){
			try{
				base.OnDestroyView ();

				if (imageView != null) {
					imageView = null;
				}

				System.GC.Collect ();
			}catch(Exception e)
			{
				Utils.writeToDeviceLog (e);
			}
		}
	}
}
