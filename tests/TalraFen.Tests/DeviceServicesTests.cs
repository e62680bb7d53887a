/*
 * Drives the app through the shared AppTest commands and checks two things: the screen text each
 * command returns, and the records the test server stores. It covers inviting contacts, social
 * login, push notifications, staged content updates and sending location fixes. Each test first
 * registers or starts the app, because every later command acts on whatever screen is current. The
 * content-update test also calls the server over HTTP directly, saving content as an agent before
 * restarting the app. The geo-marketing tests count a user's stored location records before and
 * after a step, which shows whether that step sent a fix.
 */
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Server;
using Xunit;

namespace TalraFen.Tests
{
    /// <summary>
    /// Invite a friend, Facebook login, push notifications, content updates and geo-marketing: what the app does
    /// with the device's services and the server around the modules.
    /// </summary>
    public class DeviceServicesTests : AppTest
    {
        /// <summary>
        /// Contacts are separated by ";" and each is name:phone:email. The first contact has only a
        /// phone, the second only an email and the third both, so the invite test can check one SMS
        /// target and one email target.
        /// </summary>
        const string Contacts = "contacts=Bruno Verdi:+39 333 1112222:;Carla Neri::carla@example.com;Dario Blu:+39 333 4445555:dario@example.com";
        /// <summary>
        /// Social profile handed to the app at start. The name, email, location and gender that the
        /// login test finds in the registration form come from this JSON.
        /// </summary>
        const string FacebookUser = "facebook.user={\"id\":\"1001\",\"name\":\"Mario Rossi\",\"gender\":\"male\",\"email\":\"mario@example.com\",\"location\":\"Milano, Italy\",\"locale\":\"it_IT\"}";

        /// <summary>
        /// Counts the stored location records whose user field equals the given id. Comparing
        /// counts before and after a step isolates that step's fixes from records left by other
        /// tests.
        /// </summary>
        static int Fixes(string user) => Stored("locations").Count(l => l.Value["user"].ToString() == user);

        [Fact]
        public void InviteAFriendHandsTheStoreLinkToTheCheckedContacts()
        {
            Register("anna@example.com", Contacts);
            // The picker lists every contact, including the one that is never checked.
            var picker = Do("tap homePageModuelBtnInviteFriend");
            Assert.Contains("TextView #txtClientCardName \"Dario Blu\"", picker);
            // Row finds the row index of the named entry in the given list on that screen text, so
            // taps don't depend on the list's order.
            Do("item listview " + Row(picker, "listview", "Bruno Verdi"));
            var screen = Do("item listview " + Row(picker, "listview", "Carla Neri"));
            Assert.Contains("CheckBox #checkBoxContact [x]", screen);

            // Confirming builds one intent per channel: the SMS goes to the checked contact with a
            // phone number, the email to the checked contact with an address, and both carry the
            // store link.
            screen = Do("button OK");
            const string link = "https://play.google.com/store/apps/details?id=com.talrafen.app";
            Assert.Matches("SENDTO data=smsto:\\+39 333 1112222, sms_body=I installed TalraFen!.*" + Regex.Escape(link), screen);
            Assert.Matches("SEND type=plain/text android.intent.extra.EMAIL=\\[carla@example.com,\\].*" + Regex.Escape(link), screen);
        }

        [Fact]
        public void FacebookLoginOpensTheRegistrationWithTheUsersProfile()
        {
            // The profile argument lets the login complete with that user's data.
            Start(true, FacebookUser);
            Do("tap loginWithFacebook");
            var screen = Do("button OK");
            Assert.Contains("== LanguageSetupActivity ==", screen);
            Assert.Contains("EditText #setupNameTxt \"Mario Rossi\"", screen);
            Assert.Contains("EditText #setupEmailTxt \"mario@example.com\"", screen);
            Assert.Contains("EditText #setupAddressTxt \"Milano, Italy\"", screen);
            Assert.Contains("CheckBox #settingsSexCheckBoxM [x]", screen);
            // The profile picture is saved for the chat, on a thread of its own.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(Home, "profileImage.jpg")), 10000));
        }

