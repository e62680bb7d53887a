using Android.Widget;

namespace TalraFen
{
	/// <summary>
	/// The views of one order catalog product row, found once when the row is inflated and kept
	/// in the row's tag (OrderCatalogListWraper) for its reuse.
	/// </summary>
	public class OrderCatalogListViewHolder
	{
		public LinearLayout catalogProdContentBgLayout;
		public TextView txtName;
		public ImageView prodImgView;
		public ImageView catalogBasket;
		public LinearLayout layoutInflate;
		public TextView basketQuantity;
		public TextView catalogModuleBasketProductId;
		public ProgressBar progressBar;
	}
}
