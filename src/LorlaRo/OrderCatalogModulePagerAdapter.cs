/*
 * Supplies a view pager with one fragment page per child of the categories JSON token. Each page
 * comes from OrderCatalogModuleFragment.newInstance, which receives the page position together
 * with all data passed to the constructor. As a FragmentStatePagerAdapter, it may be asked to
 * rebuild pages that were dropped earlier.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace TalraFen
{
    class OrderCatalogModulePagerAdapter : FragmentStatePagerAdapter
    {
        private Activity context;
        private ViewPager viewpgr;
        private JToken categoriesJToken;
        private JToken productsJToken;
        string screenTitle;
        int moduleId, catalogId, orderId;
        public OrderCatalogModulePagerAdapter(FragmentManager fm, Activity context, ViewPager viewpager, JToken categoriesJToken, JToken productsJToken, string screenTitle, int moduleId, int catalogId, int orderId) : base(fm)
        {
            this.context = context;
            this.viewpgr = viewpager;
            this.categoriesJToken = categoriesJToken;
            this.productsJToken = productsJToken;
            this.screenTitle = screenTitle;
            this.moduleId = moduleId;
            this.catalogId = catalogId;
            this.orderId = orderId;
        }

        List<List<CategoryOrderCatalogProduct>> listaDeListe = new List<List<CategoryOrderCatalogProduct>>();
        public override int Count
        {
            get
            {
                // Count enumerates the token's children on every call, so the page count follows
                // whatever the categories token holds.
                int countPages = categoriesJToken.Count();
                return countPages;
            }
        }

        public override Android.Support.V4.App.Fragment GetItem(int p0)
        {
            // A new fragment is built on each call, and only the page index differs between pages.
            // The same tokens, title and ids are passed to every page.
            OrderCatalogModuleFragment f = OrderCatalogModuleFragment.newInstance(p0, context, viewpgr, categoriesJToken, productsJToken, screenTitle, moduleId, catalogId, orderId);
            return f;
        }


    }
}
