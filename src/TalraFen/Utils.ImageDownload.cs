/*
 * Downloads the images named in a content JSON into a separate local folder for each module type,
 * reporting progress as it goes. It also posts the last received update id to the server, starts
 * or stops the geolocation service from a stored user setting, splits long text lines into word
 * chunks, and reads the app's package name and label. The static userId, UpdateID and
 * PersonalFolder members of Utils are read or written here, and every local path comes from
 * Consts. The image walk and the update notice block the calling thread. The geolocation check
 * runs on a pool thread and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Threading;
using Android.Content.PM;				//Needed for Permission

namespace TalraFen
{
	public static partial class Utils
	{
        /// <summary>
        /// Walks client_modules and downloads every referenced image into the folder for its module
        /// type. Each download runs on a pool thread, but the caller blocks until it finishes, so
        /// images are fetched strictly one at a time. The calling thread is held for the whole run
        /// and should not be the UI thread. Each copy goes to a ".part" file first, so a broken copy
        /// never counts as present, and a failed download is logged and skipped.
        /// </summary>
        private static void downloadModuleImages(string jsonString, IProgress<DownloadProgress> progressReporter)
		{
			try
			{               
				// The count is taken from the raw text, not the parsed tree. It counts the literal
				// JSON-escaped sequence resources\/images\/ (backslash included) and subtracts
				// one, so a string with 12 occurrences gives a total of 11.
				int totalImages = countStringOccurrences(jsonString, @"resources\/images\/") - 1;
				// Every download lambda below captures this local and updates it. Each caller
				// waits on WaitOne before queuing the next item, so only one pool item touches it
				// at a time.
				int receivedImages = 1;

				// parse the JSON String
				JObject jsonObject = JObject.Parse(jsonString);
				// If client_modules is missing or empty, nothing is created or downloaded and the
				// method returns normally.
				if (jsonObject != null && jsonObject["client_modules"] != null && jsonObject["client_modules"].Count() > 0)
				{

					// Folders are created only when needed: the base images folder here, and each
					// module folder only when a module of that type with content is met.
					if (!Directory.Exists(Consts.IMAGES_DIRECTORY_PATH))
					{
						Directory.CreateDirectory(Consts.IMAGES_DIRECTORY_PATH);
					}


					//Start for over data
					foreach (var clientItem in jsonObject["client_modules"])
					{
						// Types are matched exactly and case-sensitively, and a module whose type
						// matches none of the branches is skipped. A module with no "type" key
						// makes ToString throw, which ends the whole walk through the outer
						// rethrow.
						if (clientItem["type"].ToString().Equals("home-page") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							if (!Directory.Exists(Consts.HOME_PAGE_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.HOME_PAGE_MODULE_IMG_PATH);
							}

							//Retrieve all images of Slider
							foreach (var sliderItem in clientItem["fields_content"].Children())
							{
								// The children of fields_content are properties, and First is each
								// property's value, so "images" is read from the value object.
								var imagesSliderItem = sliderItem.First["images"];
								if (sliderItem != null && imagesSliderItem != null && imagesSliderItem.Count() > 0)
								{
									foreach (var imagesItem in imagesSliderItem)
									{
										if (imagesItem != null)
										{
											// Get image ID, Name and path
											var imgId = imagesItem["id"].ToString();
											var imgName = imagesItem["name"].ToString();
											var imgPath = imagesItem["path"].ToString();
											Console.WriteLine(Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + imgName);

											// A fresh event per image, starting unsignalled, is
											// what the caller waits on below.
											ManualResetEvent resetEvent = new ManualResetEvent(false);

											ThreadPool.QueueUserWorkItem(state =>
											{
												try
												{
													// The name must resolve inside the module folder,
													// and files already on disk are skipped, so a rerun
													// fetches only what is missing. Skipped images do
													// not advance the progress count. The URL joins the
													// site address, the path as given and the escaped
													// name, so "a b.jpg" becomes "a%20b.jpg".
													if (isPathInFolder(Consts.HOME_PAGE_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + imgName))
													{
														// Copy the images
														Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
														string partPath = Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + imgName + ".part";
														// File.Create truncates any .part file left by an
														// earlier failed attempt, so a retry starts clean.
														using (var streamItem = File.Create(partPath))
														{
															stream.CopyTo(streamItem);
														}
														// The rename happens only after the using block has
														// closed the file. The final name therefore appears
														// only for a complete copy, and the existence check
														// above treats an interrupted copy as absent.
														File.Move(partPath, Consts.HOME_PAGE_MODULE_IMG_PATH + @"/" + imgName);
														receivedImages += 1;
														if (progressReporter != null)
														{
															// Report is called on the pool thread; where the
															// handler then runs depends on the reporter
															// implementation.
															var d = new DownloadProgress(receivedImages, totalImages);
															progressReporter.Report(d);
														}
													}

													// The event must be set on both the success and the
													// failure paths. If it were not, WaitOne below would
													// block forever on the first failed image.
													resetEvent.Set();
												}
												catch (System.Exception ex)
												{
													resetEvent.Set();
													// This runs on a pool thread, not the caller's, so
													// the error is logged here instead of rethrown. An
													// unhandled exception on a pool thread usually ends
													// the process.
													Utils.writeToDeviceLog(ex);
												}
											});

											// Blocking here is what makes downloads run one after
											// another despite the pool, and it keeps
											// receivedImages from being updated concurrently.
											resetEvent.WaitOne(); // Wait until done

											Console.WriteLine(" " + "");
										}
									}
								}
							}
						}
						else if (clientItem["type"].ToString().Equals("page") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							if (!Directory.Exists(Consts.PAGE_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.PAGE_MODULE_IMG_PATH);
							}

							//Retrieve all images of the page
							foreach (var item in clientItem["fields_content"].Children())
							{
								// Page modules have the same layout as home-page modules: each
								// property value of fields_content has an images list of name/path
								// objects.
								var imagesItems = item.First["images"];
								if (item != null && imagesItems != null && imagesItems.Count() > 0)
								{
									foreach (var imageItem in imagesItems)
									{
										if (imageItem != null)
										{
											//Get image ID, Name and path
											var imgId = imageItem["id"].ToString();
											var imgName = imageItem["name"].ToString();
											var imgPath = imageItem["path"].ToString();
											Console.WriteLine(Consts.PAGE_MODULE_IMG_PATH + @"/" + imgName);

											ManualResetEvent resetEvent = new ManualResetEvent(false);

											ThreadPool.QueueUserWorkItem(state =>
											{
												try
												{
													// Same guard as the home-page branch: stay inside
													// the folder and skip files already present.
													if (isPathInFolder(Consts.PAGE_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.PAGE_MODULE_IMG_PATH + @"/" + imgName))
													{
														// Copy the images
														Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
														string partPath = Consts.PAGE_MODULE_IMG_PATH + @"/" + imgName + ".part";
														using (var streamItem = File.Create(partPath))
														{
															stream.CopyTo(streamItem);
														}
														File.Move(partPath, Consts.PAGE_MODULE_IMG_PATH + @"/" + imgName);
														receivedImages += 1;
														if (progressReporter != null)
														{
                                                            DownloadProgress dp = new DownloadProgress(receivedImages, totalImages);
															progressReporter.Report(dp);
														}
													}
													resetEvent.Set();
												}
												catch (System.Exception ex)
												{
													resetEvent.Set();
													Utils.writeToDeviceLog(ex);
												}
											});

											resetEvent.WaitOne(); // Wait until done

											Console.WriteLine(" " + "");												
										}
									}
								}
							}
						}
						else if (clientItem["type"].ToString().Equals("simple-catalog") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							if (!Directory.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH);
							}

							//Retrieve all images of the catalog
							foreach (var item in clientItem["fields_content"].Children())
							{
								// Simple-catalog entries have two image sources. Categories hold
								// one image object each, and products hold lists of images.
								var imagesItems = item.First["categories"];
								var productsItems = item.First["products"];
								if (item != null && imagesItems != null && imagesItems.Count() > 0)
								{
									foreach (var imageSection in imagesItems)
									{
										// A category contributes only when its value has a
										// non-empty "image" object. That object's name and path
										// are used directly, with no id.
										if (imageSection != null && imageSection.First["image"] != null && imageSection.First["image"].HasValues)
										{
											//Get image Name and path
											var imgName = imageSection.First["image"]["name"].ToString();
											var imgPath = imageSection.First["image"]["path"].ToString();
											Console.WriteLine(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName);

											ManualResetEvent resetEvent = new ManualResetEvent(false);

											ThreadPool.QueueUserWorkItem(state =>
											{
												try
												{
													// Categories and products share the simple-catalog
													// folder, so an image name used by both is
													// downloaded only once.
													if (isPathInFolder(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName))
													{
														// Copy the images
														Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
														string partPath = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName + ".part";
														using (var streamItem = File.Create(partPath))
														{
															stream.CopyTo(streamItem);
														}
														File.Move(partPath, Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName);
														receivedImages += 1;
														if (progressReporter != null)
														{
															var d = new DownloadProgress(receivedImages, totalImages);
															progressReporter.Report(d);
														}
													}

													resetEvent.Set();
												}
												catch (System.Exception e)
												{
													Utils.writeToDeviceLog(e);
													resetEvent.Set();
												}
											});

											resetEvent.WaitOne(); // Wait until done

											Console.WriteLine(" " + "");
										}
									}
								}


								//Products Images
								if (item != null && productsItems != null && productsItems.Count() > 0)
								{
									foreach(var productItem in productsItems)
									{
										if(productItem != null)
										{
											// Each product's first child is enumerated, and every
											// element that has a non-empty images list contributes
											// all of its images.
											foreach(var productSection in productItem.First)
											{
												if(productSection != null && productSection["images"] != null && productSection["images"].HasValues)
												{
													foreach (var imageItem in productSection["images"])
													{
														//Get image Name and path
														var imgName = imageItem["name"].ToString();
														var imgPath = imageItem["path"].ToString();
														Console.WriteLine(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName);

														ManualResetEvent resetEvent = new ManualResetEvent(false);

														ThreadPool.QueueUserWorkItem(state =>
														{
															try
															{
																// Product images go into the same simple-catalog
																// folder as category images, so a name already
																// fetched for a category is skipped here.
																if (isPathInFolder(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName))
																{
																	// Copy the images
																	Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
																	string partPath = Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName + ".part";
																	using (var streamItem = File.Create(partPath))
																	{
																		stream.CopyTo(streamItem);
																	}
																	File.Move(partPath, Consts.CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName);
																	receivedImages += 1;

																	if (progressReporter != null)
																	{
																		var dp = new DownloadProgress(receivedImages, totalImages);
																		progressReporter.Report(dp);
																	}
																}

																resetEvent.Set();
															}
															catch (System.Exception e)
															{
																Utils.writeToDeviceLog(e);
																resetEvent.Set();
															}
														});

														resetEvent.WaitOne(); // Wait until done

														Console.WriteLine(" " + "");
													}
												}												
											}											
										}
									}
								}

							}
						}
						else if(clientItem["type"].ToString().Equals("order-catalog") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							// Order-catalog modules carry products only, with the same nesting as
							// simple-catalog products, and their images go to a folder of their
							// own.
							if (!Directory.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH);
							}

							//Retrieve all images of the catalog
							foreach (var item in clientItem["fields_content"].Children())
							{
								var productsItems = item.First["products"];

								//Products Images
								if (item != null && productsItems != null && productsItems.Count() > 0)
								{
									foreach (var productItem in productsItems)
									{
										if (productItem != null)
										{
											foreach (var productSection in productItem.First)
											{
												if (productSection != null && productSection["images"] != null && productSection["images"].HasValues)
												{
													foreach (var imageItem in productSection["images"])
													{
														//Get image Name and path
														var imgName = imageItem["name"].ToString();
														var imgPath = imageItem["path"].ToString();
														Console.WriteLine(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName);

														ManualResetEvent resetEvent = new ManualResetEvent(false);

														ThreadPool.QueueUserWorkItem(state =>
														{
															try
															{
																if (isPathInFolder(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName))
																{
																	// Copy the images
																	Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
																	string partPath = Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName + ".part";
																	using (var streamItem = File.Create(partPath))
																	{
																		stream.CopyTo(streamItem);
																	}
																	File.Move(partPath, Consts.ORDER_CATALOG_SIMPLE_MODULE_IMG_PATH + @"/" + imgName);
																	receivedImages += 1;

																	if (progressReporter != null)
																	{
																		var dp = new DownloadProgress(receivedImages, totalImages);
																		progressReporter.Report(dp);
																	}
																}

                                                                resetEvent.Set();
															}
															catch (System.Exception ex)
															{
																resetEvent.Set();
																Utils.writeToDeviceLog(ex);
															}
														});

                                                        resetEvent.WaitOne(); // Wait until done

                                                        Console.WriteLine(" " + "");
													}
												}
											}
										}
									}
								}
							}
						}
						else if (clientItem["type"].ToString().Equals("news") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							if (!Directory.Exists(Consts.NEWS_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.NEWS_MODULE_IMG_PATH);
							}

							//Retrieve all images of the news
							foreach (var item in clientItem["fields_content"].Children())
							{
								// News modules hold a "news" list under each property value, and
								// each entry may carry an images list.
								var newsItems = item.First["news"];
								if (item != null && newsItems != null && newsItems.Count() > 0)
								{
									foreach (var newsItem in newsItems)
									{
										if (newsItem != null && newsItem["images"] != null && newsItem["images"].HasValues)
										{
											foreach (var imagesItem in newsItem["images"])
											{
												//Get image Name and path
												var imgName = imagesItem["name"].ToString();
												var imgPath = imagesItem["path"].ToString();
												Console.WriteLine(Consts.NEWS_MODULE_IMG_PATH + @"/" + imgName);

												ManualResetEvent resetEvent = new ManualResetEvent(false);

												ThreadPool.QueueUserWorkItem(state =>
												{
													try
													{
														// The same download pattern writes into the news
														// folder.
														if (isPathInFolder(Consts.NEWS_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.NEWS_MODULE_IMG_PATH + @"/" + imgName))
														{
															// Copy the images
															Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
															string partPath = Consts.NEWS_MODULE_IMG_PATH + @"/" + imgName + ".part";
															using (var streamItem = File.Create(partPath))
															{
																stream.CopyTo(streamItem);
															}
															File.Move(partPath, Consts.NEWS_MODULE_IMG_PATH + @"/" + imgName);
															receivedImages += 1;

															if (progressReporter != null)
															{
																var dp = new DownloadProgress(receivedImages, totalImages);
																progressReporter.Report(dp);
															}
														}

														resetEvent.Set();
													}
													catch (System.Exception ex)
													{
														resetEvent.Set();
														Utils.writeToDeviceLog(ex);
													}
												});

												resetEvent.WaitOne(); // Wait until done

												Console.WriteLine(" " + "");
											}
										}
									}
								}
							}
						}
						else if(clientItem["type"].ToString().Equals("events") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							if (!Directory.Exists(Consts.EVENTS_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.EVENTS_MODULE_IMG_PATH);
							}

							//Retrieve all images of the events
							foreach (var item in clientItem["fields_content"].Children())
							{
								// Events follow the news layout: an "events" list under each
								// property value, and each entry may carry images.
								var entryItems = item.First["events"];
								if (item != null && entryItems != null && entryItems.Count() > 0)
								{
									foreach (var entryItem in entryItems)
									{
										if (entryItem != null && entryItem["images"] != null && entryItem["images"].HasValues)
										{
											foreach (var imageItem in entryItem["images"])
											{
												//Get image Name and path
												var imgName = imageItem["name"].ToString();
												var imgPath = imageItem["path"].ToString();
												Console.WriteLine(Consts.EVENTS_MODULE_IMG_PATH + @"/" + imgName);

												ManualResetEvent resetEvent = new ManualResetEvent(false);

												ThreadPool.QueueUserWorkItem(state =>
												{
													try
													{
														// The same download pattern writes into the events
														// folder.
														if (isPathInFolder(Consts.EVENTS_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.EVENTS_MODULE_IMG_PATH + @"/" + imgName))
														{
															// Copy the images
															Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
															string partPath = Consts.EVENTS_MODULE_IMG_PATH + @"/" + imgName + ".part";
															using (var streamItem = File.Create(partPath))
															{
																stream.CopyTo(streamItem);
															}
															File.Move(partPath, Consts.EVENTS_MODULE_IMG_PATH + @"/" + imgName);
															receivedImages += 1;

															if (progressReporter != null)
															{
																var dp = new DownloadProgress(receivedImages, totalImages);
																progressReporter.Report(dp);
															}
														}
														resetEvent.Set();
													}
													catch (System.Exception ex)
													{
														resetEvent.Set();
														Utils.writeToDeviceLog(ex);
													}
												});

												resetEvent.WaitOne(); // Wait until done

												Console.WriteLine(" " + "");
											}
										}
									}
								}
							}
						}
						else if(clientItem["type"].ToString().Equals("photos") && clientItem["fields_content"] != null && clientItem["fields_content"].HasValues)
						{
							if (!Directory.Exists(Consts.PHOTO_MODULE_IMG_PATH))
							{
								Directory.CreateDirectory(Consts.PHOTO_MODULE_IMG_PATH);
							}

							// Photos modules use the home-page layout: an images list directly
							// under each property value.
							foreach(var item in clientItem["fields_content"].Children())
							{
								var imagesItems = item.First["images"];
								if(item != null && imagesItems != null && imagesItems.Count() > 0)
								{
									foreach (var imageItem in imagesItems)
									{
										if (imageItem != null)
										{
											//Get image Name and path
											var imgName = imageItem["name"].ToString();
											var imgPath = imageItem["path"].ToString();
											Console.WriteLine(Consts.PHOTO_MODULE_IMG_PATH + @"/" + imgName);

											ManualResetEvent resetEvent = new ManualResetEvent(false);
											ThreadPool.QueueUserWorkItem(state =>
											{
												try
												{
													// The same download pattern writes into the photos
													// folder.
													if (isPathInFolder(Consts.PHOTO_MODULE_IMG_PATH, imgName) && !File.Exists(Consts.PHOTO_MODULE_IMG_PATH + @"/" + imgName))
													{
														// Copy the images
														Stream stream = new Java.Net.URL(Consts.SITE_ADDRESS + imgPath + Uri.EscapeUriString(imgName)).OpenStream();
														string partPath = Consts.PHOTO_MODULE_IMG_PATH + @"/" + imgName + ".part";
														using (var streamItem = File.Create(partPath))
														{
															stream.CopyTo(streamItem);
														}
														File.Move(partPath, Consts.PHOTO_MODULE_IMG_PATH + @"/" + imgName);
														receivedImages += 1;

														if (progressReporter != null)
														{
															var dp = new DownloadProgress(receivedImages, totalImages);
															progressReporter.Report(dp);
														}
													}
                                                    resetEvent.Set();
												}
												catch (System.Exception ex)
												{
													resetEvent.Set();
													Utils.writeToDeviceLog(ex);
												}
											});

                                            resetEvent.WaitOne(); // Wait until done

                                            Console.WriteLine(" " + "");
										}
									}
								}
							}
						}
					}
				}
				//End of save images for clientModules
			}
			catch (System.Exception ex)
			{
				// A bare throw keeps the original stack trace. Only errors from the caller's own
				// thread arrive here, such as JSON parse failures, missing keys or directory
				// creation. Download errors are caught and logged on the pool threads.
				throw;
			}
		}

		
        
		/// <summary>
		/// Checks whether folder + "/" + fileName resolves to a path under folder. For folder
		/// "/data/img", the name "a.png" gives "/data/img/a.png" and passes. The name "../b.png"
		/// gives "/data/b.png" and fails.
		/// </summary>
		private static bool isPathInFolder(string folder, string fileName)
		{
			// The base path is given exactly one trailing separator. Without it, "/data/img2/x"
			// would pass as being inside "/data/img".
			string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(folder + @"/" + fileName);
			// Ordinal comparison is case-sensitive, so the target must match the base exactly,
			// character for character.
			return target.StartsWith(baseDir, StringComparison.Ordinal);
		}

		/// <summary>
		/// Tells the server which content update this device last received, then records it locally
		/// in updateId.txt and UpdateID. Both are only set when the server answers success, so a
		/// failure leaves the old value.
		/// </summary>
		private static void notifyUpdateSuccessfullyDone(string lastUpdateId)
		{
			try
			{
				// Get the userID from file
				if (string.IsNullOrEmpty(userId) && File.Exists(Utils.PersonalFolder + "/userid.txt"))
				{
					// The static userId is loaded from disk only when it is still empty, and the
					// value read is kept for later calls.
					userId = File.ReadAllText(Utils.PersonalFolder + "/userid.txt");
				}

				// The user id is the last URL segment of the POST target.
				var request = (HttpWebRequest)WebRequest.Create(Consts.API_POST_USER_URL + "/" + userId);
				request.ContentType = "application/json";
				request.Method = "POST";

				using (var streamWriter = new StreamWriter(request.GetRequestStream()))
				{
					// The body is built by string concatenation, giving for example
					// {"lastUpdate":"42"} for id 42.
					string json = "{\"lastUpdate\":\"" + lastUpdateId + "\"}";
					streamWriter.Write(json);
					streamWriter.Flush();
					// The request stream is closed before GetResponse, which is where the request
					// is actually sent and the reply read.
					streamWriter.Close();

					// GetResponse throws a WebException for error statuses, which reaches the
					// rethrow below without writing anything.
					var httpResponse = (HttpWebResponse)request.GetResponse();
					using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
					{
						var result = streamReader.ReadToEnd();

						JObject jsonDoc = JObject.Parse(result);

						// A JSON true prints as "True" and is lower-cased to "true", so a boolean
						// true and the string "true" (in any case) both count as success.
						if (jsonDoc != null && jsonDoc["success"] != null && jsonDoc["success"].ToString().ToLower().Equals("true"))
						{
							var returnUserId = jsonDoc["userId"];
							File.WriteAllText(Utils.PersonalFolder + "/updateId.txt", lastUpdateId);
							UpdateID = lastUpdateId;
						}
					}
				}
            }
			catch (System.Exception ex)
			{
				// Any failure, whether network, parse or file write, goes back to the caller.
				throw ex;
			}
		}

		/// <summary>
		/// Starts the geolocation service when the stored user info has geoMarketing set to true,
		/// and stops it otherwise.
		/// </summary>
		public static void manageGeoMarketingService(Context context)
		{
			try
			{
				
				// The file read, the parse and the service call all run on a pool thread, and the
				// method returns at once. The try around this covers only the queuing, so errors
				// inside the lambda are raised on the pool thread, not caught here.
				ThreadPool.QueueUserWorkItem(state =>
				{
					//First get user Info
					if (File.Exists(Utils.PersonalFolder + "/userInfoJson.txt"))
					{
						var jsonString = File.ReadAllText(Utils.PersonalFolder + "/userInfoJson.txt");
						JObject userItem = JObject.Parse(jsonString);

						Intent geoLocationService = new Intent(context, typeof(GeoLocationService));
						// The value is trimmed and lower-cased before the comparison, so a JSON
						// true ("True") or " TRUE " starts the service. Any other value, or a
						// missing key, stops it.
						if (userItem != null && userItem.HasValues &&
						   userItem["geoMarketing"] != null && userItem["geoMarketing"].ToString().ToLower().Trim().Equals("true"))
						{
							context.StartService(geoLocationService);
						}
						else
						{
							context.StopService(geoLocationService);
						}
					}
				});

			}
			catch (System.Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}
		}

		

		/// <summary>
		/// Splits text into lines on '\n', then breaks any line with more than 100 space-separated
		/// words into chunks of 100 words each. An empty or null input gives an empty list.
		/// </summary>
		public static List<String> ListTextView(string textbody)
		{
			try
			{
				// The limit counts words produced by splitting on single spaces, not characters,
				// and consecutive spaces produce empty words that count toward it.
				var maxCharCount = 100;
				List<String> sList = new List<String>();
				if (!string.IsNullOrEmpty(textbody))
				{
					var payLines = textbody.Split('\n');
					foreach (var line in payLines)
					{
						// Split the line by space
						var words = line.Split(' ');
						// The comparison is strict, so a line of exactly 100 words is kept whole.
						if (words.Count() > maxCharCount)
						{
							var wordCount = words.Count();
							// This is the number of full 100-word chunks. For 250 words it is 2,
							// and the array gets a third slot for the remaining 50.
							var temp = wordCount / maxCharCount;
							// The extra slot holds the remainder; there is none when the word
							// count divides evenly, so a 200-word line yields two chunks.
							var res = new string[wordCount % maxCharCount == 0 ? temp : temp + 1];
							var pointer = 0;
							var end = maxCharCount - 1;
							// The chunks cover words 0–99, then 100–199, and so on. Each word is
							// appended with a trailing space, so every chunk ends in a space.
							for (int i = 0; i < temp; i++)
							{
								if (end != pointer)
								{
									for (int j = pointer; j <= end; j++)
									{
										res[i] += words[j] + " ";
									}
									pointer += maxCharCount;
									end += maxCharCount;
								}
							}
							// The loop starts at the first word after the last full chunk, so 250
							// words fill res[2] with words 200–249. When the count divides evenly,
							// the start equals wordCount and the loop body never runs, so the
							// missing slot is never touched.
							for (int wordIndex = (wordCount - (wordCount % maxCharCount)); wordIndex < wordCount; wordIndex++)
							{
								res[temp] += words[wordIndex] + " ";
							}

							foreach (var word in res)
							{
								sList.Add(word);
							}
						}
						else
						{
							// Lines at or under the limit are added unchanged, with no trailing
							// space, unlike the chunks above.
							sList.Add(line);
						}
					}
				}
				return sList;
			}
			catch (System.Exception ex)
			{
				writeToDeviceLog(ex);
			}
			// Reached only after a failure has been logged, so callers get null on error but an
			// empty list for empty input.
			return null;
		}

		/// <summary>
		/// Return the project's Package name for the phone
		/// </summary>
		/// <returns>Package name</returns>
		public static string GetAppPackageName()
		{
			return ApplicationContextProvider.getContext().PackageName.ToString();
		}

		/// <summary>
		/// Return the project's name for devices
		/// </summary>
		/// <returns>Project name</returns>
		public static string getApplicationName()
		{
			try
			{
				// PackageManager and the package name both come from the application context
				// supplied by ApplicationContextProvider.
				PackageManager packageManager = ApplicationContextProvider.getContext().PackageManager;
				String packageName = ApplicationContextProvider.getContext().PackageName;
				// GetApplicationInfo throws if the package is not installed, and control then
				// moves to the catch.
				ApplicationInfo applicationInfo = ApplicationContextProvider.getContext().PackageManager.GetApplicationInfo(packageName, 0);
				// A null info gives "Unknown". Otherwise the user-visible label comes from the
				// package manager.
				return applicationInfo != null ? packageManager.GetApplicationLabel(applicationInfo) : "Unknown";
			}
			catch (System.Exception ex)
			{
				writeToDeviceLog(ex);
			}
			// Used only after a logged failure, so the caller gets this fallback rather than an
			// exception.
			return "";
		}
	}	
}
