using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using PushSharp.Client;

namespace TalraFen
{
	/// <summary>
	/// Registration (from LoginActivity, with the Facebook profile when there is one) and the
	/// menus' settings: the client's languages and the user's details. On confirm the user is
	/// registered with the server, or updated when already registered, userid.txt,
	/// userInfoJson.txt and language.txt are written, the content is downloaded on a first run
	/// and the first module opens. The details, with the way of registering and the gender, are
	/// the RegistrationPageLayout part of the screen; from the settings friends can be invited.
	/// </summary>
	[Activity(Label = "LanguageSetupActivity", Theme = "@style/noAnimTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class LanguageSetupActivity : BaseActivity
	{
		//
		// DEFINIZIONE ELEMENTI ACTIVITY
		//
		TextView txtTopTitle, lblLanguage, lblName, lblEmail, lblMobile, lblAddress, lblCountry, lblGender, lblGeoMarketing, txtRegistrationType;
		Spinner spinnerLanguage;
		EditText txtName, txtEmail, txtMobile, txtAddress, txtCountry;
		CheckBox chkMale, chkFemale, chkGeoMarketing, chkPrivacy;
		Button btnOk, btnInvite;

		List<string> languageCodes = new List<string>();
		List<string> languageNames = new List<string>();
		string language = "";
		bool fromLogin;
		ProgressDialog progressDialog;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				SetContentView(Resource.Layout.LanguageSetupLayout);
				Utils.loadApplicationData();

				txtTopTitle = FindViewById<TextView>(Resource.Id.topBarTxtTitle);
				lblLanguage = FindViewById<TextView>(Resource.Id.setupLangLabel);
				lblName = FindViewById<TextView>(Resource.Id.setupNameLabel);
				lblEmail = FindViewById<TextView>(Resource.Id.setupEmailLabel);
				lblMobile = FindViewById<TextView>(Resource.Id.setupMobileLabel);
				lblAddress = FindViewById<TextView>(Resource.Id.setupAddressLabel);
				lblCountry = FindViewById<TextView>(Resource.Id.setupCountryLabel);
				lblGender = FindViewById<TextView>(Resource.Id.setupSexLabel);
				lblGeoMarketing = FindViewById<TextView>(Resource.Id.setupGeoMarketingLabel);
				spinnerLanguage = FindViewById<Spinner>(Resource.Id.setupLangSpinner);
				txtName = FindViewById<EditText>(Resource.Id.setupNameTxt);
				txtEmail = FindViewById<EditText>(Resource.Id.setupEmailTxt);
				txtMobile = FindViewById<EditText>(Resource.Id.setupMobileTxt);
				txtAddress = FindViewById<EditText>(Resource.Id.setupAddressTxt);
				txtCountry = FindViewById<EditText>(Resource.Id.setupCountryTxt);
				chkMale = FindViewById<CheckBox>(Resource.Id.settingsSexCheckBoxM);
				chkFemale = FindViewById<CheckBox>(Resource.Id.settingsSexCheckBoxF);
				chkGeoMarketing = FindViewById<CheckBox>(Resource.Id.settingsGeoMarketingCheckBox);
				chkPrivacy = FindViewById<CheckBox>(Resource.Id.settingsPrivacyCheckBox);
				btnOk = FindViewById<Button>(Resource.Id.languageBtnOk);
				btnInvite = FindViewById<Button>(Resource.Id.languageBtnInvite);
				txtRegistrationType = FindViewById<TextView>(Resource.Id.loginFb);
				txtTopTitle.SetTypeface(TypeFaces.getTypeface(this, Consts.fontTitle), TypefaceStyle.Normal);

				// One gender at most: ticking one clears the other.
				chkMale.CheckedChange += (sender, e) => { if (e.IsChecked) chkFemale.Checked = false; };
				chkFemale.CheckedChange += (sender, e) => { if (e.IsChecked) chkMale.Checked = false; };
				btnOk.Click += OnBtnOkClick;
				// As the menus' invite entry: the contacts are read off the UI thread.
				btnInvite.Click += delegate { ThreadPool.QueueUserWorkItem(state => new InviteFriend().InviteFriendAlert(this)); };

				fillForm(Intent);
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Reached again through ReorderToFront (a new Facebook profile, or the settings entry).
		/// </summary>
		protected override void OnNewIntent(Intent intent)
		{
			base.OnNewIntent(intent);
			try
			{
				Intent = intent;
				fillForm(intent);
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			if (progressDialog != null)
			{
				progressDialog.Dismiss();
			}
		}

		/// <summary>
		/// The languages of the client's settings, then the user's details: the stored ones, and
		/// over them those of the Facebook profile when the intent brings one.
		/// </summary>
		private void fillForm(Intent intent)
		{
			// Registration from the login screen, or for a user not registered yet; else settings.
			fromLogin = intent.GetBooleanExtra("fromLogin", false) || string.IsNullOrEmpty(Utils.userId);

			languageCodes.Clear();
			languageNames.Clear();
			JToken settings = Utils.clientSettingsJsonObject;
			if (settings != null && settings["settings"] != null && settings["settings"].HasValues && settings["settings"][0]["languages"] != null)
			{
				foreach (JToken lang in settings["settings"][0]["languages"])
				{
					if (lang["shortName"] != null)
					{
						languageCodes.Add(lang["shortName"].ToString());
						languageNames.Add(lang["name"] != null ? lang["name"].ToString() : lang["shortName"].ToString());
					}
				}
			}
			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, languageNames);
			adapter.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
			spinnerLanguage.Adapter = adapter;
			spinnerLanguage.ItemSelected -= OnLanguageSelected;
			spinnerLanguage.ItemSelected += OnLanguageSelected;
			int current = languageCodes.IndexOf(Utils.selectedLanguage);
			language = current >= 0 ? Utils.selectedLanguage : (languageCodes.Count > 0 ? languageCodes[0] : "");
			spinnerLanguage.SetSelection(Math.Max(current, 0));

			JToken user = Utils.userInfoJsonObject;
			if (user != null && user.HasValues)
			{
				txtName.Text = user["name"] != null ? user["name"].ToString() : "";
				txtEmail.Text = user["email"] != null ? user["email"].ToString() : "";
				txtMobile.Text = user["mobileNumber"] != null ? user["mobileNumber"].ToString() : "";
				txtAddress.Text = user["address"] != null ? user["address"].ToString() : "";
				txtCountry.Text = user["country"] != null ? user["country"].ToString() : "";
				setGender(user["gender"] != null ? user["gender"].ToString() : "");
				chkGeoMarketing.Checked = user["geoMarketing"] != null && user["geoMarketing"].ToString().ToLower().Equals("true");
				chkPrivacy.Checked = true;
			}

			// DATI DEL PROFILO FACEBOOK
			if (!string.IsNullOrEmpty(intent.GetStringExtra("name")))
			{
				txtName.Text = intent.GetStringExtra("name");
				txtEmail.Text = intent.GetStringExtra("email") ?? txtEmail.Text;
				txtAddress.Text = intent.GetStringExtra("location") ?? txtAddress.Text;
				txtCountry.Text = intent.GetStringExtra("country") ?? txtCountry.Text;
				setGender(intent.GetStringExtra("gender") ?? "");
			}

			// REGISTRAZIONE (CON IL PROFILO FACEBOOK O CON IL MODULO) O IMPOSTAZIONI CON L'INVITO
			txtRegistrationType.Text = GetString(string.IsNullOrEmpty(intent.GetStringExtra("userFb")) ? Resource.String.registrationTypeTalraFen : Resource.String.registrationTypeFacebook);
			txtRegistrationType.Visibility = fromLogin ? ViewStates.Visible : ViewStates.Gone;
			btnInvite.Visibility = fromLogin ? ViewStates.Gone : ViewStates.Visible;

			ChangeLanguage();
		}

		private void setGender(string gender)
		{
			chkMale.Checked = gender.Equals("male");
			chkFemale.Checked = gender.Equals("female");
		}

		private void OnLanguageSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			if (e.Position >= 0 && e.Position < languageCodes.Count)
			{
				language = languageCodes[e.Position];
				ChangeLanguage();
			}
		}

		/// <summary>
		/// The labels in the language being chosen; only "it" and "en" have texts.
		/// </summary>
		private void ChangeLanguage()
		{
			bool it = language == "it";
			txtTopTitle.Text = fromLogin ? (it ? "Registrazione" : "Registration") : (it ? "Impostazioni" : "Settings");
			lblLanguage.Text = it ? "Lingua" : "Language";
			lblName.Text = it ? "Nome e cognome" : "Full name";
			lblEmail.Text = "Email";
			lblMobile.Text = it ? "Cellulare" : "Mobile";
			lblAddress.Text = it ? "Indirizzo" : "Address";
			lblCountry.Text = it ? "Paese" : "Country";
			lblGender.Text = it ? "Sesso" : "Gender";
			chkMale.Text = it ? "Uomo" : GetString(Resource.String.registrationGenderMale);
			chkFemale.Text = it ? "Donna" : GetString(Resource.String.registrationGenderFemale);
			lblGeoMarketing.Text = it ? "Offerte vicino a me (posizione)" : "Offers near me (location)";
			chkPrivacy.Text = it ? "Accetto l'informativa sulla privacy" : "I accept the privacy policy";
			btnOk.Text = it ? "Conferma" : "Confirm";
			btnInvite.Text = it ? "Invita un amico" : "Invite a friend";
		}

		private void OnBtnOkClick(object sender, EventArgs e)
		{
			try
			{
				bool it = language == "it";
				string name = txtName.Text.Trim();
				string email = txtEmail.Text.Trim();

				// I CONTROLLI SI FERMANO AL PRIMO ERRORE
				if (string.IsNullOrEmpty(name))
				{
					txtName.Hint = it ? "Nome obbligatorio" : "Name required";
					txtName.SetHintTextColor(Color.ParseColor("#ff0000"));
					return;
				}
				if (!new RegexUtilities().IsValidEmail(email))
				{
					txtEmail.Text = "";
					txtEmail.Hint = it ? "Email non valida" : "Invalid email";
					txtEmail.SetHintTextColor(Color.ParseColor("#ff0000"));
					return;
				}
				if (!chkPrivacy.Checked)
				{
					Toast.MakeText(this, it ? "Accettare l'informativa sulla privacy" : "Please accept the privacy policy", ToastLength.Long).Show();
					return;
				}
				if (!Utils.testForInternet())
				{
					Utils.displayMessage(it ? "Attenzione!" : "Warning!", it ? "Nessun accesso a internet." : "No access to the internet.", this);
					return;
				}

				JObject userJson = new JObject();
				// The client id goes as a bare number, as the basket's user update sends it.
				userJson["client_id"] = JToken.Parse(Consts.CLIENT_ID);
				userJson["name"] = name;
				userJson["email"] = email;
				userJson["mobileNumber"] = txtMobile.Text.Trim();
				userJson["address"] = txtAddress.Text.Trim();
				userJson["country"] = txtCountry.Text.Trim();
				userJson["gender"] = chkMale.Checked ? "male" : (chkFemale.Checked ? "female" : "");
				userJson["lang"] = language;
				userJson["geoMarketing"] = chkGeoMarketing.Checked ? "true" : "false";
				userJson["imei"] = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);
				userJson["regId"] = PushClient.GetRegistrationId(this);
				if (!string.IsNullOrEmpty(Intent.GetStringExtra("userFb")))
				{
					userJson["userFb"] = Intent.GetStringExtra("userFb");
				}

				progressDialog = ProgressDialog.Show(this, "", it ? "Attendere" : "Wait", false);
				ThreadPool.QueueUserWorkItem(state => saveUser(userJson, it));
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		/// <summary>
		/// Runs on a pool thread: registers or updates the user, keeps its files, downloads the
		/// content on a first run (reporting each image received) and opens the first module.
		/// </summary>
		private void saveUser(JObject userJson, bool it)
		{
			try
			{
				if (string.IsNullOrEmpty(Utils.userId) && File.Exists(Utils.PersonalFolder + "/userid.txt"))
				{
					Utils.userId = File.ReadAllText(Utils.PersonalFolder + "/userid.txt");
				}

				// REGISTRAZIONE (O AGGIORNAMENTO) DELL'UTENTE
				string url = string.IsNullOrEmpty(Utils.userId) ? Consts.API_POST_USER_URL : Consts.API_POST_USER_URL + "/" + Utils.userId;
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.ContentType = "application/json";
				request.Method = "POST";
				using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
				{
					streamWriter.Write(userJson.ToString());
				}
				JObject result;
				using (StreamReader streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
				{
					result = JObject.Parse(streamReader.ReadToEnd());
				}
				if (result["success"] == null || !result["success"].ToString().ToLower().Equals("true") || result["userId"] == null)
				{
					throw new Exception("User not saved: " + result);
				}

				Utils.userId = result["userId"].ToString();
				File.WriteAllText(Utils.PersonalFolder + "/userid.txt", Utils.userId);
				string userInfo = Api.getJsonStringFromWebService(Consts.API_POST_USER_URL + "/" + Utils.userId).Trim();
				if (!string.IsNullOrEmpty(userInfo))
				{
					File.WriteAllText(Utils.PersonalFolder + "/userInfoJson.txt", userInfo);
					Utils.userInfoJsonObject = JObject.Parse(userInfo);
				}

				// SALVATAGGIO DELLA LINGUA E CARICAMENTO DEI CONTENUTI
				bool languageChanged = language != Utils.selectedLanguage;
				File.WriteAllText(Utils.PersonalFolder + "/language.txt", language);
				Utils.selectedLanguage = language;
				Utils.ChangeCurrentCulture();
				Utils.getApplicationContent(new ProgressReporter(this, it));
				if (languageChanged)
				{
					Utils.checkClientLabelData();
				}
				Utils.loadApplicationData();
				Utils.startReqAndRepUpdate();
				Utils.manageGeoMarketingService(this);

				RunOnUiThread(() =>
				{
					if (progressDialog != null)
					{
						progressDialog.Dismiss();
					}
					// Done: the first module takes this screen's place.
					Utils.startFirstModule(this);
					Finish();
				});
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
				RunOnUiThread(() =>
				{
					if (progressDialog != null)
					{
						progressDialog.Dismiss();
					}
					Utils.displayMessage(it ? "Attenzione!" : "Warning!", it ? "Registrazione non riuscita, riprovare." : "Registration failed, please try again.", this);
				});
			}
		}

		/// <summary>
		/// Shows the images received so far in the wait dialog, e.g. "Download 3/20".
		/// </summary>
		class ProgressReporter : IProgress<DownloadProgress>
		{
			LanguageSetupActivity owner;
			bool it;

			public ProgressReporter(LanguageSetupActivity owner, bool it)
			{
				this.owner = owner;
				this.it = it;
			}

			public void Report(DownloadProgress value)
			{
				owner.RunOnUiThread(() =>
				{
					if (owner.progressDialog != null)
					{
						owner.progressDialog.SetMessage((it ? "Scaricamento " : "Download ") + value.Received + "/" + value.Total);
					}
				});
			}
		}
	}
}
