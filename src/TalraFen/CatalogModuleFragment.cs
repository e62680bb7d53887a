/*
 * Builds one page of a category pager: a fragment that shows one category's title, the titles of
 * the categories on either side, and a list of that category's products, and it opens a detail
 * activity when a product is tapped. newInstance stores the pager, the category and product JSON,
 * the screen title and the module id in static fields, and puts only the page index into the
 * arguments bundle. OnCreate reads the index back, OnCreateView finds and styles the views, and
 * OnActivityCreated fills them from the static JSON. The static fields must therefore be set
 * before the fragment is created. Errors in each step are written to the device log and not
 * rethrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	internal class CatalogModuleFragment :Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Bundle key under which newInstance stores the page index and OnCreate reads it back.
        /// </summary>
        private static string IMAGE_DATA_EXTRA = "resId";
        private int mImageNum;
        private TextView txtTitle, txtPrevtitle, txtNextTitle;
        private ListView listviewContent;
        private ImageView nextItem, prevItem;
        static Activity context2;
        /// <summary>
        /// These statics are shared by every instance, and each newInstance call overwrites them,
        /// so every page reads the pager, JSON, title and module id from the most recent call.
        /// </summary>
        private static ViewPager viewpg;
        private static JToken categJToken;
        private static JToken prodJToken;
        /// <summary>
        /// Per page: the product array of this page's category, kept so the click handler can
        /// forward it as a JSON string.
        /// </summary>
        private JToken currentCatProductsArray;
        private static string scrTitle;
		private static int modlId;

        private List<TableItem> tableItems = new List<TableItem>();

        /// <summary>
        /// Creates the page for category position imageNum; only the index is kept in the
        /// fragment's arguments, and everything else goes into the static fields above.
        /// </summary>
        public static CatalogModuleFragment newInstance(int imageNum, Activity context, ViewPager viewpager, JToken categoriesJToken, JToken productsJToken, string screenTitle, int moduleId)
        {
            viewpg = viewpager;
            CatalogModuleFragment f = new CatalogModuleFragment();
            categJToken = categoriesJToken;
            prodJToken = productsJToken;
            scrTitle = screenTitle;
			modlId = moduleId;

            // Supply index input as an argument.
            try
            {
                Bundle args = new Bundle ();
                args.PutInt(IMAGE_DATA_EXTRA, imageNum);
                f.Arguments = args;

            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
            return f;
        }
		public CatalogModuleFragment ()
        {

		}

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // With no arguments the index is -1, so ElementAt(-1) in OnActivityCreated throws,
                // the exception is logged, and the views keep their layout text.
                mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;

            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
		}

		public override View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.CatalogModuleItem, container, false);
			// If a view lookup fails here, the exception is only logged and the inflated view is
			// still returned, which leaves the later view fields null.
			try {

               

                txtTitle = view.FindViewById<TextView>(Resource.Id.txtTitle);
                txtPrevtitle = view.FindViewById<TextView>(Resource.Id.txtPrevtitle);
                txtNextTitle = view.FindViewById<TextView>(Resource.Id.txtNextTitle);


                listviewContent = view.FindViewById<ListView>(Resource.Id.listviewContent);

                txtTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                txtNextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);

			} catch(Exception exc) {
                Utils.writeToDeviceLog (exc);
			}
            return view;
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
        {
            try
            {
                base.OnActivityCreated(savedInstanceState);
                // Each category entry is a JProperty, and First() takes its value, an object whose
                // "name" gives the title or an empty string if it is absent.
                txtTitle.Text = categJToken.ElementAt(mImageNum).First()["name"] != null ? categJToken.ElementAt(mImageNum).First()["name"].ToString() : "";
                txtPrevtitle.Text = "";
                txtNextTitle.Text = "";
                // A neighbour title is set only when that neighbour exists: with 3 categories,
                // index 0 shows only a next title (from index 1), and index 2 shows only a
                // previous title (from index 1).
                if (mImageNum > 0)
                {
                    txtPrevtitle.Text = categJToken.ElementAt(mImageNum - 1).First()["name"] != null ? categJToken.ElementAt(mImageNum - 1).First()["name"].ToString() : "";
                }
                if (mImageNum < categJToken.Count() - 1)
                {
                    txtNextTitle.Text = categJToken.ElementAt(mImageNum + 1).First()["name"] != null ? categJToken.ElementAt(mImageNum + 1).First()["name"].ToString() : "";
                }

                string currentProdArayName = "";
                // The category's property name is the key that selects this category's array in
                // the products JSON.
                currentProdArayName = (categJToken.ElementAt(mImageNum) as JProperty).Name;
                if (prodJToken != null && prodJToken.HasValues)
                {
                    currentCatProductsArray = prodJToken[currentProdArayName];
                    if (currentCatProductsArray != null && currentCatProductsArray.Count() > 0)
                    {
                        List<CategoryCatalogProduct> _productList = new List<CategoryCatalogProduct>();
                        foreach (var prodItem in currentCatProductsArray)
                        {
                            // Null JSON entries are skipped, and any missing field defaults to an
                            // empty string.
                            if (prodItem != null && prodItem.Type != JTokenType.Null)
                            {
                                string name = prodItem["name"] != null ? prodItem["name"].ToString() : "";
                                string subTitle = prodItem["subTitle"] != null ? prodItem["subTitle"].ToString() : "";

                                string imageName = "";
                                string imgDescLabel = "";
                                string imgDescValue = "";


                                // Only the first image's name and the first custom field's label
                                // and value are used.
                                if (prodItem["images"] != null && prodItem["images"].Count() > 0)
                                {
                                    imageName = prodItem["images"][0]["name"] != null ? prodItem["images"][0]["name"].ToString() : "";
                                }
                                if (prodItem["customFields"] != null && prodItem["customFields"].HasValues && prodItem["customFields"][0] != null)
                                {
                                    imgDescLabel = prodItem["customFields"][0]["label"] != null ? prodItem["customFields"][0]["label"].ToString() : "";
                                    imgDescValue = prodItem["customFields"][0]["value"] != null ? prodItem["customFields"][0]["value"].ToString() : "";
                                }

                                CategoryCatalogProduct _product = new CategoryCatalogProduct ();
                                _product.Name = name;
                                _product.ImageName = imageName;
                                _product.ImgDescLabel = imgDescLabel;
                                _product.ImgDescValue = imgDescValue;
                                _product.Subtitle = subTitle;

                                _productList.Add(_product);
                            }
                        }
                        listviewContent.Adapter = new CatalogModuleItemAdapter(Activity, _productList);
                        // The adapter and click handler are set only when the category has at
                        // least one product, so an empty category leaves the list without an
                        // adapter.
                        listviewContent.ItemClick += OnListViewItemClick;
                    }
                }

            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }
        public void OnListViewItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var subActivity = new Intent(Activity, typeof(CatalogModuleSubcategoryActivity));
                // ReorderToFront brings an existing instance of the detail activity forward
                // instead of stacking a new one.
                subActivity.SetFlags(ActivityFlags.ReorderToFront);

				subActivity.PutExtra("moduleId",modlId);
				subActivity.PutExtra("pageTitle", scrTitle);
                // e.Position is the tapped row in the adapter's list; it goes to the detail
                // activity together with the whole product array.
                subActivity.PutExtra("productIndex", e.Position);
                subActivity.PutExtra("categoryName", txtTitle.Text);

                if (currentCatProductsArray != null)
                {
                    // The array is sent as a JSON string, and when it is null no extra is added.
                    subActivity.PutExtra("productsArrayString", currentCatProductsArray.ToString());
                }
                StartActivity(subActivity);
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }
        public void CatalogNextItem (object sender, EventArgs e)
        {
            try
            {
                // Moves the shared pager to the page after this one; CatalogPrevItem does the same
                // for the page before.
                viewpg.CurrentItem = mImageNum + 1;
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }
        public void CatalogPrevItem (object sender, EventArgs e)
        {
            try
            {
                viewpg.CurrentItem = mImageNum - 1;
            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }
        public override void OnDestroyView ()
        {
            base.OnDestroyView();
            // Forces a garbage collection once the fragment's view hierarchy has been released.
            GC.Collect();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            // Drops the references to the views so the forced collection that follows can reclaim
            // them.
            if (txtTitle != null)
                txtTitle = null;
            if (txtPrevtitle != null)
                txtPrevtitle = null;
            if (txtNextTitle != null)
                txtNextTitle = null;
            if (listviewContent != null)
                listviewContent = null;
            GC.Collect();
        }
    }
}
