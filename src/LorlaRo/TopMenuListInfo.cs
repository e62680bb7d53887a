using System;
using Android.App;
using Android.Widget;
using Android.Content;
using Java.Lang;
using Android.Support.V4.View;
using Android.Views;

namespace TalraFen
{
	/// <summary>
	/// Holds one top-menu entry as two free strings, Type and Name, with no check on either.
	/// </summary>
	public class TopMenuListInfo 
	{
		public TopMenuListInfo () 
		{ }

		public string Type { get; set; }

		public string Name { get; set; }
	}
}
