/*
 * Shows a chat history of AnswerRequest messages and a full-screen image gallery. The adapter
 * sorts the messages by date once, when it is built. GetView then fills each row as either a sent
 * bubble or a received bubble, chosen from the message's Sender. FullScreenGalleryActivity reads
 * its image list and start index from Intent extras and hands them to a ViewPager. Failures in
 * either class are written to the device log and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.Globalization;

namespace TalraFen
{

	public class ReqRepChatListViewAdapter : BaseAdapter<AnswerRequest>
	{
		/// <summary>
		/// Backing list in display order; Count, the indexer and GetView all read from it.
		/// </summary>
		List<AnswerRequest> items;
		readonly Activity context;
		Typeface neoSansProReg;
		Typeface Verdana;
		String userName;

		public ReqRepChatListViewAdapter(Activity activity, List<AnswerRequest> _items) : base()
		{
			try{
				// Sorting here makes row 0 the earliest message. If anything in this block throws,
				// the exception is only logged, so later fields keep their default values.
				items = _items.OrderBy(s => s.Date).ToList();
				context = activity;
				neoSansProReg = TypeFaces.getTypeface(context, "Verdana.ttf");
				Verdana = TypeFaces.getTypeface(context, "Verdana.ttf");
				// The header, sender name and date views all use this typeface.
				if (Utils.userInfoJsonObject["name"] != null) {
					userName = Utils.userInfoJsonObject ["name"].ToString ();
				}
			}
			catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
		}

		public List<AnswerRequest> Items {
			get {
				return items;
			}
			// Assigning Items stores the list exactly as given, without the date sort the
			// constructor applies.
			set{ items =  value;}
		}

		/// <summary>
		/// The row's position doubles as its id, so ids are only stable while the list stays
		/// unchanged.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled convertView is reused. That is why every container and image visibility
			// below is set on each call, so no state is left over from a previous row.
			View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ReqRepChatListRowItem, null);
			try {
				AnswerRequest requestMessage = items[position];

				LinearLayout ReceiveMessageContainer = view.FindViewById<LinearLayout> (Resource.Id.ReceiveMessageContainer);
				LinearLayout SendMessageContainer = view.FindViewById<LinearLayout> (Resource.Id.send_message_container);

				TextView chatHeader = view.FindViewById<TextView> (Resource.Id.txtChatHeader);
				TextView ReceiveMessageChatAppName = view.FindViewById<TextView> (Resource.Id.txtReceiveMessageChatAppName);
				TextView ReceiveMessageBody = view.FindViewById<TextView> (Resource.Id.txtReceiveMessageBody);
				TextView ReceiveMessageDate = view.FindViewById<TextView> (Resource.Id.txtReceiveMessageDate);

				ImageView imgReceiveMessageProfilePict = view.FindViewById<ImageView> (Resource.Id.imgReceiveMessageProfilPict);
				ImageView sendMessageProfilePict = view.FindViewById<ImageView> (Resource.Id.img_send_message_profil_pict);

				TextView sendMessageChatAppName = view.FindViewById<TextView> (Resource.Id.txt_send_message_chat_app_name);
				TextView txtSendMessageBody = view.FindViewById<TextView> (Resource.Id.txt_send_message_body);
				TextView sendMessageDate = view.FindViewById<TextView> (Resource.Id.txt_send_message_date);

				ImageView sendMessageImg = view.FindViewById<ImageView> (Resource.Id.img_send_message_img);
				ImageView imgFromSendMsg = view.FindViewById<ImageView> (Resource.Id.imgSendMsg);

				chatHeader.SetTypeface(neoSansProReg, TypefaceStyle.Normal);
				ReceiveMessageChatAppName.SetTypeface (neoSansProReg, TypefaceStyle.Normal);
				ReceiveMessageDate.SetTypeface(neoSansProReg, TypefaceStyle.Normal);
				sendMessageChatAppName.SetTypeface (neoSansProReg, TypefaceStyle.Normal);
				sendMessageDate.SetTypeface (neoSansProReg, TypefaceStyle.Normal);


				// The chat header stays invisible but still takes up its space.
				chatHeader.Visibility = ViewStates.Invisible;

				// Each image view records its row position in Tag, so the position can be read
				// back from the view itself.
				sendMessageImg.Tag = position;
				imgReceiveMessageProfilePict.Tag = position;




				// The check ignores case, so "App" or "APP" also count as sent messages; any other
				// sender is shown as a received message.
				if (requestMessage.Sender.ToLower () == "app") {
					ReceiveMessageContainer.Visibility = ViewStates.Gone;
					SendMessageContainer.Visibility = ViewStates.Visible;

					sendMessageChatAppName.Text = userName;
					txtSendMessageBody.Text = requestMessage.Description;
					// The date is built from two invariant-culture parts with two spaces between
					// them, for example 5 March at 14:07 gives "05/03  14:07".
					sendMessageDate.Text = requestMessage.Date.ToString("dd/MM", CultureInfo.InvariantCulture) + "  ";
					sendMessageDate.Text += requestMessage.Date.ToString("HH:mm", CultureInfo.InvariantCulture);

					// The image starts hidden and becomes visible only when the message has at
					// least one picture.
					sendMessageImg.Visibility = ViewStates.Gone;

					// The profile picture is decoded from file at 150x150 and given rounded
					// corners with radius 30. It is not reset when NameImageProfil is null.
					if (Utils.NameImageProfil != null) {
						sendMessageProfilePict.SetImageBitmap(Utils.getRoundedCornerImage(
							Utils.decodeSampledBitmapFromFile (Utils.NameImageProfil, 150, 150), 30));
					}
					if (requestMessage.Pictures.Count > 0) {
						sendMessageImg.Visibility = ViewStates.Visible;
					} 

				} else {
					SendMessageContainer.Visibility = ViewStates.Gone;
					ReceiveMessageContainer.Visibility = ViewStates.Visible;

					// Received messages show the app name in place of a user name.
					ReceiveMessageChatAppName.Text = Consts.APP_NAME;
					ReceiveMessageBody.Text = requestMessage.Description;
					ReceiveMessageDate.Text = requestMessage.Date.ToString("dd/MM", CultureInfo.InvariantCulture) + "  ";
					ReceiveMessageDate.Text += requestMessage.Date.ToString("HH:mm", CultureInfo.InvariantCulture);

					imgReceiveMessageProfilePict.Visibility = ViewStates.Gone;

					if (requestMessage.Pictures.Count > 0) {
						imgReceiveMessageProfilePict.Visibility = ViewStates.Visible;
					} 

					// get icon from the resources
					Bitmap iconReceiveMessageBitmap = BitmapFactory.DecodeResource (context.Resources, Resource.Drawable.icon);
					// The app icon is drawn with rounded corners of radius 10.
					imgFromSendMsg.SetImageBitmap(Utils.getRoundedCornerImage(iconReceiveMessageBitmap, 10));

				}
			}
			catch(Exception ex){
				Utils.writeToDeviceLog (ex);
			}
			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override AnswerRequest this[int position]
		{
			get { return items[position]; }
		}
	}

	[Activity(Label = "FullScreenGalleryActivity")]
	public class FullScreenGalleryActivity : BaseFragmentActivity
	{
		public FullScreenGalleryActivity ()
		{

		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			try{
				base.OnCreate (bundle);
				SetContentView(Resource.Layout.GalleryFullPicture);
				String moduleType = Intent.GetStringExtra("moduleType");
				string imagesList = Intent.GetStringExtra("imagesList");
				int currentItm = Intent.GetIntExtra("currentItm",0);
				List<String> list = new List<string>();
				// If the extra is missing or empty, the pager gets an empty list. Otherwise the
				// string is read as an XML-serialized list of strings.
				if(!String.IsNullOrEmpty(imagesList)){
					list = Utils.XmlDeserializeFromString<List<String>>(imagesList); 
				}
				ImageView btnCloseGallery = FindViewById<ImageView> (Resource.Id.btnCloseGallery);
				Android.Support.V4.View.ViewPager vPager = FindViewById<Android.Support.V4.View.ViewPager> (Resource.Id.vPager);
				vPager.Adapter = new FullScreenGaleryPagerAdapter(this.SupportFragmentManager,list,moduleType);
				// The pager opens on the index passed as currentItm, or on 0 when that extra is
				// absent.
				vPager.CurrentItem = currentItm;
				btnCloseGallery.Click += OnImgCloseGalleryClick;
			}
			catch (System.Exception exc){
				Utils.writeToDeviceLog (exc);
			}
		}
		//*************************************************************************************
		//  btnCloseGalleryClick Event Handler
		//*************************************************************************************
		public void OnImgCloseGalleryClick(object sender, System.EventArgs e){
			// Closing the gallery finishes this activity and returns to the previous screen.
			try{
				this.Finish ();
			}
			catch (System.Exception exc){
				Utils.writeToDeviceLog (exc);
			}
		}
	}
}
