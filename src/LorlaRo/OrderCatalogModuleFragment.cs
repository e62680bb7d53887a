/*
 * Shows one category of an order catalog as a ViewPager page: a title with neighbour category
 * names and a list of the category's products. Category and product JSON, titles and ids are
 * passed to newInstance and kept in static fields, and only the page index travels in the fragment
 * arguments. OnActivityCreated turns the category's JSON products into list items. A basket click
 * raised by the hosting activity opens a dialog with one plus and minus row per price option, and
 * the Add button writes the chosen quantities to the basket. Tapping a list row opens the
 * subcategory activity with this category's raw products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Content.PM;
using Android.Text;
using Android.Util;
using Android.Database;
using Android.Provider;
using Android.Hardware;
using Android.Media;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Share;
using Android.Support.V4.Widget;
using Android.Preferences;
using LorlaRo;
 


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android.Support.V4.Content;


using Android.Text.Method;
using Android.Webkit;
using System.Globalization;
 


namespace LorlaRo
{
    /// <summary>
    /// One instance exists per ViewPager page; mImageNum is that page's category index.
    /// </summary>
    class OrderCatalogModuleFragment: Android.Support.V4.App.Fragment
    {


        /// <summary>
        /// Bundle key holding the page index given to newInstance.
        /// </summary>
        private static String IMAGE_DATA_EXTRA = "resId";
        private int mImageNum;
        TextView txtTitle;
        TextView txtPrevtitle;
        TextView txtNextTitle;
        ListView listviewContent;
        /// <summary>
        /// These statics are shared by all instances, so every page reads the values passed to the
        /// most recent newInstance call.
        /// </summary>
        static Android.App.Activity context2;
        static Android.Support.V4.View.ViewPager viewpg;
        static JToken categJToken;
        static JToken prodJToken;
        /// <summary>
        /// Raw JSON product array of this page's category; also sent as a string to the subcategory
        /// activity.
        /// </summary>
        JToken currentCatProductsArray;
        static string scrTitle;
        static Int32 modlId;
        /// <summary>
        /// Set in OnActivityCreated so the first OnResume after creation skips the adapter refresh.
        /// </summary>
        bool fromCreate;
        List<CategoryOrderCatalogProduct> productsListItem;
        List<TableItem> tableItems = new List<TableItem>();
        static int catalogId;
        static int orderId;

        /// <summary>
        /// Dialog column headings, filled from the module's parametric labels each time a dialog
        /// opens; a label missing for the current language keeps its previous value.
        /// </summary>
        string oco_quantity = string.Empty;
        string oco_price = string.Empty;
        string oco_item = string.Empty;

        /// <summary>
        /// Every live instance subscribes to the static basket click event, so each one handles
        /// every click; a page whose product list lacks the id shows nothing, and one whose list
        /// was never built throws and logs.
        /// </summary>
        public OrderCatalogModuleFragment()
        {
            OrderCatalogModuleActivity.ClickEvent += OnBasketClickEvent;
        }

        /// <summary>
        /// Only imageNum goes into the Arguments bundle; everything else is stored statically and
        /// is not restored with the fragment.
        /// </summary>
        public static OrderCatalogModuleFragment newInstance(int imageNum, Android.App.Activity context, Android.Support.V4.View.ViewPager viewpager,
            JToken categoriesJToken, JToken productsJToken, string screenTitle, Int32 moduleId, int selCatalogId, int selOrderId)
        {


            viewpg = viewpager;
            var f = new OrderCatalogModuleFragment();
            categJToken = categoriesJToken;
            prodJToken = productsJToken;
            scrTitle = screenTitle;
            modlId = moduleId;
            catalogId = selCatalogId;
            orderId = selOrderId;
            try
            {
                Bundle args = new Bundle();
                args.PutInt(IMAGE_DATA_EXTRA, imageNum);
                f.Arguments = args;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
            return f;
        }

        /// <summary>
        /// Clears the view first so an old image is not shown while the new one decodes on a worker
        /// thread; the await resumes on the UI thread before the view is touched, and failures are
        /// only logged.
        /// </summary>
        async Task SetImageAsync(ImageView imageView, string imgPath, int maxImageWidth, int maxImageHeight)
        {
            try
            {
                imageView.SetImageBitmap(null);

                // Load the image here
                using (var imageBitmap = await Task.Run(() => Utils.loadImage(imgPath, maxImageWidth, maxImageHeight)))
                {
                    // continue on the UI thread
                    imageView.Visibility = ViewStates.Visible;
                    imageView.SetImageBitmap(imageBitmap);

                }

            }
            catch (Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// Opens the add-to-basket dialog for the product with the given id, working on a local
        /// list of pending quantities that only reaches the basket when Add is released.
        /// </summary>
        void OnBasketClickEvent(int productIdParam)
        {
            try
            {
                // This layout is only used as the parent for inflating the dialog view; the view
                // is not attached to it.
                LinearLayout catalogResItemContainer = ((OrderCatalogModuleItemAdapter)listviewContent.Adapter).CatalogProdContentBgLayout;


                CategoryOrderCatalogProduct catalogResItemParam = null;
                // Linear search; the first product with a matching id wins.
                foreach (CategoryOrderCatalogProduct item in productsListItem)
                {
                    if(item.ProductId == productIdParam)
                    {
                        catalogResItemParam = item;
                        break;
                    }
                }


                if (catalogResItemParam != null)
                {
                    var builder1 = new AlertDialog.Builder(Activity);

                    AlertDialog builder = builder1.Create();
                    Android.Views.LayoutInflater inflater = (Android.Views.LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);


                    View view1 = inflater.Inflate(Resource.Layout.custom_dialog_orderbasketresmodule, catalogResItemContainer, false);

                    // Zero spacing makes the custom view fill the dialog edge to edge.
                    builder.SetView(view1, 0, 0, 0, 0);




                    LinearLayout catalogResItemContainerInside = view1.FindViewById<LinearLayout>(Resource.Id.custom_dialog_orderbasketresmodule_linearlayout_container);

                    Button btnAdd = view1.FindViewById<Button>(Resource.Id.custom_dialog_orderbasketresmodule_button_ok);
                    Button btnCancel = view1.FindViewById<Button>(Resource.Id.custom_dialog_orderbasketresmodule_button_cancel);

                    ImageView imgMenu = view1.FindViewById<ImageView>(Resource.Id.custom_dialog_orderbasketresmodule_imageview_icon);

                    TextView txtItem = view1.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_textview_oco_item);
                    TextView txtPrice = view1.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_textview_oco_price);
                    TextView txtQuantity = view1.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_textview_oco_quantity);

                    TextView txtModuleTitle = view1.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_textview_title);

                    txtModuleTitle.Text = catalogResItemParam.Name;

                    // Only Italian and English get a cancel label here; other languages keep the
                    // text from the layout.
                    if (Utils.selectedLanguage == "it")
                    {
                        btnCancel.Text = "Cancella";
                    }
                    else if (Utils.selectedLanguage == "en")
                    {
                        btnCancel.Text = "Cancel";
                    }

                    // Labels are matched by label_name, and the heading text is the property named
                    // by the current language code, for example "en".
                    var lan = Utils.selectedLanguage.ToString();
                    JToken labelsModuleArray = Utils.getParametricsLabels(modlId.ToString());
                    foreach (var entry in labelsModuleArray)
                    {
                        if(entry != null && entry["label_name"] != null)
                        {
                            switch(entry["label_name"].ToString())
                            {
                                case "oco_quantity":
                                    if (entry[lan] != null)
                                        oco_quantity = entry[lan].ToString();
                                    break;

                                case "oco_price":
                                    if (entry[lan] != null)
                                        oco_price = entry[lan].ToString();
                                    break;

                                case "oco_item":
                                    if (entry[lan] != null)
                                        oco_item = entry[lan].ToString();
                                    break;
                            }
                        }
                    }

                    txtItem.Text = oco_item;
                    txtPrice.Text = oco_price;
                    txtQuantity.Text = oco_quantity;


                    // The image is bounded to a square a third of the screen width, e.g. 1080 px
                    // wide gives a 360 by 360 limit.
                    int maxImgSizeDl = (int)((float)Utils.getScreenWidth() / 3f);

                    // Not awaited, so the dialog is built and shown while the image is still
                    // loading.
                    SetImageAsync(imgMenu, Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + catalogResItemParam.ImageName, maxImgSizeDl, maxImgSizeDl);


                    List<OrderBasketItem> prodList = new List<OrderBasketItem>(); 

                    for (int i = 0; i < catalogResItemParam.PricesList.Count; i++)
                    {


                        // Copying the loop index gives each click lambda its own value; capturing
                        // i would make every row use the final count.
                        int prIndex = i;

                        View viewPgListItem = inflater.Inflate(Resource.Layout.custom_dialog_orderbasketresmodule_listitem,
                                    catalogResItemContainerInside, false);

                        TextView txtPriceItem = viewPgListItem.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_item__textview_item);
                        TextView txtPriceItemValue = viewPgListItem.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_item__textview_price);
                        TextView txtQuantityValue = viewPgListItem.FindViewById<TextView>(Resource.Id.custom_dialog_orderbasketresmodule_item__textview_quantity);
                        ImageView imgLeftClickNumber = viewPgListItem.FindViewById<ImageView>(Resource.Id.custom_dialog_orderbasketresmodule_imageview_left);
                        ImageView imgRightClickNumber = viewPgListItem.FindViewById<ImageView>(Resource.Id.custom_dialog_orderbasketresmodule_imageview_right);

                        // quantity starts at what the basket already holds for this product and
                        // option, and both click lambdas below share and change this same
                        // variable.
                        int quantity = Utils.getCurrentProductQuantity(catalogResItemParam.ProductId, prIndex + 1);

                        txtPriceItem.Text = catalogResItemParam.PricesList[prIndex].PriceLabel;
                        txtPriceItemValue.Text = catalogResItemParam.PricesList[prIndex].PriceValue + " " + catalogResItemParam.Currency;
                        txtQuantityValue.Text = quantity.ToString();

                        double resPrice;
                        // The price text must use a dot for decimals with no sign or thousands
                        // separator: " 12.50 " trims and parses to 12.5, while "12,50" fails and
                        // leaves resPrice at 0.
                        double.TryParse(catalogResItemParam.PricesList[prIndex].PriceValue.Trim(),
                                       NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out resPrice);


                        OrderBasketItem orBasketItem = new OrderBasketItem();
                        orBasketItem.Price = resPrice;
                        // Price ids are 1-based positions in the filtered PricesList, matching the
                        // id used for the basket lookup above.
                        orBasketItem.PriceId = prIndex + 1;
                        orBasketItem.Quantity = quantity;
                        orBasketItem.Currency = catalogResItemParam.Currency;
                        orBasketItem.Title = catalogResItemParam.Name + " - " + catalogResItemParam.PricesList[prIndex].PriceLabel;
                        orBasketItem.ProductId = catalogResItemParam.ProductId;
                        prodList.Add(orBasketItem);



                        catalogResItemContainerInside.AddView(viewPgListItem);


                        // The minus control is hidden at zero so the count cannot be lowered below
                        // zero from the dialog.
                        if (quantity <= 0)
                        {
                            imgLeftClickNumber.Visibility = ViewStates.Invisible;
                        }
                        else
                        {
                            imgLeftClickNumber.Visibility = ViewStates.Visible;
                        }

                        // Lowers the pending quantity of this option and the shown count; from 1
                        // the minus control is hidden and the count becomes 0.
                        imgLeftClickNumber.Click += (sender3, e3) =>

                        {
                            // Each option has exactly one entry in prodList, so the first PriceId
                            // match is the only one.
                            foreach (OrderBasketItem obItem in prodList)
                            {
                                if (obItem.PriceId.Equals(prIndex + 1))
                                {
                                    obItem.Quantity--;
                                    break;
                                }
                            }


                            if (quantity <= 1)
                            {
                                imgLeftClickNumber.Visibility = ViewStates.Invisible;
                            }

                            quantity--;
                            txtQuantityValue.Text = quantity.ToString();

                        };

                        // Raises the pending quantity and shown count, making the minus control
                        // visible again once the count goes up.
                        imgRightClickNumber.Click += (sender3, e3) =>

                        {
                            foreach (OrderBasketItem obItem in prodList)
                            {
                                if (obItem.PriceId.Equals(prIndex + 1))
                                {
                                    obItem.Quantity++;
                                    break;
                                }
                            }


                            if (quantity >= 0)
                            {
                                imgLeftClickNumber.Visibility = ViewStates.Visible;
                            }
                            quantity++;
                            txtQuantityValue.Text = quantity.ToString();




                        };

                    }

                    // The window size is set after Show, widening the dialog to full width with
                    // height fitted to its content.
                    builder.Show();
                    builder.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                    // Touch is used instead of Click to darken the button while pressed; the color
                    // filter is removed on Up or Cancel and the basket is only written on Up.
                    btnAdd.Touch += (sender2, e2) =>

                    {
                        try
                        {
                            Button b = (Button)sender2;

                            if (e2.Event.Action == MotionEventActions.Down)
                            {
                                b.Background.SetColorFilter(new Android.Graphics.Color(100, 100, 100), PorterDuff.Mode.Multiply);
                            }
                            if (e2.Event.Action == MotionEventActions.Cancel)
                            { b.Background.ClearColorFilter(); }

                            if (e2.Event.Action == MotionEventActions.Up)
                            {
                                b.Background.ClearColorFilter();

                                // Options with a positive quantity, or already in the basket, are
                                // sent to the basket; other zero entries are skipped.
                                foreach(OrderBasketItem obItem in prodList)
                                {
                                    // An option reduced to 0 that the basket still holds is also
                                    // sent, e.g. basket quantity 2 lowered to 0 is passed on with
                                    // quantity 0.
                                    if (obItem.Quantity > 0 ||
                                        Utils.getCurrentProductQuantity(obItem.ProductId, obItem.PriceId) > 0)
                                    {
                                        Utils.addProductIntoBasket(obItem);
                                    }
                                }


                                // After the basket is written, the list adapter is refreshed so
                                // its rows show the new quantities.
                                prodList.Clear();
                                prodList = null;
                                builder.Dismiss();
                                ((OrderCatalogModuleItemAdapter)listviewContent.Adapter).NotifyDataSetChanged();
                            }
                        }


                        catch (Exception em21)
                        {
                            Utils.writeToDeviceLog(em21);
                        }

                    }
                                       ;


                    // Cancel only dismisses the dialog; pending quantities in prodList are dropped
                    // because nothing was written to the basket.
                    btnCancel.Touch += (sender1, e1) =>

                    {
                        try
                        {

                            Button b = (Button)sender1;

                            if (e1.Event.Action == MotionEventActions.Down)
                            {
                                b.Background.SetColorFilter(new Android.Graphics.Color(100, 100, 100), PorterDuff.Mode.Multiply);
                            }
                            if (e1.Event.Action == MotionEventActions.Cancel)
                            { b.Background.ClearColorFilter(); }

                            if (e1.Event.Action == MotionEventActions.Up)
                            {
                                b.Background.ClearColorFilter();

                                builder.Dismiss();
                            }
                        }


                        catch (Exception em211)
                        {
                            Utils.writeToDeviceLog(em211);
                        }

                    }

                                       ;
                }



            }
            catch (Exception em)
            {
                Utils.writeToDeviceLog(em);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Without arguments the index is -1, and the later ElementAt(-1) throws and is
                // logged, leaving the page empty.
                mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater,
            ViewGroup container, Bundle savedInstanceState)
        {

            // Not attached to container here because the fragment manager attaches the returned
            // view.
            View view = inflater.Inflate(Resource.Layout.custom_screen_orderbasketresmodule_layout, container, false);
            try
            {
                txtTitle = (TextView)view.FindViewById(Resource.Id.custom_screen_orderbasketresmodule_inner_view_textview_title);
                txtPrevtitle = (TextView)view.FindViewById(Resource.Id.custom_screen_orderbasketresmodule_inner_view_textview_prev_title);
                txtNextTitle = (TextView)view.FindViewById(Resource.Id.custom_screen_orderbasketresmodule_inner_view_textview_next_title);
                listviewContent = (ListView)view.FindViewById(Resource.Id.custom_screen_orderbasketresmodule_inner_view_listview);

            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }




            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            try
            {
                base.OnActivityCreated(savedInstanceState);

                fromCreate = true;

                // Each category is a JSON property whose value's first child holds the display
                // "name"; the property's own name is the key used to find its products below.
                txtTitle.Text = categJToken.ElementAt(mImageNum).First()["name"].ToString();


                txtPrevtitle.Text = string.Empty;
                txtNextTitle.Text = string.Empty;


                // The neighbour titles stay empty at the first and last page.
                if (mImageNum > 0)
                {

                    txtPrevtitle.Text = categJToken.ElementAt(mImageNum - 1).First()["name"].ToString();

                }

                if (mImageNum < categJToken.Count() - 1)
                {
                    txtNextTitle.Text = categJToken.ElementAt(mImageNum + 1).First()["name"].ToString();

                }

                txtNextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
                txtTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);


                string catName = string.Empty;
                // If the element is not a JProperty, category is null and the next line throws,
                // which is caught and logged.
                JProperty category = categJToken.ElementAt(mImageNum) as JProperty;



                catName = category.Name;


                // With no products object, no key for this category or an empty array, no adapter
                // is set, the list stays empty and productsListItem stays null.
                if (prodJToken != null && prodJToken.HasValues)
                {
                    currentCatProductsArray = prodJToken[catName];


                    if (currentCatProductsArray != null)
                    {
                        if (currentCatProductsArray.Count() > 0)
                        {

                            productsListItem = new List<CategoryOrderCatalogProduct>();

                            foreach (var product in currentCatProductsArray)
                            {
                                if (product != null)
                                {
                                    // Missing name, currency or image fields become empty strings
                                    // rather than stopping the product.
                                    string prodName = product["name"] != null ? product["name"].ToString() : string.Empty;

                                    string imageName = string.Empty;
                                    string currency = product["currency"] != null ? product["currency"].ToString() : string.Empty;

                                    // Only the first image is used.
                                    if (product["images"] != null)
                                        if (product["images"].Count() > 0)
                                            imageName = product["images"][0]["name"] != null ? product["images"][0]["name"].ToString() : string.Empty;

                                    List<OrderCatalogPriceEntry> pricesList = new List<OrderCatalogPriceEntry>();

                                    if (product["prices"] != null)
                                    {
                                        if (product["prices"].Count() > 0)
                                        {
                                            foreach (var priceEntry in product["prices"])
                                            {
                                                if(priceEntry != null)
                                                {
                                                    string priceLabel = priceEntry["label"] != null ? priceEntry["label"].ToString() : string.Empty;
                                                    string priceValue = priceEntry["price"] != null ? priceEntry["price"].ToString() : string.Empty;

                                                    // Prices with an empty label or value are dropped,
                                                    // so PricesList positions and the price ids built
                                                    // from them count only the kept entries.
                                                    if (!string.IsNullOrEmpty(priceLabel) && 
                                                        !string.IsNullOrEmpty(priceValue)){

                                                        pricesList.Add(new OrderCatalogPriceEntry
                                                        {
                                                            PriceLabel = priceLabel,
                                                            PriceValue = priceValue
                                                        });
                                                    }
                                                }

                                            }

                                        }
                                    }



                                    int prodId;
                                    // A missing id parses "-1" into -1; an id that is not an
                                    // integer leaves prodId at 0.
                                    int.TryParse(product["id"] != null ? product["id"].ToString() : "-1", out prodId);

                                    CategoryOrderCatalogProduct catalogResItem = new CategoryOrderCatalogProduct();
                                    catalogResItem.Name = prodName;
                                    catalogResItem.ImageName = imageName;
                                    catalogResItem.PricesList = pricesList;
                                    catalogResItem.Currency = currency;
                                    catalogResItem.ProductId = prodId;

                                    productsListItem.Add(catalogResItem);
                                }

                            }


                            listviewContent.Adapter = new OrderCatalogModuleItemAdapter(Activity, productsListItem);
                            // Row taps open the subcategory activity; row positions follow the
                            // order of productsListItem.
                            listviewContent.ItemClick += OnListViewItemClick;




                        }
                    }
                }







            }
            catch (Exception e1)
            {
                Utils.writeToDeviceLog(e1);
            }



        }



        /// <summary>
        /// Opens the subcategory activity for the tapped row, reusing an existing instance through
        /// ReorderToFront and passing the module, screen title, row position, category title,
        /// catalog id and this category's raw product JSON.
        /// </summary>
        public void OnListViewItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                Intent intent = new Intent(Activity,
                    typeof(OrderCatalogModuleSubcategoryActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);

                intent.PutExtra("moduleId", modlId);


                intent.PutExtra("pageTitle", scrTitle);

                intent.PutExtra("productIndex", e.Position);
                intent.PutExtra("categoryName", txtTitle.Text);
                intent.PutExtra("catalogId", catalogId);

                // The products extra is omitted when this category had no product array.
                if (currentCatProductsArray != null)
                    intent.PutExtra("productsArrayString", currentCatProductsArray.ToString());



                StartActivity(intent);

                


            }
            catch (System.Exception exc)
            {
                Utils.writeToDeviceLog(exc);
            }
        }

        /// <summary>
        /// The first resume after creation skips the refresh because the adapter was just built;
        /// later resumes refresh so quantities changed in other screens are shown.
        /// </summary>
        public override void OnResume()
        {

            base.OnResume();

            if(!fromCreate)
            {

                if (listviewContent != null && listviewContent.Adapter != null)
                {
                    ((OrderCatalogModuleItemAdapter)listviewContent.Adapter).NotifyDataSetChanged();
                }
            }
            else
            {
                fromCreate = false;
            }



        }



        /// <summary>
        /// Moves the shared ViewPager to the next category page.
        /// </summary>
        public void CatalogNextItem(object sender, EventArgs e)
        {
            try
            {
                viewpg.CurrentItem = mImageNum + 1;
            }
            catch (Exception e2)
            {
                Utils.writeToDeviceLog(e2);
            }
        }

        /// <summary>
        /// Moves the shared ViewPager to the previous category page.
        /// </summary>
        public void CatalogPrevItem(object sender, EventArgs e)
        {
            try
            {
                viewpg.CurrentItem = mImageNum - 1;
            }
            catch (Exception e2)
            {
                Utils.writeToDeviceLog(e2);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Forces a full garbage collection each time the view is destroyed.
            GC.Collect();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Unsubscribing removes this instance from the static event, so it no longer receives
            // basket clicks and the event no longer holds a reference to it.
            OrderCatalogModuleActivity.ClickEvent -= OnBasketClickEvent;

            if (txtTitle != null)
            {
                txtTitle = null;
            }

            if (txtPrevtitle != null)
            {
                txtPrevtitle = null;
            }

            if (txtNextTitle != null)
            {
                txtNextTitle = null;
            }
            if (listviewContent != null)
            {
                listviewContent = null;
            }
            GC.Collect();
        }



    }
}
