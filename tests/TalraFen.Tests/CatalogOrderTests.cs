/*
 * Drives the app with text commands through Do, which returns a text dump of the current screen,
 * and checks that dump, the files under Home and the records stored on the server. The helpers
 * build on each other. OpenOrderCatalog reaches the order catalog through the simple catalog's
 * side menu. FillBasket uses it to put two units of one price line in the basket. SendOrder
 * confirms that basket and reads the new order's id back from the Orders folder. Each test first
 * registers, so it runs as a new user, and order files are named as an id, a dash and a suffix.
 */
using System.Globalization;
using Android.Runtime;
using Xunit;

namespace TalraFen.Tests
{
    /// <summary>
    /// The simple catalog, the order catalog with its basket, sending an order, its status and the order history,
    /// each from the launcher's start as a new user uses them.
    /// </summary>
    public class CatalogOrderTests : AppTest
    {
        /// <summary>From the home page: the catalog, its side menu, and the menu's order catalog entry.</summary>
        static string OpenOrderCatalog()
        {
            Do("tap homePageModuelBtn5");
            // Tapping back on the catalog shows its side menu. Row finds the index of the
            // menulistViewID row labelled Order in that dump, and selecting it returns the next
            // screen. Once an order exists, that screen is the order history rather than the
            // catalog, as the history test shows.
            return Do("item menulistViewID " + Row(Do("tap backbutton"), "menulistViewID", "Order"));
        }

        /// <summary>Two Margherita Normal (6.50) through the row's basket button, then the basket.</summary>
        static string FillBasket()
        {
            OpenOrderCatalog();
            Do("tap catalogBasket");
            // Each tap raises the Normal line by one, so the basket line ends at 2 × 6.50 = 13.00,
            // the figure later tests expect.
            Do("tap synop_subproduct_right_div_img_click");
            Do("tap synop_subproduct_right_div_img_click");
            // OK closes the row's dialog and commits the quantities, so the basket opened next
            // shows them.
            Do("button OK");
            return Do("tap mybasket");
        }

        /// <summary>Sends the basket with the registered details; returns the order's id from its saved file.</summary>
        static string SendOrder()
        {
            FillBasket();
            Do("tap basketConfirmBtn");
            // After the numeric sort, Last is the file with the highest id, and the id is the text
            // before the first dash.
            return SavedOrders().Last().Split('-')[0];
        }

        /// <summary>
        /// Sorting on the integer before the first dash puts "10-…" after "9-…". int.Parse throws
        /// on a name without a numeric prefix, and GetFiles throws when the Orders folder does not
        /// exist.
        /// </summary>
        static string[] SavedOrders() =>
            Directory.GetFiles(Path.Combine(Home, "Orders")).Select(Path.GetFileName).OrderBy(n => int.Parse(n.Split('-')[0])).ToArray();

        [Fact]
        public void SimpleCatalogListsCategoriesPagesThemAndShowsAProduct()
        {
            Register("anna@example.com");
            var screen = Do("tap homePageModuelBtn5");
            Assert.Contains("== CatalogCategoryListActivity ==", screen);
            Assert.Contains("#catalogListHeading \"Wines\"", screen);
            Assert.Contains("#catalogListHeading \"Oils\"", screen);
            Assert.Contains("ImageView #catalogListThumb (image)", screen);
            // The bottom bar's five places: the modules after the home page, the catalog the fifth.
            Assert.Contains("TextView \"Contact\"\n    LinearLayout\n      TextView \"Catalog\"", screen);

            // Row 1 of the category list opens the module screen on the second of its two pages.
            // Paging to 0 then shows the Wines page and its product.
            screen = Do("item listView 1");
            Assert.Contains("== CatalogModuleActivity ==", screen);
            Assert.Contains("page 1/2", screen);
            Assert.Contains("#catalogModuleProdName \"Olive oil\"", screen);
            screen = Do("page moduleViewPager 0");
            Assert.Contains("#txtTitle \"Wines\"", screen);
            Assert.Contains("#catalogModuleProdName \"Red wine\"", screen);

            // The first Wines product opens its detail screen, where the extra fields come as
            // label and value pairs and the price shows two decimals.
            screen = Do("item listviewContent 0");
            Assert.Contains("== CatalogModuleSubcategoryActivity ==", screen);
            Assert.Contains("ImageView #img1 (image)", screen);
            Assert.Contains("#txtItemName \"Red wine\"", screen);
            Assert.Contains("#txtImgDescValue \"2019\"", screen);
            Assert.Contains("#longDescriptionWebView \"Dry and full.\"", screen);
            Assert.Contains("#txtNewView1 \"Grape\"", screen);
            Assert.Contains("#txtNewView2 \"Nebbiolo\"", screen);
            Assert.Contains("#txtNewView3 \"12.50 EUR\"", screen);
            Assert.Contains("http://www.talrafen.example/wine", Do("tap linkMask"));
        }

