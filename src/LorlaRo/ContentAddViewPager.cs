/*
 * Pages a list of pictures in groups of three, and defines the protobuf records for a picture and
 * for a content module. The adapter reports one page per group of three images. Each page is built
 * through ContentAddFragment.newInstance, which receives the page index, the full image list and
 * the module type. ContentLoadModule holds a module's texts, status, date, send id and pictures,
 * and its ProtoMember numbers 1 to 10 fix the serialized layout.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Widget;
using System.Collections.Generic;
using ProtoBuf;

namespace TalraFen
{
	public class ContentAddViewPager: FragmentStatePagerAdapter {
		
		public delegate void OnLeftSelect (string item);
		public delegate void OnRightSelect (string item);
		public event OnLeftSelect OnLeftSelectEvent;
		public event OnRightSelect OnRightSelectEvent;

		Context context;
		List<ContentPicture> images;
		Utils.PhotosAdapterModuleType adapterForModuleType;

		public ContentAddViewPager(FragmentManager fm, Context context, List<ContentPicture> images, Utils.PhotosAdapterModuleType adapterForModuleType):base(fm){
			this.context = context;
			this.images = images;
			this.adapterForModuleType = adapterForModuleType;
		}

		public override int Count {
			get {
				if(images != null){
					// Ceiling division by three: 7 images give (7 + 2) / 3 = 3 pages, 6 give 2, 1
					// gives 1 and 0 gives 0.
					return (images.Count + 3 - 1) / 3;
				} else {
					return 0;
				}
			}
		}
		public override Android.Support.V4.App.Fragment GetItem (int p0)
		{
			// The fragment gets the whole list plus its page index rather than a pre-cut slice of
			// three pictures.
			ContentAddFragment f = ContentAddFragment.newInstance(p0, context, images, adapterForModuleType);
			return f;
		}

		void LeftSelected (string item)
		{
			// The null check stops the event from being raised when no handler is attached.
			if (OnLeftSelectEvent != null)
				OnLeftSelectEvent (item);
		}

		void RightSelected (string item)
		{
			if (OnRightSelectEvent != null)
				OnRightSelectEvent (item);
		}
	} 
	//End ViewPager adapter

	[Serializable] [ProtoContract]
	public class ContentPicture {
		string id = string.Empty;
		string localName = string.Empty;
		string serverName = string.Empty;

		public ContentPicture(){}
		[ProtoMember(1)] 
		public string Id { get =>id;
			set => id = value; }
		[ProtoMember(2)] 
		public string LocalName { get =>localName;
			set => localName = value; }
		[ProtoMember(3)] 
		public string ServerName { get =>serverName;
			set => serverName = value; }
	}	

	[Serializable] [ProtoContract] 
	public class ContentLoadModule{
		/// <summary>
		/// The strings start empty rather than null, so comparisons such as ModuleType.Equals or
		/// Status.ToLower work on a fresh instance.
		/// </summary>
		int moduleID = 0;
		string client = string.Empty;
		string status = string.Empty;
		string moduleType = string.Empty;
		string title = string.Empty;
		string subtitle = string.Empty;
		string description = string.Empty;
		/// <summary>
		/// Set to the local time when the object is constructed.
		/// </summary>
		DateTime date = DateTime.Now;
		string idSend = string.Empty;
		List<ContentPicture> pictures = new List<ContentPicture> ();

		public ContentLoadModule (){
		}
		[ProtoMember(1)] 
		public string Client { get => client; set => client = value; }
		[ProtoMember(2)] 
		public string Status { get =>status; set =>status = value; }
		[ProtoMember(3)] 
		public string ModuleType { get =>moduleType; set =>moduleType = value; }
		[ProtoMember(4)] 
		public string Title { get =>title; set =>title = value; }
		[ProtoMember(5)] 
		public string Subtitle { get =>subtitle; set =>subtitle = value; }
		[ProtoMember(6)] 
		public string Description { get =>description; set =>description = value; }
		/// <summary>
		/// The upload code sends this numeric id in the JSON field named moduleType, not the
		/// ModuleType string.
		/// </summary>
		[ProtoMember(7)] 
		public int ModuleID { get =>moduleID; set =>moduleID = value; }
		[ProtoMember(8)] 
		public DateTime Date { get => date; set => date = value; }
		[ProtoMember(9)] 
		public List<ContentPicture> Pictures { get => pictures; set => pictures = value; }
		[ProtoMember(10)] 
		public string IdSend { get => idSend; set => idSend = value; }
	}
}
