/*
 * Tests requests and reports: the paged list filtered by language, a new report with a picture,
 * new requests from a news item and from the contact page, the chat with answers, pictures and
 * deletion, hiding a conversation, and the map. Helpers post straight to the server's
 * request-report API to seed requests and answers. Start(false) then restarts the app so it
 * fetches them. Rows reads the "rows: N" count from the screen text so the tests can check how
 * many rows a list shows.
 */
using System.Text;
using System.Text.Json.Nodes;
using Server;
using Xunit;

namespace TalraFen.Tests
{
    /// <summary>Requests and reports: the lists, a new report, a new request from a content, the chat, the map.</summary>
    public class RequestReportTests : AppTest
    {
        /// <summary>
        /// The same seed file serves as the gallery pick and the camera shot, and is compared byte
        /// for byte with the uploaded copy.
        /// </summary>
        static readonly string Picture = Path.Combine(AppContext.BaseDirectory, "seed", "images", "69", "a.png");

        /// <summary>From the first module (the home page): News, then Requests in its side menu.</summary>
        static string OpenRequests()
        {
            Do("tap homePageModuelBtn2");
            Do("tap btnMenu");
            return Do("item listMenu 2");
        }

        /// <summary>
        /// Blocks on Result for a synchronous POST, then parses the reply; AsObject throws if the
        /// reply isn't a JSON object.
        /// </summary>
        static JsonObject Post(string path, string json)
        {
            using var http = new HttpClient();
            var reply = http.PostAsync(ServerHost.Url(Server) + path, new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return JsonNode.Parse(reply.Content.ReadAsStringAsync().Result).AsObject();
        }

        /// <summary>
        /// Seeds a request about news content 101 in module 3 for the given user and language, and
        /// returns the id the server assigns.
        /// </summary>
        static string NewRequest(string user, string title, string lang = "en") =>
            Post("/api/request-report/new/" + user, "{\"type\":\"request\",\"module\":\"3\",\"contentId\":\"101\",\"title\":\"" + title + "\",\"description\":\"About " + title + "\",\"lang\":\"" + lang + "\"}")["id"].ToString();

        /// <summary>
        /// Takes the first line containing "#list rows: " and parses what follows, e.g. "ListView
        /// #RequestListView rows: 10" gives 10.
        /// </summary>
        static int Rows(string screen, string list) =>
            int.Parse(screen.Split('\n').First(l => l.Contains("#" + list + " rows: ")).Split("rows: ")[1]);

        /// <summary>
        /// Row 0 is the newest request; the tests rely on this when they open the last one created.
        /// </summary>
        static string OpenChat(int row)
        {
            OpenRequests();
            return Do("item RequestListView " + row);
        }

        [Fact]
        public void ListsShowTheUsersRequestsInItsLanguageAndLoadMorePastTheEnd()
        {
            Register("ann@example.com");
            string user = UserId;
            // Right after registration the module opens (its posts are fetched), empty.
            Assert.Contains("#RequestListView rows: 0", OpenRequests());
            // Eleven English requests plus one Italian one, to test both the page size and the
            // language filter.
            for (int i = 1; i <= 11; i++) NewRequest(user, "Q" + i);
            NewRequest(user, "Domanda", "it");

            Start(false);
            var screen = OpenRequests();
            // The first page holds the ten newest, Q11 to Q2, and leaves out the Italian request.
            Assert.Equal(10, Rows(screen, "RequestListView"));
            Assert.Contains("#textTitle \"Q11\"", screen);
            Assert.Contains("#textStatus \"Open\"", screen);
            Assert.DoesNotContain("Domanda", screen);

            // Pulling past the end loads the next page: the eleventh request, Q1, shows, and the
            // Italian one is still left out.
            screen = Do("pull RequestListView 200");
            Assert.Equal(11, Rows(screen, "RequestListView"));
            Assert.Contains("#textTitle \"Q1\"", screen);
            Assert.DoesNotContain("Domanda", screen);
        }

        [Fact]
        public void ANewReportWithAPictureIsSentForTheModuleAndListed()
        {
            // The picture pick and the location fix are supplied up front; the report uses both.
            Register("ann@example.com", "pick=" + Picture, "location=45.07,7.68");
            OpenRequests();
            // Switching the module's pager to page 1 makes the add button create a report instead
            // of a request.
            Do("page contentPage 1");
            var screen = Do("tap BtnAddNew");
            Assert.Contains("== ReportModuleContentActivity ==", screen);
            Assert.Contains("\"Damage\"", screen);
            Do("type txtTitle Broken door");
            Do("type editTextMessage The door is broken");
            Assert.Contains("#imgLeftContentAdd (image)", Do("tap btnRRPhoto"));
            screen = Do("tap btnRRSend");

            Assert.Contains("== RequestModuleActivity ==", screen);
            Assert.Contains("#textTitle \"Broken door\"", screen);
            var report = Stored("requests", "title", "Broken door");
            Assert.Equal("report", report["type"].ToString());
            // The report is filed under module 9 and category 3, and the device fix is sent as
            // "lat,lng".
            Assert.Equal("9", report["module"].ToString());
            Assert.Equal("3", report["categoryId"].ToString());
            Assert.Equal("45.07,7.68", report["gps"].ToString());
        }

        [Fact]
        public void ANewRequestFromANewsItemIsSentAboutItAndListed()
        {
            Register("ann@example.com");
            // Other tests may add news before it.
            Do("item listview " + Row(Do("tap homePageModuelBtn2"), "listview", "Summer opening"));
            var screen = Do("tap imgReportRequest");
            Assert.Contains("== RequestModuleContentActivity ==", screen);
            Assert.Contains("\"Information\"", screen);
            // Sending with an empty title and description shows a toast and sends nothing.
            Assert.Contains("[toast] Title and description are required!", Do("tap btnRRSend"));
            Do("type txtTitle Opening hours");
            Do("type editTextMessage Open on Sunday?");
            Assert.Contains("[toast] Sent!", Do("tap btnRRSend"));

            Do("back");
            Do("tap btnMenu");
            screen = Do("item listMenu 2");
            Assert.Contains("#textTitle \"Opening hours\"", screen);
            var request = Stored("requests", "title", "Opening hours");
            Assert.Equal("request", request["type"].ToString());
            // A request made from an article carries the module, the content id and title, and
            // category 1.
            Assert.Equal("3", request["module"].ToString());
            Assert.Equal("101", request["contentId"].ToString());
            Assert.Equal("Summer opening", request["contentTitle"].ToString());
            Assert.Equal("1", request["categoryId"].ToString());
            // The typed message is stored as the first answer of the new request.
            Assert.Equal("Open on Sunday?", Stored("answers", "request", request["id"].ToString())["description"].ToString());
        }

        [Fact]
        public void ARequestFromTheContactPageIsAboutTheModuleAndItsChatSaysSo()
        {
            Register("ann@example.com");
            Do("tap homePageModuelBtn4");
            Do("tap imgReqRep");
            Do("type txtTitle Parking");
            Do("type editTextMessage Is there parking?");
            Do("tap btnRRSend");
            var request = Stored("requests", "title", "Parking");
            Assert.Equal("5", request["module"].ToString());
            // Sent from a module page, not a content item, the request has an empty content id.
            Assert.Equal("", request["contentId"].ToString());

            // Back to the news module, whose side menu holds the requests list.
            Do("button News");
            Do("tap btnMenu");
            Do("item listMenu 2");
            var screen = Do("item RequestListView 0");
            Assert.Contains("#txtTopTitle \"Parking\"", screen);
            Assert.Contains("#textInfoModuleRequest \"Contact\"", screen);
            Assert.Contains("\"Is there parking?\"", screen);
            // The user's own answer is the last: it can be deleted.
            Assert.Contains("#btndDeleteMessage \"Delete\"\n", screen);
        }

        [Fact]
        public void TheChatShowsTheLastAnswersMarksTheBusinessOnesReadAndPullsOlderOnes()
        {
            Register("ann@example.com");
            string user = UserId;
            string id = NewRequest(user, "Parking");
            // Six business answers are posted with sender "web", so the chat's last message isn't
            // the user's.
            for (int i = 1; i <= 6; i++)
                Post("/api/request-report/answer/0", "{\"request_report_id\":\"" + id + "\",\"description\":\"Reply " + i + "\",\"sender\":\"web\"}");

            Start(false);
            var screen = OpenChat(0);
            Assert.Contains("#txtTopTitle \"Parking\"", screen);
            Assert.Contains("#reqRepChatTextStatus \"Open\"", screen);
            Assert.Contains("#textInfoModuleRequest \"Summer opening\"", screen);
            // The chat first shows only the last five answers: Reply 2 to Reply 6.
            Assert.Equal(5, Rows(screen, "lvChatAnswers"));
            Assert.Contains("\"Reply 6\"", screen);
            Assert.DoesNotContain("\"Reply 1\"", screen);
            // The last answer is the business's: nothing of the user's to delete.
            Assert.Contains("#btndDeleteMessage \"Delete\" (disabled)", screen);
            // Only the answers shown are marked read; Reply 1, still hidden, stays "sent".
            Assert.Equal("read", Stored("answers", "description", "Reply 2")["status"].ToString());
            Assert.Equal("sent", Stored("answers", "description", "Reply 1")["status"].ToString());

            screen = Do("pull lvChatAnswers -100");
            // Pulling down loads the older messages: six replies plus the request's own
            // description make seven rows.
            Assert.Equal(7, Rows(screen, "lvChatAnswers"));
            Assert.Contains("\"Reply 1\"", screen);
            Assert.Contains("\"About Parking\"", screen);
        }

        [Fact]
        public void AnAnswerWithACameraPictureIsSentShownFullScreenAndDeleted()
        {
            Register("ann@example.com");
            string user = UserId;
            string id = NewRequest(user, "Delivery");
            Start(false, "camera=" + Picture);
            OpenChat(0);
            // Sending with neither text nor picture is refused with a toast.
            Assert.Contains("[toast] The message can not be empty!", Do("tap btnSendMessage"));
            // The camera picture is added to the slider above the message field.
            Assert.Contains("#lnLyPhotosSliderContainer", Do("tap btnGetPicture"));
            Do("type editTextMessage Here is the door");
            var screen = Do("tap btnSendMessage");
            // Two rows: the request's description and the new answer.
            Assert.Equal(2, Rows(screen, "lvChatAnswers"));
            Assert.Contains("\"Here is the door\"", screen);
            Assert.Contains("#btndDeleteMessage \"Delete\"\n", screen);
            var answer = Stored("answers", "description", "Here is the door");
            string name = answer["pictures"][0]["name"].ToString();
            // The server stores the picture under the name it gives it, and the bytes must equal
            // the camera file.
            Assert.Equal(File.ReadAllBytes(Picture), File.ReadAllBytes(Path.Combine(Home, "server", "images", "69", "requests", name)));

            screen = Do("tap img_send_message_img");
            Assert.Contains("== FullScreenGalleryActivity ==", screen);
            Assert.Contains("#vPager page 0/1", screen);
            Assert.Contains("#imageDetail (image)", screen);
            Do("back");

            screen = Do("tap btndDeleteMessage");
            // Deleting the user's answer removes it from the chat and from the server, leaving the
            // description only.
            Assert.Equal(1, Rows(screen, "lvChatAnswers"));
            Assert.DoesNotContain("Here is the door", screen);
            Assert.Null(Stored("answers", "description", "Here is the door"));
        }

        [Fact]
        public void AHiddenConversationLeavesTheList()
        {
            Register("ann@example.com");
            string user = UserId;
            NewRequest(user, "Kept");
            string id = NewRequest(user, "Gone");
            Start(false);
            // Row 0 is the newer request, "Gone".
            Assert.Contains("#txtTopTitle \"Gone\"", OpenChat(0));
            Assert.Contains("[dialog] Remove message?", Do("tap imgDeleteChat"));
            var screen = Do("button OK");
            Assert.Contains("== RequestModuleActivity ==", screen);
            Assert.Equal(1, Rows(screen, "RequestListView"));
            Assert.Contains("#textTitle \"Kept\"", screen);
            // Hiding sets a flag on the request rather than deleting it.
            Assert.Equal("true", Stored("requests", "title", "Gone")["hidden"].ToString());
        }

        [Fact]
        public void TheMapShowsTheCurrentFix()
        {
            // The location argument is the fix the map must mark as the user's position.
            Start(true, "location=45.07,7.68");
            var screen = Do("start RequestMapActivity title=Where");
            Assert.Contains("#topBarTxtTitle \"Where\"", screen);
            Assert.Contains("Map markers: \"My Location\" (45.07,7.68)", screen);
        }
    }
}
