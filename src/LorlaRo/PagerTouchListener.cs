/*
 * On every touch, asks the ScrollView not to intercept the gesture and returns false so the
 * touched view still handles it; nothing here lifts that request.
 */
using System;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using Android.Util;
using Java.Lang;

namespace TalraFen
{
	public class PagerTouchListener:Java.Lang.Object, Android.Views.View.IOnTouchListener
	{
		ScrollView scrView;
		public PagerTouchListener(ScrollView scrView)
		{
			this.scrView = scrView;
		}
		bool Android.Views.View.IOnTouchListener.OnTouch(Android.Views.View v, MotionEvent e)
		{
			scrView.RequestDisallowInterceptTouchEvent (true);
			return false;
		}

	}
}
