using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// The views of one simple catalog product row, kept in the row's tag (SimpleCatalogListWraper)
	/// for its reuse.
	/// </summary>
	public class SimpleCatalogListViewHolder
	{
		public LinearLayout catalogProdContentLayout;
		public TextView txtName;
		public TextView txtSubtitle;
		public ImageView prodImgView;
		public TextView txtImgDescLabel;
		public TextView txtImgDescValue;
		public ProgressBar progressBar;
	}
}
