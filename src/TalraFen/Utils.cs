/*
 * Downloads the pictures of one item of one module into a local folder chosen by the module's
 * type, and merges a fresh category list into a stored catalog module. Both methods read the JSON
 * tree in jsonData.txt under PersonalFolder, walk client_modules to the module whose id matches,
 * and branch on its lower-cased type. Each image name is passed through isPathInsideFolder before
 * it is fetched. Each fetch runs on a thread-pool worker while the caller waits on a
 * ManualResetEvent, so downloads happen one after another. verifyModuleCategories writes the
 * edited tree back to the same file and calls removeItemPicturesAndJson for products in dropped
 * categories.
 */
using System.IO;
using Android.App;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using Android.Provider;
using System;
using Android.Graphics;
using static Android.OS.Environment;

namespace TalraFen
{
    public static partial class Utils
    {
        /// <summary>
        /// Finds the module with id moduleId, then the item with id itemId inside it, and saves
        /// that item's images under the folder for the module's type. Only the news, events,
        /// simple-catalog, order-catalog and photos types are handled; for any other type the
        /// module is still marked found, so the search stops and nothing is downloaded. Ids are
        /// compared as strings with Equals, so the match is exact and case-sensitive; a numeric id
        /// 7 in the JSON matches an itemId of "7". Images that already exist on disk are not
        /// fetched again.
        /// </summary>
        private static void getPicturesForSingleItem(string moduleId, string itemId)
        {
            try
            {
                // The whole file is read on every call. A missing or unreadable file throws here,
                // and the catch at the end passes that exception on to the caller.
                var jsonFile = File.ReadAllText(PersonalFolder + "/jsonData.txt");
                // JObject.Parse throws if the text is not a single JSON object, for example if the
                // top level is an array.
                JObject jo = JObject.Parse(jsonFile);

                if (jo != null && jo["client_modules"] != null)
                {
                    // The foreach casts each element of client_modules to JObject, so the array is
                    // expected to hold only objects; any other element makes the cast throw.
                    foreach (JObject module in jo["client_modules"])
                    {
                        // Reset for every module. It turns true only for the module whose id
                        // matches and that also has a type; a module with the right id but no type
                        // is passed over and the search goes on.
                        bool moduleFound = false;
                        if (module != null && module["id"] != null && module["id"].ToString().Equals(moduleId) && module["type"] != null)
                        {
                            moduleFound = true;
                            // The type is lower-cased so that values such as "News" or "NEWS"
                            // reach the same branch as "news".
                            string type = module["type"].ToString().ToLower();

                            if (type.Equals("news"))
                            {
                                // HasValues is false for an empty object or array, so in that case
                                // no folder is created and nothing is downloaded.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    // The target folder is created before any file is written into
                                    // it, because File.Create at the .part path would fail if the
                                    // folder were missing.
                                    if (!Directory.Exists(Consts.NEWS_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.NEWS_MODULE_IMG_PATH);
                                    }

                                    // fields_content is walked as an object of named entries: each
                                    // md is a JProperty, and md.First is its value. For example,
                                    // with "fields_content": {"main": {"news": [...]}}, md is the
                                    // property "main" and md.First["news"] is the news array.
                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        // The string indexer returns null when the entry has no
                                        // "news" key, and the null check below then skips that
                                        // entry.
                                        JToken newss = md.First["news"];

                                        // An empty news array is skipped, because Count() is 0.
                                        if (md != null && newss != null && newss.Count() > 0)
                                        {
                                            // Set once the item is found, so the outer loop over
                                            // fields_content entries can stop at 102 instead of
                                            // scanning the rest.
                                            bool findItem = false;
                                            foreach (JToken news in newss)
                                            {
                                                // An item matches only if its id equals itemId and
                                                // it has a non-empty images list. A news entry with
                                                // the right id but no images is passed over, and the
                                                // search goes on.
                                                if (news != null && news["id"] != null && news["id"].ToString().Equals(itemId) && news["images"] != null && news["images"].HasValues)
                                                {
                                                    findItem = true;

                                                    foreach (JToken image in news["images"])
                                                    {
                                                        // If an image entry lacks "name" or "path", ToString
                                                        // is called on null and throws. That exception is
                                                        // not caught inside the loop, so it ends the whole
                                                        // call and is rethrown at 421.
                                                        string imgName = image["name"].ToString();
                                                        string imgPath = image["path"].ToString();
                                                        // A name that resolves outside the news folder, such
                                                        // as "../other.jpg", is skipped without a download,
                                                        // and the next image is tried.
                                                        if (!isPathInsideFolder(Consts.NEWS_MODULE_IMG_PATH, imgName))
                                                        {
                                                            continue;
                                                        }
                                                        Console.WriteLine(Consts.NEWS_MODULE_IMG_PATH + "/" + imgName);
                                                        // A new event is made for each image, so it starts
                                                        // unsignalled and one image's signal cannot release
                                                        // the wait for another.
                                                        System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);
                                                        // The download runs on a pool thread. Exceptions
                                                        // thrown inside this lambda never reach the outer
                                                        // catch; they are handled by the catch within the
                                                        // lambda.
                                                        System.Threading.ThreadPool.QueueUserWorkItem(state =>
                                                        {
                                                            try
                                                            {
                                                                // An existing file is kept as is. Each copy goes to a
                                                                // temporary file first, so a failed copy never counts
                                                                // as present.
                                                                if (!File.Exists(Consts.NEWS_MODULE_IMG_PATH + "/" + imgName))
                                                                {
                                                                    // Only the file name is escaped, so the path from
                                                                    // the JSON must already be valid URL text and must
                                                                    // end where the name begins. For example, a path of
                                                                    // "uploads/news/" and a name of "my pic.jpg" give
                                                                    // SITE_ADDRESS followed by
                                                                    // "uploads/news/my%20pic.jpg".
                                                                    Java.Net.URL url = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName));
                                                                    // OpenStream blocks until the connection is open and
                                                                    // throws on network or HTTP errors. That exception
                                                                    // lands in the catch below.
                                                                    Stream _urlStream = url.OpenStream();
                                                                    string partPath = Consts.NEWS_MODULE_IMG_PATH + "/" + imgName + ".part";
                                                                    // File.Create truncates any .part file left behind
                                                                    // by an earlier failed attempt, so a restart never
                                                                    // appends to stale bytes.
                                                                    using (var fileStream = File.Create(partPath))
                                                                    {
                                                                        _urlStream.CopyTo(fileStream);
                                                                    }
                                                                    // File.Move throws if the final file has appeared
                                                                    // since the Exists check. The catch below then logs
                                                                    // it and moves on.
                                                                    File.Move(partPath, Consts.NEWS_MODULE_IMG_PATH + "/" + imgName);
                                                                }
                                                                // Releases the WaitOne at 93 once the image is saved
                                                                // or was already present.
                                                                resetEvent.Set();
                                                            }
                                                            catch (System.Exception e)
                                                            {
                                                                // The event is set on failure too; without it the
                                                                // waiting thread at 93 would block forever. A failed
                                                                // image is only logged, and the loop goes on to the
                                                                // next image.
                                                                resetEvent.Set();
                                                                Console.WriteLine(e);
                                                            }
                                                        });
                                                        // Blocks the calling thread until the worker
                                                        // signals, so each image is fully handled before the
                                                        // next one starts, and this method does not return
                                                        // while a download is still running.
                                                        resetEvent.WaitOne();

                                                        // Writes a blank line to the console after each
                                                        // image's log output, separating one image from the
                                                        // next.
                                                        System.Console.WriteLine(" ");
                                                    }
                                                    // After the first matching news item, the other news
                                                    // entries in this array are not checked.
                                                    break;
                                                }
                                            }
                                            if (findItem)
                                            {
                                                // Stops scanning further fields_content entries once
                                                // the item was found in this one.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (type.Equals("events"))
                            {
                                // The events branch follows the news steps, but uses the events
                                // folder and each entry's "events" array.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    if (!Directory.Exists(Consts.EVENTS_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.EVENTS_MODULE_IMG_PATH);
                                    }

                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        // Entries without an "events" key give null here and are
                                        // skipped by the check below.
                                        JToken evs = md.First["events"];

                                        if (md != null && evs != null && evs.Count() > 0)
                                        {
                                            bool findItem = false;
                                            foreach (JToken ev in evs)
                                            {
                                                // The same match rule as for news applies: the id
                                                // must be equal and the images list must be
                                                // non-empty.
                                                if (ev != null && ev["id"] != null && ev["id"].ToString().Equals(itemId) && ev["images"] != null && ev["images"].HasValues)
                                                {
                                                    findItem = true;
                                                    foreach (JToken image in ev["images"])
                                                    {
                                                        string imgName = image["name"].ToString();
                                                        string imgPath = image["path"].ToString();
                                                        // A name that resolves outside the events folder is
                                                        // skipped without a download, and the next image is
                                                        // tried.
                                                        if (!isPathInsideFolder(Consts.EVENTS_MODULE_IMG_PATH, imgName))
                                                        {
                                                            continue;
                                                        }
                                                        Console.WriteLine(Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName);
                                                        System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);
                                                        System.Threading.ThreadPool.QueueUserWorkItem(state =>
                                                        {
                                                            try
                                                            {
                                                                // Same fetch steps as the news branch: existing
                                                                // files are kept, and the data goes through a .part
                                                                // file before being moved into place.
                                                                if (!File.Exists(Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName))
                                                                {
                                                                    Java.Net.URL url = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName));
                                                                    Stream _urlStream = url.OpenStream();
                                                                    string partPath = Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName + ".part";
                                                                    using (var fileStream = File.Create(partPath))
                                                                    {
                                                                        _urlStream.CopyTo(fileStream);
                                                                    }
                                                                    File.Move(partPath, Consts.EVENTS_MODULE_IMG_PATH + "/" + imgName);
                                                                }
                                                                // Signals the waiting loop after a successful save,
                                                                // or when the file was already present.
                                                                resetEvent.Set();
                                                            }
                                                            catch (System.Exception e)
                                                            {
                                                                // Signals on failure as well, so the WaitOne at 164
                                                                // returns and the next image is tried.
                                                                resetEvent.Set();
                                                                Console.WriteLine(e);
                                                            }
                                                        });
                                                        // Waits here until the worker has finished this
                                                        // image, so images are fetched in the order of the
                                                        // images array.
                                                        resetEvent.WaitOne();

                                                        System.Console.WriteLine(" ");
                                                    }
                                                }
                                            }
                                            if (findItem)
                                            {
                                                // Ends the walk over fields_content once this entry
                                                // held the item.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (type.Equals("simple-catalog"))
                            {
                                // Simple catalogs hold products grouped by category, so the search
                                // below goes one level deeper than for news or events.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    if (!Directory.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH);
                                    }

                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        // Declared inside the entry loop, so it is false again for
                                        // each fields_content entry. It carries a match out
                                        // through the three breaks at 243, 249 and 255.
                                        bool findItem = false;
                                        // products is expected to be an object keyed by category
                                        // id, each value an array of products. For example,
                                        // "products": {"12": [{"id": "5", "images": [...]}]} puts
                                        // product 5 in category 12.
                                        JToken prods = md.First["products"];

                                        if (md != null && prods != null && prods.Count() > 0)
                                        {
                                            foreach (JToken categoryProducts in prods)
                                            {
                                                if (categoryProducts != null)
                                                {
                                                    // categoryProducts is the JProperty for one
                                                    // category, and First is its array of products.
                                                    foreach (JToken product in categoryProducts.First)
                                                    {
                                                        // A product matches only if its id equals itemId and
                                                        // it has a non-empty images list.
                                                        if(product != null && product["id"] != null && product["id"].ToString().Equals(itemId) && product["images"] != null && product["images"].HasValues)
                                                        {
                                                            findItem = true;

                                                            foreach (JToken image in product["images"])
                                                            {
                                                                string imgName = image["name"].ToString();
                                                                string imgPath = image["path"].ToString();
                                                                // Names that would resolve outside the
                                                                // simple-catalog folder are skipped without a
                                                                // download.
                                                                if (!isPathInsideFolder(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH, imgName))
                                                                {
                                                                    continue;
                                                                }
                                                                Console.WriteLine(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName);
                                                                System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);
                                                                System.Threading.ThreadPool.QueueUserWorkItem(state =>
                                                                {
                                                                    try
                                                                    {
                                                                        // Same fetch steps as the news branch, into the
                                                                        // simple-catalog folder.
                                                                        if (!File.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName))
                                                                        {
                                                                            Java.Net.URL url = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName));
                                                                            Stream _urlStream = url.OpenStream();
                                                                            string partPath = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName + ".part";
                                                                            using (var fileStream = File.Create(partPath))
                                                                            {
                                                                                _urlStream.CopyTo(fileStream);
                                                                            }
                                                                            File.Move(partPath, Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName);
                                                                        }
                                                                        resetEvent.Set();
                                                                    }
                                                                    catch (System.Exception e)
                                                                    {
                                                                        // Setting the event in the catch keeps the wait at
                                                                        // 239 from hanging when a download fails.
                                                                        resetEvent.Set();
                                                                        Console.WriteLine(e);
                                                                    }
                                                                });
                                                                // Blocks until this product image is saved, found on
                                                                // disk, or has failed.
                                                                resetEvent.WaitOne();

                                                                System.Console.WriteLine(" ");
                                                            }
                                                            // Leaves the product array once the product is
                                                            // found. The check at 247 then leaves the category
                                                            // loop, and the check at 253 leaves the entry loop.
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (findItem)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        if (findItem)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (type.Equals("order-catalog"))
                            {
                                // Order catalogs have the same products-by-category layout as
                                // simple catalogs; only the target folder differs.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    if (!Directory.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH);
                                    }

                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        bool findItem = false;
                                        // The "products" object is keyed by category id, with an
                                        // array of products per category, as in the simple-catalog
                                        // branch.
                                        JToken prods = md.First["products"];

                                        if (md != null && prods != null && prods.Count() > 0)
                                        {
                                            foreach (JToken categoryProducts in prods)
                                            {
                                                if (categoryProducts != null)
                                                {
                                                    // First is the product array of this category
                                                    // property.
                                                    foreach (JToken product in categoryProducts.First)
                                                    {
                                                        // The match rule is the same: the id must be equal
                                                        // and there must be at least one image.
                                                        if (product != null && product["id"] != null && product["id"].ToString().Equals(itemId) && product["images"] != null && product["images"].HasValues)
                                                        {
                                                            findItem = true;

                                                            foreach (JToken image in product["images"])
                                                            {
                                                                string imgName = image["name"].ToString();
                                                                string imgPath = image["path"].ToString();
                                                                // Names that resolve outside the order-catalog
                                                                // folder are skipped without a download.
                                                                if (!isPathInsideFolder(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH, imgName))
                                                                {
                                                                    continue;
                                                                }
                                                                Console.WriteLine(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName);
                                                                System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);
                                                                System.Threading.ThreadPool.QueueUserWorkItem(state =>
                                                                {
                                                                    try
                                                                    {
                                                                        // Same fetch steps as the news branch, into the
                                                                        // order-catalog folder.
                                                                        if (!File.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName))
                                                                        {
                                                                            Java.Net.URL url = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName));
                                                                            Stream _urlStream = url.OpenStream();
                                                                            string partPath = Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName + ".part";
                                                                            using (var fileStream = File.Create(partPath))
                                                                            {
                                                                                _urlStream.CopyTo(fileStream);
                                                                            }
                                                                            File.Move(partPath, Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + "/" + imgName);
                                                                        }
                                                                        resetEvent.Set();
                                                                    }
                                                                    catch (System.Exception e)
                                                                    {
                                                                        // The event is set even on failure, so the loop
                                                                        // never stalls on one bad image.
                                                                        resetEvent.Set();
                                                                        Console.WriteLine(e);
                                                                    }
                                                                });
                                                                // Images are fetched one at a time; the calling
                                                                // thread waits here for each one.
                                                                resetEvent.WaitOne();

                                                                System.Console.WriteLine(" ");
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                                // Once the product is found, the remaining
                                                // categories are not scanned.
                                                if (findItem)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // Once the product is found, the remaining fields_content
                                        // entries are not scanned.
                                        if (findItem)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (type.Equals("photos"))
                            {
                                // In a photos module the item is itself a single image, so at most
                                // one file is fetched.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    if (!Directory.Exists(Consts.PHOTO_MODULE_IMG_PATH))
                                    {
                                        Directory.CreateDirectory(Consts.PHOTO_MODULE_IMG_PATH);
                                    }

                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        // Each entry holds a flat "images" array. Every image
                                        // carries its own id, name and path, with no item level
                                        // above it.
                                        JToken imgs = md.First["images"];

                                        if (md != null && imgs != null && imgs.Count() > 0)
                                        {
                                            bool findItem = false;
                                            foreach (JToken image in imgs)
                                            {
                                                // The image id is compared with itemId; no images
                                                // list is needed here, because the entry itself is
                                                // the picture.
                                                if (image != null && image["id"] != null && image["id"].ToString().Equals(itemId))
                                                {
                                                    findItem = true;
                                                    string imgName = image["name"].ToString();
                                                    string imgPath = image["path"].ToString();
                                                    // If the name resolves outside the photos folder,
                                                    // the break ends the search with findItem already
                                                    // true. No file is fetched, and the outer loops stop
                                                    // too.
                                                    if (!isPathInsideFolder(Consts.PHOTO_MODULE_IMG_PATH, imgName))
                                                    {
                                                        break;
                                                    }
                                                    Console.WriteLine(Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName);
                                                    System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);
                                                    System.Threading.ThreadPool.QueueUserWorkItem(state =>
                                                    {
                                                        try
                                                        {
                                                            // Same fetch steps as the news branch, into the
                                                            // photos folder.
                                                            if (!File.Exists(Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName))
                                                            {
                                                                Java.Net.URL url = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + System.Uri.EscapeUriString(imgName));
                                                                Stream _urlStream = url.OpenStream();
                                                                string partPath = Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName + ".part";
                                                                using (var fileStream = File.Create(partPath))
                                                                {
                                                                    _urlStream.CopyTo(fileStream);
                                                                }
                                                                File.Move(partPath, Consts.PHOTO_MODULE_IMG_PATH + "/" + imgName);
                                                            }
                                                            resetEvent.Set();
                                                        }
                                                        catch (System.Exception e)
                                                        {
                                                            // Setting the event in the catch lets the wait at
                                                            // 396 return when the download fails.
                                                            resetEvent.Set();
                                                            Console.WriteLine(e);
                                                        }
                                                    });
                                                    // Waits for the single download before the method
                                                    // goes on.
                                                    resetEvent.WaitOne();

                                                    System.Console.WriteLine(" ");

                                                    // Only the first image with a matching id is
                                                    // handled.
                                                    break;
                                                }
                                            }
                                            if (findItem)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Stops at the first module whose id matched and that had a type, whatever
                        // its type turned out to be.
                        if (moduleFound)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Passes file, parse and JSON-shape errors on to the caller. Download errors never
                // reach here, because the workers catch and log them.
                throw e;
            }
        }
        /// <summary>
        /// Returns true when folder plus fileName still lies inside folder once "." and ".."
        /// segments are resolved by GetFullPath. For example, with folder "/data/img", the name
        /// "a.png" gives "/data/img/a.png", which is inside, so the result is true. The name
        /// "../a.png" gives "/data/a.png", which does not start with "/data/img/", so the result is
        /// false. The comparison is ordinal and so case-sensitive.
        /// </summary>
        private static bool isPathInsideFolder(string folder, string fileName)
        {
            string basePath = System.IO.Path.GetFullPath(folder + "/");
            // A trailing separator is enforced so a sibling folder with a longer name cannot pass.
            // Without it, a base of "/data/img" would also be a prefix of "/data/img2/x.png".
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            string fullPath = System.IO.Path.GetFullPath(folder + "/" + fileName);
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }
        /// <summary>
        /// Brings the categories of one simple-catalog or order-catalog module in line with updt,
        /// and for order catalogs also replaces parametricLabels. updt is read at
        /// content.data.&lt;entry key&gt;.categories, an array of objects with id and name. Each
        /// stored category is renamed if its id is still in that array, or deleted together with
        /// its products if not. Ids left in the array afterwards are added as new categories.
        /// Matched entries are removed from updt itself, so the caller's object is changed by this
        /// call.
        /// </summary>
        private static void verifyModuleCategories(string moduleId, JObject updt)
        {
            try
            {
                // The tree is read fresh from the file. All edits below are made to this in-memory
                // copy and then written back whole.
                var jsonFile = File.ReadAllText(PersonalFolder + "/jsonData.txt");
                JObject jo = JObject.Parse(jsonFile);

                if (jo != null && jo["client_modules"] != null)
                {
                    foreach (JObject module in jo["client_modules"])
                    {
                        bool moduleFound = false;
                        if (module != null && module["id"] != null && module["id"].ToString().Equals(moduleId) && module["type"] != null)
                        {
                            moduleFound = true;
                            string type = module["type"].ToString().ToLower();

                            if (type.Equals("simple-catalog"))
                            {
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        // The stored categories are an object keyed by category
                                        // id, for example "categories": {"3": {"name": "Tools"}}.
                                        JToken categories = md.First["categories"];
                                        JToken newCategories = null;
                                        // Any missing level in updt makes the indexer chain throw.
                                        // The empty catch then leaves newCategories null, and this
                                        // entry is skipped. The cast to JProperty can also throw,
                                        // and is caught the same way.
                                        try { newCategories = updt["content"]["data"][((JProperty)md).Name]["categories"]; } catch { }
                                        if (md != null && categories != null && newCategories != null)
                                        {
                                            // ToList takes a snapshot, so removing categories at
                                            // 500 doesn't change the sequence this loop is
                                            // walking.
                                            foreach (JToken category in categories.ToList())
                                            {
                                                // The property name is the category id, and its
                                                // value holds the name.
                                                JProperty cat = category as JProperty;
                                                bool findCategory = false;
                                                // The live updt array is walked here. That works
                                                // because the loop breaks right after the one Remove
                                                // at 476.
                                                foreach (var newCategory in newCategories)
                                                {
                                                    // Ids are compared as strings, so a numeric id 3 in
                                                    // updt matches the stored key "3". An entry without
                                                    // "id" throws here; only the final catch handles
                                                    // that.
                                                    if (cat.Name.Equals(newCategory["id"].ToString()))
                                                    {
                                                        findCategory = true;

                                                        // Only the name is taken from updt; any other fields
                                                        // of the stored category stay as they were.
                                                        category.First["name"] = newCategory["name"].ToString();

                                                        // The matched entry is taken out of updt, so after
                                                        // the outer loop newCategories holds only ids that
                                                        // are not stored yet. For example, stored {3, 4} and
                                                        // new [3, 5]: 3 is renamed, 4 is deleted, and 5 is
                                                        // left over to be added.
                                                        newCategory.Remove();
                                                        break;
                                                    }
                                                }
                                                if (!findCategory)
                                                {
                                                    // This category is no longer listed in updt, so its
                                                    // products and the category itself are removed.
                                                    string catId = cat.Name;
                                                    JToken prods = md.First["products"];
                                                    if(prods != null && prods.Count() > 0)
                                                    {
                                                        // A snapshot again, because catPrd.Remove at 495
                                                        // changes the products object.
                                                        foreach (var catPrd in prods.ToList<JToken>())
                                                        {
                                                            JProperty cP = catPrd as JProperty;
                                                            // The products property named with this category id
                                                            // holds that category's product array.
                                                            if (catPrd != null && cP.Name.Equals(catId))
                                                            {
                                                                foreach (JToken prod in catPrd.First)
                                                                {
                                                                    // Each product id in the dropped category is passed
                                                                    // to removeItemPicturesAndJson before the array
                                                                    // itself is removed from the tree.
                                                                    removeItemPicturesAndJson(moduleId, prod["id"].ToString());
                                                                }
                                                                catPrd.Remove();
                                                            }
                                                        }
                                                    }
                                                    
                                                    // Deleted last, after its products, because catId
                                                    // was needed above to find them.
                                                    category.Remove();
                                                }
                                            }
                                            // Whatever is left in newCategories is new to this
                                            // module.
                                            if (newCategories != null && newCategories.Count() > 0)
                                            {
                                                foreach (var newCategory in newCategories)
                                                {
                                                    // The name is stored as a string token, whatever
                                                    // JSON type it had in updt.
                                                    JToken _name = JToken.FromObject(newCategory["name"].ToString());
                                                    JObject jOb = new JObject();
                                                    jOb.Add("name", _name);
                                                    JProperty jPr = new JProperty(newCategory["id"].ToString(), jOb);
                                                    (categories as JObject).Add(jPr);
                                                    // Each new category also gets an empty product array
                                                    // under its id, so the products object has a key for
                                                    // every category. This only happens if the entry
                                                    // already has a products object.
                                                    JToken prods = md.First["products"];
                                                    if (prods != null)
                                                    {
                                                        JArray jA = new JArray();
                                                        JProperty jP = new JProperty(newCategory["id"].ToString(), jA);
                                                        (prods as JObject).Add(jP);
                                                    }
                                                }
                                            }

                                            // The whole tree is written once for each
                                            // fields_content entry that had both stored and new
                                            // categories. Later entries overwrite the file again
                                            // with the tree that includes the earlier edits.
                                            string jsonResultCategoryChanges = jo.ToString();
                                            File.WriteAllText(PersonalFolder + "/jsonData.txt", jsonResultCategoryChanges);
                                        }
                                    }
                                }
                            }
                            else if (type.Equals("order-catalog"))
                            {
                                // Order catalogs merge categories the same way as simple catalogs,
                                // and also replace parametricLabels when updt has them.
                                if (module["fields_content"] != null && module["fields_content"].HasValues)
                                {
                                    var mds = module["fields_content"].Children();

                                    foreach (var md in mds)
                                    {
                                        JToken categories = md.First["categories"];
                                        // Null when the stored entry has no parametricLabels; in
                                        // that case nothing is replaced, even if updt carries
                                        // labels.
                                        JToken parametricLabels = md.First["parametricLabels"];
                                        JToken newCategories = null;
                                        JToken newParametricLabels = null;
                                        JProperty _md = md as JProperty;
                                        // Each lookup has its own try, so a missing categories
                                        // part in updt doesn't stop the labels from being taken,
                                        // and a missing labels part doesn't stop the categories.
                                        try { newCategories = updt["content"]["data"][_md.Name]["categories"]; } catch { }
                                        try { newParametricLabels = updt["content"]["data"][_md.Name]["parametricLabels"]; } catch { }
                                        if (md != null && parametricLabels != null && newParametricLabels != null)
                                        {
                                            // The labels are replaced whole, not merged, and the
                                            // tree is saved right away. If categories also change,
                                            // the file is written a second time at 609.
                                            parametricLabels.Replace(newParametricLabels);
                                            File.WriteAllText(PersonalFolder + "/jsonData.txt", jo.ToString());
                                        }
                                        if (md != null && categories != null && newCategories != null)
                                        {
                                            // From here the category merge is the same as in the
                                            // simple-catalog branch: rename matches, drop missing
                                            // ids with their products, and add leftover ids.
                                            foreach (JToken category in categories.ToList())
                                            {
                                                JProperty cat = category as JProperty;
                                                bool findCategory = false;
                                                foreach (var newCategory in newCategories)
                                                {
                                                    // The string comparison means that stored key "8"
                                                    // and an updt id of 8 count as the same category.
                                                    if (cat.Name.Equals(newCategory["id"].ToString()))
                                                    {
                                                        findCategory = true;

                                                        category.First["name"] = newCategory["name"].ToString();

                                                        // Removing the match from updt leaves only new ids
                                                        // behind, and the break right after it ends the walk
                                                        // over the array that was just changed.
                                                        newCategory.Remove();
                                                        break;
                                                    }
                                                }
                                                if (!findCategory)
                                                {
                                                    // The dropped category's id is kept, so its product
                                                    // array can be found and removed.
                                                    string catId = cat.Name;
                                                    JToken prods = md.First["products"];
                                                    if (prods != null && prods.Count() > 0)
                                                    {
                                                        foreach (var catPrd in prods.ToList<JToken>())
                                                        {
                                                            JProperty cP = catPrd as JProperty;
                                                            if (catPrd != null && cP.Name.Equals(catId))
                                                            {
                                                                foreach (JToken prod in catPrd.First)
                                                                {
                                                                    // Called once per product in the dropped category,
                                                                    // with this module's id.
                                                                    removeItemPicturesAndJson(moduleId, prod["id"].ToString());
                                                                }
                                                                catPrd.Remove();
                                                            }
                                                        }
                                                    }

                                                    // Removing the category from the snapshot-driven
                                                    // loop is safe, because the loop walks the ToList
                                                    // copy made at 550.
                                                    category.Remove();
                                                }
                                            }
                                            if (newCategories != null && newCategories.Count() > 0)
                                            {
                                                // For example, if updt listed ids 1, 2 and 9 and the
                                                // module stored 1 and 2, only 9 reaches this loop.
                                                foreach (var newCategory in newCategories)
                                                {
                                                    JToken _name = JToken.FromObject(newCategory["name"].ToString());
                                                    JObject jOb = new JObject();
                                                    jOb.Add("name", _name);
                                                    JProperty jPr = new JProperty(newCategory["id"].ToString(), jOb);
                                                    (categories as JObject).Add(jPr);
                                                    // A new category gets an empty product array only if
                                                    // the entry already has a products object.
                                                    JToken prods = md.First["products"];
                                                    if (prods != null)
                                                    {
                                                        JArray jA = new JArray();
                                                        JProperty jP = new JProperty(newCategory["id"].ToString(), jA);
                                                        (prods as JObject).Add(jP);
                                                    }
                                                }
                                            }

                                            string jsonResultCategoryChanges = jo.ToString();
                                            // Saves the tree with this entry's category changes.
                                            // Each qualifying entry triggers its own write.
                                            File.WriteAllText(PersonalFolder + "/jsonData.txt", jsonResultCategoryChanges);
                                        }
                                    }
                                }
                            }
                        }
                        // Only the first module with a matching id and a type is processed.
                        if (moduleFound)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Read, parse and JSON-shape errors from the merge reach the caller here. Gaps in
                // updt do not, because the inner empty catches absorb them.
                throw e;
            }
        }
    }
}