        [Fact]
        public void OrderCatalogPutsTheChosenPriceLinesIntoTheBasket()
        {
            Register("anna@example.com");
            var screen = OpenOrderCatalog();
            Assert.Contains("== OrderCatalogModuleActivity ==", screen);
            Assert.Contains("#order_catalog_next_cat \"Drinks\"", screen);
            Assert.Contains("#orderCatalogInnerRowValue \"6.50 EUR\"", screen);
            // Page 1 holds the next category's products. Paging back to 0 is needed because the
            // taps that follow act on the Margherita row of the first page.
            Assert.Contains("#catalogProductName \"Lemonade\"", Do("page viewpager 1"));
            Do("page viewpager 0");

            // The row's basket button (the layout's onClick): one line per price entry.
            screen = Do("tap catalogBasket");
            Assert.Contains("#synop_product_name \"Margherita\"", screen);
            Assert.Contains("#synop_subproduct_label \"Normal\"", screen);
            Assert.Contains("#synop_subproduct_label \"Large\"", screen);
            Assert.Contains("#oder_catalog_price_value \"Price\"", screen);
            // One tap on the Normal line's right control sets it to 1, and the screen after OK
            // must show no dialog left open.
            Do("tap synop_subproduct_right_div_img_click");
            screen = Do("button OK");
            Assert.DoesNotContain("[dialog]", screen);
            Assert.Contains("#basketQuantity \"1\"", screen);

            // The product page's basket button: its pictures' slider, the line's quantity so far, one more.
            screen = Do("item order_catalog_module_listview 0");
            Assert.Contains("== OrderCatalogModuleSubcategoryActivity ==", screen);
            Assert.Contains("ViewPager #view_pager_slider page 0/1", screen);
            Assert.Contains("ImageView #image1 (image)", screen);
            Assert.Contains("#txtQuantityNumber \"1\"", Do("tap imgBasket"));
            Do("tap imgRightClickNumber");
            Assert.Contains("#basketQuantity \"2\"", Do("button OK"));
            Assert.Contains("#basketQuantity \"2\"", Do("back"));

            // Lowered to zero in the row's dialog, the line leaves the basket.
            Do("tap catalogBasket");
            // Two taps on the left control take the line from 2 to 0, and the line is then
            // removed. Utils.BasketItems is the in-memory basket, checked directly.
            Do("tap synop_subproduct_left_div_img_click");
            Do("tap synop_subproduct_left_div_img_click");
            Assert.DoesNotContain("#basketQuantity \"2\"", Do("button OK"));
            Assert.Empty(Utils.BasketItems);
        }