        [Fact]
        public void ACancelledFacebookLoginStaysOnTheLoginScreen()
        {
            // With no profile supplied, the login yields nothing; the app must stay on the login
            // screen without raising a dialog.
            Start(true);
            Do("tap loginWithFacebook");
            var screen = Do("button OK");
            Assert.Contains("== LoginActivity ==", screen);
            Assert.DoesNotContain("[dialog]", screen);
        }

        [Fact]
        public void APushBecomesANotificationWhoseTapOpensItsEntryAndPostsTheReceipt()
        {
            Register("anna@example.com");
            // The registration id the device got for pushes is saved on the server's user record.
            string regId = Stored("users")[UserId]["regId"].ToString();
            Assert.StartsWith("APA91b", regId);

            // Prefixing the process id gives a notification id unique to this run, e.g. process
            // 4321 gives "94321".
            string id = "9" + Environment.ProcessId;
            var screen = Do("push type=newsNotification entryId=102 notificationId=" + id + " message=A new terrace is open");
            Assert.Contains("[notification] TalraFen: A new terrace is open", screen);
            // Receiving the push must not post a receipt; the server records it only when the
            // notification is tapped.
            Assert.False(Stored("notifications").ContainsKey(id));

            // The notification appears as a button named by its title; tapping it opens the entry
            // and clears the notification.
            screen = Do("button TalraFen");
            Assert.Contains("== NewsModuleSubcategoryActivity ==", screen);
            Assert.Contains("TextView #newsitemTitle \"New terrace\"", screen);
            Assert.DoesNotContain("[notification]", screen);
            // The receipt posted on tap sets dateRead on the server's record for this id.
            Assert.NotNull(Stored("notifications")[id]?["dateRead"]);
        }

        [Fact]
        public void SplashOpensTheTargetOfEachNotificationTypeAndNothingForAnUnknownOne()
        {
            Register("anna@example.com");
            var targets = new Dictionary<string, string>
            {
                ["productNotification entryId=121"] = "CatalogModuleSubcategoryActivity",
                ["eventNotification entryId=111"] = "EventsModuleSubcategoryActivity",
                ["orderCatalogProduct entryId=131"] = "OrderCatalogModuleSubcategoryActivity",
                ["photoProductNotification entryId=142 moduleId=8"] = "PhotoGaleryModuleActivity",
                ["homePageNotification moduleId=2"] = "PageModuleActivity",
                ["newHomePageModuleNotification moduleId=1"] = "HomePageModuelActivity",
                ["contactNotification moduleId=5"] = "ContactModuleActivity",
                ["catalogSimpleNotification moduleId=6"] = "CatalogModuleActivity",
                ["newsModuleNotification moduleId=3"] = "NewsModuleActivity",
                ["eventsModuleNotification moduleId=4"] = "EventsModuleActivity",
                ["photoModuleNotification moduleId=8"] = "PhotoGaleryModuleActivity",
                ["orderCatalogModuleNotification moduleId=7"] = "OrderCatalogModuleActivity",
            };
            // Each key is a type followed by its extra fields, e.g. "productNotification
            // entryId=121" becomes "push type=productNotification entryId=121 message=Hello".
            // Tapping that notification must open the mapped activity.
            foreach (var target in targets)
            {
                Do("push type=" + target.Key + " message=Hello");
                Assert.Contains("== " + target.Value + " ==", Do("button TalraFen"));
            }
            // Splash starts nothing for a type it doesn't know.
            Do("push type=unknownNotification message=Hello");
            Assert.Contains("== SplashActivity ==", Do("button TalraFen"));
        }

