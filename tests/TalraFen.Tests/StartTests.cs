/*
 * Drives the app through the shared AppTest helpers and checks the results. Start runs the app,
 * either fresh or over the files a previous run left under Home. Register gets the app to a
 * registered user. Do sends one text command, such as "tap", "type", "item", "button" or "start",
 * and returns a dump of the current screen. The assertions search that dump for activity headers,
 * view ids, texts, hints and toasts, then cross-check the files saved under Home and the server
 * records returned by Stored.
 */
using System.Reflection;
using System.Text.Json.Nodes;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using Xunit;

namespace TalraFen.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FirstStartFetchesTheClientAndOpensLogin()
        {
            // A fresh start must save the client settings but no language, because the user has
            // not chosen one yet.
            var screen = Start(fresh: true);
            Assert.Contains("== LoginActivity ==", screen);
            Assert.Contains("\"shortName\":\"it\"", File.ReadAllText(Path.Combine(Home, "clientJsonSettings.txt")));
            Assert.False(File.Exists(Path.Combine(Home, "language.txt")));
            // The modules and their images came with it; the login opens in the first language of the settings.
            Assert.Contains("\"client_modules\"", File.ReadAllText(Path.Combine(Home, "jsonData.txt")));
            Assert.True(File.Exists(Path.Combine(Home, "Images", "HomePage", "a.png")));
            // Host.Top is the activity now showing, so this reads the extra the login screen was
            // started with.
            Assert.Equal("en", Host.Top.Intent.GetStringExtra("currentLanguage"));

            // A picture the server lacks is left out: the start goes on and fetches the others.
            File.Delete(Path.Combine(Home, "server", "images", "69", "c.png"));
            File.Delete(Path.Combine(Home, "jsonData.txt"));
            Directory.Delete(Path.Combine(Home, "Images"), true);
            Assert.Contains("== LoginActivity ==", Start(fresh: false));
            Assert.True(File.Exists(Path.Combine(Home, "Images", "PhotoGallery", "b.png")));
            // c.png is gone while b.png arrived, which shows one failed picture is skipped rather
            // than ending the fetch.
            Assert.False(File.Exists(Path.Combine(Home, "Images", "News", "c.png")));
        }

        [Fact]
        public void RegistrationWithALanguageSavesTheUserAndOpensTheFirstModule()
        {
            // The extra argument sets the device id that must come back as the stored user's imei.
            Start(fresh: true, "android_id=00000000000004a2");
            var screen = Do("tap regNortaLixLayout");
            Assert.Contains("TextView #loginFb \"Register with TalraFen\"", screen);
            Assert.Contains("CheckBox #settingsSexCheckBoxF [ ] \"Female\"", screen);
            // The invite button does not appear while registering; the settings screen of a
            // registered user shows it.
            Assert.DoesNotContain("#languageBtnInvite", screen);
            // Choosing spinner item 1 relabels the form in Italian at once, before anything is
            // saved.
            Assert.Contains("TextView #setupNameLabel \"Nome e cognome\"", Do("item setupLangSpinner 1"));
            Do("type setupNameTxt Lucia Bianchi");
            Do("type setupEmailTxt lucia.4a2@example.com");
            Do("tap settingsSexCheckBoxF");
            Do("tap settingsPrivacyCheckBox");
            screen = Do("tap languageBtnOk");

            // BENVENUTI instead of WELCOME shows the first module opened in the language picked on
            // the form.
            Assert.Contains("== HomePageModuelActivity ==", screen);
            Assert.Contains("\"BENVENUTI\"", screen);
            Assert.Equal("it", File.ReadAllText(Path.Combine(Home, "language.txt")));
            var user = Stored("users", "email", "lucia.4a2@example.com");
            // The local user id must be the id the server gave the record for this email.
            Assert.Equal(user["id"].ToString(), File.ReadAllText(Path.Combine(Home, "userid.txt")));
            Assert.Equal("00000000000004a2", user["imei"].ToString());
            var saved = JsonNode.Parse(File.ReadAllText(Path.Combine(Home, "userInfoJson.txt")));
            Assert.Equal("Lucia Bianchi", saved["name"].ToString());
            Assert.Equal("female", saved["gender"].ToString());
            // salesAgent is saved as the text "false" for this address.
            Assert.Equal("false", saved["salesAgent"].ToString());
        }

        [Fact]
        public void NextStartOpensTheFirstModuleAndUpdatesTheRequests()
        {
            // The same device id is passed again so that the restart matches the registered
            // device.
            Register("next.4a3@example.com", "android_id=00000000000004a3");
            var screen = Start(fresh: false, "android_id=00000000000004a3");
            Assert.Contains("== HomePageModuelActivity ==", screen);
            Assert.Contains("\"WELCOME\"", screen);
            // The requests and reports came in the background: their module opens from the menu.
            Do("tap homePageModuelBtn2");
            Do("tap btnMenu");
            screen = Do("button Requests");
            Assert.Contains("== RequestModuleActivity ==", screen);
            // A toast here would mean the module showed a message instead of the requests fetched
            // in the background.
            Assert.DoesNotContain("[toast]", screen);
        }

        [Fact]
        public void NextStartOpensTheFirstModuleWhateverItsType()
        {
            Register("first.4a4@example.com", "android_id=00000000000004a4");
            var path = Path.Combine(Home, "jsonData.txt");
            var screens = new Dictionary<string, string>
            {
                ["page"] = "PageModuleActivity", ["news"] = "NewsModuleActivity", ["events"] = "EventsModuleActivity",
                ["contact"] = "ContactModuleActivity", ["simple-catalog"] = "CatalogCategoryListActivity",
                ["order-catalog"] = "OrderCatalogModuleActivity", ["photos"] = "PhotoGaleryModuleActivity",
                ["request-report"] = "RequestModuleActivity"
            };
            // On each pass, a module of the listed type is moved to the front of client_modules in
            // the cached data before a restart. For example, moving the "contact" module first
            // must open ContactModuleActivity with that module's id. The file is re-read on each
            // pass, so earlier reorderings stay and only the front entry changes.
            foreach (var (type, screenName) in screens)
            {
                var data = JsonNode.Parse(File.ReadAllText(path));
                var modules = data["client_modules"].AsArray();
                // First throws when no module has the type, so the cached data must hold all eight
                // types.
                var first = modules.First(m => m["type"].ToString() == type);
                modules.Remove(first);
                modules.Insert(0, first);
                File.WriteAllText(path, data.ToJsonString());
                Assert.Contains("== " + screenName + " ==", Start(fresh: false, "android_id=00000000000004a4"));
                // With a default of 0, a missing moduleId extra fails the check unless the module
                // id is itself 0.
                Assert.Equal(first["id"].GetValue<int>(), Host.Top.Intent.GetIntExtra("moduleId", 0));
            }
        }

        [Fact]
        public void MenusOpenTheModulesAndTheSettingsChangeTheLanguage()
        {
            Register("menus.4a5@example.com");
            Do("tap homePageModuelBtn2");
            // The bottom bar: the first five modules after the home page.
            var screen = Do("button Events");
            Assert.Contains("== EventsModuleActivity ==", screen);
            // Events is reached from the bottom bar and must carry moduleId 4.
            Assert.Equal(4, Host.Top.Intent.GetIntExtra("moduleId", 0));
            // The side menu: the rest, invite, the home page and the settings.
            screen = Do("tap topbar_menu_button");
            Assert.Contains("TextView #txtName \"Invite a friend\"", screen);
            // An ordinary registration gets no Content Loader entry in the side menu.
            Assert.DoesNotContain("\"Content Loader\"", screen);
            screen = Do("button Gallery");
            Assert.Contains("== PhotoGaleryModuleActivity ==", screen);
            Assert.Equal(8, Host.Top.Intent.GetIntExtra("moduleId", 0));
            Do("tap btnMenu");
            screen = Do("button Settings");
            Assert.Contains("TextView #topBarTxtTitle \"Settings\"", screen);
            // The settings form opens filled with the registered user's name.
            Assert.Contains("EditText #setupNameTxt \"Anna Rossi\"", screen);

            // Picking Italian and saving reopens the home page in Italian, relabels the modules,
            // and updates lang on the server record.
            Do("item setupLangSpinner 1");
            screen = Do("tap languageBtnOk");
            Assert.Contains("\"BENVENUTI\"", screen);
            Assert.Contains("TextView #txtTitle \"Notizie\"", Do("tap homePageModuelBtn2"));
            Assert.Equal("it", Stored("users", "email", "menus.4a5@example.com")["lang"].ToString());
        }

        [Fact]
        public void HomePageShowsItsTextsColoursImageAndButtons()
        {
            // Register hands back the dump of the screen it ends on, here the home page.
            var screen = Register("home.4a6@example.com");
            Assert.Contains("ImageView #homePageModuelImg1 (image)", screen);
            Assert.Contains("TextView #homePageModuelTVTitle1 \"WELCOME\"", screen);
            Assert.Contains("TextView #homePageModuelTVBottomTitle2 \"EVERY DAY\"", screen);
            // Colours are checked on the real views, because the dump shows only ids and texts.
            // ParseColor turns the hex string into the int that CurrentTextColor returns.
            Assert.Equal(Color.ParseColor("#ffcc00"), ((TextView)Host.FindView("homePageModuelTVTitle2")).CurrentTextColor);
            Assert.Equal(Color.ParseColor("#ffffff"), ((TextView)Host.FindView("homePageModuelTVBottomTitle1")).CurrentTextColor);
            // A line break plus deeper indent in the dump means the TextView is a child of the
            // layout above it.
            Assert.Contains("RelativeLayout #homePageModuelBtn5\n      TextView \"CATALOG\"", screen);
            Assert.Contains("RelativeLayout #homePageModuelBtnInviteFriend", screen);

            screen = Do("tap homePageModuelBtn4");
            Assert.Contains("== ContactModuleActivity ==", screen);
            Assert.Equal(5, Host.Top.Intent.GetIntExtra("moduleId", 0));
        }

        [Fact]
        public void PageModuleShowsThePageAndItsImages()
        {
            Register("page.4a7@example.com");
            var screen = Do("tap homePageModuelBtn1");
            Assert.Contains("== PageModuleActivity ==", screen);
            Assert.Contains("TextView #pageModuleTitle \"About us\"", screen);
            Assert.Contains("TextView #pageModuleSubtitle \"Who we are\"", screen);
            Assert.Contains("TextView #txtTitle \"Our story\"", screen);
            // The escaped \n is a line break inside the text, written out as two characters. Real
            // line breaks in the dump separate views.
            Assert.Contains("TextView #pageModuleContentText \"A family shop since 1980.\\nOpen every day.\"", screen);
            // The image sits one level inside the content layout.
            Assert.Contains("LinearLayout #pageModuleContentLayout\n    ImageView (image)", screen);
        }

        [Fact]
        public void CustomLabelsNameTheOrderFields()
        {
            Register("labels.4a8@example.com");
            // The custom labels saved at registration include the oco_item key; the basket headers
            // below show those labels.
            Assert.Contains("\"oco_item\"", File.ReadAllText(Path.Combine(Home, "clientLabels.txt")));
            Do("tap homePageModuelBtn1");
            Do("tap btnMenu");
            Do("button Order");
            // The basket is reached from the order module, which is opened from the side menu.
            var screen = Do("tap catalogBasket");
            Assert.Contains("TextView #oder_catalog_label_value \"Item\"", screen);
            Assert.Contains("TextView #oder_catalog_price_value \"Price\"", screen);
            Assert.Contains("TextView #order_catalog_quantity_value \"Qty\"", screen);
        }

        [Fact]
        public void SettingsModuleStartedByTheHostReadsTheLanguages()
        {
            Register("settings.4a9@example.com");
            // The start command opens the activity directly rather than through a menu.
            var screen = Do("start SettingsModuleActivity");
            Assert.Contains("== SettingsModuleActivity ==", screen);
            Assert.DoesNotContain("[crash]", screen);
            // Reflection reads the private instance field languagesList of the top activity. If
            // the field is renamed, GetField returns null and the test fails with an exception
            // rather than an assertion.
            var languages = (System.Collections.IList)Host.Top.GetType().GetField("languagesList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Host.Top);
            // The languages must be read as Language objects in this order, English then Italiano.
            Assert.Equal(new[] { "English", "Italiano" }, languages.Cast<Language>().Select(l => l.Name));
        }

        [Fact]
        public void RegistrationStopsAtTheFirstMissingDetail()
        {
            Start(fresh: true, "android_id=00000000000004aa");
            Do("tap regNortaLixLayout");
            // Each tap on OK stops at the first bad field and shows the problem as that field's
            // hint.
            Assert.Contains("EditText #setupNameTxt hint:\"Name required\"", Do("tap languageBtnOk"));
            Do("type setupNameTxt No Mail");
            Do("type setupEmailTxt not-an-email");
            // Once a name is filled in, the invalid email is the next field to be rejected.
            Assert.Contains("EditText #setupEmailTxt hint:\"Invalid email\"", Do("tap languageBtnOk"));
            Do("type setupEmailTxt nomail.4aa@example.com");
            var screen = Do("tap languageBtnOk");
            // With name and email valid, the unchecked privacy box is the last check. The form
            // stays open and no user id or language file is written.
            Assert.Contains("[toast] Please accept the privacy policy", screen);
            Assert.Contains("== LanguageSetupActivity ==", screen);
            Assert.False(File.Exists(Path.Combine(Home, "userid.txt")));
            Assert.False(File.Exists(Path.Combine(Home, "language.txt")));
        }

        [Fact]
        public void SettingsUpdateTheRegisteredUserAndASalesAgentGetsTheContentLoader()
        {
            // Unlike the other registrations, this address leads to a side menu with Content
            // Loader; the address is the only difference in how this test registers.
            Register("agent@talrafen.example");
            string id = File.ReadAllText(Path.Combine(Home, "userid.txt"));
            Do("tap homePageModuelBtn1");
            var screen = Do("tap btnMenu");
            Assert.Contains("TextView #txtName \"Content Loader\"", screen);
            screen = Do("button Settings");
            Assert.Contains("Button #languageBtnInvite \"Invite a friend\"", screen);
            // A registered user's settings offer the invite button and no longer show the register
            // label.
            Assert.DoesNotContain("#loginFb", screen);
            Do("type setupMobileTxt 3339876543");
            Do("tap languageBtnOk");
            // The user id does not change after saving, and the server record gains the new mobile
            // number. This shows the settings update the existing user rather than registering a
            // new one.
            Assert.Equal(id, File.ReadAllText(Path.Combine(Home, "userid.txt")));
            var user = Stored("users", "email", "agent@talrafen.example");
            Assert.Equal(id, user["id"].ToString());
            Assert.Equal("3339876543", user["mobileNumber"].ToString());
        }
    }
}
