/*
 * Keeps the enclosing ScrollView from intercepting a gesture on the touched view, then hands
 * scrolling back to it when the finger lifts.
 */
using System;
using Android.Views;
using Android.Runtime;
using Android.Widget;

namespace TalraFen
{
	class ImageViewTouchListner:Java.Lang.Object, Android.Views.View.IOnTouchListener
	{
		private ScrollView scrl;
		
		public ImageViewTouchListner(ScrollView _scrl)
		{
			this.scrl = _scrl;
		}
		public bool OnTouch(View v, MotionEvent e)
		{
			try
			{
				MotionEventActions action = e.Action;
				if (action == MotionEventActions.Down)
				{
					this.scrl.RequestDisallowInterceptTouchEvent(true);
					return false;
				}

				if (action == MotionEventActions.Move)
				{
					this.scrl.RequestDisallowInterceptTouchEvent(true);
					return false;
				}

				// Only Up returns true, which consumes it; Down and Move return false so the view
				// still gets them.
				if (action == MotionEventActions.Up)
				{
					this.scrl.RequestDisallowInterceptTouchEvent(false);
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}
	}
}
