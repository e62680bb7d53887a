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
	/// Holds one top-menu entry as free strings, Type, Name and Id, with no check on any.
	/// </summary>
	public class TopMenuListInfo 
	{
		public TopMenuListInfo () 
		{ }

		public string Type { get; set; }

		public string Name { get; set; }

		public string Id { get; set; }
	}
}
