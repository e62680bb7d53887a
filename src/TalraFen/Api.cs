/*
 * Sends and fetches JSON over HTTP with HttpWebRequest against endpoint URLs from Consts, and
 * reads and writes shared state in Utils such as userId, selectedLanguage, UpdateID,
 * userInfoJsonObject and PersonalFolder. Most methods catch exceptions, log them through
 * Utils.writeToDeviceLog and return an empty string or false. sendLocationToServer is the
 * exception: it lets failures reach its caller. postReadNotification runs its request on a new
 * thread so the caller returns at once, while the other methods block until the response arrives.
 * CheckModules4Loader and CheckUserAgent cache server JSON in files under Utils.PersonalFolder,
 * and CheckModules4Loader relies on that cache when Utils.testForInternet reports no connection.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Globalization;
using System.Threading;

using Android.Util;
using Newtonsoft.Json.Linq;

namespace TalraFen
{
    public static class Api
    {
        /// <summary>
        /// Makes a post request to inform that a new notification was read
        /// </summary>
        /// <param name="notificationId">Notification identifier.</param>
        public static void postReadNotification(string notificationId)
        {
            try
            {
                if (!string.IsNullOrEmpty(notificationId))
                {
                    // The request runs on a new thread, so exceptions thrown inside it are caught
                    // and logged there, not by the surrounding try block.
                    Thread thread = new Thread(() =>
                    {
                        try
                        {
                        // The timestamp is taken when the thread runs, not when the method is
                        // called. It uses local time in 24-hour form, and the invariant culture
                        // keeps the digits and separators independent of the device locale.
                        var date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        // The id is appended with no separator added here, so the URL constant
                        // must already end where the id belongs.
                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_POST_NOTIFICATION_URL + notificationId);
                        httpWebRequest.ContentType = "application/json";
                        httpWebRequest.Method = "POST";

                        using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                        {
                            // The date holds only digits, dashes, a space and colons, so it can be
                            // placed inside the JSON string without escaping.
                            string json = "{\"dateRead\":\"" + date + "\"}";
                            streamWriter.Write(json);
                            streamWriter.Flush();
                            // Closing the writer finishes the request body before GetResponse is
                            // called.
                            streamWriter.Close();

                            // For error status codes GetResponse throws a WebException, which the
                            // catch on this thread logs.
                            var response = (HttpWebResponse)httpWebRequest.GetResponse();
                            using (var readStream = new StreamReader(response.GetResponseStream()))
                            {
                                // Only the "success" field is read. It is logged under the tag
                                // "PushSharp-GCM", and a reply without that field logs nothing.
                                JObject jsonObject = JObject.Parse(readStream.ReadToEnd());
                                if (jsonObject != null)
                                {
                                    if (jsonObject["success"] != null)
                                    {
                                        Log.Info("PushSharp-GCM", jsonObject["success"].ToString());
                                    }
                                }
                            }
                        }
                        }
                        catch (Exception ex)
                        {
                            Utils.writeToDeviceLog(ex);
                        }
                    });
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }

        public static void sendLocationToServer(LocationInfo location)
        {
            try
            {
                if (location != null)
                {
                    // This is called before Utils.userId and Utils.selectedLanguage are read into
                    // the body below.
                    Utils.loadApplicationData();

                    // The invariant culture forces '.' as the decimal mark, so the comma
                    // unambiguously separates the two values; for example, latitude 12.5 and
                    // longitude -3.25 give "12.5,-3.25".
                    string positionString = string.Format(CultureInfo.InvariantCulture, "{0},{1}", location.Location.Latitude, location.Location.Longitude);
                    Console.WriteLine(" ");
                    Console.WriteLine(positionString);
                    Console.WriteLine(" ");

                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_SEND_LOCATION);
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.Method = "POST";

                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        // The body has the fields gps, user and lang, and the values are inserted
                        // by concatenation without escaping.
                        string json = "{\"gps\":\"" + positionString + "\",\"user\":\"" + Utils.userId + "\",\"lang\":\"" + Utils.selectedLanguage + "\"}";
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();

                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = streamReader.ReadToEnd();
                            }
                        }
                        else
                        {
                            // A status that GetResponse did not throw on, but that is not 200, is
                            // turned into an exception naming that status.
                            throw new Exception("Getting answers received status: " + httpResponse.StatusCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one rethrows, so WebExceptions and status
                // failures reach the caller.
                throw ex;
            }
        }

        public static string getJsonStringFromWebService(string requestUrl)
        {
            // Every failure path returns "", so callers cannot tell no connection, a non-OK status
            // and an exception apart.
            string result = "";
            try
            {
                // No request is made without a connection.
                if (Utils.testForInternet())
                {                    
                    WebRequest httpWebRequest = WebRequest.Create(requestUrl);
                    httpWebRequest.Method = "GET";
                    httpWebRequest.ContentType = "application/json";
                    HttpWebResponse httpResponse = (HttpWebResponse)(httpWebRequest.GetResponse() as HttpWebResponse);

                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream streamResponse = httpResponse.GetResponseStream())
                        {
                            // The body is decoded as UTF-8 whatever charset the response declares.
                            result = new StreamReader(streamResponse, Encoding.UTF8).ReadToEnd();
                        }
                    }
                    else
                    {
                        result = "";
                    }
                }
                else
                {
                    result = "";
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
                result = "";
            }
            return result;
        }

        public static string getUpdatesFromWebServices()
        {
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_UPDATES);
                httpWebRequest.ContentType = "text/json";
                httpWebRequest.Method = "POST";
                // If the body stays empty, the method returns "" without reading any response.
                string json = string.Empty;

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // The request and response happen only when an update id is set.
                    if (Utils.UpdateID != "")
                    {
                        // UpdateID is inserted unquoted, so "42" becomes {"lastUpdate":42}, which
                        // is a JSON number.
                        json = "{\"lastUpdate\":" + Utils.UpdateID + "}";
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();

                        var response = (HttpWebResponse)httpWebRequest.GetResponse();
                        using (var readStream = new StreamReader(response.GetResponseStream()))
                        {
                            json = readStream.ReadToEnd();
                        }
                    }

                    return json;
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }

            // This is reached only after an exception has been logged.
            return "";
        }

        /// <summary>
        /// Checks if modules has been changed, and download new file if possible / neccesary.
        /// </summary>
        public static bool CheckModules4Loader(Android.Content.Context context, out string message)
        {
            // On success and on the offline-with-cache path, message stays empty. It is set only
            // when returning false.
            message = string.Empty;
            if (Utils.testForInternet())
            {
                try 
                { 
                    // No method is set, so this is a GET.
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_CONTEN_LOADER_MODULES);
                    var response = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var readStream = new StreamReader(response.GetResponseStream()))
                    {
                        JObject jsonObject = JObject.Parse(readStream.ReadToEnd());

                        if (jsonObject != null)
                        {
                            // Each successful fetch overwrites the cached file with the
                            // re-serialized JSON, and the method returns true once the reply
                            // parses.
                            File.WriteAllText(Utils.PersonalFolder + "/contentLoaderModules.txt", jsonObject.ToString());

                            if (File.Exists(Utils.PersonalFolder + "/contentLoaderModules.txt"))
                            {
                                File.ReadAllText(Utils.PersonalFolder + "/contentLoaderModules.txt");
                            }
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
                message = ex.ToString();
                return false;
            } 
            } else
            {
                // When offline, the existence of a cached file from an earlier successful call is
                // enough to return true.
                if (File.Exists(Utils.PersonalFolder + "/contentLoaderModules.txt"))
                {
                    return true;
                }
                else
                {
                    message = "No access to internet";
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks the user agent.
        /// </summary>
        public static void CheckUserAgent()
        {
            try
            {
                // An empty or null user id skips the request entirely.
                if (!string.IsNullOrEmpty(Utils.userId))
                {
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(Consts.API_POST_USER_URL + "/" + Utils.userId);
                    var response = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var readStream = new StreamReader(response.GetResponseStream()))
                    {
                        JObject jsonObject = JObject.Parse(readStream.ReadToEnd());

                        if (jsonObject != null)
                        {
                            // If the reply lacks salesAgent or imei, ToString on the missing field
                            // throws, and the catch below logs it.
                            Console.WriteLine("sales agent " + jsonObject["salesAgent"].ToString());
                            Console.WriteLine(jsonObject["imei"].ToString());

                            // The comparison is case-insensitive, so a JSON boolean true, which
                            // prints as "True", matches. Any other value is stored as the string
                            // "false".
                            if (jsonObject["salesAgent"].ToString().ToLower().Equals("true"))
                            {
                                Utils.userInfoJsonObject["salesAgent"] = "true";
                            }
                            else
                            {
                                Utils.userInfoJsonObject["salesAgent"] = "false";
                            }
                        }

                        if (Utils.userInfoJsonObject != null)
                        {
                            // The object is written to disk, cleared, then re-parsed from the
                            // file, so the in-memory copy matches what was saved. If the file is
                            // missing after writing, the object stays null.
                            File.WriteAllText(Utils.PersonalFolder + "/userInfoJson.txt", Utils.userInfoJsonObject.ToString());
                            Utils.userInfoJsonObject = null;
                            if (File.Exists(Utils.PersonalFolder + "/userInfoJson.txt"))
                            {
                                Utils.userInfoJsonObject = JObject.Parse(File.ReadAllText(Utils.PersonalFolder + "/userInfoJson.txt"));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.writeToDeviceLog(ex);
            }
        }
    }
}
