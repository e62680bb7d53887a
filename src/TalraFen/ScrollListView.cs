using Android.Content;
using Android.Util;
using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// A ListView that reports each scroll past its ends, so a list can load its next page when
	/// the user keeps pulling at the bottom (deltaY is positive past the bottom).
	/// </summary>
	public class ScrollListView : ListView
	{
		public delegate void OverScrolledDelegate(int deltaY);
		public event OverScrolledDelegate OverScrolled;

		public ScrollListView(Context context) : base(context)
		{
		}

		public ScrollListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected override bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
		{
			if (OverScrolled != null)
			{
				OverScrolled(deltaY);
			}
			return base.OverScrollBy(deltaX, deltaY, scrollX, scrollY, scrollRangeX, scrollRangeY, maxOverScrollX, maxOverScrollY, isTouchEvent);
		}
	}
}
