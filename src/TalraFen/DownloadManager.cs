using TalraFen;
using Android.Content;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Threading;
using Java.IO;
using System;
using System.Text;
using System.Collections.Generic;
using Android.Widget;
using Android.App;
using Android.Database.Sqlite;
using Android.Database;
using Android.Provider;
using Android.Graphics;
using Android.Views;
using PushSharp.Client;
using Newtonsoft.Json;
using Org.Json;
using Android.Media;
using Android.Runtime;
using System.Security.Cryptography;
using Android.Locations;
using Android.Util;
using Android.Net.Wifi;
using Android.Net;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Webkit;
using Xamarin.Facebook;
using Android.Support.V4.Widget;
using OsmDroid.Views;
using Android.Support.V4.App;
using quasalio.Data;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Text;
using Android.InputMethodServices;
using Android.OS;
using AlertDialog = Android.App.AlertDialog;
using FBSDK = Xamarin.Facebook;
using Android.Gms.Common;
using Android.Telephony;
using Android.Media.Session;
using Android.Media.Effect;
using Android.Graphics.Pdf;
using Toast = Android.Widget.Toast;
using Uri = Android.Net.Uri;
namespace TalraFen
{
	/// <summary>
	/// Derives from Java.Lang.Object so an instance can be passed to Android APIs that take a Java
	/// object.
	/// </summary>
	public class SimpleCatalogListWraper<T> :Java.Lang.Object{
		public T cancellationToken;
		public SimpleCatalogListViewHolder viewHolder;
	}
	public class OrderCatalogListWraper<T> :Java.Lang.Object{
		public T cancellationToken;
		public OrderCatalogListViewHolder viewHolder;
	}
    public class LocationInfo
    {

        private Android.Locations.Location location;

        public Android.Locations.Location Location
        {
            get { return location; }
            set { location = value; }
        }

        private Android.Locations.GpsStatus gpsStatus;

        public Android.Locations.GpsStatus GpsStatus
        {
            get { return gpsStatus; }
            set { gpsStatus = value; }
        }

        private bool isFromGps;

        public bool IsFromGps
        {
            get { return isFromGps; }
            set { isFromGps = value; }
        }
    }

    public class ModuleCategory
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string moduleName;

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }
    }

    public class CategoryReportRequest
    {
        private int idCateg;

        public int IdCateg
        {
            get { return idCateg; }
            set { idCateg = value; }
        }
        private bool deleted;

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private string lang;

        public string Lang
        {
            get { return lang; }
            set { lang = value; }
        }

        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private List<ModuleCategory> moduleList;

        public List<ModuleCategory> ModuleList
        {
            get { return moduleList; }
            set { moduleList = value; }
        }
    }

    public class AnswerRequest
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private DateTime date;

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }
        private string sender;

        public string Sender
        {
            get { return sender; }
            set { sender = value; }
        }
        /// <summary>
        /// Pictures starts as an empty list, so it is never null unless a caller sets it to null.
        /// </summary>
        private List<ContentPicture> pictures = new List<ContentPicture>();

        public List<ContentPicture> Pictures
        {
            get { return pictures; }
            set { pictures = value; }
        }
    }

    public class RequestInfo
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string moduleTitle;

        public string ModuleTitle
        {
            get { return moduleTitle; }
            set { moduleTitle = value; }
        }
        /// <summary>
        /// Date is a string here, while AnswerRequest.Date is a DateTime.
        /// </summary>
        private string date;

        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private List<AnswerRequest> listAnswer;

        public List<AnswerRequest> ListAnswer
        {
            get { return listAnswer; }
            set { listAnswer = value; }
        }
        private string contentModuleID;

        public string ContentModuleID
        {
            get { return contentModuleID; }
            set { contentModuleID = value; }
        }
        private string contentId;

        public string ContentId
        {
            get { return contentId; }
            set { contentId = value; }
        }
        private string contentTitle;

        public string ContentTitle
        {
            get { return contentTitle; }
            set { contentTitle = value; }
        }
        private string categoryId;

        public string CategoryID
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
    }

