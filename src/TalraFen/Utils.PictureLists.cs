/*
 * Collects image name and path pairs from module JSON, either from an update object passed in or
 * from the cached jsonData.txt file (or its _bk copy when forUpdate is set), so callers know which
 * pictures a module or item uses. The two file readers parse the whole file, find the first entry
 * in client_modules whose id matches, make sure that module type's update and regular image
 * folders exist, and then walk a type-specific layout. The rest prepares image folders, decodes
 * bitmaps scaled to a target size, reads the screen width, takes a speed-filtered location and
 * loads request/report categories from the network or a cached file. Shared static state of the
 * partial class (PersonalFolder, jsonObject, requestReportCategories, selectedLanguage, DB_SPEED)
 * is read or written along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Android.Graphics;
using Java.IO;
using System.IO;
using Android.Runtime;
using Android.Provider;
using Android.Net.Wifi;
using Android.Content;
using Android.Locations;
using System.Text;
using Android.OS;


namespace TalraFen
{
	public static partial class Utils
	{
		/// <summary>
		/// Chooses a layout by the exact module type string; the comparison is case-sensitive, so a
		/// type such as "News" matches no branch and the list comes back empty.
		/// </summary>
		private static List<ImageInfo> getPicturesNameFromUpdateForModule (JObject updateObject, string updateModuleType)
		{
			List<ImageInfo> updatePictures = new List<ImageInfo> ();

			try {
				// The home-page and page branches walk the same layout: each child of content.data
				// holds an images array, and every element adds one name/path pair.
				if (updateModuleType.Equals ("home-page"))
				{
					if (updateObject["content"]["data"] != null)
					{
						JEnumerable<JToken> fieldsContent = updateObject["content"]["data"].Children ();
						if (fieldsContent.Count () > 0)
						{
							foreach (JToken fieldContent in fieldsContent)
							{
								// When data is an object its children are properties, and First is
								// the property's value, so images is looked up on that value
								// rather than on the property itself.
								JToken images = fieldContent.First["images"];
								if (images != null && images.Count () > 0)
								{
									foreach (JToken image in images)
									{
										string pictureName = image ["name"].ToString ();
										string picturePath = image ["path"].ToString ();
										updatePictures.Add (new ImageInfo{ ImageName = pictureName, ImagePath = picturePath });
									}
								}
							}
						}
					}
				}

				else if (updateModuleType.Equals ("page"))
				{
					if (updateObject["content"]["data"] != null)
					{
						JEnumerable<JToken> fieldsContent = updateObject["content"]["data"].Children ();
						if (fieldsContent.Count () > 0)
						{
							foreach (JToken fieldContent in fieldsContent)
							{
								JToken images = fieldContent.First["images"];
								if (images != null && images.Count () > 0)
								{
									foreach (JToken image in images)
									{
										string pictureName = image ["name"].ToString ();
										string picturePath = image ["path"].ToString ();
										updatePictures.Add (new ImageInfo{ ImageName = pictureName, ImagePath = picturePath });
									}
								}
							}
						}
					}
				}

                else if (updateModuleType.Equals("news") || updateModuleType.Equals("events"))
				{
					// For news and events the images array sits directly on data; an empty array
					// simply adds nothing.
					if (updateObject["content"]["data"] != null && updateObject["content"]["data"]["images"] != null)
					{
						JToken images = updateObject["content"]["data"]["images"];
						foreach(JToken image in images)
						{
							string pictureName = image ["name"].ToString ();
							string picturePath = image ["path"].ToString ();
							updatePictures.Add (new ImageInfo{ ImageName = pictureName, ImagePath = picturePath });
						}
					}
				}

				else if (updateModuleType.Equals ("photos"))
				{
					// A photos update carries a single picture with name and path on data itself,
					// so this branch yields at most one entry.
					if (updateObject["content"]["data"] != null && updateObject["content"]["data"]["name"] != null && updateObject["content"]["data"]["path"] != null)
					{
						string updateImageName = updateObject ["content"] ["data"] ["name"].ToString ();
						string updateImagePath = updateObject ["content"] ["data"] ["path"].ToString ();
						updatePictures.Add (new ImageInfo{ ImageName = updateImageName, ImagePath = updateImagePath });
					}
				}

				else if (updateModuleType.Equals ("simple-catalog"))
				{
					if (updateObject["content"]["data"] != null)
					{
						JEnumerable<JToken> fieldsContent = updateObject["content"]["data"].Children ();
						foreach (JToken fieldContent in fieldsContent)
						{
							// Fields without a categories key are skipped; a category adds a
							// picture only when its image object has values, so an empty {} is
							// ignored.
							JToken categories = fieldContent.First["categories"];
							if (categories == null)
								continue;
							foreach (JToken category in categories)
							{
								if (category != null && category ["image"] != null && category ["image"].HasValues)
								{
									string categoryImageName = category ["image"] ["name"].ToString ();
									string categoryImagePath = category ["image"] ["path"].ToString ();
									updatePictures.Add (new ImageInfo{ ImageName = categoryImageName, ImagePath = categoryImagePath });
								}
							}
						}
					}
				}
			} catch (Exception e) {
				// Nothing is swallowed here; any exception from a malformed update reaches the
				// caller.
				throw e;
			}

            // Empty when the type is unknown or no images were found.
            return updatePictures;
		}

        /// <summary>
        /// Reads the cached JSON from PersonalFolder, finds the first module with this id and
        /// returns the pictures for home-page, page or simple-catalog modules; other types give an
        /// empty list. The module type is lower-cased before matching, unlike the update variant
        /// above.
        /// </summary>
        public static List<ImageInfo> getModulePictures(string moduleId, bool forUpdate = false)
		{
			List<ImageInfo> pictures = new List<ImageInfo> ();
			try
			{
                string path = PersonalFolder + "/" + "jsonData.txt";
                if (forUpdate)
                    path = PersonalFolder + "/" + "jsonData.txt_bk";
                
                // File.ReadAllText throws if the file is missing; the catch below passes that on
                // to the caller.
                string receivedJson = System.IO.File.ReadAllText(path);
                JObject newJObject = null;

                // An empty file leaves newJObject null, which leads to an empty result instead of
                // a parse error.
                if(!string.IsNullOrEmpty(receivedJson))
                    newJObject = JObject.Parse(receivedJson);
				

				if (newJObject != null && newJObject ["client_modules"] != null)
				{
					// Each element of client_modules is cast to JObject by the foreach, so a
					// non-object element would throw InvalidCastException.
					foreach (JObject jObjectModule in newJObject["client_modules"])
					{
						// The id is compared as a string with an ordinal, case-sensitive match.
						if (jObjectModule != null && jObjectModule["id"] != null && jObjectModule["id"].ToString().Equals(moduleId) && jObjectModule["type"] != null ) 
                        {
							string moduleType = jObjectModule ["type"].ToString ().ToLower();
							if (moduleType.Equals ("home-page") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) 
                            {
								// Both the update and the regular folders for this type are
								// created before pictures are listed, whether or not any pictures
								// are found.
								if (!Directory.Exists (Consts.HOME_PAGE_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.HOME_PAGE_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.HOME_PAGE_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.HOME_PAGE_MODULE_IMG_PATH);
								}

								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									JToken fieldContentData = fieldContent.First ["images"];
									if (fieldContent != null && fieldContentData != null && fieldContentData.Count () > 0) {
										foreach (JToken data in fieldContentData) {
											if (data != null) {
												string pictureId = data ["id"].ToString ();
												string pictureName = data ["name"].ToString ();
												string picturePath = data ["path"].ToString ();

												pictures.Add (new ImageInfo() { ImageName = pictureName, ImagePath = picturePath });

											}
										}
									}

								}

								// Stops at the first matching module; later modules with the same
								// id are never examined.
								break;
							}

							if (moduleType.Equals ("page") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) 
                            {
								if (!Directory.Exists (Consts.PAGE_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.PAGE_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.PAGE_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.PAGE_MODULE_IMG_PATH);
								}

								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									JToken fieldContentData = fieldContent.First ["images"];
									if (fieldContent != null && fieldContentData != null && fieldContentData.Count () > 0) {
										foreach (JToken data in fieldContentData) {
											if (data != null) {
												string pictureId = data ["id"].ToString ();
												string pictureName = data ["name"].ToString ();
												string picturePath = data ["path"].ToString ();

												pictures.Add (new ImageInfo() { ImageName = pictureName, ImagePath = picturePath });
											}
										}
									}

								}

								break;
							}
							if (moduleType.Equals ("simple-catalog") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) {

								if (!Directory.Exists (Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH);
								}

								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									JToken catalogCategories = fieldContent.First ["categories"];
									if (fieldContent != null && catalogCategories != null && catalogCategories.Count () > 0) {
										foreach (JToken category in catalogCategories) {
											// Here each category is expected to be wrapped, so the
											// image object is read from the category's First child
											// rather than from the category itself.
											if (category != null && category.First ["image"] != null && category.First["image"].HasValues)
                                            {
												string categoryImageName = category.First ["image"] ["name"].ToString ();
												string categoryImagePath = category.First ["image"] ["path"].ToString ();

                                                pictures.Add(new ImageInfo{ ImageName = categoryImageName, ImagePath = categoryImagePath });
											}
										}
									}

								}

								break;
							}

							// A matching module of another type, or one whose fields_content is
							// missing or empty, also ends the search, returning an empty list.
							break;
						} 
					}
				} 
			}
			catch(Exception e){
				throw e;
			}

			return pictures;
		}

		/// <summary>
		/// Same file choice and module lookup as getModulePictures, but returns the images of one
		/// item (matched by itemId) inside a news, events, simple-catalog or order-catalog module.
		/// </summary>
		public static List<ImageInfo> getItemPictures(string moduleId, string itemId, bool forUpdate = false)
		{
			List<ImageInfo> pictures = new List<ImageInfo> ();
			try {
                string path = PersonalFolder + "/" + "jsonData.txt";
                if (forUpdate)
                    path = PersonalFolder + "/" + "jsonData.txt_bk";

                string receivedJson = System.IO.File.ReadAllText(path);
                JObject newJObject = null;

                if (!string.IsNullOrEmpty(receivedJson))
                    newJObject = JObject.Parse(receivedJson);

				if (newJObject != null && newJObject ["client_modules"] != null) {

					foreach (JObject jObjectModule in newJObject["client_modules"]) {
						if (jObjectModule != null && jObjectModule ["id"] != null && jObjectModule ["id"].ToString ().Equals (moduleId) && jObjectModule ["type"] != null) {
							
							string moduleType = jObjectModule ["type"].ToString ().ToLower ();

							if (moduleType.Equals ("news") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) {

								if (!Directory.Exists (Consts.NEWS_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.NEWS_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.NEWS_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.NEWS_MODULE_IMG_PATH);
								}

								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									if (fieldContent != null && fieldContent.Count () > 0) {
										// The item list for a news module lives under the "news"
										// key of each field's First child.
										JEnumerable<JToken> news = fieldContent.First ["news"].Children ();
										if (news.Count () > 0) {
											foreach (JToken item in news) {
												if (item != null && item ["id"] != null && item ["id"].ToString ().Equals (itemId)) {

													// A matching item without images ends the scan of
													// this news list, but later fields are still
													// searched.
													if (item ["images"] == null || !item ["images"].HasValues)
														break;

													foreach (JToken pictureData in item ["images"]) {
														string pictureId = pictureData ["id"].ToString ();
														string pictureName = pictureData ["name"].ToString ();
														string picturePath = pictureData ["path"].ToString ();

														pictures.Add (new ImageInfo{ ImageName = pictureName, ImagePath = picturePath });
													}

													// Leaves only the news loop of the current field; if
													// the same id appears in several fields, each one
													// adds its images.
													break;
												}
											}
										}
									}

								}

								break;
							}
							if (moduleType.Equals ("events") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) {
								if (!Directory.Exists (Consts.EVENTS_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.EVENTS_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.EVENTS_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.EVENTS_MODULE_IMG_PATH);
								}


								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									if (fieldContent != null && fieldContent.Count () > 0) {
										// Events use the same layout as news, with the list under
										// the "events" key.
										JEnumerable<JToken> events = fieldContent.First ["events"].Children ();
										if (events.Count () > 0) {
											foreach (JToken item in events) {
												if (item != null && item ["id"] != null && item ["id"].ToString ().Equals (itemId)) {

													if (item ["images"] == null || !item ["images"].HasValues)
														break;

													foreach (JToken pictureData in item ["images"]) {
														string pictureId = pictureData ["id"].ToString ();
														string pictureName = pictureData ["name"].ToString ();
														string picturePath = pictureData ["path"].ToString ();

														pictures.Add (new ImageInfo() { ImageName = pictureName, ImagePath = picturePath });
													}

													break;
												}
											}
										}
									}

								}

								break;
							}
							if (moduleType.Equals ("simple-catalog") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) {
								if (!Directory.Exists (Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH);
								}
								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									// Products are nested one level deeper: each product's First
									// child is enumerated and each wrapper inside it is tested
									// against itemId.
									JToken catalogProducts = fieldContent.First ["products"];
									if (fieldContent != null && catalogProducts != null && catalogProducts.Count () > 0) {
										foreach (JToken product in catalogProducts) {
											if (product != null) {
												foreach (JToken itemWrapper in product.First) {
													// An item with a matching id but no images is passed
													// over, and the search continues with the next
													// wrapper.
													if (itemWrapper != null && itemWrapper ["id"].ToString ().Equals (itemId) && itemWrapper ["images"] != null && itemWrapper ["images"].HasValues) {

														foreach (JToken pictureData in itemWrapper ["images"]) {
															string pictureId = pictureData ["id"].ToString ();
															string pictureName = pictureData ["name"].ToString ();
															string picturePath = pictureData ["path"].ToString ();

															pictures.Add (new ImageInfo () { ImageName = pictureName, ImagePath = picturePath });
														}

														// Exits only the wrapper loop of this product;
														// remaining products and fields are still scanned,
														// so duplicates of the id add more images.
														break;
													}
												}

											}
										}
									}
								}

								break;
							}
							// Order catalogs share the simple-catalog product layout and differ
							// only in the folders prepared.
							if (moduleType.Equals ("order-catalog") && jObjectModule ["fields_content"] != null && jObjectModule ["fields_content"].HasValues) {
								if (!Directory.Exists (Consts.ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH);
								}

								if (!Directory.Exists (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH)) {
									Directory.CreateDirectory (Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH);
								}
								JEnumerable<JToken> fieldsContent = jObjectModule ["fields_content"].Children ();
								foreach (JToken fieldContent in fieldsContent) {
									JToken catalogProducts = fieldContent.First ["products"];
									if (fieldContent != null && catalogProducts != null && catalogProducts.Count () > 0) {
										foreach (JToken product in catalogProducts) {
											if (product != null) {
												foreach (JToken itemWrapper in product.First) {
													if (itemWrapper != null && itemWrapper ["id"].ToString ().Equals (itemId) && itemWrapper ["images"] != null && itemWrapper ["images"].HasValues) {

														foreach (JToken pictureData in itemWrapper ["images"]) {
															string pictureId = pictureData ["id"].ToString ();
															string pictureName = pictureData ["name"].ToString ();
															string picturePath = pictureData ["path"].ToString ();

															pictures.Add (new ImageInfo () { ImageName = pictureName, ImagePath = picturePath });
														}

														break;
													}
												}

											}
										}
									}
								}

								break;
							}

							// Any other type on the matching module ends the module scan with an
							// empty list.
							break;
						}


					}
				} 

			}
			catch(Exception e){
				throw e;
			}

			return pictures;
		}
		

		/// <summary>
		/// Creates the regular image folder for each of the nine module kinds when absent. All
		/// checks share one try, so a failure is logged and the remaining folders are left
		/// uncreated.
		/// </summary>
		public static void CheckDirectories()
		{
			try
			{
				if (!Directory.Exists (Consts.PHOTO_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.PHOTO_MODULE_IMG_PATH);
				}

				if (!Directory.Exists (Consts.PAGE_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.PAGE_MODULE_IMG_PATH);
				}

				if (!Directory.Exists (Consts.HOME_PAGE_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.HOME_PAGE_MODULE_IMG_PATH);
				}

				if (!Directory.Exists (Consts.NEWS_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.NEWS_MODULE_IMG_PATH);
				}

				if (!Directory.Exists (Consts.EVENTS_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.EVENTS_MODULE_IMG_PATH);
				}

				if (!Directory.Exists (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.CATALOG_SIMPLE_MODULE_IMG_PATH);
				}

                if (!Directory.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH)) {
                    Directory.CreateDirectory(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH);
                }
                
				if (!Directory.Exists (Consts.REQUESTS_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.REQUESTS_MODULE_IMG_PATH);
				}

				if (!Directory.Exists (Consts.REPORTS_MODULE_IMG_PATH)) {
					Directory.CreateDirectory (Consts.REPORTS_MODULE_IMG_PATH);
				}
			}
			catch(Exception e){
				writeToDeviceLog (e);
			}

		}

		/// <summary>
		/// Scales an image to the screen width. The first decode with InJustDecodeBounds only fills
		/// OutWidth and OutHeight without allocating pixels, so the size is known before the real
		/// decode. If getScreenWidth fails it returns 0, and that 0 is passed on as the target
		/// width. Returns null after logging any exception.
		/// </summary>
		public static Bitmap loadImage(string imagePath)
		{
			try
			{
				// First decode with inJustDecodeBounds=true to check dimensions
				BitmapFactory.Options options = new BitmapFactory.Options();
				options.InJustDecodeBounds = true;
				BitmapFactory.DecodeFile(imagePath, options);

				int newWidth = (int)Utils.getScreenWidth();
				// The target height comes from getNewImageSize, given the file's own size and the
				// chosen width.
				int newHeight = getNewImageSize(options.OutWidth, options.OutHeight, newWidth);

				return decodeSampledBitmapFromFile(imagePath, newWidth, newHeight);
			}
			catch(Exception e){
				writeToDeviceLog (e);
			}

			return null;
		}

		/// <summary>
		/// Skips the bounds pass and hands the caller's limits straight to
		/// decodeSampledBitmapFromFile; null after a logged failure.
		/// </summary>
		public static Bitmap loadImage(string imagePath, int maxImageWidth, int maxImageHeight)
		{
			try
			{
				return decodeSampledBitmapFromFile(imagePath, maxImageWidth, maxImageHeight);
			}
			catch(Exception e){
				writeToDeviceLog (e);
			}

			return null;
		}

		/// <summary>
		/// Uses the given context, or the application context when none is passed, to reach the
		/// window manager and return the default display width in pixels; 0 after a logged failure.
		/// </summary>
		public static float getScreenWidth(Context context = null)
		{
			try{
				// GetSystemService returns a Java object, so JavaCast is needed before the
				// IWindowManager members can be used.
				float screenWidth = Java.Interop.JavaObjectExtensions.JavaCast<Android.Views.IWindowManager> ((context ?? ApplicationContextProvider.getContext ()).GetSystemService (Context.WindowService)).DefaultDisplay.Width;
				return screenWidth;
			}
			catch(Exception e){
				writeToDeviceLog (e);
			}

			return 0;
		}

		/// <summary>
		/// Asks LocationGetter for a fix and keeps it only when the reported speed is at or below
		/// DB_SPEED; otherwise returns null. Exceptions are not caught here.
		/// </summary>
		public static LocationInfo requestNewLocation(Context context = null)
		{
			
			LocationInfo returnLocation = null;
			LocationGetter getter = new LocationGetter(context ?? ApplicationContextProvider.getContext());
			LocationInfo location = getter.getLocation(10000, 5000);

			// Android reports Speed in metres per second and multiplying by 3.6 gives km/h: 5 m/s
			// becomes 18 km/h, accepted only if DB_SPEED is at least 18.
			if (location != null && location.Location != null && (location.Location.Speed * 3.6) <= DB_SPEED)
			{
				returnLocation = location;
				System.Console.WriteLine ("Set Location");
			}

			return returnLocation;
		}

		/// <summary>
		/// Returns the id of the first main_menu entry of type "request-report" in the loaded
		/// jsonObject, or an empty string when there is none, the menu is missing or an error was
		/// logged.
		/// </summary>
		public static string CheckRequestReport()
		{
			try
			{
				if (jsonObject != null && jsonObject ["main_menu"] != null)
				{
					foreach (JToken jToken in jsonObject["main_menu"])
					{
						if (jToken != null && jToken ["type"] != null && jToken ["type"].ToString ().Equals ("request-report") && jToken ["id"] != null)
						{
							return jToken ["id"].ToString ();
						}
					}
				}

			}
			catch(Exception e){ writeToDeviceLog(e); }
			return "";
		}

		/// <summary>
		/// Loads requestReportCategories from the network when online, saving the response to a
		/// cache file, and falls back to that cache when offline or on a non-200 status. It records
		/// the language the categories were loaded for.
		/// </summary>
		public static void getRequestAndReportCategories(String requestUrl)
		{
			string receivedJson = "";
			try
			{
				if(testForInternet())
				{
					try
					{
						WebRequest request = WebRequest.Create(requestUrl);
						request.Method = "GET";
						HttpWebResponse response = request.GetResponse() as HttpWebResponse;
						// GetResponse throws for many error statuses, so the else branch runs only
						// for non-200 statuses that come back as a normal response.
						if ((int)response.StatusCode == 200)
						{
							using(var stream = response.GetResponseStream())
							{
								receivedJson = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
							}

							if (!string.IsNullOrEmpty(receivedJson))
							{
								// The file is written before parsing, so invalid JSON is first
								// saved and then deleted by the catch below.
								System.IO.File.WriteAllText(PersonalFolder + "/" + "RequestAndReportCategories.txt", receivedJson);
								requestReportCategories = JObject.Parse (receivedJson);
							}
						}
						else
						{
							if (System.IO.File.Exists (PersonalFolder + "/" + "RequestAndReportCategories.txt"))
							{
								receivedJson = System.IO.File.ReadAllText (PersonalFolder + "/" + "RequestAndReportCategories.txt");
								requestReportCategories = JObject.Parse (receivedJson);
							}
						}
					}
					catch(Exception e)
					{
						// Any network, read or parse error removes the cached file and clears
						// requestReportCategories; if no file exists, the previous value stays.
						writeToDeviceLog (e);
						// We should delete report categories in this case because it resulted in a exception while trying to continue with the app
						if (System.IO.File.Exists (PersonalFolder + "/" + "RequestAndReportCategories.txt"))
						{
							System.IO.File.Delete (PersonalFolder + "/" + "RequestAndReportCategories.txt");
							requestReportCategories = null;
						}
					}
				}
				else
				{
					// Offline, the cached copy is used when present; without it
					// requestReportCategories keeps whatever value it already had.
					if (System.IO.File.Exists (PersonalFolder + "/" + "RequestAndReportCategories.txt"))
					{
						receivedJson = System.IO.File.ReadAllText (PersonalFolder + "/" + "RequestAndReportCategories.txt");
						requestReportCategories = JObject.Parse (receivedJson);
					}
				}

				// Reached after every path except an exception escaping to the outer catch, such
				// as a parse failure of the cached file while offline.
				currentLanguageReportRequest = selectedLanguage;

			}
			catch(Exception e)
			{
				writeToDeviceLog (e);
				receivedJson = "";
			}
		}
	}
}
