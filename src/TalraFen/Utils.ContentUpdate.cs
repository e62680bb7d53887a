/*
 * Covers four areas: basket quantity lookups, a persisted order counter, decoding of encoded map
 * polylines, and the content-update lifecycle. An update runs in two phases.
 * updateApplicationContent downloads new data and copies the live JSON files and image directory
 * into staging copies (the "_bk" files and the update images directory), applies each update to
 * those copies, and raises UpdateIsReadyEvent. finalizeContentUpdate then moves the staged copies
 * over the live ones and reloads the application data. An "install later" reminder keeps its start
 * time in installLater.txt so it can resume after a restart, and it shares updateContentTimer
 * under installUpdateLaterTimerLock.
 */
using System;
using Android.App;
using Android.Content;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using Android.Text.Format;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Graphics;
using Android.Content.PM;
using Android.Content.Res;
using Android.Webkit;
using Android.Runtime;
using Android.Media;
using Android.OS;
using Android.Database.Sqlite;
using Android.Net.Wifi;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Java.Security;
using Android.Graphics.Drawables;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using Newtonsoft.Json;
using System.Globalization;
using Android.Views;
using Android.Preferences;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
	public static partial class Utils
	{
        #region Basket


        /// <summary>
        /// Walks BasketItems and returns the quantity of the first entry whose product id and price
        /// id both match. It returns 0 when there is no match, when BasketItems is null, or when
        /// enumeration throws (the exception is logged). Example: with entries (product 5, price 1,
        /// qty 2) and (5, 2, qty 3), the call (5, 2) returns 3.
        /// </summary>
        public static int getCurrentProductQuantity(int productId,int priceId)
        {
            try
            {
                if (null != BasketItems)
                {
                    foreach (OrderBasketItem item in BasketItems)
                    {
                        if (item.ProductId.Equals(productId))
                        {
                            if (item.PriceId.Equals(priceId))
                            {
                                return item.Quantity;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
            return 0;
        }


        /// <summary>
        /// Adds up the quantities of every basket entry for the product, across all of its price
        /// ids, and returns the total as text. A total of zero or less is returned as the empty
        /// string instead of "0". Example: entries (5, 1, qty 2) and (5, 2, qty 3) give "5"; a
        /// product with no entries gives "".
        /// </summary>
        public static string getCurrentProductTotalQuantity(int productId)
        {
            int total = 0;
            try
            {
                if (null != BasketItems)
                {
                    foreach (OrderBasketItem item in BasketItems)
                    {
                        if (item.ProductId.Equals(productId))
                        {
                            total += item.Quantity;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
            if (total > 0)
            {
                return total.ToString();
            }
            else {
                return "";
            }
        }



        #endregion
        #region Orders

        /// <summary>
        /// Returns the number stored in orderCounter.txt and writes that number plus one for the
        /// next call. If the file is missing, 1 is returned and "2" is written for the next call.
        /// </summary>
        public static int getAndSetCurrentOrderNumber()
        {
            int orderNr=1;
            try
            {
                if (!System.IO.File.Exists(Utils.PersonalFolder + "/orderCounter.txt"))
                {
                    File.WriteAllText(Utils.PersonalFolder + "/orderCounter.txt", "2");
                    orderNr=1;
                }
                else {
                // If the file content is not an integer, TryParse sets orderNr to 0, so 0 is
                // returned and "1" is written for the next call.
                int.TryParse(File.ReadAllText(Utils.PersonalFolder + "/orderCounter.txt"),out orderNr);
                File.WriteAllText(Utils.PersonalFolder + "/orderCounter.txt", (orderNr+1).ToString());
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
            return orderNr;
        }


		#endregion

		#region Map Api

		/// <summary>
		/// Decodes an encoded polyline into points. Each value is a run of characters, and each
		/// character minus 63 gives five data bits plus a continuation flag (32). Each decoded pair
		/// is the change in latitude and longitude from the previous point, with the sign held in
		/// the lowest bit. It returns null for a null or empty string. If an exception occurs, the
		/// points decoded so far are returned.
		/// </summary>
		public static List<LatLng> DecodePolylinePoints(string encodedPoints)
		{
			if (encodedPoints == "" || encodedPoints == null)
				return null;

			List<LatLng> poly = new List<LatLng>();
			char[] polylinechars = encodedPoints.ToCharArray();
			int index = 0;

			// These are running totals, because each encoded pair is a delta from the previous
			// point and not an absolute coordinate.
			int currentLat = 0;
			int currentLng = 0;
			int next5bits;

			try
			{
				while (index < polylinechars.Length)
				{
					int sum = 0;
					int shifter = 0;
					do
					{
						// Example: '@' is 64, giving 1 with no continuation. 'A' is 65, giving 2.
						// '_' is 95, giving 32, which means "more characters follow" with zero
						// data bits.
						next5bits = (int)polylinechars[index++] - 63;
						// Groups are little-endian: the first character supplies bits 0 to 4, the
						// next bits 5 to 9, and so on.
						sum |= (next5bits & 31) << shifter;
						shifter += 5;

					} while (next5bits >= 32 && index < polylinechars.Length);

					// If the latitude used up the last character, no longitude follows, so the
					// loop stops without adding a point.
					if (index >= polylinechars.Length)
						break;

					// Zig-zag sign decoding: an even sum gives sum/2, and an odd sum gives ~(sum
					// >> 1), which equals -(sum >> 1) - 1. Example: '@' gives sum 1, so the delta
					// is ~0 = -1; 'A' gives sum 2, so the delta is +1.
					currentLat += (sum & 1) == 1 ? ~(sum >> 1) : (sum >> 1);

					sum = 0;
					shifter = 0;
					do
					{
						next5bits = (int)polylinechars[index++] - 63;
						sum |= (next5bits & 31) << shifter;
						shifter += 5;

					} while (next5bits >= 32 && index < polylinechars.Length);

					// Unlike the latitude check, this stops only when the input ends while a value
					// is still continuing. A longitude that ends exactly on the last character
					// still produces a point, so "??" decodes to one point at (0, 0).
					if (index >= polylinechars.Length && next5bits >= 32)
						break;

					currentLng += (sum & 1) == 1 ? ~(sum >> 1) : (sum >> 1);

					// The integers are degrees times 100000, so a running value of 1 becomes
					// 0.00001 and -1 becomes -0.00001.
					double latitude = Convert.ToDouble(currentLat) / 100000.0;
					double longitude = Convert.ToDouble(currentLng) / 100000.0;

					var p = new LatLng(latitude, longitude);

					poly.Add(p);
				}
			}
			catch (Exception ex)
			{
				Utils.writeToDeviceLog(ex);
			}

			return poly;
		}

		#endregion

		#region Update application content

        /// <summary>
        /// Stores the reminder time in installLater.txt using the invariant "yyyy-MM-dd HH:mm:ss"
        /// format, so fractions of a second are lost. The getter returns null when the file is
        /// absent or reading it throws. Setting null deletes the file, and setting a value
        /// overwrites it.
        /// </summary>
        public static DateTime? InstallLaterTime
        {
            get
            {
                try
                {
                    if (System.IO.File.Exists(PersonalFolder + "/installLater.txt"))
                    {
                        DateTime time;
                        DateTime.TryParseExact(System.IO.File.ReadAllText(PersonalFolder + "/installLater.txt"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
                        return time;
                    }
                }
                catch (Exception ex)
                {
                    Utils.writeToDeviceLog(ex);
                }
                return null;
            }
            set
            {
                try
                {
                    if (!value.HasValue && System.IO.File.Exists(PersonalFolder + "/installLater.txt"))
                    {
                        System.IO.File.Delete(PersonalFolder + "/installLater.txt");
                    }
                    if (value.HasValue)
                    {
                        System.IO.File.WriteAllText(PersonalFolder + "/installLater.txt", value.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    }
                }
                catch (Exception ex)
                {
                    Utils.writeToDeviceLog(ex);
                }
            }
        }

        /// <summary>
        /// Runs updateApplicationContent on a new thread and returns at once. UpdateIsReadyEvent is
        /// therefore raised on that worker thread, not on the caller's thread.
        /// </summary>
        public static void startContentUpdate()
        {
            try
            {
                Thread thread = new Thread(updateApplicationContent);
                thread.Start();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// downloadRR is cleared before the worker starts, so it reads false until the worker has
        /// finished all three downloads.
        /// </summary>
        public static void startReqAndRepUpdate()
        {
            try
            {
                downloadRR = false;
                Thread thread = new Thread(updateRequestAndReport);
                thread.Start();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// All three requests use the value from CheckRequestReport appended to their base URLs.
        /// When that value is empty, nothing is fetched and downloadRR stays false. downloadRR
        /// becomes true only if none of the three calls throws.
        /// </summary>
        private static void updateRequestAndReport() {
            try
            {
                if (!string.IsNullOrEmpty(CheckRequestReport()))
                {
                    Utils.getRequestAndReportCategories(Consts.REQUEST_REPORT_GET_CATEGORIES_URL + Utils.CheckRequestReport());
                    Utils.getRequestsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(), 10, 0);
                    Utils.getReportsFromWebService(Consts.REQUEST_AND_REPORT_GET_POSTS + Utils.CheckRequestReport(), 10, 0);
                    downloadRR = true;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Stages an update without touching the live files. It needs an internet connection, a
        /// non-empty module JSON and a non-empty "updates" array. It copies the live JSON files and
        /// images into staging, applies every update entry to those copies, writes the newly
        /// downloaded module JSON to jsonData.txt_bk, and raises UpdateIsReadyEvent. The live files
        /// change only when finalizeContentUpdate runs afterward.
        /// </summary>
        public static void updateApplicationContent()
        {

            try
            {
                CheckDirectories();
                // Without a connection nothing runs, including the CheckUserAgent call at the end.
                if (Utils.testForInternet())
                {
                    if (!System.IO.Directory.Exists(Consts.IMAGES_DIRECTORY_PATH))
                    {
                        System.IO.Directory.CreateDirectory(Consts.IMAGES_DIRECTORY_PATH);
                    }
                    string jsonData = Api.getJsonStringFromWebService(Consts.API_CLIENT_MODULES_ADDRESS).Trim();
                    string updates = Api.getUpdatesFromWebServices();

                    // If either response is empty, or the update list turns out to be empty,
                    // staging is skipped but CheckUserAgent still runs. If JObject.Parse throws on
                    // malformed text, the outer catch logs it.
                    if (!string.IsNullOrEmpty(updates) && !string.IsNullOrEmpty(jsonData))
                    {
                        JObject updatesObj = JObject.Parse(updates);
                        if (updatesObj != null && updatesObj["updates"] != null && updatesObj["updates"].Count() > 0)
                        {
                            TalraFenManager.NotificationHandler.ShowNotification();
                            string updateId = string.Empty;
							bool updateGood = true;
                            try
                            {
                                // Leftover staging from an earlier run is removed first. File.Copy
                                // without an overwrite flag throws when the destination already
                                // exists.
                                if (File.Exists(PersonalFolder + "/jsonData.txt_bk"))
                                {
                                    File.Delete(PersonalFolder + "/jsonData.txt_bk");
                                }
                                if (Directory.Exists(Consts.UPDATE_IMAGES_DIRECTORY_PATH))
                                {
                                    Directory.Delete(Consts.UPDATE_IMAGES_DIRECTORY_PATH,true);
                                }
                                if (File.Exists(PersonalFolder + "/clientJsonSettings.txt_bk"))
                                {
                                    File.Delete(PersonalFolder + "/clientJsonSettings.txt_bk");
                                }
                                // This throws if either live file is missing. The exception lands
                                // in the catch below, which calls restoreBackup.
                                File.Copy(PersonalFolder + "/jsonData.txt", PersonalFolder + "/jsonData.txt_bk");
                                File.Copy(PersonalFolder + "/clientJsonSettings.txt", PersonalFolder + "/clientJsonSettings.txt_bk");
                                // The whole image directory is copied into the update images
                                // directory. Picture additions and removals below work on this
                                // copy, and finalizeContentUpdate later moves it into place.
                                DirectoryCopy(Consts.IMAGES_DIRECTORY_PATH, Consts.UPDATE_IMAGES_DIRECTORY_PATH, true);
                                    try
                                    {
                                        foreach (JObject update in updatesObj["updates"])
                                        {
                                            if (update != null && update["type_update"] != null && update["content"] != null && update["id_update"] != null)
                                            {

												// updateId is overwritten on every entry that has
												// all four fields. After the loop it holds the id of
												// the last such entry, and only that id is reported
												// at the end.
												updateId = update["id_update"].ToString();

                                                // A "settings" entry replaces the staged settings
                                                // file outright. If several appear, the last one
                                                // wins.
                                                if (update["type_update"].ToString().Equals("settings"))
                                                {
                                                    string clientSettingsJson = update["content"].ToString();
                                                    File.WriteAllText(PersonalFolder + "/clientJsonSettings.txt_bk", clientSettingsJson);
                                                }
                                                else if (update["type_update"].ToString().Equals("module"))
                                                {
													if (update["content"]["module_id"] != null && update["content"]["deleted"] != null)
													{

														string moduleId = update ["content"] ["module_id"].ToString();
														string moduleType = update ["content"] ["type"].ToString();
														// Any value other than "false" (case-insensitive)
														// counts as deleted. Example: "False" means kept,
														// while "0" or "true" means deleted.
														bool isModuleDeleted = update ["content"] ["deleted"].ToString().ToLower ().Equals ("false") ? false : true;
														string cItemID = update ["content"] ["item_id"].ToString();

														// An empty item_id refers to the whole module; any
														// other value names one item inside it.
														if (cItemID.Equals ("")) {

															//It's a complete module update
															if (isModuleDeleted) {
																removeModulePictures (moduleId);
															} else {
																managePicturesForSingleModule (moduleId, update, moduleType);
															}
														} else {

															//It's a single item  update

															if (isModuleDeleted) {
																removeItemPictures (moduleId, cItemID);
															} else {
																managePicturesForSingleItem (moduleId, update, moduleType, cItemID);
															}
														}

													}
                                                }
                                            }
                                        }
                                        // The new module JSON is written to staging only after the
                                        // loop. Until then jsonData.txt_bk still holds the
                                        // pre-update copy from the File.Copy above, and
                                        // removeItemPictures reads from that copy.
                                        System.IO.File.WriteAllText(PersonalFolder + "/jsonData.txt_bk", jsonData);
                                    }
                                    catch (Exception ex)
                                    {
										// If applying an entry fails, the live state is restored
										// from backup and updateGood blocks the success report.
										// Control still reaches the block below.
										updateGood=false;
                                        Utils.writeToDeviceLog(ex.ToString());
                                        Utils.restoreBackup();
                                        TalraFenManager.NotificationHandler.CancelNotification();
                                    }
                            }
                            catch (Exception ex)
                            {
								updateGood=false;
                                Utils.writeToDeviceLog(ex.ToString());
                                Utils.restoreBackup();
                                TalraFenManager.NotificationHandler.CancelNotification();
                            }
                            // Runs whether or not staging succeeded. It reports success to the
                            // server only when updateGood is true and an id was captured. It then
                            // cancels the notification and raises UpdateIsReadyEvent.
                            try
                            {
                                if (updateGood && !string.IsNullOrEmpty(updateId))
                                {
                                    Utils.notifyUpdateSuccessfullyDone(updateId);
                                }
                                TalraFenManager.NotificationHandler.CancelNotification();
                                if (null != UpdateIsReadyEvent)
                                {
                                    UpdateIsReadyEvent();
                                }
                            }
                            catch (Exception ex)
                            {
                                Utils.writeToDeviceLog(ex.ToString());
                                Utils.restoreBackup();
                                TalraFenManager.NotificationHandler.CancelNotification();
                            }
                        }
                    }
                    // Reached whenever a connection exists, even if no updates were found.
                    Api.CheckUserAgent();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }




        /// <summary>
        /// Moves each staged file over its live counterpart, but only if the staged file exists.
        /// The old file is deleted first, because File.Move throws when the destination already
        /// exists. The images directory is replaced only when the staged tree contains at least one
        /// file; an empty staged tree is left in place and the current images are kept. The method
        /// then clears the cached JSON objects and the reminder time, and calls
        /// loadApplicationData.
        /// </summary>
        public static void finalizeContentUpdate()
        {

            try
            {
                if (File.Exists(PersonalFolder + "/jsonData.txt_bk"))
                {
                    if (File.Exists(PersonalFolder + "/jsonData.txt"))
                    {
                        File.Delete(PersonalFolder + "/jsonData.txt");
                    }
                    File.Move(Utils.PersonalFolder + "/jsonData.txt_bk", Utils.PersonalFolder + "/jsonData.txt");
                }
                if (File.Exists(PersonalFolder + "/clientJsonSettings.txt_bk"))
                {
                    if (File.Exists(PersonalFolder + "/clientJsonSettings.txt"))
                    {
                        File.Delete(PersonalFolder + "/clientJsonSettings.txt");
                    }
                    File.Move(Utils.PersonalFolder + "/clientJsonSettings.txt_bk", Utils.PersonalFolder + "/clientJsonSettings.txt");
                }
                if (Directory.Exists(Consts.UPDATE_IMAGES_DIRECTORY_PATH))
                {
                    if (Utils.getNrOfFiles(Consts.UPDATE_IMAGES_DIRECTORY_PATH) > 0)
                    {
                        if (Directory.Exists(Consts.IMAGES_DIRECTORY_PATH))
                        {
                            Directory.Delete(Consts.IMAGES_DIRECTORY_PATH, true);
                        }
                        Directory.Move(Consts.UPDATE_IMAGES_DIRECTORY_PATH, Consts.IMAGES_DIRECTORY_PATH);
                    }
                }
                jsonObject = null;
                clientSettingsJsonObject = null;
                // Setting null deletes installLater.txt, so checkIfTimerNeedsToResume will not
                // restart the reminder after this.
                InstallLaterTime = null;
                loadApplicationData();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// Counts files in the directory and in all its subdirectories. It returns 0 when the path
        /// is missing or cannot be read, and the error is logged.
        /// </summary>
        public static int getNrOfFiles(string path)
        {
            try
            {
                return System.IO.Directory.GetFiles(path, "*.*",
                 System.IO.SearchOption.AllDirectories).Length;
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
            return 0;

        }

        /// <summary>
        /// Fetches only what is not already on disk. The settings file and the module JSON are each
        /// downloaded only if their file is absent, so after the first successful run this method
        /// makes no requests beyond CheckUserAgent. progressReporter may be null and is passed
        /// straight to downloadModuleImages.
        /// </summary>
        public static void getApplicationContent(IProgress<DownloadProgress> progressReporter = null)
        {
            try
            {
                Api.CheckUserAgent();
                CheckDirectories();
                    if (!System.IO.File.Exists(Utils.PersonalFolder + "/clientJsonSettings.txt"))
                    {
                        string jsonString = Api.getJsonStringFromWebService(Consts.API_CLIENT_ADDRESS).Trim();
                        // An empty response writes nothing, so the file stays absent and the next
                        // call tries again.
                        if (!string.IsNullOrEmpty(jsonString))
                        {
                            System.IO.File.WriteAllText(Utils.PersonalFolder + "/clientJsonSettings.txt", jsonString);
                        }
                    }
                    if (!System.IO.File.Exists(Utils.PersonalFolder + "/jsonData.txt"))
                    {
                        if (!System.IO.Directory.Exists(Consts.IMAGES_DIRECTORY_PATH))
                        {
                            System.IO.Directory.CreateDirectory(Consts.IMAGES_DIRECTORY_PATH);
                        }
                        string jsonData = Api.getJsonStringFromWebService(Consts.API_CLIENT_MODULES_ADDRESS).Trim();
                        if (!string.IsNullOrEmpty(jsonData))
                        {

                            System.IO.File.WriteAllText(Utils.PersonalFolder + "/jsonData.txt", jsonData);
                            JObject jsonData2 = JObject.Parse(jsonData);
                            // updateId.txt is written only once: an existing file is never
                            // overwritten here.
                            if (jsonData2 != null && jsonData2["lastUpdate"] != null && !File.Exists(Utils.PersonalFolder + "/updateId.txt"))
                            {
                                File.WriteAllText(Utils.PersonalFolder + "/updateId.txt", jsonData2["lastUpdate"].ToString());
                            }
                            downloadModuleImages(jsonData, progressReporter);
                        }
                    }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex.ToString());
            }
        }


        /// <summary>
        /// The new thread only creates the timer. Later callbacks run on the timer's own threads.
        /// </summary>
        public static void startInstallUpdateLaterTimer()
        {
            try
            {
                Thread thread = new Thread(() =>
                {
                    startInstallUpdateLaterTimerCallback();
                });
                thread.Start();
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Resumes the reminder after a restart whenever installLater.txt holds a time.
        /// </summary>
        public static void checkIfTimerNeedsToResume()
        {
            try
            {
                if (InstallLaterTime.HasValue)
                {
                    startInstallUpdateLaterTimer();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// Creates the reminder timer unless one already exists, so repeated calls are no-ops while
        /// a timer is live. The first start records the current time. A later start, for example
        /// after a restart, waits only for what remains of the three-minute window. Example: a time
        /// set 100 s ago gives a delay of 80 s, and one set 200 s ago gives 0, so the reminder
        /// fires immediately.
        /// </summary>
        private static void startInstallUpdateLaterTimerCallback()
        {
            try
            {
                lock (installUpdateLaterTimerLock)
                {
                    if (null == updateContentTimer)
                    {
                        stopInstallUpdateLaterTimer();
                        TimerCallback timerDelegate = new TimerCallback(state => installUpdateReminder(state));
                        long delayInSeconds = 3 * 60;
                        if (!InstallLaterTime.HasValue)
                        {
                            // Persisting the start time lets a restart within the window continue
                            // from the remaining delay instead of waiting the full three minutes
                            // again.
                            InstallLaterTime = DateTime.Now;
                        }
                        else
                        {
                            long secondsPassedSinceSet = (long)(DateTime.Now - InstallLaterTime.Value).TotalSeconds;
                            if (secondsPassedSinceSet > delayInSeconds) {
                                delayInSeconds = 0;
                            } else {
                                delayInSeconds = delayInSeconds - secondsPassedSinceSet;
                            }
                        }
                        // The delay is converted from seconds to milliseconds.
                        // installUpdateReminder stops the timer on its first call, so the 100000
                        // ms period does not lead to repeated reminders.
                        updateContentTimer = new Timer(timerDelegate, null, 1000 * delayInSeconds, 100000);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        /// <summary>
        /// Change(-1, -1) disables the timer before Dispose, and clearing the field lets
        /// startInstallUpdateLaterTimerCallback create a new one. The method does nothing when no
        /// timer exists.
        /// </summary>
        public static void stopInstallUpdateLaterTimer()
        {
            try
            {
                lock (installUpdateLaterTimerLock)
                {
                    if (null != updateContentTimer)
                    {
                        updateContentTimer.Change(-1, -1);
                        updateContentTimer.Dispose();
                        updateContentTimer = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }


        /// <summary>
        /// Runs on a timer thread. It stops the timer first so the reminder fires once; the nested
        /// lock in stopInstallUpdateLaterTimer is re-entered on the same thread. UpdateIsReadyEvent
        /// is raised while the lock is held. The stored InstallLaterTime is left in place until
        /// finalizeContentUpdate clears it.
        /// </summary>
        static void installUpdateReminder(Object state)
        {
            lock (installUpdateLaterTimerLock)
            {
                try
                {
                    Utils.stopInstallUpdateLaterTimer();
                    if (null != UpdateIsReadyEvent)
                    {
                        UpdateIsReadyEvent();
                    }
                }
                catch (Exception ex)
                {
                    Utils.writeToDeviceLog(ex);
                }
            }
        }

        #endregion


        #region Remove Items, Modules or Devices

        /// <summary>
        /// Deletes a file only if its resolved full path lies inside the resolved folder. A missing
        /// file is ignored. Example: for folder "/data/img", the name "../a.png" resolves to
        /// "/data/a.png", which does not start with "/data/img/", so nothing is deleted. The
        /// trailing separator also keeps "/data/img2/a.png" from matching.
        /// </summary>
        private static void deleteImageInFolder(string folder, string imageName)
        {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string imagePath = Path.GetFullPath(folder + "/" + imageName);
            if (imagePath.StartsWith(baseDir, StringComparison.Ordinal) && System.IO.File.Exists(imagePath))
            {
                System.IO.File.Delete(imagePath);
            }
        }

        /// <summary>
        /// Reads the staged pre-update module JSON and finds the first module whose id matches.
        /// Depending on the module type, it walks that module's categories to the entry with the
        /// given item id and deletes the entry's image files from the update image folder for that
        /// type. Exceptions are rethrown, so the caller's catch restores the backup.
        /// </summary>
        private static void removeItemPictures(string moduleId, string itemId)
        {
            try
            {
                JObject jsonObjectTemp = JObject.Parse(System.IO.File.ReadAllText(Utils.PersonalFolder + "/jsonData.txt_bk"));
                if (jsonObjectTemp != null)
                {
                    if (jsonObjectTemp["client_modules"] != null)
                    {
                        foreach (JObject module in jsonObjectTemp["client_modules"])
                        {
                            if (module != null && module["id"] != null && module["id"].ToString().Equals(moduleId) && module["type"] != null)
                            {
                                // The type is lower-cased before comparison, so "News" and "news"
                                // are handled the same way.
                                string moduleType = module["type"].ToString().ToLower();

                                if (moduleType.Equals("simple-catalog"))
                                {
												if (module ["fields_content"] != null && module ["fields_content"].HasValues) {
														// Each child of fields_content is visited, and its
														// First token is the one searched for a "products"
														// array. Each product's First token is then scanned
														// for the entry carrying the item id.
														var contentBlock = module ["fields_content"].Children ();
														var productsFound = false;
														foreach (var category in contentBlock) {

															var products = category.First ["products"];
															if (category != null && products != null && products.Count () > 0) {
																foreach (var product in products) {
																	if (product != null) {
																		foreach (var productItems in product.First) {
																			if (productItems != null && productItems ["id"] != null && productItems ["id"].ToString().Equals (itemId)) {
																				productsFound = true;
																				if (productItems ["images"] != null && productItems ["images"].HasValues) {
																					foreach (var img in productItems["images"]) {
																						string imageName = img ["name"].ToString();
																						deleteImageInFolder (Consts.CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH, imageName);
																					}
																				}
																				// The break leaves only the innermost loop.
																				// productsFound carries the match out through the
																				// product and category loops, so only the first
																				// matching item is processed.
																				break;
																			}
																		}
																		if (productsFound) {
																			break;
																		}
																	}
																}
																if (productsFound) {
																	break;
																}
															}
														}
													}
												}
												else if (moduleType.Equals("order-catalog"))
												{
												if (module ["fields_content"] != null && module ["fields_content"].HasValues) {
														var contentBlock = module ["fields_content"].Children ();
														var productsFound = false;
														foreach (var category in contentBlock) {

															var products = category.First ["products"];
															if (category != null && products != null && products.Count () > 0) {
																foreach (var product in products) {
																	if (product != null) {
																		foreach (var productItems in product.First) {
																			if (productItems != null && productItems ["id"] != null && productItems ["id"].ToString().Equals (itemId)) {
																				if (productItems ["images"] != null && productItems ["images"].HasValues) {
																					productsFound = true;
																					foreach (var img in productItems["images"]) {
																						string imageName = img ["name"].ToString();
																						deleteImageInFolder (Consts.ORDER_CATALOG_SIMPLE_MODULE_UPDATE_IMG_PATH, imageName);
																					}
																				}
																				break;
																			}
																		}
																		if (productsFound) {
																			break;
																		}
																	}
																}
																if (productsFound) {
																	break;
																}
															}
														}
													}
												}
												else if (moduleType.Equals("news"))
												{
												if (module ["fields_content"] != null && module ["fields_content"].HasValues) {
														var contentBlock = module ["fields_content"].Children ();

														foreach (var newsCategory in contentBlock) {
															var newsItems = newsCategory.First ["news"];
															if (newsCategory != null && newsItems != null && newsItems.Count () > 0) {
																var found = false;
																foreach (var news in newsItems) {
																	if (news != null && news ["id"] != null && news["id"].ToString().Equals (itemId)) {
																		found = true;
																		if (news ["images"] != null && news ["images"].HasValues) {
																			foreach (var httpImg in news["images"]) {

																				string httpImageName = httpImg ["name"].ToString();
																				deleteImageInFolder (Consts.NEWS_MODULE_UPDATE_IMG_PATH, httpImageName);
																			}
																		}
																		break;
																	}
																}
																if (found) {
																	break;
																}
															}
														}
													}
												}
												else if (moduleType.Equals("events"))
												{
												if (module ["fields_content"] != null && module ["fields_content"].HasValues) {
														var contentBlock = module ["fields_content"].Children ();

														foreach (var eventCategory in contentBlock) {
															var eventItems = eventCategory.First ["events"];
															if (eventCategory != null && eventItems != null && eventItems.Count () > 0) {
																var eventFound = false;
																foreach (var eventItem in eventItems) {
																	if (eventItem != null && eventItem ["id"] != null && eventItem ["id"].ToString().Equals (itemId)) {
																		eventFound = true;
																		if (eventItem ["images"] != null && eventItem ["images"].HasValues) {
																			foreach (var httpImg in eventItem["images"]) {

																				string httpImageName = httpImg ["name"].ToString();
																				deleteImageInFolder (Consts.EVENTS_MODULE_UPDATE_IMG_PATH, httpImageName);
																			}
																		}
																		break;
																	}
																}
																if (eventFound) {
																	break;
																}
															}
														}
													}
												}
												else if (moduleType.Equals("photos"))
												{

                                        if (module["fields_content"] != null && module["fields_content"].HasValues)
                                        {
                                            var contentBlock = module["fields_content"].Children();
                                            var found = false;
                                            foreach (var cat in contentBlock)
                                            {
                                                // In photo modules each category holds an "images"
                                                // array directly. Each photo has its own id and a
                                                // single name, so at most one file is deleted.
                                                var photoItems = cat.First["images"];
                                                if (cat != null && photoItems != null && photoItems.Count() > 0)
                                                {
                                                    foreach (var photo in photoItems)
                                                    {
                                                        if (photo != null && photo["id"] != null && photo["id"].ToString().Equals(itemId))
                                                        {
                                                            found = true;
                                                            string photoImageName = photo["name"].ToString();
                                                            deleteImageInFolder(Consts.PHOTO_MODULE_UPDATE_IMG_PATH, photoImageName);
                                                            break;
                                                        }
                                                    }
                                                    if (found)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }

                                        }
												}
											// The module loop stops after the first module with
											// the requested id, whatever its type.
											break;
										}
									
									}
                    }
                }
						// The parsed data is written back to the staging file without being
						// changed by this method.
						string jsonContent = jsonObjectTemp.ToString();
						File.WriteAllText(Utils.PersonalFolder + "/jsonData.txt_bk", jsonContent);

				}catch(Exception ex){
					throw ex;
				}
			}

        #endregion
		}
	}
