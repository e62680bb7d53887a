/*
 * Binds a list of past basket orders to list rows, showing each order's number, description and
 * time in one bold font. The list view asks for the count and for rows by position, and GetView
 * fills a reused or newly inflated row from the item at that position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Media;

namespace TalraFen
{
  /// <summary>
  /// Items are read straight from the list passed in, so changes to that list show after the list
  /// view is told to refresh.
  /// </summary>
  class MyBasketHistoryOrderAdapter : BaseAdapter<MyBasketHistoryItem>
    {
        private List<MyBasketHistoryItem> items;
        private Activity context;
        Typeface neoSansProReg;


        public MyBasketHistoryOrderAdapter(Activity context, List<MyBasketHistoryItem> items) : base()
        {
            this.context = context;
            this.items = items;
            // The typeface is loaded once per adapter and reused for every row instead of being
            // loaded per GetView call.
            neoSansProReg = TypeFaces.getTypeface(context, "Verdana.ttf");
        }
        /// <summary>
        /// Ids are just row positions, so they are not stable if items are inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override MyBasketHistoryItem this[int position]
        {
            get
            {
                return items[position];
            }
        }
        public override int Count
        {

            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Any exception while binding is logged and the view is still returned, so a failed row
        /// may show stale text from a recycled view.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            try
            {
                MyBasketHistoryItem item = items[position];


                if (view == null) // otherwise create a new one
                {
                    // No parent is given, so the row is inflated without parent layout parameters.
                    view = context.LayoutInflater.Inflate(Resource.Layout.my_basket_history_row, null);

                }




                TextView txtOrderNumber = view.FindViewById<TextView>(Resource.Id.TITxtOrderNumber);
                TextView txtOrderDescription = view.FindViewById<TextView>(Resource.Id.TITxtOrderDescription);
                TextView txtOrderTime = view.FindViewById<TextView>(Resource.Id.TITxtOrderTime);

                txtOrderNumber.Text = item.OrderNumber;
                txtOrderDescription.Text = item.OrderDescription;
                txtOrderTime.Text = item.OrderTime;

                txtOrderNumber.SetTypeface(neoSansProReg, TypefaceStyle.Bold);
                txtOrderDescription.SetTypeface(neoSansProReg, TypefaceStyle.Bold);
                txtOrderTime.SetTypeface(neoSansProReg, TypefaceStyle.Bold);




            }
            catch (Exception e)
            {
                Utils.writeToDeviceLog(e);
            }
            return view;
        }
    }
}
