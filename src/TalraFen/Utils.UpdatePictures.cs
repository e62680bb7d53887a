/*
 * Keeps the on-device image folders of content modules in step with JSON content. Images named in
 * an update are downloaded from the site, and images no longer named are deleted. A whole module's
 * images can also be removed using the module list in the saved backup JSON. Each module type
 * (home-page, page, simple-catalog, order-catalog, news, events, photos) maps to its own folder
 * constant, and every file path is built through getImageFilePath so that an image name can only
 * resolve inside that folder. managePicturesForSingleModule and managePicturesForSingleItem share
 * one flow: collect names from the update, compare them by name with the stored ones, download the
 * missing ones on a pool thread while the caller waits, then delete the stale ones.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Support.V4.Widget;
using Android.Telephony;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Net;
using Java.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace TalraFen
{
	public static partial class Utils
	{
        /// <summary>
        /// Returns folder + "/" + imageName only when the fully resolved path stays inside folder,
        /// and null otherwise; every caller treats null as "skip this image". For example, folder
        /// "/data/img" with "a.png" resolves to "/data/img/a.png" and is returned, while "../x.png"
        /// resolves to "/data/x.png" and yields null.
        /// </summary>
        private static string getImageFilePath(string folder, string imageName)
        {
            // The trailing slash is trimmed and then added back exactly once, so the prefix test
            // matches a whole directory name: with base "/data/img/", a resolved
            // "/data/img2/x.png" does not match, although a bare "/data/img" prefix would have
            // accepted it.
            string baseFull = System.IO.Path.GetFullPath(folder).TrimEnd('/') + "/";
            // GetFullPath collapses "." and ".." segments, so this line finds where a name
            // containing such segments really points.
            string fileFull = System.IO.Path.GetFullPath(folder + "/" + imageName);
            // Ordinal comparison is exact and case-sensitive, so the containment check does not
            // depend on culture rules.
            if (!fileFull.StartsWith(baseFull, StringComparison.Ordinal))
            {
                return null;
            }
            // The unresolved string is returned rather than fileFull, so callers get a path in the
            // same form as the folder constant they passed in.
            return folder + "/" + imageName;
        }

        /// <summary>
        /// Deletes from disk the image files of one module, looking the module up by id in the
        /// backup copy of the JSON data rather than in an update. Only the first module whose id
        /// matches and that has a type is handled; the rest of the list is not examined. Files
        /// deleted before an exception stay deleted, since nothing is rolled back.
        /// </summary>
        private static void removeModulePictures(string moduleId)
        {
            try
            {
                // read from file
                string tempJsonData = File.ReadAllText(Utils.PersonalFolder + "/" + "jsonData.txt_bk");
                // JObject.Parse throws on text that is not a JSON object, and that exception
                // leaves through the catch at the end of the method.
                JObject jsonOb = JObject.Parse(tempJsonData);
                if (jsonOb != null && jsonOb["client_modules"] != null)
                {
                    // Each entry is cast to JObject, so a client_modules entry of any other token
                    // type throws an InvalidCastException.
                    foreach (JObject obModule in jsonOb["client_modules"])
                    {
                        // The id is compared as a string with exact, case-sensitive equality, so a
                        // numeric id 12 in the JSON matches moduleId "12".
                        if (obModule != null && obModule["id"] != null && obModule["id"].ToString().Equals(moduleId) && obModule["type"] != null)
                        {
                            // Lowercasing lets "News" or "PAGE" in the backup match the lowercase
                            // type names tested below.
                            string moduleType = obModule["type"].ToString().ToLower();

                            #region home-page
                            // Each type block runs only when fields_content has children; an empty
                            // or missing fields_content falls through every block to the break at
                            // the end, which still stops the search.
                            if (moduleType.Equals("home-page") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    // row.First is the first child token of the row; when
                                    // fields_content is an object, each row is a property and
                                    // First is its value, whose "images" array lists files by
                                    // "name".
                                    JToken imgToken = row.First["images"];
                                    if (row != null && imgToken != null && imgToken.Count() > 0)
                                    {
                                        foreach (JToken jImg in imgToken)
                                        {
                                            if (jImg != null)
                                            {
                                                // An image entry without a "name" makes this indexer
                                                // return null, and ToString then throws, ending the
                                                // whole removal with the exception passed to the
                                                // caller.
                                                string imgName = jImg["name"].ToString();
                                                // A null here means the name resolves outside the
                                                // module's folder, and that image is skipped rather
                                                // than deleted.
                                                string imgFile = getImageFilePath(Consts.HOME_PAGE_MODULE_UPDATE_IMG_PATH, imgName);
                                                if (imgFile != null && File.Exists(imgFile))
                                                {
                                                    File.Delete(imgFile);
                                                }
                                            }
                                        }
                                    }
                                }
                                // This break leaves the loop over client_modules, not the loop
                                // over rows, so the method finishes once the matching module's
                                // images are handled.
                                break;
                            }
                            #endregion

                            #region page
                            // Same walk as home-page, but files are removed from the page image
                            // folder.
                            if (moduleType.Equals("page") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    JToken imgToken = row.First["images"];
                                    if (row != null && imgToken != null && imgToken.Count() > 0)
                                    {
                                        foreach (JToken jImg in imgToken)
                                        {
                                            if (jImg != null)
                                            {
                                                string imgName = jImg["name"].ToString();
                                                string imgFile = getImageFilePath(Consts.PAGE_MODULE_UPDATE_IMG_PATH, imgName);
                                                if (imgFile != null && File.Exists(imgFile))
                                                {
                                                    File.Delete(imgFile);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                            #endregion

                            #region simple-catalog
                            // Catalog images sit deeper than page images: each row holds
                            // "products", each product's first child token is enumerated, and each
                            // token found there carries its own "images" array.
                            if (moduleType.Equals("simple-catalog") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    JToken prodToken = row.First["products"];
                                    if (row != null && prodToken != null && prodToken.Count() > 0)
                                    {
                                        foreach (JToken item in prodToken)
                                        {
                                            if (item != null)
                                            {
                                                // Only the tokens under the product's first child
                                                // are searched, so images stored under any later
                                                // child of a product are not removed here.
                                                IEnumerable<JToken> children = item.First;
                                                foreach (var child in children)
                                                {
                                                    if (child != null && child["images"] != null && child["images"].HasValues)
                                                    {
                                                        foreach (JToken itemImg in child["images"])
                                                        {
                                                            string imgName = itemImg["name"].ToString();
                                                            string imgFile = getImageFilePath(Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH, imgName);
                                                            if (imgFile != null && File.Exists(imgFile))
                                                            {
                                                                File.Delete(imgFile);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                break;
                            }
                            #endregion

                            #region order-catalog
                            // Identical to simple-catalog except that files are removed from the
                            // order-catalog folder.
                            if (moduleType.Equals("order-catalog") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    JToken prodToken = row.First["products"];
                                    if (row != null && prodToken != null && prodToken.Count() > 0)
                                    {
                                        foreach (JToken item in prodToken)
                                        {
                                            if (item != null)
                                            {
                                                IEnumerable<JToken> children = item.First;
                                                foreach (var child in children)
                                                {
                                                    if (child != null && child["images"] != null && child["images"].HasValues)
                                                    {
                                                        foreach (JToken itemImg in child["images"])
                                                        {
                                                            string imgName = itemImg["name"].ToString();
                                                            string imgFile = getImageFilePath(Consts.ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH, imgName);
                                                            if (imgFile != null && File.Exists(imgFile))
                                                            {
                                                                File.Delete(imgFile);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                break;
                            }
                            #endregion

                            #region news
                            // News rows keep their entries under "news", and each entry has its
                            // "images" array directly, one level shallower than catalog products.
                            if (moduleType.Equals("news") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    JToken imgTok = row.First["news"];
                                    if (row != null && imgTok != null && imgTok.Count() > 0)
                                    {
                                        foreach (JToken item in imgTok)
                                        {
                                            if (item != null && item["images"] != null && item["images"].HasValues)
                                            {
                                                foreach (var itemImg in item["images"])
                                                {
                                                    string imgName = itemImg["name"].ToString();
                                                    string imgFile = getImageFilePath(Consts.NEWS_MODULE_UPDATE_IMG_PATH, imgName);
                                                    if (imgFile != null && File.Exists(imgFile))
                                                    {
                                                        File.Delete(imgFile);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                            #endregion

                            #region events
                            // Events use the same layout as news, with entries under "events" and
                            // files in the events folder.
                            if (moduleType.Equals("events") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    JToken imgTok = row.First["events"];
                                    if (row != null && imgTok != null && imgTok.Count() > 0)
                                    {
                                        foreach (JToken item in imgTok)
                                        {
                                            if (item != null && item["images"] != null && item["images"].HasValues)
                                            {
                                                foreach (var itemImg in item["images"])
                                                {
                                                    string imgName = itemImg["name"].ToString();
                                                    string imgFile = getImageFilePath(Consts.EVENTS_MODULE_UPDATE_IMG_PATH, imgName);
                                                    if (imgFile != null && File.Exists(imgFile))
                                                    {
                                                        File.Delete(imgFile);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                            #endregion

                            #region photos
                            // Photos use the page layout, with "images" directly under each row's
                            // first child, and files removed from the photo folder.
                            if (moduleType.Equals("photos") && obModule["fields_content"] != null && obModule["fields_content"].HasValues)
                            {
                                IEnumerable<JToken> dataChildren = obModule["fields_content"].Children();
                                foreach (var row in dataChildren)
                                {
                                    JToken imgToken = row.First["images"];
                                    if (row != null && imgToken != null && imgToken.Count() > 0)
                                    {
                                        foreach (JToken jImg in imgToken)
                                        {
                                            if (jImg != null)
                                            {
                                                string imgName = jImg["name"].ToString();
                                                string imgFile = getImageFilePath(Consts.PHOTO_MODULE_UPDATE_IMG_PATH, imgName);
                                                if (imgFile != null && File.Exists(imgFile))
                                                {
                                                    File.Delete(imgFile);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Also ends the photos case, which has no break of its own, and a
                            // matched module whose type fits none of the blocks; the search stops
                            // here either way.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, from reading the backup file to a single delete, is passed on to
                // the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Brings a module's image folder in line with an update object: images named in the update
        /// and not yet stored are downloaded, and stored images absent from the update are deleted.
        /// The comparison is by ImageName only, so an image that keeps its name but changes its
        /// path or content is neither fetched again nor removed.
        /// </summary>
        private static void managePicturesForSingleModule(string updateModuleId, JObject updateObject, string updateModuleType)
        {
            try
            {
                List<ImageInfo> updateImages = getPicturesNameFromUpdateForModule(updateObject, updateModuleType);
                List<ImageInfo> moduleImages = getModulePictures(updateModuleId, true);
                List<ImageInfo> imagesToDownload;
                List<ImageInfo> imagesToDelete;
                // For a module that is not yet known, everything in the update is downloaded and
                // nothing is deleted, since there is no older set to compare against.
                if (moduleExists(updateModuleId))
                {
                    // Example: update {a.jpg, b.jpg} against stored {b.jpg, c.jpg} gives a.jpg to
                    // download and, on the next line, c.jpg to delete. Names compare with
                    // case-sensitive string equality, so "A.jpg" and "a.jpg" count as different
                    // images.
                    imagesToDownload = updateImages.Where(l2 => { return !moduleImages.Any(l1 => { return l1.ImageName == l2.ImageName; }); }).ToList();
                    imagesToDelete = moduleImages.Where(l2 => { return !updateImages.Any(l1 => { return l1.ImageName == l2.ImageName; }); }).ToList();
                }
                else
                {
                    imagesToDownload = updateImages;
                    imagesToDelete = null;
                }

                string picturesModulePath = "";
                // The type must match one of these exact lowercase strings; any other value leaves
                // the path empty, and the checks below then skip both downloading and deleting.
                switch (updateModuleType)
                {
                    case "page": picturesModulePath = Consts.PAGE_MODULE_UPDATE_IMG_PATH; break;
                    case "home-page": picturesModulePath = Consts.HOME_PAGE_MODULE_UPDATE_IMG_PATH; break;
                    case "news": picturesModulePath = Consts.NEWS_MODULE_UPDATE_IMG_PATH; break;
                    case "events": picturesModulePath = Consts.EVENTS_MODULE_UPDATE_IMG_PATH; break;
                    case "photos": picturesModulePath = Consts.PHOTO_MODULE_UPDATE_IMG_PATH; break;
                    case "simple-catalog": picturesModulePath = Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH; break;
                    case "order-catalog": picturesModulePath = Consts.ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH; break;
                }

                // An empty download list skips the worker and the wait entirely, so a module whose
                // images are all present goes straight to deletion.
                if (!String.IsNullOrEmpty(picturesModulePath) && imagesToDownload != null && imagesToDownload.Count > 0)
                {
                    // The download runs on a pool thread, but the caller blocks on this event
                    // until it ends. The event is set on success and also before the worker
                    // stops on a failure, so WaitOne does not hang on the first failing image.
                    ManualResetEvent resetEvent = new ManualResetEvent(false);
                    // The worker reads imagesToDownload and picturesModulePath through the
                    // closure; neither changes while the caller waits on the event.
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        foreach (var item in imagesToDownload)
                        {
                            try
                            {
                                // A name that would land outside the folder gives null and is
                                // skipped without any request being made.
                                string imgFile = getImageFilePath(picturesModulePath, item.ImageName);
                                // Files already on disk are not fetched again, so a later run
                                // after a partial failure downloads only what is still missing.
                                if (imgFile != null && System.IO.File.Exists(imgFile) == false)
                                {
                                    // The URL is SITE_ADDRESS, then the image's path, then its
                                    // escaped name; for path "/up/" and name "my pic.jpg" the tail
                                    // is "/up/my%20pic.jpg". Only the name is escaped, so
                                    // ImagePath has to be in URL form already and carry any
                                    // separator that the address and name need.
                                    System.IO.Stream inputStream = new Java.Net.URL(Consts.SITE_ADDRESS + item.ImagePath + System.Uri.EscapeUriString(item.ImageName)).OpenStream();
                                    // Writing to a ".part" file and renaming it afterwards means
                                    // the final name appears only once the copy has finished. An
                                    // interrupted copy leaves a ".part" file that File.Create
                                    // overwrites on the next attempt, and the still-missing final
                                    // file is what triggers that attempt.
                                    string partPath = imgFile + ".part";
                                    using (System.IO.FileStream outStream = System.IO.File.Create(partPath))
                                    {
                                        inputStream.CopyTo(outStream);
                                    }
                                    // File.Move throws when imgFile already exists, and the catch
                                    // below then ends this worker's loop.
                                    System.IO.File.Move(partPath, imgFile);
                                }
                            }
                            catch (Exception ex)
                            {
                                // The event is set before logging, so the waiting caller may
                                // already resume while the log entry is being written.
                                resetEvent.Set();
                                writeToDeviceLog(ex.ToString());
                                // The worker stops here without rethrowing, since nothing on a
                                // thread-pool thread would catch it. The waiting caller resumes, the
                                // remaining images in the list are not downloaded, and the
                                // deletions below still run.
                                return;
                            }
                        }
                        resetEvent.Set();
                    });
                    // wait for resulat
                    resetEvent.WaitOne();
                }

                // Deletion runs only after the download wait has ended, and only for a module that
                // already existed, since imagesToDelete is null otherwise.
                if (!String.IsNullOrEmpty(picturesModulePath) && imagesToDelete != null && imagesToDelete.Count > 0)
                {
                    foreach (var item in imagesToDelete)
                    {
                        string imgFile = getImageFilePath(picturesModulePath, item.ImageName);
                        if (imgFile != null && System.IO.File.Exists(imgFile))
                        {
                            System.IO.File.Delete(imgFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same download-then-delete flow as managePicturesForSingleModule, for one item of a
        /// module: the stored side comes from getItemPictures for this itemId and the update side
        /// from getPicturesNameFromUpdateForItem. Whether anything is deleted depends on
        /// moduleExists for the module, not on whether the item was known.
        /// </summary>
        private static void managePicturesForSingleItem(string updateModuleId, JObject updateObject, string updateModuleType, string itemId)
        {
            try
            {
                List<ImageInfo> updateImages = getPicturesNameFromUpdateForItem(updateObject, updateModuleType);
                List<ImageInfo> moduleImages = getItemPictures(updateModuleId, itemId, true);
                List<ImageInfo> imagesToDownload;
                List<ImageInfo> imagesToDelete;
                // For a new module, every image in the item update is downloaded and none is
                // deleted.
                if (moduleExists(updateModuleId))
                {
                    // As in the module flow, an image kept under the same name is left untouched
                    // even if its path changed in the update.
                    imagesToDownload = updateImages.Where(l2 => { return !moduleImages.Any(l1 => { return l1.ImageName == l2.ImageName; }); }).ToList();
                    imagesToDelete = moduleImages.Where(l2 => { return !updateImages.Any(l1 => { return l1.ImageName == l2.ImageName; }); }).ToList();
                }
                else
                {
                    imagesToDownload = updateImages;
                    imagesToDelete = null;
                }

                string picturesModulePath = "";
                switch (updateModuleType)
                {
                    case "page": picturesModulePath = Consts.PAGE_MODULE_UPDATE_IMG_PATH; break;
                    case "home-page": picturesModulePath = Consts.HOME_PAGE_MODULE_UPDATE_IMG_PATH; break;
                    case "news": picturesModulePath = Consts.NEWS_MODULE_UPDATE_IMG_PATH; break;
                    case "events": picturesModulePath = Consts.EVENTS_MODULE_UPDATE_IMG_PATH; break;
                    case "photos": picturesModulePath = Consts.PHOTO_MODULE_UPDATE_IMG_PATH; break;
                    case "simple-catalog": picturesModulePath = Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH; break;
                    case "order-catalog": picturesModulePath = Consts.ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH; break;
                }

                if (!String.IsNullOrEmpty(picturesModulePath) && imagesToDownload != null && imagesToDownload.Count > 0)
                {
                    ManualResetEvent resetEvent = new ManualResetEvent(false);
                    // The caller blocks on the event until the worker has tried every image or
                    // stopped at the first failure.
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        foreach (var item in imagesToDownload)
                        {
                            try
                            {
                                string imgFile = getImageFilePath(picturesModulePath, item.ImageName);
                                if (imgFile != null && System.IO.File.Exists(imgFile) == false)
                                {
                                    // Same URL form as the module download: site address, the path
                                    // as given, then the escaped name.
                                    System.IO.Stream inputStream = new Java.Net.URL(Consts.SITE_ADDRESS + item.ImagePath + System.Uri.EscapeUriString(item.ImageName)).OpenStream();
                                    string partPath = imgFile + ".part";
                                    using (System.IO.FileStream outStream = System.IO.File.Create(partPath))
                                    {
                                        inputStream.CopyTo(outStream);
                                    }
                                    System.IO.File.Move(partPath, imgFile);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure ends this worker's loop early after releasing the
                                // waiting caller. Images after the failing one stay missing until
                                // a later run, when the File.Exists check lets them be fetched.
                                resetEvent.Set();
                                writeToDeviceLog(ex.ToString());
                                return;
                            }
                        }
                        // Reached when every image was already present, skipped as outside the
                        // folder, or copied.
                        resetEvent.Set();
                    });
                    // wait for resulat
                    resetEvent.WaitOne();
                }

                // Files are removed from the folder of the whole module type, using the names
                // stored for this item.
                if (!String.IsNullOrEmpty(picturesModulePath) && imagesToDelete != null && imagesToDelete.Count > 0)
                {
                    foreach (var item in imagesToDelete)
                    {
                        string imgFile = getImageFilePath(picturesModulePath, item.ImageName);
                        if (imgFile != null && System.IO.File.Exists(imgFile))
                        {
                            System.IO.File.Delete(imgFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Collects the images named in an item update as ImageInfo entries built from "name" and
        /// "path" strings, reading content.data in a layout chosen by module type. An unknown type
        /// yields an empty list, and duplicate names are kept as they appear. A missing "content",
        /// or an entry in an images array without "name" or "path", throws, and the exception is
        /// passed on to the caller.
        /// </summary>
        private static List<ImageInfo> getPicturesNameFromUpdateForItem(JObject updateObject, string updateModuleType)
        {
            List<ImageInfo> images = new List<ImageInfo>();
            try
            {
                // Type names compare exactly, so "News" or "PAGE" in any other case falls through
                // every branch to the empty list.
                if (updateModuleType.Equals("home-page"))
                {
                    if (updateObject["content"]["data"] != null)
                    {
                        IEnumerable<JToken> children = updateObject["content"]["data"].Children();
                        if (children.Count() > 0)
                        {
                            foreach (var row in children)
                            {
                                // For home-page and page, data is a set of rows; each row's first
                                // child token holds an "images" array of entries with "name" and
                                // "path".
                                JToken imgtok = row.First["images"];
                                if (imgtok != null && imgtok.Count() > 0)
                                {
                                    foreach (JToken imgJtok in imgtok)
                                    {
                                        string imgName = imgJtok["name"].ToString();
                                        string imgPath = imgJtok["path"].ToString();
                                        images.Add(new ImageInfo() { ImageName = imgName, ImagePath = imgPath });
                                    }
                                }
                            }
                        }
                    }
                }
                else if (updateModuleType.Equals("page"))
                {
                    if (updateObject["content"]["data"] != null)
                    {
                        IEnumerable<JToken> children = updateObject["content"]["data"].Children();
                        if (children.Count() > 0)
                        {
                            foreach (var row in children)
                            {
                                JToken imgtok = row.First["images"];
                                if (imgtok != null && imgtok.Count() > 0)
                                {
                                    foreach (JToken imgJtok in imgtok)
                                    {
                                        string imgName = imgJtok["name"].ToString();
                                        string imgPath = imgJtok["path"].ToString();
                                        images.Add(new ImageInfo() { ImageName = imgName, ImagePath = imgPath });
                                    }
                                }
                            }
                        }
                    }
                }
                else if (updateModuleType.Equals("news") || updateModuleType.Equals("events"))
                {
                    // News and events items carry a single "images" array directly under data.
                    if (updateObject["content"]["data"] != null && updateObject["content"]["data"]["images"] != null)
                    {
                        foreach (JToken imgJtok in updateObject["content"]["data"]["images"])
                        {
                            string imgName = imgJtok["name"].ToString();
                            string imgPath = imgJtok["path"].ToString();
                            images.Add(new ImageInfo() { ImageName = imgName, ImagePath = imgPath });
                        }
                    }
                }
                else if (updateModuleType.Equals("photos"))
                {
                    // A photo update describes one image: data itself holds name and path, and
                    // nothing is added unless both are present.
                    if (updateObject["content"]["data"] != null && updateObject["content"]["data"]["name"] != null && updateObject["content"]["data"]["path"] != null)
                    {
                        string imgName = updateObject["content"]["data"]["name"].ToString();
                        string imgPath = updateObject["content"]["data"]["path"].ToString();
                        images.Add(new ImageInfo() { ImageName = imgName, ImagePath = imgPath });
                    }
                }
                else if (updateModuleType.Equals("simple-catalog") || updateModuleType.Equals("order-catalog"))
                {
                    // Catalog items use the same flat "images" array as news and events.
                    if (updateObject["content"]["data"] != null && updateObject["content"]["data"]["images"] != null)
                    {
                        foreach (JToken imgJtok in updateObject["content"]["data"]["images"])
                        {
                            string imgName = imgJtok["name"].ToString();
                            string imgPath = imgJtok["path"].ToString();
                            images.Add(new ImageInfo() { ImageName = imgName, ImagePath = imgPath });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // An empty list with an existing module makes managePicturesForSingleItem download
            // nothing and delete every image stored for the item.
            return images;
        }
    }
}
