/*
 * Animates ViewPager page changes: pages at or left of center stay full size, a page entering from
 * the right fades in and grows from 75% scale while held in place, and pages beyond one width are
 * hidden.
 */
using System;
using Android.Support.V4.View;
using Android.Views;

namespace TalraFen
{
	internal class DepthPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
	{
		private float MIN_SCALE = 0.75f;

		public void TransformPage(View view, float position)
		{
			int pageWidth = view.Width;

			if (position < -1)
			{ // [-Infinity,-1)
				view.Alpha = 0;
			}
			else if (position <= 0)
			{ // [-1,0]
				view.Alpha = 1;
				view.TranslationX = 0;
				view.ScaleX = 1;
				view.ScaleY = 1;
			}
			else if (position <= 1)
			{ // (0,1]
				view.Alpha = 1 - position;
				view.TranslationX = pageWidth * -position;

				float scaleFactor = MIN_SCALE
					+ (1 - MIN_SCALE) * (1 - Math.Abs(position));
				view.ScaleX = scaleFactor;
				view.ScaleY = scaleFactor;
			}
			else
			{ // (1,+Infinity]
				view.Alpha = 0;
			}
		}
	}
}
