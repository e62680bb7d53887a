/*
 * Tests the content loader that only the agent account sees. The checks use the screen dumps from
 * Do, the loader's saved state read through Utils, and the test server's JSON API. The helpers
 * chain: OpenSideMenu opens the news screen's menu, EnterLoader picks the loader entry and submits
 * a client and PIN, and AddContent fills and saves a content with two pictures. The pick setting
 * makes the photo button take the files that Picture copies into a temporary folder. Tests that
 * upload first read the server's News module and post that copy back in finally, so their uploads
 * do not carry over to other tests.
 */
using System.Net.Http;
using System.Text.Json.Nodes;
using Server;
using Xunit;

namespace TalraFen.Tests
{
    /// <summary>
    /// The content loader of a sales agent: the side menu's "content" entry, the PIN popup, the loader's module
    /// pages, adding and editing content with pictures, and uploading it to the server.
    /// </summary>
    public class ContentLoaderTests : AppTest
    {
        /// <summary>
        /// The only account whose side menu the tests expect to list the loader.
        /// </summary>
        const string AgentEmail = "agent@talrafen.example";

        /// <summary>The pick setting naming two pictures.</summary>
        static string Pick => "pick=" + Picture("shop.png") + "," + Picture("garden.png");

        /// <summary>A picture in the device's folder (a seed image), its path.</summary>
        static string Picture(string name)
        {
            // The process id in the folder name keeps concurrent test runs apart, and
            // CreateDirectory does nothing when the folder already exists.
            string dir = Path.Combine(Path.GetTempPath(), "talrafen-tests-" + Environment.ProcessId + "-pictures");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            // shop.png is copied from seed a.png and any other name from b.png. Overwriting
            // returns the same path each time, so a test can call Picture again to get the
            // expected local name.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "seed", "images", "69", name == "shop.png" ? "a.png" : "b.png"), path, true);
            return path;
        }

        /// <summary>The side menu of the news screen.</summary>
        static string OpenSideMenu()
        {
            Do("tap homePageModuelBtn2");
            return Do("tap btnMenu");
        }

        /// <summary>From the side menu, the PIN popup for this client and PIN, confirmed.</summary>
        static string EnterLoader(string client, string pin)
        {
            var menu = OpenSideMenu();
            // Row finds the index of the Content Loader row in the menu's dump.
            Do("item listMenu " + Row(menu, "listMenu", "Content Loader"));
            Do("type nameClient " + client);
            Do("type pinSh " + pin);
            // The returned screen is the loader, or the popup again when the PIN is refused.
            return Do("tap btnOk");
        }

        /// <summary>A new content of the current page, with a title and both pictures, saved.</summary>
        static string AddContent(string title)
        {
            Do("tap btnAddNew");
            Do("type txtTitleAdd " + title);
            Do("type txtSubtitle New dishes");
            Do("type txtDescAdd Six new dishes from April.");
            Do("tap btnAddPhoto");
            Do("tap btnAddPhoto");
            return Do("tap btnSaveAdd");
        }

        /// <summary>
        /// Blocks on .Result for a GET against the test server and parses the body as JSON.
        /// </summary>
        static JsonNode Get(string path) =>
            JsonNode.Parse(new HttpClient().GetStringAsync(ServerHost.Url(Server) + path).Result);

        [Fact]
        public void TheSalesAgentSeesContentInTheSideMenuAndOthersDoNot()
        {
            Register(AgentEmail);
            Assert.Contains("\"Content Loader\"", OpenSideMenu());

            // Registering again switches to a different new user within the same test.
            Register("guest@talrafen.example");
            var menu = OpenSideMenu();
            Assert.Contains("\"Settings\"", menu);
            Assert.DoesNotContain("Content Loader", menu);
        }

        [Fact]
        public void ThePinPopupRefusesAWrongPinAndOpensTheLoaderForTheClient()
        {
            Register(AgentEmail);
            // A wrong PIN keeps the popup open and only changes the field's hint. The right PIN
            // typed into the same popup opens the loader and stores the client.
            var screen = EnterLoader("Bar Roma", "9999");
            Assert.Contains("EditText #pinSh hint:\"Wrong PIN\"", screen);
            Assert.DoesNotContain("ContentLoaderActivity", screen);

            Do("type pinSh 1234");
            screen = Do("tap btnOk");
            Assert.Contains("== ContentLoaderActivity ==", screen);
            Assert.Contains("#txtTitleTopBar \"Bar Roma\"", screen);
            Assert.Equal(new[] { "Bar Roma" }, Utils.LoadClientModules4Loader().Select(c => c.Clientname));
        }