        [Fact]
        public void BasketChangesQuantitiesDeletesLinesAndRefusesToSendWhenEmpty()
        {
            Register("anna@example.com");
            var screen = FillBasket();
            Assert.Contains("== MyBasketModuleActivity ==", screen);
            Assert.Contains("#entryProdName \"Margherita - Normal\"", screen);
            Assert.Contains("#entryPriceTxt \"13.00 EUR\"", screen);

            Do("tap entryQuantityTxt");
            // Adding one to the quantity of 2 gives 3, so both the line and the total become 3 ×
            // 6.50 = 19.50.
            Do("tap plusImg");
            screen = Do("button OK");
            Assert.Contains("#entryQuantityTxt \"3\"", screen);
            Assert.Contains("#entryPriceTxt \"19.50 EUR\"", screen);
            Assert.Contains("#totalQuantityLabel \"3\"", screen);
            Assert.Contains("#totalPriceLabel \"19.50 EUR\"", screen);

            // Removing the only line brings the total to 0.00. Confirming then shows only a toast,
            // and no Orders folder is created, so nothing was saved.
            screen = Do("tap entryRemoveBtn");
            Assert.DoesNotContain("#entryProdName", screen);
            Assert.Contains("#totalPriceLabel \"0.00 EUR\"", screen);
            Assert.Contains("[toast] Select at least one product", Do("tap basketConfirmBtn"));
            Assert.False(Directory.Exists(Path.Combine(Home, "Orders")));
        }

        [Fact]
        public void SendingAnOrderPostsTheUserAndTheOrderAndShowsItPending()
        {
            Register("anna@example.com");
            string userId = UserId;
            FillBasket();
            // The address popup edits the registered user's details. The summary returned after
            // btnPopupOk and the user record stored on the server must both carry the typed
            // address and the gender from the checkbox.
            Do("tap basketStep1AddressTxt");
            Do("type txtAddress Via Garibaldi 5");
            Do("tap sexFCheckbox");
            Assert.Contains("\"Anna Rossi, Via Garibaldi 5, 3331234567, anna@example.com\"", Do("tap btnPopupOk"));
            Assert.Equal("Via Garibaldi 5", Stored("users")[userId]["address"].ToString());
            Assert.Equal("female", Stored("users")[userId]["gender"].ToString());

            var screen = Do("tap basketConfirmBtn");
            // Single also asserts that exactly one order file exists, and after sending its suffix
            // is -2.
            string orderId = SavedOrders().Single().Split('-')[0];
            Assert.Equal(orderId + "-2.txt", SavedOrders().Single());
            var order = Stored("orders")[orderId];
            Assert.Equal(userId, order["user"].ToString());
            // The server keeps the unit price, 6.5, on the line and the 2 × 6.5 = 13.0 sum as the
            // total.
            Assert.Equal(6.5, (double)order["orderItems"][0]["price"]);
            Assert.Equal(13.0, (double)order["totalPrice"]);
            // The pending step, with the lines read back from the saved order.
            Assert.Contains("#infoTitleTxt5 \"Pending\"", screen);
            Assert.Contains("#infoTitleTxt6 \"Anna Rossi, Via Garibaldi 5, 3331234567, anna@example.com\"", screen);
            Assert.Contains("#entryPriceTxt \"13.00 EUR\"", screen);
            // The basket is empty again.
            Assert.Contains("#catalogProductName \"Margherita\"", screen = Do("back"));
            Assert.DoesNotContain("#basketQuantity \"2\"", screen);
        }

        [Fact]
        public void OrderStatusGoesToTheServerAndAStatusPushMovesTheOrder()
        {
            Register("anna@example.com");
            string orderId = SendOrder();
            // The push command delivers a status message for this order. It appears as a
            // notification, and its buttons lead first to the message and then to the refreshed
            // order.
            Assert.Contains("[notification] TalraFen: Your order is confirmed",
                Do("push orderId=" + orderId + " status=oco_confirmed moduleId=7 catalogId=1 message=Your order is confirmed date=13-12-2026 20:15:00"));
            var screen = Do("button TalraFen");
            Assert.Contains("#custommessagePushtxt \"Your order is confirmed\"", screen);
            screen = Do("button Click here to update info");
            // The id stays the same while the file's suffix moves from -2 to -3, and the pushed
            // time is shown without its seconds.
            Assert.Equal(orderId + "-3.txt", SavedOrders().Single());
            Assert.Contains("#infoTitleTxt7 \"Confirmed\"", screen);
            Assert.Contains("#infoTitleTxt8 \"13-12-2026 20:15\"", screen);

            // Cancelling stores oco_canceled on the server before any push arrives. The cancel
            // push that follows moves the file's suffix to -5.
            Do("tap btnCancel");
            Assert.Equal("oco_canceled", Stored("orders")[orderId]["status"].ToString());
            Do("push orderId=" + orderId + " status=oco_canceled moduleId=7 catalogId=1 message=Cancelled as asked date=13-12-2026 20:20:00");
            Do("button TalraFen");
            screen = Do("button Press here to cancel it permanently");
            Assert.Equal(orderId + "-5.txt", SavedOrders().Single());
            Assert.Contains("#infoTitleTxt7 \"Cancelled\"", screen);
        }

