/*
 * Builds an invite dialog from the device's contacts and sends the invitation by email or SMS.
 * InviteFriendAlert reads every contact with one phone number and one email address into result,
 * shows them in a checkable list, and on OK splits the checked entries into a mail list and a
 * phone list. sendEmail and OnClickOkSend each open a chooser for their list and use the message
 * texts set earlier in InviteFriendAlert, so that call must run first. The selection fields live
 * on the instance and are cleared at the start of each InviteFriendAlert.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json.Linq;
using PushSharp.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalraFen
{
    #region Invite_friend 
    public class InviteFriend
    {
        ListContactAdapter contactListAdapter;
        ListView listView;

        string contactNumber;
        string email;
        string contactName;

        Button btnInviteFriend;
        Button btnShareOk;
        Button btnOk;
        string btnnegative;

        string messagetitlesend;
        string messageemailbody;
        string messagesubject;
        string messageinviteFriend;

        /// <summary>
        /// Contact rows shown in the dialog. The adapter, the item click handler and the OK handler
        /// all use this same list, so a toggled CheckItem is seen by OK.
        /// </summary>
        List<ContactsList> result = new List<ContactsList>();

        /// <summary>
        /// Holds the phone or mail value picked for each checked contact, in list order; sel is
        /// these values joined with commas.
        /// </summary>
        List<string> selected = new List<string>();
        string sel = string.Empty;
        /// <summary>
        /// Comma-terminated lists built on OK, such as "555,444," and "b@y,"; the send methods pass
        /// them on unchanged.
        /// </summary>
        string selPhone = string.Empty;
        string selMail = string.Empty;

        /// <summary>
        /// Cursors over contacts, phone rows and email rows; the last two are reopened for each
        /// contact.
        /// </summary>
        ICursor cursor;
        ICursor pCur;
        ICursor emailCur;

        public InviteFriend()
        {

        }

        #region AlertINVITEFRIEND
        public void InviteFriendAlert(Activity context)
        {
            try
            {
                // Cleared first because the OK handler appends to these and they persist on the
                // instance between calls.
                sel = string.Empty;
                selected.Clear();
                selMail = string.Empty;
                selPhone = string.Empty;
                string nameAppText = Consts.APP_NAME;
                // Only "it" and "en" set the texts; for any other language the fields keep what an
                // earlier call left, or null on the first call.
                if (Utils.selectedLanguage == "it")
                {
                    messageemailbody = "Ho installato " + nameAppText + " Prova, la puoi installare anche tu, vai su Play Store sul link  \u00A0";
                    messagesubject = "Ciao, ho installato " + nameAppText + "!";
                    messagetitlesend = "Invio mail...";
                }
                else if (Utils.selectedLanguage == "en")
                {
                    messageemailbody = "I installed " + nameAppText + "! Proof, you can install yourself, go to the link Play Store  \u00A0";
                    messagesubject = "Hello, I installed " + nameAppText + "!";
                    messagetitlesend = "Sending mail ...";
                    btnnegative = "Cancel";
                }

                result = new List<ContactsList>();

                // A query with no projection, selection or sort returns every contact; if it has
                // no rows, the dialog below is never built.
                cursor = context.ManagedQuery(ContactsContract.Contacts.ContentUri, null, null, null, null);
                if (cursor.MoveToFirst())
                {
                    do
                    {
                        // Reset for each contact so one without phone or email does not take the
                        // previous contact's values.
                        contactName = contactNumber = email = string.Empty;

                        string contactId = cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.Id));
                        contactName = cursor.GetString(cursor.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.DisplayName));

                        // Phone rows are filtered by this contact's id, and only the first row is
                        // kept because the loop breaks after it.
                        pCur = context.ManagedQuery(ContactsContract.CommonDataKinds.Phone.ContentUri, null,
                               ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId + " = ?", new String[] { contactId }, null);

                        while (pCur.MoveToNext())
                        {
                            contactNumber = pCur.GetString(pCur.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data1));
                            break;
                        }
                        // The cursor is taken out of the activity's management before it is
                        // closed, so the activity does not later requery or close it itself.
                        context.StopManagingCursor(pCur);
                        pCur.Close();

                        emailCur = context.ManagedQuery(ContactsContract.CommonDataKinds.Email.ContentUri, null,
                                  ContactsContract.CommonDataKinds.Email.InterfaceConsts.ContactId + " = ?", new String[] { contactId }, null);
                        // There is no break here, so when a contact has several email rows the
                        // last one read is kept.
                        while (emailCur.MoveToNext())
                        {
                            email = emailCur.GetString(
                                          emailCur.GetColumnIndex(ContactsContract.CommonDataKinds.
                                          Email.InterfaceConsts.Data1));
                            string emailType = emailCur.GetString(
                                          emailCur.GetColumnIndex(ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data2));
                        }
                        context.StopManagingCursor(emailCur);
                        emailCur.Close();

                        // A null phone or mail becomes empty, which the OK handler treats as
                        // missing.
                        result.Add(new ContactsList()
                        {
                            Name = contactName,
                            Phone = (contactNumber == null) ? string.Empty : contactNumber,
                            Mail = (email == null) ? string.Empty : email
                        });
                    } while (cursor.MoveToNext());

                        // The dialog is built once, after all contacts are read, over the shared
                        // result list.
                        var builder = new AlertDialog.Builder(context);
                        LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                        View view = inflater.Inflate(Resource.Layout.ShareListView, null, false);
                        builder.SetView(view);
                        builder.SetPositiveButton("OK", (sender1, args) =>
                        {

                            // For each checked contact the phone is preferred over the mail. For
                            // example, A with phone "555" and mail "a@x" and B with only "b@y"
                            // give selected ["555","b@y"] and sel "555,b@y"; A's mail is not used.
                            foreach (var p in result)
                            {
                                if (p.CheckItem)
                                {
                                    string selectedValue = string.Empty;
                                    if (!string.IsNullOrEmpty(p.Phone))
                                    {
                                        selectedValue = p.Phone;
                                    }
                                    else if (!string.IsNullOrEmpty(p.Mail))
                                    {
                                        selectedValue = p.Mail;
                                    }
                                    else if (!string.IsNullOrEmpty(p.Phone) && !string.IsNullOrEmpty(p.Mail))
                                    {
                                        selectedValue = p.Phone;
                                    }

                                    // An item with neither phone nor mail adds an empty entry,
                                    // which the split below skips.
                                    selected.Add(selectedValue);
                                    // Rejoined for every checked item, so after the loop it holds
                                    // the full list.
                                    sel = String.Join(",", selected.ToList());

                                }
                            }

                            // Values containing "@" count as mail and other non-empty ones as
                            // phone; "555,b@y" gives selMail "b@y," and selPhone "555,".
                            string[] words = sel.Split(new string[] { "," }, StringSplitOptions.None);
                            foreach (var word in words)
                            {
                                if (word.Contains("@"))
                                {
                                    selMail = selMail + word + ",";
                                }
                                else if (word != string.Empty)
                                {
                                    selPhone = selPhone + word + ",";
                                }
                            }

                            // Both sends may run on one OK, and each opens its own chooser.
                            if (selMail != null && selMail != string.Empty)
                            {

                                sendEmail(context);

                            }

                            if (selPhone != null && selPhone != string.Empty)
                            {
                                OnClickOkSend(context);
                            }
                        });
                        builder.SetNegativeButton(btnnegative, (sender2, args) =>
                        {
                            builder.Dispose();
                        });

                        listView = view.FindViewById<ListView>(Resource.Id.listview);
                        contactListAdapter = new ListContactAdapter(context, result);
                        listView.Adapter = contactListAdapter;

                        // Show is posted to the UI thread; the item click handler is attached
                        // after this call.
                        context.RunOnUiThread(() =>
                        {
                            builder.Show();
                        });

                        // A tap flips CheckItem on the contact at that position, and invalidating
                        // the views makes the adapter redraw its state.
                        listView.ItemClick += (sender5, e5) =>
                        {
                            try
                            {
                                listView.InvalidateViews();
                                var listViewItem = sender5;

                                var item = result[e5.Position];
                                item.CheckItem = !result[e5.Position].CheckItem;
                                listView.InvalidateViews();

                            }
                            catch (Exception ex)
                            {
                                Utils.writeToDeviceLog(ex);
                            }
                        };

                }
            }
            catch (Exception ex)
            {
                // Any failure while reading contacts or building the dialog is logged and not
                // rethrown.
                Utils.writeToDeviceLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// Opens an email chooser for the addresses in selMail. The body is messageemailbody, then
        /// a space, then the androidLink from the first entry of the client settings "settings"
        /// array, or nothing when that link is absent.
        /// </summary>
        public void sendEmail(Activity context)
        {
            try
            {
                if (!string.IsNullOrEmpty(selMail))
                {
                    string selApplink = string.Empty;
                    if (Utils.clientSettingsJsonObject != null && Utils.clientSettingsJsonObject["settings"][0]["androidLink"] != null)
                    {
                        selApplink = Utils.clientSettingsJsonObject["settings"][0]["androidLink"].ToString();
                    }
                    string messageInvite = messageemailbody + " " + selApplink;
                    // sel holds every checked value, so it can be non-empty even when only phones
                    // were picked; selMail was already checked above.
                    if (!sel.ToString().Trim().Equals(string.Empty))
                    {
                        Intent emailIntent = new Intent(Intent.ActionSend);
                        emailIntent.SetType("plain/text");
                        // The whole comma-terminated selMail string goes in as a single array
                        // element.
                        emailIntent.PutExtra(Intent.ExtraEmail, new string[] { selMail.ToString() });
                        emailIntent.PutExtra(Intent.ExtraSubject, messagesubject);
                        emailIntent.PutExtra(Intent.ExtraText, messageInvite);
                        context.StartActivity(Intent.CreateChooser(emailIntent, messagetitlesend));

                        // The flag is set once the chooser is launched, not when the mail is
                        // actually sent.
                        Utils.invite_stsSend = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex.ToString());
            }
        }

        /// <summary>
        /// Opens an SMS chooser addressed to every number in selPhone through one smsto: URI, for
        /// example "smsto:555,444,".
        /// </summary>
        protected void OnClickOkSend(Activity context)
        {
            try
            {
                if (!string.IsNullOrEmpty(selPhone))
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse("smsto:" + selPhone);

                    Intent smsIntent = new Intent(Intent.ActionSendto, uri);

                    string selApplink = string.Empty;
                    if (Utils.clientSettingsJsonObject != null && Utils.clientSettingsJsonObject["settings"][0]["androidLink"] != null)
                    {
                        selApplink = Utils.clientSettingsJsonObject["settings"][0]["androidLink"].ToString();
                    }

                    // Here the link is appended without a space; the body text already ends in
                    // whitespace before it.
                    messageinviteFriend = messageemailbody + selApplink;
                    smsIntent.PutExtra("sms_body", messageinviteFriend);
                    context.StartActivity(Intent.CreateChooser(smsIntent, messagetitlesend));
                    // As with mail, the flag marks that a chooser was started.
                    Utils.invite_stsSend = true;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

    }
    #endregion
}
