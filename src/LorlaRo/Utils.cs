/*
 * Downloads the images of one item of a module and merges updated catalog categories, both working
 * on the app's cached module document, jsonData.txt in PersonalFolder. Each routine reads and
 * parses the whole file, finds the module in client_modules by id, and branches on its type. Each
 * value under the module's fields_content holds that group's items, product map or image list.
 * Images are fetched one at a time by a pool thread while the caller waits, and each target name
 * must first pass isInsideFolder. verifyModuleCategories writes the changed document back to the
 * same file, and both routines pass any error on to their caller.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using Android.Graphics;
using Android.Util;
using System;
using Android.Provider;
using System.Linq;
using Java.Net;
using System.IO;
using Android.Content.Res;
using Java.Lang;
using Java.Util;
using Org.Apache.Http.Client.Methods;
using Org.Apache.Http.Impl.Client;
using Org.Apache.Http.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android.Preferences;
using Android.Hardware;
using Android.Text;
using Android.Locations;
using Android.Graphics.Drawables;
using System.Threading;

namespace LorlaRo
{
    public static partial class Utils
    {
        /// <summary>
        /// Returns true only when folder plus name, once resolved to an absolute path, still lies
        /// under folder. For example, with folder "/data/imgs", the name "a.jpg" resolves to
        /// "/data/imgs/a.jpg" and passes, while "../x.jpg" resolves to "/data/x.jpg" and fails.
        /// </summary>
        private static bool isInsideFolder(string folder, string name)
        {
            // Trailing slashes are trimmed and exactly one is added back, so the prefix always
            // ends in a separator. Without it, folder "/data/imgs" would also accept
            // "/data/imgs2/a.jpg", because that string starts with "/data/imgs".
            string basePath = System.IO.Path.GetFullPath(folder + "/").TrimEnd('/') + "/";
            // GetFullPath collapses "." and ".." segments, so the prefix test below compares the
            // real location and not the raw text of name.
            string fullPath = System.IO.Path.GetFullPath(folder + "/" + name);
            // Ordinal comparison is case-sensitive and ignores culture, so a path differing from
            // the base only in letter case does not count as inside.
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Finds the item whose id equals itemId inside the module whose id equals moduleId, and
        /// saves that item's images into the module type's image folder. Files that already exist
        /// are not downloaded again. The call returns only after every download it starts has
        /// finished, and the first failed download is thrown out of the call.
        /// </summary>
        private static void getPicturesForSingleItem(string moduleId, string itemId)
        {
            // The outer catch passes every exception on to the caller. That includes a missing or
            // unreadable jsonData.txt, malformed JSON and any rethrown download error.
            try
            {
                // The cached document is read and parsed from disk on every call, so the search
                // always uses the current contents of the file.
                string json = File.ReadAllText(PersonalFolder + "/jsonData.txt");
                JObject jsonObject = JObject.Parse(json);
                if (jsonObject != null && jsonObject["client_modules"] != null)
                {
                    // Each entry of client_modules is cast to JObject. A non-object entry in that
                    // array would make the foreach throw.
                    foreach (JObject module in jsonObject["client_modules"])
                    {
                        // foundModule is reset for every module and is checked at the end of the
                        // loop body, so at most one module with a matching id is handled.
                        bool foundModule = false;
                        // A module needs both a matching id and a type field to be handled. A
                        // module whose id matches but which has no type is passed over, and the
                        // search goes on to later modules.
                        if (module != null && module["id"] != null && module["id"].ToString().Equals(moduleId) && module["type"] != null)
                        {
                            foundModule = true;
                            // The type is lowercased before the comparisons below, so "News" and
                            // "news" take the same branch. An unknown type matches no branch, yet
                            // it still ends the module search.
                            string moduleType = module["type"].ToString().ToLower();
                            if (moduleType.Equals("news"))
                            {
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    // The image folder is created before any file is written into
                                    // it. Directory.CreateDirectory also creates any missing
                                    // parent folders.
                                    if (!Directory.Exists(Consts.NEWS_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.NEWS_MODULE_IMG_PATH);
                                    }
                                    // The children of fields_content are JProperty tokens. Each
                                    // property's value holds one group, and that group contains a
                                    // news array.
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1)
                                    {
                                        // First on a JProperty returns the property's value, so
                                        // this reads the "news" array of the group.
                                        JToken news = child1.First["news"];
                                        if (child1 != null && news != null && news.Count() > 0) {
                                            bool foundNews = false;
                                            // The news items of this group are scanned in order
                                            // until the first one that matches.
                                            foreach (var newsItem in news)
                                            {
                                                // A match needs an equal id and a non-empty images
                                                // list. An item whose id matches but which has no
                                                // images is skipped, and the scan goes on.
                                                if (newsItem != null && newsItem["id"] != null && newsItem["id"].ToString().Equals(itemId) && newsItem["images"] != null && newsItem["images"].HasValues)
                                                {
                                                    foundNews = true;
                                                    foreach (var image in newsItem["images"])
                                                    {
                                                        // An image entry without a name or path field makes
                                                        // ToString fail here, and that failure ends the
                                                        // whole call through the outer catch.
                                                        string imgName = image["name"].ToString();
                                                        string imgPath = image["path"].ToString();
                                                        // A name that resolves outside the news folder is
                                                        // skipped. The other images of the same item are
                                                        // still processed.
                                                        if (!isInsideFolder(Consts.NEWS_MODULE_IMG_PATH, imgName))
                                                        {
                                                            continue;
                                                        }
                                                        // Logs the target file path before the download. The
                                                        // blank line written afterwards separates the
                                                        // entries in the log.
                                                        Console.WriteLine(Consts.NEWS_MODULE_IMG_PATH + "/" + imgName);
                                                        // The lambda below captures downloadError. The
                                                        // worker sets it and this thread reads it after
                                                        // WaitOne returns.
                                                        System.Exception downloadError = null;
                                                        // The event starts unsignalled, so WaitOne below
                                                        // blocks until the worker calls Set.
                                                        ManualResetEvent resetEvent = new ManualResetEvent(false);
                                                        // The download runs on a pool thread while this
                                                        // thread waits for it. The net effect is sequential:
                                                        // one image at a time, in list order.
                                                        ThreadPool.QueueUserWorkItem(state => {
                                                            try
                                                            {
                                                                // A file that already exists is kept as it is and
                                                                // nothing is fetched, so repeating the call for the
                                                                // same item costs no network traffic.
                                                                if (!File.Exists(Consts.NEWS_MODULE_IMG_PATH + "/" + imgName))
                                                                {
                                                                    // The URL is SITE_ADDRESS, then the image's path
                                                                    // field, then the escaped name. For example, path
                                                                    // "img/" and name "a b.jpg" give a tail of
                                                                    // "img/a%20b.jpg", since EscapeUriString turns the
                                                                    // space into %20.
                                                                    string url = Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName);
                                                                    // The remote stream is opened before the local file
                                                                    // is created. If the connection fails, no empty file
                                                                    // is left behind to be skipped by the existence
                                                                    // check on a later call.
                                                                    Stream stream = new Java.Net.URL(url).OpenStream();
                                                                    // File.Create creates or truncates the target file.
                                                                    // The using block closes the file once the copy
                                                                    // ends.
                                                                    using (FileStream file = File.Create(Consts.NEWS_MODULE_IMG_PATH + "/" + imgName))
                                                                    {
                                                                        stream.CopyTo(file);
                                                                    }
                                                                }
                                                                // Set is called on both the success path and the
                                                                // failure path. Without it, WaitOne would block this
                                                                // thread forever.
                                                                resetEvent.Set();
                                                            }
                                                            catch (System.Exception ex)
                                                            {
                                                                downloadError = ex;
                                                                resetEvent.Set();
                                                                // The error is rethrown on the waiting thread below,
                                                                // so the caller's catch blocks see it.
                                                            }
                                                        });
                                                        // Blocks the calling thread until the worker has
                                                        // either written the file or recorded its error.
                                                        resetEvent.WaitOne();
                                                        // Rethrowing here stops the remaining images of this
                                                        // item. Images that were already saved stay on disk.
                                                        if (downloadError != null) throw downloadError;
                                                        Console.WriteLine(" ");
                                                    }
                                                    // Ends the scan of this group's news items after the
                                                    // first matching item has been handled.
                                                    break;
                                                }
                                            }
                                            // A match in one group stops the search through the
                                            // remaining fields_content groups.
                                            if (foundNews) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (moduleType.Equals("events"))
                            {
                                // Follows the same flow as the news branch. It reads each group's
                                // events array and saves the files under EVENTS_MODULE_IMG_PATH.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    // The events image folder is created before the first download
                                    // into it.
                                    if (!Directory.Exists(Consts.EVENTS_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.EVENTS_MODULE_IMG_PATH);
                                    }
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1)
                                    {
                                        // Reads the value of the group property, which holds the
                                        // events array.
                                        JToken events = child1.First["events"];
                                        if (child1 != null && events != null && events.Count() > 0)
                                        {
                                            // foundEvent is reset for each group and checked after
                                            // the scan of that group's events.
                                            bool foundEvent = false;
                                            foreach (var eventsItem in events)
                                            {
                                                // An event needs a matching id and at least one
                                                // image to count as found.
                                                if (eventsItem != null && eventsItem["id"] != null && eventsItem["id"].ToString().Equals(itemId) && eventsItem["images"] != null && eventsItem["images"].HasValues)
                                                {
                                                    foundEvent = true;
                                                    foreach (var image in eventsItem["images"])
                                                    {
                                                        string imgName = image["name"].ToString();
                                                        string imgPath = image["path"].ToString();
                                                        // An event image name that resolves outside the
                                                        // events folder is skipped. The other images are
                                                        // still processed.
                                                        if (!isInsideFolder(Consts.EVENTS_MODULE_IMG_PATH, imgName))
                                                        {
                                                            continue;
                                                        }
                                                        Console.WriteLine(Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName);
                                                        System.Exception downloadError = null;
                                                        ManualResetEvent resetEvent = new ManualResetEvent(false);
                                                        ThreadPool.QueueUserWorkItem(state => {
                                                            try
                                                            {
                                                                // An event image already on disk is not fetched
                                                                // again.
                                                                if (!File.Exists(Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName))
                                                                {
                                                                    // The URL is built the same way as in the news
                                                                    // branch: site address, path field, then the escaped
                                                                    // name.
                                                                    string url = Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName);
                                                                    Stream stream = new Java.Net.URL(url).OpenStream();
                                                                    using (FileStream file = File.Create(Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName))
                                                                    {
                                                                        stream.CopyTo(file);
                                                                    }
                                                                }
                                                                resetEvent.Set();
                                                            }
                                                            catch (System.Exception ex)
                                                            {
                                                                // The error is stored before the event is set, so
                                                                // WaitOne below returns even when the download fails.
                                                                downloadError = ex;
                                                                resetEvent.Set();
                                                            }
                                                        });
                                                        // Waits for this image's worker before the next
                                                        // image is started.
                                                        resetEvent.WaitOne();
                                                        // The first failed event image download ends the
                                                        // whole call.
                                                        if (downloadError != null) throw downloadError;
                                                        Console.WriteLine(" ");
                                                    }
                                                }
                                            }
                                            // Stops searching the remaining fields_content groups
                                            // once an event has matched in this group.
                                            if (foundEvent) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (moduleType.Equals("simple-catalog"))
                            {
                                // In a simple catalog, each group's products field is an object.
                                // Each of its properties is named after a category and holds an
                                // array of items.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    if (!Directory.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH);
                                    }
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1)
                                    {
                                        // foundCatalogItem is declared per group, so a match is
                                        // tracked only within the group being searched.
                                        bool foundCatalogItem = false;
                                        // Reads the value of the group property, which holds the
                                        // product map.
                                        JToken products = child1.First["products"];
                                        if (child1 != null && products != null && products.Count() > 0)
                                        {
                                            // Each product here is a JProperty for one category.
                                            foreach (var product in products)
                                            {
                                                if (product != null)
                                                {
                                                    // product.First is the category's item array. Each
                                                    // subProduct is one catalog item.
                                                    foreach (var subProduct in product.First)
                                                    {
                                                        // A catalog item needs a matching id and a non-empty
                                                        // images list before its images are downloaded.
                                                        if (subProduct != null && subProduct["id"] != null && subProduct["id"].ToString().Equals(itemId) && subProduct["images"] != null && subProduct["images"].HasValues)
                                                        {
                                                            foundCatalogItem = true;
                                                            foreach (var image in subProduct["images"])
                                                            {
                                                                string imgName = image["name"].ToString();
                                                                string imgPath = image["path"].ToString();
                                                                // A catalog image name that resolves outside the
                                                                // catalog folder is skipped.
                                                                if (!isInsideFolder(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH, imgName))
                                                                {
                                                                    continue;
                                                                }
                                                                Console.WriteLine(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName);
                                                                System.Exception downloadError = null;
                                                                ManualResetEvent resetEvent = new ManualResetEvent(false);
                                                                ThreadPool.QueueUserWorkItem(state => {
                                                                    try
                                                                    {
                                                                        // An existing catalog image file is left as it is
                                                                        // and not downloaded again.
                                                                        if (!File.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName))
                                                                        {
                                                                            // The URL is built as in the other branches: site
                                                                            // address, path field, then the escaped name.
                                                                            string url = Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName);
                                                                            Stream stream = new Java.Net.URL(url).OpenStream();
                                                                            using (FileStream file = File.Create(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName))
                                                                            {
                                                                                stream.CopyTo(file);
                                                                            }
                                                                        }
                                                                        resetEvent.Set();
                                                                    }
                                                                    catch (System.Exception ex)
                                                                    {
                                                                        // The error is stored before the event is set, so
                                                                        // WaitOne below returns even when the download fails.
                                                                        downloadError = ex;
                                                                        resetEvent.Set();
                                                                    }
                                                                });
                                                                // The calling thread blocks here until this catalog
                                                                // image has been handled.
                                                                resetEvent.WaitOne();
                                                                // A download failure stops the remaining images and
                                                                // ends the call.
                                                                if (downloadError != null) throw downloadError;
                                                                Console.WriteLine(" ");
                                                            }
                                                        }
                                                        // Three checks of foundCatalogItem break out of the
                                                        // nested loops one level at a time. This one leaves
                                                        // the category's item array.
                                                        if (foundCatalogItem)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                // This second check leaves the loop over the
                                                // categories of the product map.
                                                if (foundCatalogItem)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // This third check leaves the loop over the fields_content
                                        // groups.
                                        if (foundCatalogItem)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (moduleType.Equals("order-catalog"))
                            {
                                // An order catalog has the same shape as a simple catalog: a
                                // products object of category arrays. Its files go under
                                // ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    // The order-catalog image folder is created before any
                                    // download into it.
                                    if (!Directory.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH);
                                    }
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1)
                                    {
                                        // The match flag is reset for each group.
                                        bool foundOrderCatalogItem = false;
                                        // Reads the value of the group property, which holds the
                                        // product map.
                                        JToken products = child1.First["products"];
                                        if (child1 != null && products != null && products.Count() > 0)
                                        {
                                            foreach (var product in products)
                                            {
                                                if (product != null)
                                                {
                                                    // Walks the items of one category array.
                                                    foreach (var subProduct in product.First)
                                                    {
                                                        // An order-catalog item needs a matching id and at
                                                        // least one image.
                                                        if (subProduct != null && subProduct["id"] != null && subProduct["id"].ToString().Equals(itemId) && subProduct["images"] != null && subProduct["images"].HasValues)
                                                        {
                                                            foundOrderCatalogItem = true;
                                                            foreach (var image in subProduct["images"])
                                                            {
                                                                string imgName = image["name"].ToString();
                                                                string imgPath = image["path"].ToString();
                                                                // An order-catalog image name that resolves outside
                                                                // its folder is skipped.
                                                                if (!isInsideFolder(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH, imgName))
                                                                {
                                                                    continue;
                                                                }
                                                                Console.WriteLine(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName);
                                                                System.Exception downloadError = null;
                                                                ManualResetEvent resetEvent = new ManualResetEvent(false);
                                                                ThreadPool.QueueUserWorkItem(state => {
                                                                    try
                                                                    {
                                                                        // An order-catalog image already on disk is not
                                                                        // fetched again.
                                                                        if (!File.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName))
                                                                        {
                                                                            // The URL is built as in the other branches: site
                                                                            // address, path field, then the escaped name.
                                                                            string url = Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName);
                                                                            Stream stream = new Java.Net.URL(url).OpenStream();
                                                                            using (FileStream file = File.Create(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName))
                                                                            {
                                                                                stream.CopyTo(file);
                                                                            }
                                                                        }
                                                                        resetEvent.Set();
                                                                    }
                                                                    catch (System.Exception ex)
                                                                    {
                                                                        // The error is stored before the event is set, so
                                                                        // WaitOne below returns even when the download fails.
                                                                        downloadError = ex;
                                                                        resetEvent.Set();
                                                                    }
                                                                });
                                                                // The calling thread blocks until the worker has
                                                                // signalled.
                                                                resetEvent.WaitOne();
                                                                // A failed download stops the remaining images and
                                                                // ends the call.
                                                                if (downloadError != null) throw downloadError;
                                                                Console.WriteLine(" ");
                                                            }
                                                        }
                                                        // This break leaves the item array once the matching
                                                        // item has been handled.
                                                        if (foundOrderCatalogItem)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                // This break leaves the loop over the categories.
                                                if (foundOrderCatalogItem)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // This break leaves the loop over the fields_content
                                        // groups.
                                        if (foundOrderCatalogItem)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (moduleType.Equals("photos"))
                            {
                                // In a photos module, each group's images array holds the photos
                                // directly. The item id names one photo, and that photo is the
                                // only file saved.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    // The photo folder is created before the download.
                                    if (!Directory.Exists(Consts.PHOTO_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.PHOTO_MODULE_IMG_PATH);
                                    }
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1)
                                    {
                                        // Reads the value of the group property, which holds the
                                        // images array.
                                        JToken imagesJson = child1.First["images"];
                                        if (child1 != null && imagesJson != null && imagesJson.Count() > 0)
                                        {
                                            bool foundPhoto = false;
                                            foreach (var photo in imagesJson)
                                            {
                                                // Photos are matched by id only. The name and path
                                                // fields are read from the photo entry itself.
                                                if (photo != null && photo["id"] != null && photo["id"].ToString().Equals(itemId))
                                                {
                                                    foundPhoto = true;
                                                    string imgName = photo["name"].ToString();
                                                    string imgPath = photo["path"].ToString();
                                                    // foundPhoto is already true when this check runs. A
                                                    // name that resolves outside the folder therefore
                                                    // ends the whole search with nothing downloaded.
                                                    if (!isInsideFolder(Consts.PHOTO_MODULE_IMG_PATH, imgName))
                                                    {
                                                        break;
                                                    }
                                                    Console.WriteLine(Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName);
                                                    System.Exception downloadError = null;
                                                    ManualResetEvent resetEvent = new ManualResetEvent(false);
                                                    ThreadPool.QueueUserWorkItem(state => {
                                                        try
                                                        {
                                                            // A photo already on disk is not downloaded again.
                                                            if (!File.Exists(Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName))
                                                            {
                                                                // The URL is built as in the other branches: site
                                                                // address, path field, then the escaped name.
                                                                string url = Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName);
                                                                Stream stream = new Java.Net.URL(url).OpenStream();
                                                                using (FileStream file = File.Create(Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName))
                                                                {
                                                                    stream.CopyTo(file);
                                                                }
                                                            }
                                                            resetEvent.Set();
                                                        }
                                                        catch (System.Exception ex)
                                                        {
                                                            // The error is stored before the event is set, so
                                                            // WaitOne below returns even when the download fails.
                                                            downloadError = ex;
                                                            resetEvent.Set();
                                                        }
                                                    });
                                                    // Waits until the worker has written the photo or
                                                    // recorded its error.
                                                    resetEvent.WaitOne();
                                                    // A failed photo download ends the call.
                                                    if (downloadError != null) throw downloadError;
                                                    Console.WriteLine(" ");
                                                    // Only one photo can match, so the scan stops after
                                                    // it.
                                                    break;
                                                }
                                            }
                                            // Stops the search through the remaining groups once
                                            // the photo has been found.
                                            if (foundPhoto) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Only the first module with the given id, and with a type field, is
                        // handled.
                        if (foundModule) {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Passes the caught exception on to the caller of this method.
                throw ex;
            }
        }

        /// <summary>
        /// Brings the stored categories of a simple-catalog or order-catalog module into line with
        /// updt. For each group, the category list comes from
        /// updt["content"]["data"][groupName]["categories"]. Existing categories are renamed,
        /// missing ones are deleted together with their products, and new ones are added with empty
        /// product arrays. The whole document is then saved back to jsonData.txt.
        /// </summary>
        private static void verifyModuleCategories(string moduleId, JObject updt)
        {
            try {
                // The document is reloaded from disk here, so any changes written to jsonData.txt
                // before this call are included.
                string json = File.ReadAllText(PersonalFolder + "/jsonData.txt");
                JObject jsonObject = JObject.Parse(json);
                if (jsonObject != null && jsonObject["client_modules"] != null) {
                    // Module entries are cast to JObject as in getPicturesForSingleItem.
                    foreach (JObject module in jsonObject["client_modules"]) {
                        bool foundModule = false;
                        // The module must have a matching id and a type field.
                        if (module != null && module["id"] != null && module["id"].ToString().Equals(moduleId) && module["type"] != null)
                        {
                            foundModule = true;
                            string moduleType = module["type"].ToString().ToLower();
                            // Only catalog types are merged. Other module types are matched but
                            // left unchanged, and the file is not rewritten.
                            if (moduleType.Equals("simple-catalog")) {
                                if (module["fields_content"] != null && module["fields_content"].HasValues) {
                                    // Each child is one group property. Its name is also used as
                                    // the key into the update data.
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1) {
                                        // The stored categories field is an object keyed by
                                        // category id, and each value holds a name.
                                        JToken categories = child1.First["categories"];
                                        JToken categories2 = null;
                                        // Any missing level on the way to the group's categories
                                        // makes the lookup throw. The empty catch then leaves
                                        // categories2 null, and the check below skips the group.
                                        try
                                        {
                                            JProperty childProp = child1 as JProperty;
                                            categories2 = updt["content"]["data"][childProp.Name]["categories"];
                                        }
                                        catch
                                        {

                                        }
                                        // A group is merged only when both the stored category map
                                        // and the update list exist.
                                        if (child1 != null && categories != null && categories2 != null) {
                                            // ToList takes a snapshot, so category.Remove below
                                            // does not change the collection that the loop is
                                            // enumerating.
                                            foreach (var category in categories.ToList()) {
                                                JProperty prop = category as JProperty;
                                                bool foundCategory = false;
                                                // Each update entry has an id and a name. The ids
                                                // are compared as strings with the stored property
                                                // names.
                                                foreach (var _category in categories2)
                                                {
                                                    if (prop.Name.Equals(_category["id"].ToString()))
                                                    {
                                                        foundCategory = true;
                                                        // A category found in both lists takes the name from
                                                        // the update. Its products are kept.
                                                        category.First()["name"] = _category["name"].ToString();
                                                        // Removing the matched entry from categories2
                                                        // changes updt itself. After this loop, the entries
                                                        // left in categories2 are only the categories that
                                                        // are new for this group.
                                                        _category.Remove();
                                                        // The loop breaks straight after the removal, so the
                                                        // enumeration of categories2 never continues over
                                                        // the changed array.
                                                        break;
                                                    }
                                                }
                                                // A stored category absent from the update is
                                                // deleted together with every product stored under
                                                // its id.
                                                if (!foundCategory) {
                                                    string catName = prop.Name;
                                                    JToken products = child1.First["products"];
                                                    if (products != null && products.Count() > 0) {
                                                        // Takes a snapshot of the products so that
                                                        // product.Remove can run during the loop.
                                                        foreach (var product in products.ToList()) {
                                                            JProperty _product = product as JProperty;
                                                            // Product properties are named after their category
                                                            // id, so only the array of the deleted category
                                                            // matches here.
                                                            if (product != null && _product.Name.Equals(catName)) {
                                                                foreach (var subProduct in product.First) {
                                                                    // removeItemPicturesAndJson is called with the id of
                                                                    // each item in the deleted category before the
                                                                    // category's array is dropped from the tree.
                                                                    removeItemPicturesAndJson(moduleId, subProduct["id"].ToString());
                                                                }
                                                                // Removes the whole category array from the products
                                                                // object.
                                                                product.Remove();
                                                            }
                                                        }
                                                    }
                                                    // The category entry itself is removed after its
                                                    // products.
                                                    category.Remove();
                                                }
                                            }
                                            // Adds the leftover new categories. For example,
                                            // stored {"3":{"name":"Old"},"5":{"name":"Gone"}} and
                                            // update
                                            // [{"id":"3","name":"New"},{"id":"7","name":"Fresh"}]
                                            // give {"3":{"name":"New"},"7":{"name":"Fresh"}}.
                                            // Category 5 and its products are removed, and
                                            // products gains an empty "7" array.
                                            if (categories2 != null && categories2.Count() > 0)
                                            {
                                                foreach (var category in categories2)
                                                {
                                                    // The name is stored as a plain string value,
                                                    // whatever token type the update used.
                                                    JToken _categoryName = JToken.FromObject(category["name"].ToString());
                                                    JObject o = new JObject();
                                                    o.Add("name", _categoryName);
                                                    // The new property is keyed by the category id.
                                                    // Matched ids were already removed from categories2,
                                                    // so they are not added a second time.
                                                    JProperty x = new JProperty(category["id"].ToString(), o);
                                                    (categories as JObject).Add(x);
                                                    // Each new category also gets an empty item array in
                                                    // products, under the same id, when the group has a
                                                    // products object.
                                                    JToken products = child1.First["products"];
                                                    if (products != null)
                                                    {
                                                        JArray p = new JArray();
                                                        JProperty z = new JProperty(category["id"].ToString(), p);
                                                        (products as JObject).Add(z);
                                                    }
                                                }
                                            }
                                            // The whole document is serialized and written after
                                            // each merged group. Later groups of the same module
                                            // write the file again with their changes included.
                                            string t = jsonObject.ToString();
                                            File.WriteAllText(PersonalFolder + "/jsonData.txt", t);
                                        }
                                    }
                                }
                            }
                            else if (moduleType.Equals("order-catalog"))
                            {
                                // An order catalog is merged the same way as a simple catalog. In
                                // addition, its parametricLabels field is taken over from the
                                // update.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    JEnumerable<JToken> children1 = module["fields_content"].Children();
                                    foreach (var child1 in children1)
                                    {
                                        // Reads the stored category map of this group.
                                        JToken categories = child1.First["categories"];
                                        // Reads the stored parametric labels of this group.
                                        JToken parametricLabels = child1.First["parametricLabels"];
                                        JToken categories2 = null;
                                        JToken parametricLabels2 = null;
                                        // The group's property name is the key used for both
                                        // lookups in updt below.
                                        JProperty prop22 = child1 as JProperty;
                                        // A missing level in updt leaves categories2 null, and the
                                        // category merge is then skipped for this group.
                                        try
                                        {
                                            categories2 = updt["content"]["data"][prop22.Name]["categories"];
                                        }
                                        catch
                                        {

                                        }
                                        // Handled separately from categories, so a group whose
                                        // labels are missing can still have its categories merged,
                                        // and the reverse.
                                        try
                                        {
                                            parametricLabels2 = updt["content"]["data"][prop22.Name]["parametricLabels"];
                                        }
                                        catch
                                        {

                                        }
                                        // Labels are replaced when both the stored and the updated
                                        // values exist.
                                        if (child1 != null && parametricLabels != null && parametricLabels2 != null)
                                        {
                                            // Replace swaps in the updated labels wholesale. The
                                            // stored labels are not merged with them.
                                            parametricLabels.Replace(parametricLabels2);
                                        }
                                        // As for simple catalogs, the categories are merged only
                                        // when both lists exist.
                                        if (child1 != null && categories != null && categories2 != null) {
                                            // The snapshot lets entries be removed during the
                                            // loop.
                                            foreach (var category in categories.ToList())
                                            {
                                                JProperty prop = category as JProperty;
                                                bool foundCategory = false;
                                                foreach (var _category in categories2)
                                                {
                                                    // The category ids are compared as strings.
                                                    if (prop.Name.Equals(_category["id"].ToString()))
                                                    {
                                                        foundCategory = true;
                                                        // The name from the update overwrites the stored
                                                        // name.
                                                        category.First()["name"] = _category["name"].ToString();
                                                        // The matched entry is removed from updt, so only
                                                        // new categories remain in categories2.
                                                        _category.Remove();
                                                        break;
                                                    }
                                                }
                                                // A category absent from the update is deleted along
                                                // with its products.
                                                if (!foundCategory)
                                                {
                                                    string catName = prop.Name;
                                                    JToken products = child1.First["products"];
                                                    if (products != null && products.Count() > 0)
                                                    {
                                                        // The snapshot allows products to be removed inside
                                                        // the loop.
                                                        foreach (var product in products.ToList())
                                                        {
                                                            JProperty _product = product as JProperty;
                                                            // Finds the product array of the category being
                                                            // deleted.
                                                            if (product != null && _product.Name.Equals(catName))
                                                            {
                                                                foreach (var subProduct in product.First)
                                                                {
                                                                    // removeItemPicturesAndJson is called for each item
                                                                    // of the deleted category.
                                                                    removeItemPicturesAndJson(moduleId, subProduct["id"].ToString());
                                                                }
                                                                // Removes the category's product array.
                                                                product.Remove();
                                                            }
                                                        }
                                                    }
                                                    // The category entry itself is removed after its
                                                    // products.
                                                    category.Remove();
                                                }
                                            }
                                            // The leftover update entries are added as new
                                            // categories.
                                            if (categories2 != null && categories2.Count() > 0)
                                            {
                                                foreach (var category in categories2)
                                                {
                                                    // The name is stored as a string value.
                                                    JToken _categoryName = JToken.FromObject(category["name"].ToString());
                                                    JObject o = new JObject();
                                                    o.Add("name", _categoryName);
                                                    // The new category is keyed by its id.
                                                    JProperty x = new JProperty(category["id"].ToString(), o);
                                                    (categories as JObject).Add(x);
                                                    // Each new category gets an empty product array
                                                    // under the same id.
                                                    JToken products = child1.First["products"];
                                                    if (products != null)
                                                    {
                                                        JArray p = new JArray();
                                                        JProperty z = new JProperty(category["id"].ToString(), p);
                                                        (products as JObject).Add(z);
                                                    }
                                                }
                                            }
                                            // Saves the full document after this group's merge.
                                            string t = jsonObject.ToString();
                                            File.WriteAllText(PersonalFolder + "/jsonData.txt", t);
                                        }
                                    }
                                }
                            }
                            // Stops after the first module with a matching id.
                            if (foundModule) {
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Passes the caught exception on to the caller of this method.
                throw ex;
            }
        }
    }
}