        [Fact]
        public void AContentUpdateIsStagedWithItsPicturesAndShowsAtTheNextStart()
        {
            Register("agent@talrafen.example");
            // The update counter is read before the agent saves, so the test can check that the
            // next start advances it.
            int before = int.Parse(File.ReadAllText(Path.Combine(Home, "updateId.txt")));

            // The sales agent saves a news item with a picture through the content loader.
            string title = "Autumn menu " + Environment.ProcessId;
            // A seed picture is sent base64-encoded under images key "0", the shape the content
            // loader reads.
            var picture = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "seed", "images", "69", "a.png")));
            var body = "{\"moduleType\":\"3\",\"title\":\"" + title + "\",\"subtitle\":\"New\",\"description\":\"Six new dishes.\",\"images\":{\"0\":{\"data\":\"" + picture + "\"}}}";
            // The content is saved for this user, with the PIN in a header.
            var request = new HttpRequestMessage(HttpMethod.Post, ServerHost.Url(Server) + "/api/content-loader/content/save/" + UserId) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
            request.Headers.Add("Pin", "1234");
            var saved = JsonNode.Parse(new HttpClient().Send(request).Content.ReadAsStream());
            // The server names the stored picture; that name locates the downloaded copy on the
            // device.
            string picName = saved["images"][0]["name"].ToString();

            // The restart fetches the update but only stages it: the news item isn't in
            // jsonData.txt yet, while its picture already sits under UpdateImages.
            var screen = Start(false);
            Assert.Contains("[notification] TalraFen: New contents have arrived", screen);
            Assert.DoesNotContain(title, File.ReadAllText(Path.Combine(Home, "jsonData.txt")));
            Assert.True(File.Exists(Path.Combine(Home, "UpdateImages", "News", picName)));
            string after = File.ReadAllText(Path.Combine(Home, "updateId.txt"));
            Assert.True(int.Parse(after) > before);
            // The device's new update id must equal the lastUpdate the server recorded for the
            // user.
            Assert.Equal(after, Stored("users")[UserId]["lastUpdate"].ToString());

            // Tapping the notification applies the staged update: the title shows in the news list
            // and the picture has moved to Images.
            Do("button TalraFen");
            screen = Do("tap homePageModuelBtn2");
            Assert.Contains("TextView #txtNewsTitle \"" + title + "\"", screen);
            Assert.True(File.Exists(Path.Combine(Home, "Images", "News", picName)));

            // The same updates don't come back at the next start.
            Assert.DoesNotContain("[notification]", Start(false));
            Assert.Equal(after, File.ReadAllText(Path.Combine(Home, "updateId.txt")));
        }

        [Fact]
        public void GeoMarketingSendsTheDevicesFixWhileTheUserAllowsIt()
        {
            FillRegistration("anna@example.com", "location=45.07,7.68");
            Do("tap settingsGeoMarketingCheckBox");
            Do("tap languageBtnOk");
            // Last stored fix for this user, i.e. the one sent when the settings were saved with
            // geo-marketing on.
            var fix = Stored("locations").Last(l => l.Value["user"].ToString() == UserId).Value;
            Assert.Equal(45.07, (double)fix["lat"]);
            Assert.Equal(7.68, (double)fix["lng"]);
            Assert.Equal("en", fix["lang"].ToString());
        }

        [Fact]
        public void BootStartsGeoMarketingOnlyWhileTheUserAllowsIt()
        {
            FillRegistration("anna@example.com", "location=45.07,7.68");
            Do("tap settingsGeoMarketingCheckBox");
            Do("tap languageBtnOk");
            string user = UserId;
            int fixes = Fixes(user);
            // A boot opens no activity but still sends exactly one fix while the setting is on.
            Assert.Contains("== (no activity) ==", Do("boot"));
            Assert.Equal(fixes + 1, Fixes(user));

            // The user turns it off in the settings: the service stops, and neither a start nor a boot sends a fix.
            Start(false, "location=45.07,7.68");
            // Reaching the settings: news module, side menu, then the Settings row, where the
            // checkbox turns geo-marketing off.
            Do("tap homePageModuelBtn2");
            var menu = Do("tap btnMenu");
            Do("item listMenu " + Row(menu, "listMenu", "Settings"));
            Do("tap settingsGeoMarketingCheckBox");
            Do("tap languageBtnOk");
            // Recounting after saving means only the following start and boot are measured;
            // neither may add a fix.
            fixes = Fixes(user);
            Start(false, "location=45.07,7.68");
            Do("boot");
            Assert.Equal(fixes, Fixes(user));
        }
    }
}