        [Fact]
        public void TheLoaderPagesThroughTheModulesTheServerMakesAvailable()
        {
            Register(AgentEmail);
            var screen = EnterLoader("Bar Roma", "1234");
            // The saved module list is a JSON object whose values are module names. Its count sets
            // the number of pages, so the test fixes only the first two names.
            var modules = JsonNode.Parse(File.ReadAllText(Path.Combine(Home, "contentLoaderModules.txt"))).AsObject().Select(m => m.Value.ToString()).ToList();
            Assert.Equal(new[] { "News", "Events" }, modules.Take(2));
            Assert.Contains("ViewPager #viewpager page 0/" + modules.Count, screen);
            Assert.Contains("#txtTitle \"News\"", screen);

            // On the last page the next title is empty and the list has no rows, and the screen
            // must not report a crash.
            screen = Do("page viewpager " + (modules.Count - 1));
            Assert.Contains("#txtTitle \"" + modules.Last() + "\"", screen);
            Assert.Contains("#txtNextTitle \"\"", screen);
            Assert.Contains("ListView #list rows: 0", screen);
            Assert.DoesNotContain("[crash]", screen);
        }

        [Fact]
        public void AddingAndEditingContentKeepsItForTheClientToSend()
        {
            Register(AgentEmail, Pick);
            EnterLoader("Bar Roma", "1234");
            Do("tap btnAddNew");
            Do("type txtTitleAdd Spring menu");
            Do("tap btnAddPhoto");
            var screen = Do("tap btnAddPhoto");
            Assert.Contains("#imgCenterContentAdd (image)", screen);
            // Deleting the left image drops the first picked picture and empties the center slot,
            // leaving only garden.png.
            screen = Do("tap btnDeleteImgLeftContentAdd");
            Assert.DoesNotContain("#imgCenterContentAdd", screen);
            screen = Do("tap btnSaveAdd");
            Assert.Contains("#txtRecordTitle \"Spring menu\"", screen);
            Assert.Contains("#txtRecordStatus \"To send\"", screen);

            // Opening row 0 edits the existing content, so saving keeps one row with the new
            // title.
            screen = Do("item list 0");
            Assert.Contains("#txtTitleAdd \"Spring menu\"", screen);
            Do("type txtTitleAdd Summer menu");
            Do("type txtSubtitle Cold dishes");
            screen = Do("tap btnSaveAdd");
            Assert.Contains("ListView #list rows: 1", screen);
            Assert.Contains("#txtRecordTitle \"Summer menu\"", screen);

            var content = Assert.Single(Utils.LoadClientModules4Loader().Single(c => c.Clientname == "Bar Roma").Modules);
            // Module id 3 is the News module that the server's module list identifies as "3".
            Assert.Equal(("News", 3, "Summer menu", "Cold dishes", "To send"), (content.ModuleType, content.ModuleID, content.Title, content.Subtitle, content.Status));
            Assert.Equal(new[] { Picture("garden.png") }, content.Pictures.Select(p => p.LocalName));
        }