#if LORLARO_TWINS // ReqRepImageInfo and InviteFriend are built from their LorlaRo copies
    public class ReqRepImageInfo : ImageInfo
    {
        private string answerId;

        public string AnswerId 
        {
            get { return answerId; }
            set { answerId = value; }
        }
    }

	public class InviteFriend
	{
        //invite a friend via email or SMS in the app 
		ListContactAdapter contactListAdapter;
		ScrollListView listView;
		string contactNumber;
		string email;
		string contactName;
		Android.Widget.Button butSearch;
        Android.Widget.EditText editSearch;
        List<ContactsList> result = new List<ContactsList>();
        List<ContactsList> resultSearch = new List<ContactsList>();
        List<ContactsList> resultAvailable = new List<ContactsList>();
        List<ContactsList> resultAvailableFirst = new List<ContactsList>();
		List<string> selectedContactsIds = new List<string>();
		List<string> selected = new List<string>();
		string selPhone = "";
		string selMail = "";
        int nrofItems = 50;
        int accumulatedDeltaYReports = 0;
        string btnnegative;
        string messagetitlesend;
        string messageemailbody;
        string messagesubject;
        string messageinviteFriend;

        Android.Database.ICursor cursor;
        Android.Database.ICursor pCur;
        Android.Database.ICursor emailCur;
        Android.Views.View footerReports;
        bool downloadingDataReport;

        /// <summary>
        /// Builds one batch that creates a raw contact and then attaches name, phones, e-mails,
        /// address and photo rows to it. Any exception, including one while building the batch, is
        /// logged and swallowed, and the caller gets no result either way.
        /// </summary>
        private void AddContact(string appName, List<string> tel, List<string> email, string address, Android.Content.Context context)
        {
            try
            {
                List<Android.Content.ContentProviderOperation> ops = new List<Android.Content.ContentProviderOperation>();

                // This insert must stay first in ops. Every later row uses
                // WithValueBackReference("raw_contact_id", 0), which takes the id produced by
                // operation 0, so reordering would attach the data rows to the wrong insert.
                ops.Add(Android.Content.ContentProviderOperation.NewInsert(Android.Provider.ContactsContract.RawContacts.ContentUri)
                         .WithValue("account_type", null)
                         .WithValue("account_name", null)
                         .Build());

                ops.Add(Android.Content.ContentProviderOperation.NewInsert(Android.Provider.ContactsContract.Data.ContentUri)
                .WithValueBackReference("raw_contact_id", 0)
                .WithValue("mimetype", "vnd.android.cursor.item/name")
                .WithValue("data1", appName)
                .WithValue("data3", appName)
                .WithValue("data2", "")
                .Build());

                // Each number gets its own data row. An empty list adds none, and a null list
                // throws and ends in the catch below.
                for (int i = 0; i < tel.Count; i++)
                {
                    ops.Add(Android.Content.ContentProviderOperation.NewInsert(
                 Android.Provider.ContactsContract.Data.ContentUri)
                 .WithValueBackReference("raw_contact_id", 0)
                 .WithValue("mimetype", "vnd.android.cursor.item/phone_v2")
                  .WithValue("data1", tel[i])
                  .WithValue("data2", 10)
                 .Build());
                }

                for (int i = 0; i < email.Count; i++)
                {
                    ops.Add(Android.Content.ContentProviderOperation.NewInsert(
                     Android.Provider.ContactsContract.Data.ContentUri)
                     .WithValueBackReference("raw_contact_id", 0)
                     .WithValue("mimetype", "vnd.android.cursor.item/email_v2")
                     .WithValue("data1", email[i])
                     .WithValue("data2", 8)
                     .Build());
                }

                ops.Add(Android.Content.ContentProviderOperation.NewInsert(
               Android.Provider.ContactsContract.Data.ContentUri)
                   .WithValueBackReference("raw_contact_id", 0)
                   .WithValue("mimetype", "vnd.android.cursor.item/postal-address_v2")
                   .WithValue("data1", address)
                   .Build());

                // The photo is PNG-encoded at quality 100 and stored as bytes in data15. If the
                // resource cannot be decoded, b is null and Compress throws before ApplyBatch, so
                // nothing from this batch is written.
                Bitmap b = BitmapFactory.DecodeResource(context.Resources, 2130837658);
                MemoryStream stream = new MemoryStream();
                b.Compress(Bitmap.CompressFormat.Png, 100, stream);
                byte[] photo = stream.ToArray();

                ops.Add(Android.Content.ContentProviderOperation.NewInsert(
                 Android.Provider.ContactsContract.Data.ContentUri)
                  .WithValueBackReference("raw_contact_id", 0)
                 .WithValue("mimetype", "vnd.android.cursor.item/photo")
                 .WithValue("data15", photo).Build());

                context.ContentResolver.ApplyBatch("com.android.contacts", new List<Android.Content.ContentProviderOperation>(ops));


            }
            catch (Exception e)
            {
				Utils.writeToDeviceLog (e);
            }
        }


	/// <summary>
	/// Builds and shows the invite dialog. Contacts are read once per call, and phones and e-mails
	/// are read only on OK and only for the checked ids.
	/// </summary>
	public void InviteFriendAlert(Android.App.Activity context)
	{
		// Clears the earlier picks so addresses from a previous invite are not sent again.
		selected.Clear();
		selectedContactsIds.Clear();
		selMail = "";
		selPhone = "";
			try
			{
			
				string applicationName = Utils.getApplicationName();
				
				// Only "it" and "en" set the texts. Any other language leaves these fields as they
				// were.
				if (Utils.selectedLanguage == "it")
				{
					messageemailbody = "Ho installato l’App " + applicationName + ". La puoi installare anche tu, vai su PlayStore o AppStore e cerca " + applicationName + ".";
					messagesubject = "Ciao, ho installato " + applicationName + "!";
					messagetitlesend = "Invita un Amico via …";
					btnnegative = "Esci";
				}
				else if(Utils.selectedLanguage == "en")
				{
					messageemailbody = "I installed " + applicationName + "! Proof, you can install yourself, go to the link Play Store  \u00A0" ;
					messagesubject = "Hello, I installed "+ applicationName +"!";
					messagetitlesend = "Invite a friend on ...";
					btnnegative = "Cancel";
				}
				result = new List<ContactsList>(); 

               Android.Net.Uri uri = ContactsContract.Contacts.ContentUri;
                cursor = context.ContentResolver.Query(ContactsContract.Contacts.ContentUri, null, null, null, null);
                
                   
				// An empty contacts table goes to the else branch, which shows a toast instead of
				// the dialog. A null cursor throws here and is logged by the outer catch.
				if (cursor.MoveToFirst())
				{
					do
					{
						contactName = "";
						contactNumber = "";
						email = "";

						string contactID = "" + cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.Id));
						contactName = cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.DisplayName));
							// Phone and Mail are always empty at this point. They are filled later
							// from separate queries.
							result.Add(new ContactsList { Id = contactID, Name = contactName, Phone = contactNumber ?? "", Mail = email ?? "" });
					} while (cursor.MoveToNext());
                   
					context.RunOnUiThread(() =>
					{
						Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(context);
						Android.Views.LayoutInflater inflater = (Android.Views.LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
						Android.Views.View v = inflater.Inflate(Resource.Layout.InviteFriend, null, false);
						builder.SetView(v);

						builder.SetPositiveButton("OK", (sender1, args) =>
						{       
                            int i = 0;
							try
							{
                                string separator = ";";
								// Devices whose manufacturer name contains "samsung" get ","
								// between SMS recipients, and all others get ";".
								if (Android.OS.Build.Manufacturer.ToLower().Contains("samsung"))
								{
									separator = ",";
								}

                                // The IN clause needs one placeholder per id in
                                // selectedContactsIds, so its size and the argument array come
                                // from the same list.
                                pCur = context.ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, null, ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId + " in " + Utils.getQuerySelectionArgs(selectedContactsIds.Count), selectedContactsIds.ToArray(), null);
								while (pCur.MoveToNext())
								{
									contactNumber = pCur.GetString(pCur.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data1));
									// Each number is URI-encoded before it goes into the smsto:
									// URI. The separator goes only between entries, so numbers a,
									// b and c give "a;b;c" with no trailing separator.
									selPhone += Android.Net.Uri.Encode(contactNumber);
									if (i < pCur.Count - 1)
									{
										selPhone += separator;
									}
									i++;
								}
								if (pCur != null)
								{
									pCur.Close();
								}
							}
							catch(Exception e)
							{
								Utils.writeToDeviceLog(e);
							}

							// This block has its own try, so a failed phone query still lets the
							// e-mail lookup run.
							try
							{
                                // The counter is shared with the phone loop and must be reset, or
                                // the comma test would use the phone count.
                                i = 0;
                                emailCur = context.ContentResolver.Query(ContactsContract.CommonDataKinds.Email.ContentUri, null, ContactsContract.CommonDataKinds.Email.InterfaceConsts.ContactId + " in " + Utils.getQuerySelectionArgs(selectedContactsIds.Count), selectedContactsIds.ToArray(), null);
                                while (emailCur.MoveToNext())
								{
									email = emailCur.GetString(emailCur.GetColumnIndex(ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data1));
									selMail += email;
									if (i < emailCur.Count-1)
									{
										selMail += ",";
									}
									i++;
								}
								if (emailCur != null)
								{
									emailCur.Close();
								}
							}
							catch(Exception e)
							{
								Utils.writeToDeviceLog(e);
							}

							// E-mail is offered before SMS, and both run when the checked contacts
							// have both kinds of data.
							if (selMail !=null && selMail!="")
							{
								sendEmail(context);
							}

							if (selPhone != null && selPhone != "")
							{
								OnClickOkSend(context);
							}
						});

						builder.SetNegativeButton(btnnegative, (sender2, args) =>
						{
							builder.Dispose();

						});

						listView = v.FindViewById<ScrollListView>(Resource.Id.contactAvailablelistView1);
						editSearch = v.FindViewById<Android.Widget.EditText>(Resource.Id.editTextSearch1);
						butSearch = v.FindViewById<Android.Widget.Button>(Resource.Id.buttonSearch1);
						// Both lists start with the same first 50 contacts. The adapter is built
						// on resultAvailableFirst, while paging later grows resultAvailable.
						resultAvailableFirst.Clear();
						resultAvailable.Clear();
						resultAvailableFirst.AddRange(result.Take(nrofItems));
						resultAvailable.AddRange(result.Take(nrofItems));
						contactListAdapter = new ListContactAdapter(context, resultAvailableFirst, selectedContactsIds);
						
							listView.Adapter = contactListAdapter;
			
						
						
						context.RunOnUiThread(() =>
						{
							builder.Show();
						});

						footerReports = inflater.Inflate(Resource.Layout.FooterContentList, null);

						footerReports.Visibility = Android.Views.ViewStates.Gone;
						listView.AddFooterView(footerReports);
						downloadingDataReport = false;
						// The threshold is checked before the current delta is added, so a load
						// starts on the first overscroll event after the running total has dropped
						// below -80. downloadingDataReport blocks further loads until the current
						// one ends.
						listView.OverScrolled += (int deltaY) =>
						{
							if (!downloadingDataReport)
							{
								if (accumulatedDeltaYReports < -80)
								{
									footerReports.Visibility = Android.Views.ViewStates.Visible;
									downloadingDataReport = true;
									// The current count is passed as lastIndex. For example, 50
									// shown items leads to Take(100).
									loadBackgroundData(resultAvailable.Count, context);
								}
								accumulatedDeltaYReports = accumulatedDeltaYReports + (-deltaY);

							}
						};

                        // Search is a case-insensitive substring match on Name over all contacts,
                        // not just the loaded pages. With no match the adapter stays null and the
                        // list is empty.
                        butSearch.Click += (object sender, EventArgs e) =>
                        {
                            resultSearch.Clear();
							listView.Adapter = null;
                                if (!string.IsNullOrEmpty(editSearch.Text))
                                {
                                    for (int i = 0; i < result.Count; i++)
                                    {
                                        if ((result[i].Name ?? "").ToLower().Contains(editSearch.Text.ToLower()))
                                        {
                                            resultSearch.Add(new ContactsList { Id = result[i].Id, Name = result[i].Name, Phone = result[i].Phone ?? "", Mail = result[i].Mail ?? "" });
                                        }
                                    }
									if (resultSearch.Count>0)
									{
										contactListAdapter = new ListContactAdapter(context, resultSearch, selectedContactsIds);
										listView.Adapter = contactListAdapter;
									}
                                    

                                }
                                else
                                {
                                    // Empty search text returns to the first page only, even if
                                    // more pages had been loaded.
                                    contactListAdapter = new ListContactAdapter(context, resultAvailableFirst, selectedContactsIds);
                                    listView.Adapter = contactListAdapter;
                                }
                        };

					});
                }
				else
				{
					context.RunOnUiThread(() =>
				    {
				  		string avail = "";
				  		if (Utils.selectedLanguage == "it")
				  		{
				  			avail = "Nessun contatto disponibile";
				  		}
				  		else if (Utils.selectedLanguage == "en")
				  		{
				  			avail = "No contacts available";
				  		}
						Toast.MakeText(context, avail, ToastLength.Long).Show();
				    });
				}

				
				
			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}    



        /// <summary>
        /// All addresses go as one comma-joined string inside a single ExtraEmail entry.
        /// </summary>
        public void sendEmail(Android.App.Activity context)
        {
            try
            {
                if (!string.IsNullOrEmpty(selMail))
                {
                    string emailbodysend = messageemailbody;
                    var email_intent = new Intent(Android.Content.Intent.ActionSend);
                    email_intent.SetType("plain/text");
                    email_intent.PutExtra(Android.Content.Intent.ExtraEmail, new String[] { (selMail) });
                    email_intent.PutExtra(Android.Content.Intent.ExtraSubject, messagesubject);
                    email_intent.PutExtra(Android.Content.Intent.ExtraText, emailbodysend);
                   
                    context.StartActivity(Android.Content.Intent.CreateChooser(email_intent, messagetitlesend));
                    Utils.invite_stsSend = true;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex.ToString());
            }
          
        }

        protected void OnClickOkSend(Android.App.Activity context)
        {
			try
			{
				if (!string.IsNullOrEmpty(selPhone))
				{
					Android.Net.Uri smsNumber = Android.Net.Uri.Parse(("smsto:" + selPhone));//dest_number
					var smsIntent = new Android.Content.Intent(Android.Content.Intent.ActionSendto, smsNumber);
					// The SMS reuses the e-mail body text.
					messageinviteFriend = messageemailbody;
					smsIntent.PutExtra("sms_body", messageinviteFriend);
					context.StartActivity(Android.Content.Intent.CreateChooser(smsIntent, messagetitlesend));
					Utils.invite_stsSend = true;
				}
			}
			catch(Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
        }
        /// <summary>
        /// Rebuilds resultAvailable on a pool thread as the first lastIndex + nrofItems contacts.
        /// Take returns fewer items when the list is shorter, so scrolling at the end just reloads
        /// the same items.
        /// </summary>
        public void loadBackgroundData(int lastIndex, Android.App.Activity context)
        {
			try
			{
				System.Threading.ThreadPool.QueueUserWorkItem((state) =>
				{
					try
					{
						List<ContactsList> loaded = result.Take(lastIndex+nrofItems).ToList();
						// Adapter changes and the scroll total reset run on the UI thread.
						context.RunOnUiThread(() =>
						{
							accumulatedDeltaYReports = 0;
							resultAvailable.Clear();
							resultAvailable.AddRange(loaded);
							contactListAdapter.Items = resultAvailable ;
							contactListAdapter.NotifyDataSetChanged();
							footerReports.Visibility = Android.Views.ViewStates.Gone;
						});
						// Setting this flag to false allows the next overscroll to start another
						// load.
						downloadingDataReport = false;
					}
					catch(Exception e)
					{
						Utils.writeToDeviceLog(e);
					}


				});

			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}


	}
#endif

	public class SocialContact
	{
		public string Name
		{
			get;
			set;
		}

		public string Type
		{
			get;
			set;
		}

		public string Link
		{
			get;
			set;
		}
    }



	[BroadcastReceiver]
	[IntentFilter(new[] { Intent.ActionBootCompleted }, Categories=new[] {Intent.CategoryDefault})]
	public class BootCompletedReceiver : BroadcastReceiver
	{
		
		public override void OnReceive(Context context, Intent intent)
		{
			try
			{
				// Only the boot-completed action restarts the service. Any other intent delivered
				// here is ignored.
				if (intent.Action != null && intent.Action == Intent.ActionBootCompleted)
				{
					// The application context is passed because it outlives this OnReceive call.
					Utils.manageGeoMarketingService(context.ApplicationContext);
				}
              
			}
			catch (Exception e)
			{
				Utils.writeToDeviceLog(e);
			}
		}
	}
}
