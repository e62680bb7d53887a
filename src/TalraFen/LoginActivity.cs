/*
 * Handles sign-in, either through a Facebook login driven by the layout's LoginButton or by going
 * straight to LanguageSetupActivity. OnCreate wires the views, picks Italian or English texts from
 * the currentLanguage extra, and attaches click handlers that first check for internet access. A
 * UiLifecycleHelper receives each lifecycle event, session changes reach OnSessionStateChange
 * through MyStatusCallback, and fetched profile data arrives through MyUserInfoChangedCallback.
 * Both paths end in UpdateUI, which starts LanguageSetupActivity with the profile fields as extras
 * once the session is open and a user is known.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Security;
using TalraFen;
using Xamarin.FacebookBinding;
using Xamarin.FacebookBinding.Model;
using Xamarin.FacebookBinding.Widget;


namespace TalraFen
{
    /// <summary>
    /// The screen is locked to portrait, so rotation does not recreate the activity and its
    /// Facebook helper.
    /// </summary>
    [Activity(Label = "Your Store", Theme = "@style/noAnimTheme", ScreenOrientation = ScreenOrientation.Portrait, HardwareAccelerated = true)]
    public class LoginActivity : BaseFragmentActivity
    {
        LinearLayout bgLayout;
        RelativeLayout regB2AppLayout;
        LoginButton loginButton;
        /// <summary>
        /// Handed to the login button as its read permissions just before the button is clicked
        /// programmatically.
        /// </summary>
        static readonly string[] ExtendedPermissions = { "email, user_location,  publish_actions, manage_pages, public_profile" };
        /// <summary>
        /// Assigned in the constructor as the package name plus ":PendingAction"; OnCreate reads
        /// the saved pending action from the bundle under this key.
        /// </summary>
        readonly string PENDING_ACTION_BUNDLE_KEY;
        PendingAction pendingAction;
        /// <summary>
        /// Static, so it is computed once per process and shared by every instance.
        /// </summary>
        static string packageName = Utils.GetAppPackageName();
        /// <summary>
        /// Set only by MyUserInfoChangedCallback; UpdateUI ignores the session until this is
        /// non-null.
        /// </summary>
        IGraphUser user;
        /// <summary>
        /// Filled by UpdateUI; a Graph property that is absent leaves the matching field at its
        /// previous value, null at first.
        /// </summary>
        string profileName, profileGender, profileMail, profileLocation, profileCountry;
        LinearLayout loginWithFb;
        /// <summary>
        /// No default, so msgtitle stays null unless the language is "it" or "en", while msgmsg and
        /// msgnegative already default to English.
        /// </summary>
        string msgtitle;
        string msgmsg = "No access to the internet.";
        string msgnegative = "Cancel";

        UiLifecycleHelper uiHelper;
        Session.IStatusCallback callback;
        /// <summary>
        /// Cached so the OK handler delegate is built once and reused by every later dialog.
        /// </summary>
        EventHandler<DialogClickEventArgs> createEvt;

        public LoginActivity()
        {
            PENDING_ACTION_BUNDLE_KEY = packageName + ":PendingAction";
            // The callback must exist before OnCreate passes it to UiLifecycleHelper.
            callback = new MyStatusCallback(this);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            try
            {
                string currentLanguage = Intent.GetStringExtra("currentLanguage");
                // The helper must be created before OnResume, OnPause, OnActivityResult and
                // OnDestroy forward to it.
                uiHelper = new UiLifecycleHelper(this, callback);
                uiHelper.OnCreate(bundle);

                if (bundle != null)
                {
                    string name = bundle.GetString(PENDING_ACTION_BUNDLE_KEY);
                    // Restores the pending action that was stored as its enum name.
                    pendingAction = (PendingAction)Enum.Parse(typeof(PendingAction), name);
                }

                SetContentView(Resource.Layout.LoginLayout);

                // Prints the Base64 SHA digest of each signing certificate, the key hash that
                // Facebook expects to be registered for the app.
                var info = ApplicationContextProvider.getContext().PackageManager.GetPackageInfo(ApplicationContextProvider.getContext().PackageName, PackageInfoFlags.Signatures);
                foreach (Android.Content.PM.Signature signature in info.Signatures)
                {
                    MessageDigest md = MessageDigest.GetInstance("SHA");
                    md.Update(signature.ToByteArray());
                    System.Console.WriteLine("KeyHash: " + Base64.EncodeToString(md.Digest(), Base64Flags.Default));
                }

                bgLayout = FindViewById<LinearLayout>(Resource.Id.bgLayout1);
                regB2AppLayout = FindViewById<RelativeLayout>(Resource.Id.RegConB2A);
                loginButton = (LoginButton)FindViewById(Resource.Id.LoginButton);
                loginWithFb = FindViewById<LinearLayout>(Resource.Id.LoginWithFb);
                TextView tv1 = FindViewById<TextView>(Resource.Id.textView1);
                TextView tv2 = FindViewById<TextView>(Resource.Id.textView2);
                // Removes any drawables from the login button.
                loginButton.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);

                tv1.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);
                tv2.SetTypeface(TypeFaces.getTypeface(this, Consts.appMainFont), TypefaceStyle.Normal);

                // Only "it" and "en" change the texts; any other value keeps the layout texts and
                // the English defaults.
                if (currentLanguage == "it")
                {
                    msgtitle = "Attenzione!";
                    msgmsg = "Nessun accesso a internet.";
                    msgnegative = "Esci";
                    tv1.Text = "Registrati con";
                    tv2.Text = "Registrati con";
                }
                else if (currentLanguage == "en")
                {
                    msgtitle = "Warning!";
                    msgmsg = "No access to the internet.";
                    msgnegative = "Cancel";
                    tv1.Text = "Login with";
                    tv2.Text = "Login with";
                }

                regB2AppLayout.Click += OnRegConB2AppClick;

                // The handler captures currentLanguage and the OnCreate bundle, which the OK
                // delegate reuses later.
                loginWithFb.Click += (object sender, EventArgs e) =>
                {
                    if (!Utils.testForInternet())
                    {
                        Utils.displayMessage(msgtitle, msgmsg, this);
                    }
                    else
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(this);

                        if (currentLanguage == "it")
                        {
                            builder.SetMessage("Shopio! recupererà i dati del tuo Account FACEBOOK (nome, mail, telefono, indirizzo) per completare la registrazione");
                        }
                        else if (currentLanguage == "en")
                        {
                            builder.SetMessage("Shopio! App will retrieve your FACEBOOK Account Data (name, mail, phone, address) to complete the registration");
                        }


                        // The OK handler sets the permissions and the user-info callback, clicks
                        // the login button to start the Facebook login, and then replaces uiHelper
                        // with a fresh one initialised from the original bundle.
                        builder.SetPositiveButton("OK", createEvt ?? (createEvt = delegate
                        {
                            loginButton.SetReadPermissions(ExtendedPermissions);
                            loginButton.UserInfoChangedCallback = new MyUserInfoChangedCallback(this);
                            loginButton.PerformClick();
                            uiHelper = new UiLifecycleHelper(this, callback);
                            uiHelper.OnCreate(bundle);
                        }));

                        builder.SetNegativeButton(msgnegative, delegate
                        {
                            // User cancelled the dialog
                        });

                        // Create and show the AlertDialog
                        builder.Show();

                    }
                };
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        /// <summary>
        /// Continues without Facebook: sharing flags are cleared, then LanguageSetupActivity opens
        /// with fromLogin set.
        /// </summary>
        private void OnRegConB2AppClick(object sender, EventArgs e)
        {
            try
            {
                if (!Utils.testForInternet())
                {
                    Utils.displayMessage(msgtitle, msgmsg, this);
                }
                else
                {
                    Utils.setshareFacebook(false, false, false, false);
                    Intent intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.PutExtra("fromLogin", true);
                    // ReorderToFront brings an existing LanguageSetupActivity forward instead of
                    // stacking a new one.
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            uiHelper.OnResume();
            // Because UpdateUI runs on each resume, returning here with an open session and a
            // fetched user starts LanguageSetupActivity again.
            UpdateUI();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The helper needs the login activity's result to finish opening the session.
            uiHelper.OnActivityResult(requestCode, (int)resultCode, data);
        }

        protected override void OnPause()
        {
            base.OnPause();
            uiHelper.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            uiHelper.OnDestroy();
        }

        /// <summary>
        /// Two independent checks: an open session with a known user moves on to
        /// LanguageSetupActivity, and a failed login tries to reopen from a cached token.
        /// </summary>
        void UpdateUI()
        {
            

            try
            {
                Session session = Session.ActiveSession;
                if (session != null && session.IsOpened && user != null)
                {
                    profileName = user.Name;
                    // The picture URL is built from the user id; for id 42 it is the Graph path
                    // /42/picture?type=large.
                    Utils.SaveUrlProfilImage("http://graph.facebook.com/" + user.GetProperty("id").ToString() + "/picture?type=large");

                    if (user.GetProperty("email") != null)
                        profileMail = user.GetProperty("email").ToString();

                    if (user.GetProperty("gender") != null)
                        profileGender = user.GetProperty("gender").ToString();

                    if (user.GetProperty("location") != null)
                        profileLocation = user.GetProperty("location").ToString();

                    if (user.GetProperty("locale") != null)
                        profileCountry = user.GetProperty("locale").ToString();

                    // The whole user object's string form is passed along as the userFb extra.
                    string userFb = user.ToString();

                    Intent intent = new Intent(this, typeof(LanguageSetupActivity));
                    intent.SetFlags(ActivityFlags.ReorderToFront);
                    intent.PutExtra("name", profileName);
                    intent.PutExtra("gender", profileGender);
                    intent.PutExtra("email", profileMail);
                    intent.PutExtra("location", profileLocation);
                    intent.PutExtra("country", profileCountry);
                    intent.PutExtra("userFb", userFb);
                    intent.PutExtra("fromLogin", true);
                    // The sharing flags and loginWithFb are set before the next activity starts,
                    // so it sees the Facebook state.
                    Utils.setshareFacebook(true, true, true, true);
                    Utils.loginWithFb = true;
                    StartActivity(intent);
                }

               // After a failed login the key hashes are printed again, and the session is
               // reopened only from a cached token, without showing the login UI.
               if (session != null && session.State == SessionState.ClosedLoginFailed)
                {

                    // Only a missing package or a missing digest algorithm is ignored here; any
                    // other exception reaches the outer catch and is logged.
                    try
                    {
                        PackageInfo info = PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Signatures);
                        foreach (Android.Content.PM.Signature signature in info.Signatures)
                        {
                            MessageDigest md = MessageDigest.GetInstance("SHA");
                            md.Update(signature.ToByteArray());
                            System.Console.WriteLine("KeyHash: " + Base64.EncodeToString(md.Digest(), Base64Flags.Default));
                        }

                        Session.OpenActiveSession(this, false, callback);

                    }
                    catch (PackageManager.NameNotFoundException) { }
                    catch (Java.Security.NoSuchAlgorithmException) { }


                }
            }

            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);

            }

        }

        /// <summary>
        /// Resets the pending action to NONE.
        /// </summary>
        void HandlePendingAction()
        {
            pendingAction = PendingAction.NONE;
        }

        void OnSessionStateChange(Session session, SessionState state, Exception exception)
        {
            try
            {
                // The cancellation dialog appears only when an action is pending and the error is
                // a cancel or an authorization failure; the action is then cleared.
                if (pendingAction != PendingAction.NONE &&
                    (exception is FacebookOperationCanceledException ||
                     exception is FacebookAuthorizationException))
                {
                    new AlertDialog.Builder(this)
                        .SetTitle(Resource.String.cancelled)
                        .SetMessage(Resource.String.permission_not_granted)
                        .SetPositiveButton(Resource.String.ok, delegate
                        {
                        }).Show();
                    pendingAction = PendingAction.NONE;
                }
                else if (state == SessionState.OpenedTokenUpdated)
                {
                    HandlePendingAction();
                }

                // Runs for every state change, so a session that opens after the user is known
                // moves on right away.
                UpdateUI();
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }

        }

        /// <summary>
        /// Bridges the Java session callback to the activity by forwarding each call to
        /// OnSessionStateChange.
        /// </summary>
        class MyStatusCallback : Java.Lang.Object, Session.IStatusCallback
        {
            LoginActivity owner;

            public MyStatusCallback(LoginActivity owner) { this.owner = owner; }

            public void Call(Session session, SessionState state, Java.Lang.Exception exception)
            {
                owner.OnSessionStateChange(session, state, exception);
            }
        }

        class MyUserInfoChangedCallback : Java.Lang.Object, LoginButton.IUserInfoChangedCallback
        {
            LoginActivity owner;

            public MyUserInfoChangedCallback(LoginActivity owner) { this.owner = owner; }

            /// <summary>
            /// The user is stored before UpdateUI so its null check sees it; the pending action is
            /// cleared afterwards.
            /// </summary>
            public void OnUserInfoFetched(IGraphUser user)
            {
                owner.user = user;
                owner.UpdateUI();
                owner.HandlePendingAction();
            }
        }
    }
}
