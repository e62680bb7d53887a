/*
 * Shows one catalog category per ViewPager page and lists that category's products. newInstance
 * stores the category JSON, the product JSON, the pager, the title and the module id in static
 * fields. It puts only the page index into the fragment's arguments. OnCreate reads the index
 * back, OnCreateView inflates and styles the labels, and OnActivityCreated fills in the current,
 * previous and next category names and builds the product list. Tapping a product opens a
 * subcategory activity with that category's products as JSON. Because the fields are static, every
 * page reads the values from the latest newInstance call.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Java.Net;
using Android.Graphics;
using Android.Widget;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Gestures;
using Android.Content;
using System.Runtime;
using Android.Support.V4;
using Android.Locations;
using Android.Animation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorlaRo
{
	class CatalogModuleFragment : Android.Support.V4.App.Fragment
	{
			/// <summary>
			/// Key under which the page index travels in the fragment's arguments bundle.
			/// </summary>
			static string IMAGE_DATA_EXTRA = "resId";

			/// <summary>
			/// Position of this page's category within categJToken, or -1 when no arguments were
			/// set.
			/// </summary>
			private int mImageNum;
			TextView txtTitle, txtPrevtitle, txtNextTitle;
			ListView listviewContent;
			ImageView nextItem, prevItem;

			/// <summary>
			/// Static fields shared by all instances, overwritten by each newInstance call.
			/// </summary>
			static Android.App.Activity context2;
			static ViewPager viewpg;
			static JToken categJToken, prodJToken;
			/// <summary>
			/// This page's product tokens, kept so the click handler can forward them as JSON text.
			/// </summary>
			JToken currentCatProductsArray = null;
			static string scrTitle;
			static int modlId;
			List<TableItem> tableItems = new List<TableItem>();

			public CatalogModuleFragment() 
			{
			}

			/// <summary>
			/// Only imageNum goes into the arguments bundle, which Android keeps when it re-creates
			/// a fragment; the remaining values are held in the static fields.
			/// </summary>
			public static CatalogModuleFragment newInstance(int imageNum, Android.App.Activity context, ViewPager viewpager, JToken categoriesJToken, JToken productsJToken, string screenTitle, int moduleId)
			{
				viewpg = viewpager;
				var f = new CatalogModuleFragment();
				categJToken = categoriesJToken;
				prodJToken = productsJToken;
				scrTitle = screenTitle;
				modlId = moduleId;

				try
				{
					var args = new Bundle();
					args.PutInt(IMAGE_DATA_EXTRA, imageNum);
					f.Arguments = args;
				} 
				catch(Exception e)
				{
					Utils.writeToDeviceLog (e);
				}
				return f;
			}

			public override void OnCreate(Bundle savedInstanceState)
			{
				try
				{
					base.OnCreate(savedInstanceState);
					mImageNum = Arguments != null ? Arguments.GetInt(IMAGE_DATA_EXTRA) : -1;
				}
				catch (Exception e) {
					Utils.writeToDeviceLog (e);
				}
			}

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{ 
				// attachToRoot is false because the pager adds the returned view to its container
				// itself.
				View rootView = inflater.Inflate(Resource.Layout.CatalogPageAdapter, container, false);

				try{
					txtTitle = (TextView)rootView.FindViewById(Resource.Id.txtTitle);
					txtPrevtitle = (TextView)rootView.FindViewById(Resource.Id.txtCatItemPrevTitle);
					txtNextTitle = (TextView)rootView.FindViewById(Resource.Id.txtCatItemNextTitle);
					listviewContent = (ListView)rootView.FindViewById(Resource.Id.listviewContent);

					txtTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtPrevtitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
					txtNextTitle.SetTypeface(TypeFaces.getTypeface(Activity, Consts.fontTitle), TypefaceStyle.Normal);
				}
				catch (Exception e)
				{
					Utils.writeToDeviceLog (e);
				}
				return rootView;
			}

			public override void OnActivityCreated(Bundle savedInstanceState)
			{ 
				try
				{
					base.OnActivityCreated(savedInstanceState);

					// Each category is a JProperty: ElementAt picks the property, First() its
					// value object, and "name" gives the label. For example, with
					// {"12":{"name":"Shoes"}} at index 0 the title is "Shoes".
					txtTitle.Text = categJToken.ElementAt(mImageNum).First()["name"] != null
							? categJToken.ElementAt(mImageNum).First()["name"].ToString() : string.Empty;

					// Cleared first so that the first and last pages show no neighbour label.
					txtPrevtitle.Text = string.Empty;
					txtNextTitle.Text = string.Empty;
					if(mImageNum > 0)
					{
						txtPrevtitle.Text = categJToken.ElementAt(mImageNum - 1).First()["name"] != null
							? categJToken.ElementAt(mImageNum - 1).First()["name"].ToString() : string.Empty;
					}
					// With 3 categories, page 2 gets no next title because 2 < 2 fails.
					if(mImageNum < categJToken.Count() - 1)
					{
						txtNextTitle.Text = categJToken.ElementAt(mImageNum + 1).First()["name"] != null
							? categJToken.ElementAt(mImageNum + 1).First()["name"].ToString() : string.Empty;
					}

					string currentCatProductId = string.Empty;
					// The property name is the category key that selects this category's products
					// in prodJToken.
					var elemCat = categJToken.ElementAt(mImageNum) as JProperty;
					currentCatProductId = elemCat.Name;
					if(prodJToken != null && prodJToken.HasValues)
					{
						// The JObject indexer returns null for a missing key, which the following
						// check handles.
						currentCatProductsArray = prodJToken[currentCatProductId];
						if(currentCatProductsArray != null && currentCatProductsArray.Count() > 0)
						{
							List<CategoryCatalogProduct> productsArray = new List<CategoryCatalogProduct>();
							foreach(JToken prod in currentCatProductsArray)
							{
								if(prod != null)
								{
									string prodName = prod["name"] != null ? prod["name"].ToString() : string.Empty;
									string prodSubtitle = prod["subTitle"] != null ? prod["subTitle"].ToString() : string.Empty;
									string imageUrl = string.Empty;
									string imgDescLabel = string.Empty;
									string imgDescValue = string.Empty;

									// Only the first image name and the first custom field are
									// used; missing values become empty strings.
									if(prod["images"] != null && prod["images"].Count() > 0 )
									{
										imageUrl = prod["images"][0]["name"] != null
											? prod["images"][0]["name"].ToString() : string.Empty;
									}	
									//Check category custom fields
									if(prod["customFields"] != null && prod["customFields"].HasValues && prod["customFields"][0] != null)
									{
										imgDescLabel = prod["customFields"][0]["label"] != null
										? prod["customFields"][0]["label"].ToString() : string.Empty;

										imgDescValue = prod["customFields"][0]["value"] != null
										? prod["customFields"][0]["value"].ToString() : string.Empty;
									}

									CategoryCatalogProduct item = new CategoryCatalogProduct();
									item.Name = prodName;
									item.ImageName = imageUrl;
									item.ImgDescLabel = imgDescLabel;
									item.ImgDescValue = imgDescValue;
									item.Subtitle = prodSubtitle;

									productsArray.Add(item);
								}
							}
							// The adapter and click handler are attached only when the category
							// has products, so an empty category leaves the list blank.
							listviewContent.Adapter = new CatalogModuleItemAdapter(Activity, productsArray);
							listviewContent.ItemClick += OnListViewItemClick;
						}
					}
				}
				catch (Exception e) {
					Utils.writeToDeviceLog (e);
				}
			}

			/// <summary>
			/// Sends the tapped position and the whole product array as a JSON string so that the
			/// next activity can rebuild the list and select the item.
			/// </summary>
			public void OnListViewItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e) {
				try
				{
					Intent intentCatalogSub = new Intent(Activity, typeof(CatalogModuleSubcategoryActivity));
					// SingleTop reuses the activity instance if it is already at the top of the
					// back stack instead of creating another.
					intentCatalogSub.SetFlags(ActivityFlags.SingleTop);

					intentCatalogSub.PutExtra("moduleId", modlId);
					intentCatalogSub.PutExtra("pageTitle", scrTitle);

					intentCatalogSub.PutExtra("productIndex", e.Position);
					intentCatalogSub.PutExtra("categoryName", txtTitle.Text);
					if(currentCatProductsArray != null)
					{
						intentCatalogSub.PutExtra("productsArrayString", currentCatProductsArray.ToString());
					}

					StartActivity(intentCatalogSub);
				}
				catch (Exception e2)
				{
					Utils.writeToDeviceLog (e2);
				}
			}


			/// <summary>
			/// Uses the static pager, so it moves whichever ViewPager was passed to the latest
			/// newInstance.
			/// </summary>
			public void CatalogNextItem(object sender, EventArgs e)
			{
				try
				{
					viewpg.CurrentItem = (mImageNum + 1);
				}
				catch (Exception e2)
				{
					Utils.writeToDeviceLog (e2);
				}
			}

			public void CatalogPrevItem(object sender, EventArgs e)
			{
				try
				{
					viewpg.CurrentItem = (mImageNum - 1);
				}
				catch (Exception e2)
				{
					Utils.writeToDeviceLog (e2);
				}
			}

			public override void OnDestroyView()
			{
				base.OnDestroyView();
				GC.Collect();
			}

			public override void OnDestroy()
			{
				base.OnDestroy();

				// Drops the view references so that the destroyed fragment no longer holds on to
				// its views.
				if (txtTitle != null) { 
					txtTitle = null; }
				if (txtPrevtitle != null) { 
					txtPrevtitle = null; }
				if (txtNextTitle != null) { 
					txtNextTitle = null; }

				if (listviewContent != null) { 
					listviewContent = null; }
				GC.Collect();
			}
	}
}
