/*
 * Wraps the app's calls to web endpoints whose base addresses come from app settings. Feedback
 * goes to the FeedbackWebhook address. Client registration, notifications, their history and the
 * unread count go to routes under MessageServer, each posted as a form holding the client id.
 * Patch notes come from UpdateApi and UpdateRaw. Most failures are absorbed rather than thrown:
 * Notify returns false, the message calls return an empty list or 0, and several of them show a
 * warning dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using GalraBex.Models;
using GalraBexCommon.Enums;
using GalraBexCommon.Structs;
using GalraBexCommon.Utilities;
using GalraBexCommon.Windows;
using Newtonsoft.Json.Linq;

namespace GalraBex.Utilities
{
    public static class FeedbackManager
    {

        /// <summary>
        /// The username field is sent as "&lt;user&gt; (ID:&lt;clientId&gt;)". The method returns
        /// true once the upload finishes without an exception. Any failure, including an absent
        /// FeedbackWebhook setting, returns false.
        /// </summary>
        public static bool Notify(string message, string user, Guid clientId)
        {
            try
            {
                NameValueCollection pairs = new NameValueCollection();
                pairs.Add("username", string.Format("{0} (ID:{1})", user, clientId));
                pairs.Add("content", message);
                Post(ConfigurationManager.AppSettings["FeedbackWebhook"], pairs);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Receives user specific Notifications
        /// </summary>

        public static async Task<IEnumerable<Notification>> GetNotifications(Guid clientId)
        {
            // Items are added one by one. A parse failure part way through still returns the
            // notifications added before it, once the warning has been shown.
            List<Notification> notifications = new List<Notification>();
            try
            {
                var values = new Dictionary<string, string>
                {
                    { "clientId", Convert.ToString(clientId) }
                };

                var content = new FormUrlEncodedContent(values);
                using var client = new HttpClient();
                var response = await client.PostAsync(ConfigurationManager.AppSettings["MessageServer"] + "/message/ReceiveMessages", content);
                var responseString = await response.Content.ReadAsStringAsync();
                // The body is read before the status check. A non-OK status returns the empty list
                // without showing a warning.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return notifications;
                }

                // The array is wrapped in an object so JObject.Parse accepts it.
                foreach (var item in JObject.Parse("{'data': " + responseString + "}").GetValue("data"))
                {
                    // Each array element must be a JSON object. Any other element makes the cast
                    // throw, which ends up in the warning path.
                    var jObject = (JObject)item;
                    notifications.Add(new Notification(jObject));
                }
                return notifications;
            }
            catch (Exception)
            {
                KeyboardNotification.Show("Message Error", "Could not receive User Messages", MessageType.Warning, MessageButtons.Ok);
            }


            return notifications;
        }

        /// <summary>
        /// Status and body only go to the console.
        /// </summary>
        public static async Task Register(Guid clientId, string clientName)
        {
            try
            {
                using var client = new HttpClient();

                var values = new Dictionary<string, string>
                {
                    { "clientId", Convert.ToString(clientId) },
                    { "name", clientName }
                };

                var content = new FormUrlEncodedContent(values);

                var response = await client.PostAsync(ConfigurationManager.AppSettings["MessageServer"] + "/message/RegisterClient", content);

                var responseString = await response.Content.ReadAsStringAsync();
                Console.WriteLine(response.StatusCode);
                Console.WriteLine(responseString);
            }
            catch (Exception)
            {
                KeyboardNotification.Show("Message Error", "Could not register client", MessageType.Warning, MessageButtons.Ok);
            }
        }

        /// <summary>
        /// Runs synchronously in two phases. Exceptions in the first phase, which lists the
        /// commits, are not caught and reach the caller. In the second phase, a commit whose
        /// patch.xml fails is skipped.
        /// </summary>
        public static IEnumerable<PatchNote> GetAllPatchNotes()
        {
            List<string> shas = new List<string>();
            List<PatchNote> patchNotes = new List<PatchNote>();
            // first get all relevant shas
            using (WebClient wc = new WebClient())
            {
                wc.Headers.Add(HttpRequestHeader.UserAgent, "request");
                // obtain list of all commits which changed the patch.xml
                var request = JObject.Parse("{'data':" + wc.DownloadString(ConfigurationManager.AppSettings["UpdateApi"] + "/commits?path=patch.xml&ref=sha") + "}");

                foreach (var item in request["data"])
                {
                    var sha = ((JObject)item)["sha"].Value<string>();
                    shas.Add(sha);
                }
            }
            // then loads the patch.xml of each sha
            // a patch.xml contains the version and change information of the patch
            using (WebClient wc = new WebClient())
            {
                foreach (var sha in shas)
                {
                    try
                    {

                        // XmlReader.Create fetches the URL itself, so the WebClient in the
                        // enclosing using block is not involved in this download.
                        using (XmlReader reader = XmlReader.Create(ConfigurationManager.AppSettings["UpdateRaw"] + "/" + sha + "/patch.xml"))
                        {
                            // If the file has no Patch element, the version stays an empty string.
                            // Each Changelog entry is kept as raw inner XML, markup included.
                            string version = "";
                            List<string> changes = new List<string>();

                            // ReadInnerXml already moves on to the next node, so a Changelog
                            // right behind another one is taken without a further Read.
                            while (reader.NodeType == XmlNodeType.Element && reader.Name == "Changelog" || reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (reader.Name == "Patch")
                                    {
                                        version = reader.GetAttribute("version");
                                    }
                                    else if (reader.Name == "Changelog")
                                    {
                                        // Gets the change description
                                        changes.Add(reader.ReadInnerXml());
                                    }
                                }
                            }
                            // Produces one PatchNote per readable commit, in the order the commit
                            // list returned them.
                            patchNotes.Add(new PatchNote(version, changes.ToArray()));
                        }
                    }
                    catch (Exception)
                    {
                        // A commit that cannot be fetched or parsed is dropped; the notes already
                        // collected are kept.
                        continue;
                    } 
                }
            }
            return patchNotes;
        }

        public static async Task<int> GetUnreadMessageCount(Guid clientId)
        {
            try
            {
                var values = new Dictionary<string, string>
                {
                    { "clientId", Convert.ToString(clientId) }
                };

                var content = new FormUrlEncodedContent(values);
                using var client = new HttpClient();
                var response = await client.PostAsync(ConfigurationManager.AppSettings["MessageServer"] + "/message/GetUnreadMessageCount", content);
                var responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // 0 is also returned when the body is not an integer, because int.Parse throws
                    // and the empty catch falls through. A result of 0 therefore cannot tell "no
                    // messages" apart from a failure.
                    return 0;
                }

                return int.Parse(responseString);
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Follows the same flow as GetNotifications, including partial results and the same
        /// warning text, but reads from the ReceiveMessagesHistory route.
        /// </summary>
        public static async Task<IEnumerable<Notification>> GetNotificationHistory(Guid clientId)
        {
            List<Notification> notifications = new List<Notification>();
            try
            {
                var values = new Dictionary<string, string>
                {
                    { "clientId", Convert.ToString(clientId) }
                };

                var content = new FormUrlEncodedContent(values);
                using var client = new HttpClient();
                var response = await client.PostAsync(ConfigurationManager.AppSettings["MessageServer"] + "/message/ReceiveMessagesHistory", content);
                var responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return notifications;
                }

                foreach (var item in JObject.Parse("{'data': " + responseString + "}").GetValue("data"))
                {
                    var jObject = (JObject)item;
                    notifications.Add(new Notification(jObject));
                }
                return notifications;
            }
            catch (Exception)
            {
                KeyboardNotification.Show("Message Error", "Could not receive User Messages", MessageType.Warning, MessageButtons.Ok);
            }


            return notifications;
        }

        /// <summary>
        /// Returns the raw response bytes. Notify ignores them and relies only on whether an
        /// exception is thrown.
        /// </summary>
        private static byte[] Post(string url, NameValueCollection pairs)
        {
            using (var client = new WebClient())
            {
                return client.UploadValues(url, pairs);
            }
        }
    }
}