        [Fact]
        public void OrderHistoryListsTheOrdersOpensOneAndStartsANewOrderOnce()
        {
            Register("anna@example.com");
            SendOrder();
            // Restarting with fresh set to false keeps the stored data, so the same menu entry now
            // opens the order history.
            Start(fresh: false);
            var screen = OpenOrderCatalog();
            Assert.Contains("== MyBasketHistoryActivity ==", screen);
            Assert.Contains("#TITxtOrderNumber \"Order 1\"", screen);
            // The description holds the unit count and the total without decimals. The time is
            // matched by pattern because it depends on when the test runs.
            Assert.Contains("#TITxtOrderDescription \"2 Produce/13EUR\"", screen);
            Assert.Matches("#TITxtOrderTime \"\\d\\d/\\d\\d \\d\\d:\\d\\d\"", screen);

            screen = Do("item basketHistoryListView 0");
            Assert.Contains("== MyBasketModuleActivity ==", screen);
            Assert.Contains("#infoTitleTxt5 \"Pending\"", screen);
            Assert.Contains("#entryPriceTxt \"13.00 EUR\"", screen);

            Do("back");
            // New order opens the catalog. Host.Stack must hold exactly one catalog activity, and
            // back returns to the history.
            screen = Do("tap btnNewOrder");
            Assert.Contains("== OrderCatalogModuleActivity ==", screen);
            Assert.Single(Host.Stack, a => a.GetType().Name == "OrderCatalogModuleActivity");
            Assert.Contains("== MyBasketHistoryActivity ==", Do("back"));
        }

        [Fact]
        public void AnOrderSentInItalianKeepsItsDecimalsOnTheServerAndOnTheScreen()
        {
            // The main thread's culture is read here and restored in finally, because choosing the
            // second language changes it and the change would otherwise carry into later tests.
            var culture = Host.RunOnMain(() => CultureInfo.CurrentCulture);
            try
            {
                FillRegistration("anna@example.com");
                Do("item setupLangSpinner 1");
                Do("tap languageBtnOk");
                string orderId = SendOrder();
                var order = Stored("orders")[orderId];
                // The server keeps 6.5 and 13.0 as numbers while the screen shows a comma decimal,
                // so the display follows the culture but the sent values do not.
                Assert.Equal(6.5, (double)order["orderItems"][0]["price"]);
                Assert.Equal(13.0, (double)order["totalPrice"]);
                Assert.Contains("#entryPriceTxt \"13,00 EUR\"", Do("screen"));
            }
            finally
            {
                Host.RunOnMain(() => CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture);
            }
        }

        [Fact]
        public void EachOrderOfTheDeviceGetsItsOwnNumber()
        {
            Register("anna@example.com");
            string first = SendOrder();
            Start(fresh: false);
            OpenOrderCatalog();
            // After the restart the entry opens the history. New order starts an empty catalog,
            // and this time a single tap puts one unit in the basket.
            Do("tap btnNewOrder");
            Do("tap catalogBasket");
            Do("tap synop_subproduct_right_div_img_click");
            Do("button OK");
            Do("tap mybasket");
            Do("tap basketConfirmBtn");
            // After the numeric sort, the second order has the highest id.
            string second = SavedOrders().Last().Split('-')[0];
            Assert.NotEqual(first, second);
            var orders = Stored("orders");
            string userId = UserId;
            // deviceOrdNum numbers a user's orders on the device: the user id, an underscore and 1
            // for the first order, 2 for the second.
            Assert.Equal(userId + "_1", orders[first]["deviceOrdNum"].ToString());
            Assert.Equal(userId + "_2", orders[second]["deviceOrdNum"].ToString());
        }
    }
}