        [Fact]
        public void SendingUploadsEachContentWithItsPicturesAndShowsItSent()
        {
            // A copy of the server's News module taken before the test; finally posts it back.
            var news = Get("/api/client/69/modules")["client_modules"].AsArray().First(m => m["id"].ToString() == "3");
            try
            {
                Register(AgentEmail, Pick);
                EnterLoader("Bar Roma", "1234");
                // The quotes in the title check that the text reaches the server unchanged.
                AddContent("The \"Spring\" menu");
                var screen = Do("tap btnSend");
                Assert.Contains("#txtRecordStatus \"Sent\"", screen);

                var content = Utils.LoadClientModules4Loader().Single(c => c.Clientname == "Bar Roma").Modules.Single();
                Assert.Equal("Sent", content.Status);
                // The server item is found by IdSend, the id the app stored after the upload,
                // under the English news list.
                var item = Get("/api/client/69/modules")["client_modules"].AsArray().First(m => m["id"].ToString() == "3")["fields_content"]["en"]["news"]
                    .AsArray().Single(i => i["id"].ToString() == content.IdSend);
                Assert.Equal(("The \"Spring\" menu", "New dishes", "Six new dishes from April."), (item["title"].ToString(), item["bodyTitle"].ToString(), item["bodyText"].ToString()));
                // Each picture is stored under the name the app gave it, and the app keeps the server's ids.
                Assert.Equal(content.Pictures.Select(p => (p.Id, p.ServerName)), item["images"].AsArray().Select(i => (i["id"].ToString(), i["name"].ToString())));
                // The two pictures get distinct server names, and each stored file's bytes must
                // match its local source.
                Assert.Equal(2, content.Pictures.Select(p => p.ServerName).Distinct().Count());
                foreach (var picture in content.Pictures)
                    Assert.Equal(File.ReadAllBytes(picture.LocalName), File.ReadAllBytes(Path.Combine(Home, "server", "images", "69", "content", picture.ServerName)));
            }
            finally
            {
                // Posts the saved copy back so the server's News module is restored even when an
                // assertion fails.
                new HttpClient().PostAsync(ServerHost.Url(Server) + "/api/client/69/modules/3", new StringContent(news.ToJsonString())).Result.EnsureSuccessStatusCode();
            }
        }

        [Fact]
        public void ATapOpensTheRowsOwnContentWhateverTheMonthOrder()
        {
            Register(AgentEmail);
            // Contents saved in an earlier session: the later month first.
            Utils.clients = new List<ClientModules> { new ClientModules { Clientname = "Bar Roma" } };
            Utils.clients[0].Modules.Add(new ContentLoadModule { ModuleType = "News", ModuleID = 3, Title = "Christmas menu", Status = "To send", Date = new DateTime(2025, 12, 1) });
            Utils.clients[0].Modules.Add(new ContentLoadModule { ModuleType = "News", ModuleID = 3, Title = "New year menu", Status = "To send", Date = new DateTime(2025, 1, 2) });
            Utils.SaveClientModules4Loader(null);

            var screen = EnterLoader("Bar Roma", "1234");
            // The list shows the entry with the earlier Date first, which is the reverse of the
            // saved order. Each tap must open that row's own content, not the saved list's entry
            // at the same index.
            Assert.Equal(0, Row(screen, "list", "New year menu"));
            Assert.Contains("#txtTitleAdd \"New year menu\"", Do("item list 0"));
            Do("back");
            Assert.Contains("#txtTitleAdd \"Christmas menu\"", Do("item list 1"));
        }

        [Fact]
        public void SendingAgainReplacesAnEditedContentAndSaysWhenNothingIsLeftToSend()
        {
            var news = Get("/api/client/69/modules")["client_modules"].AsArray().First(m => m["id"].ToString() == "3");
            try
            {
                Register(AgentEmail, Pick);
                var screen = EnterLoader("Caffe Nord", "1234");
                // Sending with no contents shows a message; sending again after everything went
                // out shows a different one.
                Assert.Contains("No content to send!", Do("tap btnSend"));
                Do("button OK");

                AddContent("Spring menu");
                Do("tap btnSend");
                Assert.Contains("All content was send!", Do("tap btnSend"));
                Do("button OK");

                // Editing a sent content turns it back to To send. Sending again replaces the
                // server item: the IdSend item carries the new title, and no item keeps the old
                // one.
                Do("item list 0");
                Do("type txtTitleAdd Summer menu");
                Assert.Contains("#txtRecordStatus \"To send\"", Do("tap btnSaveAdd"));
                Assert.Contains("#txtRecordStatus \"Sent\"", Do("tap btnSend"));
                var content = Utils.LoadClientModules4Loader().Single(c => c.Clientname == "Caffe Nord").Modules.Single();
                var items = Get("/api/client/69/modules")["client_modules"].AsArray().First(m => m["id"].ToString() == "3")["fields_content"]["en"]["news"].AsArray();
                Assert.Equal("Summer menu", items.Single(i => i["id"].ToString() == content.IdSend)["title"].ToString());
                Assert.DoesNotContain(items, i => i["title"].ToString() == "Spring menu");
            }
            finally
            {
                new HttpClient().PostAsync(ServerHost.Url(Server) + "/api/client/69/modules/3", new StringContent(news.ToJsonString())).Result.EnsureSuccessStatusCode();
            }
        }
    }
}
