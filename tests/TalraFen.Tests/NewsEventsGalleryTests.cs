/*
 * Tests news, events and galleries. It covers opening content from the home page buttons, paging
 * between entries, sharing pictures as intents, the full-screen gallery, event confirmation and
 * calendar alerts, photo pages and video cueing. Two helpers register a user and open a named
 * article or event by looking up its row, so the tests don't depend on list positions. Most checks
 * read the returned screen text; the confirmation test also checks the server's records and the
 * saved user info file.
 */
using Xunit;

namespace TalraFen.Tests
{
    public class NewsEventsGalleryTests : AppTest
    {
        /// <summary>
        /// Registers, checks that the home page opened, opens the news list (checking a seeded
        /// date), and returns the screen of the named article.
        /// </summary>
        static string OpenNewsArticle(string title)
        {
            Assert.Contains("== HomePageModuelActivity ==", Register("anna@example.com"));
            var list = Do("tap homePageModuelBtn2");
            Assert.Contains("TextView #TxtNewsDate \"2025-05-02\"", list);
            return Do("item listview " + Row(list, "listview", title));
        }

        /// <summary>
        /// Registers, opens the events list from the third home button, and returns the named
        /// event's page.
        /// </summary>
        static string OpenEvent(string title)
        {
            Register("anna@example.com");
            var list = Do("tap homePageModuelBtn3");
            return Do("item eventsList " + Row(list, "eventsList", title));
        }

        [Fact]
        public void NewsArticleShowsItsPicturesBodyAndLinkAndPagesToTheNext()
        {
            var article = OpenNewsArticle("Summer opening");
            Assert.Contains("== NewsModuleSubcategoryActivity ==", article);
            Assert.Contains("TextView #newsitemTitle \"Summer opening\"", article);
            Assert.Contains("TextView #nextTitle \"New terrace\"", article);
            Assert.Contains("JustifiedTextView \"From June we open at 8.\"", article);
            Assert.Contains("ImageView #image3 (image)", article);

            // Tapping the article's link opens a VIEW intent with the item's URL.
            Assert.Contains("[intent] android.intent.action.VIEW data=http://www.talrafen.example/summer", Do("tap txtLinkImg1"));

            // The next arrow loads the following article, whose previous-title slot then names the
            // one just left.
            var next = Do("tap imgNextimg");
            Assert.Contains("TextView #newsitemTitle \"New terrace\"", next);
            Assert.Contains("TextView #previoustitle \"Summer opening\"", next);
        }

        [Fact]
        public void LongNewsBodyFillsThePageAndTheSetupGoesOn()
        {
            // A line of 200 words is two blocks of 100 words; the share buttons after it are wired.
            var article = OpenNewsArticle("New terrace");
            Assert.Contains("JustifiedTextView \"Twenty new seats wait for you", article);
            Assert.Contains("a long day of work.\"", article);
            // Splitting on a marker gives one more part than its occurrences, so 3 parts minus 1
            // means exactly two text blocks.
            Assert.Equal(2, article.Split("JustifiedTextView").Length - 1);
            // This article has no picture, so sharing shows a toast instead of an intent.
            Assert.Contains("[toast] There is no picture available", Do("tap imgFacebook"));
        }

        [Fact]
        public void SharingAPictureHandsItToEachNetworksApp()
        {
            OpenNewsArticle("Summer opening");
            // Each share button must send a SEND intent to its network's package, with the
            // article's picture file from Images/News as the stream.
            foreach (var (button, package) in new[] { ("imgFacebook", "com.facebook.katana"), ("imgGooglePLus", "com.google.android.apps.plus"), ("imgTwitter", "com.twitter.android"), ("imgLinkedin", "com.linkedin.android") })
                Assert.Contains("[intent] android.intent.action.SEND type=image/* package=" + package + " android.intent.extra.STREAM=file://" + Path.Combine(Home, "Images", "News", "c.png"), Do("tap " + button));
        }

        [Fact]
        public void FullScreenGalleryShowsThePicturesOfANewsItemAnEventAndAProduct()
        {
            OpenNewsArticle("Summer opening");
            var gallery = Do("tap NewsImgLayout");
            Assert.Contains("== FullScreenGalleryActivity ==", gallery);
            // The gallery opens on position 1 of 3.
            Assert.Contains("TextView #positionTransition \"1\"", gallery);
            Assert.Contains("TextView #divider \" / 3\"", gallery);
            // Pager pages count from zero and the label adds one: page 2 shows "3".
            Assert.Contains("TextView #positionTransition \"3\"", Do("page vPager 2"));

            Do("back");
            // Back out, then use the home menu to reach the events module from the home page.
            Do("tap btnHomeMenu");
            Do("button Home");
            Do("item eventsList " + Row(Do("tap homePageModuelBtn3"), "eventsList", "Tasting evening"));
            Assert.Contains("TextView #divider \" / 1\"", Do("tap imageLayoutEvent"));

            Do("back");
            Do("tap topbar_dec_btn");
            Do("button Home");
            Do("item listView " + Row(Do("tap homePageModuelBtn5"), "listView", "Wines"));
            // The "screen" command re-reads the current screen, so Row can find the product in the
            // category's content list.
            Do("item listviewContent " + Row(Do("screen"), "listviewContent", "Red wine"));
            gallery = Do("tap imageLayoutClick");
            Assert.Contains("== FullScreenGalleryActivity ==", gallery);
            Assert.Contains("TextView #divider \" / 1\"", gallery);
        }

        [Fact]
        public void EventConfirmationIsPostedOnceAndRefreshesTheUser()
        {
            // Registering as a female user lets the confirmation form check that it is prefilled
            // from the profile.
            FillRegistration("anna@example.com");
            Do("tap settingsSexCheckBoxF");
            Do("tap languageBtnOk");
            var list = Do("tap homePageModuelBtn3");
            // The event heading combines the date with the start and end times.
            Assert.Contains("TextView #EventsItemHeading \"20/06/2026 -- 19:00 - 22:00\"", list);
            Do("item eventsList " + Row(list, "eventsList", "Tasting evening"));

            var form = Do("tap btnPageEventsConfirmation");
            Assert.Contains("EditText #txtName \"Anna Rossi\"", form);
            Assert.Contains("CheckBox #sexFCheckBox [x]", form);
            Do("type txtAddress Via Dante 5");
            // Without a number of people, OK keeps the form open and shows that field's hint.
            Assert.Contains("EditText #txtNrPeople hint:\"Insert N° pers.\"", Do("tap btnPopupOk"));
            Do("type txtNrPeople 2");
            Assert.DoesNotContain("[dialog]", Do("tap btnPopupOk"));

            // Stored with a field and a value returns the matching record from that server
            // collection.
            var stored = Stored("confirmations", "user", UserId);
            Assert.Equal("111", stored["event"].ToString());
            Assert.Equal(2, stored["peopleNumber"].GetValue<int>());
            // After the confirmation, the user's details are fetched again and the typed address
            // reaches userInfoJson.txt.
            Assert.Contains("Via Dante 5", File.ReadAllText(Path.Combine(Home, "userInfoJson.txt")));

            // The refreshed details fill the next form; the server refuses a second confirmation.
            Assert.Contains("EditText #txtAddress \"Via Dante 5\"", Do("tap btnPageEventsConfirmation"));
            Do("type txtNrPeople 3");
            // The server refuses the second confirmation, and the app shows its message.
            Assert.Contains("Partecipazione all’evento già confermata!", Do("tap btnPopupOk"));
        }

        [Fact]
        public void SetAlertAddsTheEventToTheCalendarOnce()
        {
            OpenEvent("Tasting evening");
            // The first tap adds the event to the calendar; the second finds it already there.
            Assert.Contains("[toast] Event added", Do("tap btnPageEventsSetAlert"));
            Assert.Contains("[toast] This event has already been added.", Do("tap btnPageEventsSetAlert"));
        }

        [Fact]
        public void EventArrowsPageAndOnlyAConfirmableEventOffersConfirmation()
        {
            // The opened event already names the next one in its arrow slot.
            Assert.Contains("TextView #txtNextTitle \"Cooking class\"", OpenEvent("Tasting evening"));
            var next = Do("tap imgNext");
            Assert.Contains("TextView #txtPageEventsSubTitle \"Cooking class\"", next);
            // The next event can't be confirmed, so its page has no confirmation button.
            Assert.DoesNotContain("btnPageEventsConfirmation", next);
            var prev = Do("tap imgPrev");
            Assert.Contains("TextView #txtPageEventsSubTitle \"Tasting evening\"", prev);
            Assert.Contains("Button #btnPageEventsConfirmation", prev);
        }

        [Fact]
        public void PhotoGalleryShowsPagesOfSixAndTheTappedPhotoLargeAndSharesIt()
        {
            Register("anna@example.com");
            Do("tap homePageModuelBtn2");
            Do("tap btnMenu");
            var gallery = Do("button Gallery");
            Assert.Contains("== PhotoGaleryModuleActivity ==", gallery);
            // The seven gallery photos make two pages of six; the first page, index 0, shows six
            // images.
            Assert.Contains("ViewPager #galleryModuleViewPager page 0/2", gallery);
            Assert.Equal(6, gallery.Split("ImageView #mainimage (image)").Length - 1);
            Assert.Contains("TextView #photoDescription \"The shop\"", gallery);

            // Tapping a thumbnail shows that photo large with its description.
            Assert.Contains("TextView #photoDescription \"The garden\"", Do("tap ll2"));
            // Sharing sends the photo shown large, here b.png, not the first one.
            Assert.Contains("[intent] android.intent.action.SEND type=image/* package=com.facebook.katana android.intent.extra.STREAM=file://" + Path.Combine(Home, "Images", "PhotoGallery", "b.png"), Do("tap imageViewFacebook"));

            var second = Do("tap imgPhotoGalleryNext");
            Assert.Contains("ViewPager #galleryModuleViewPager page 1/2", second);
            // The second page holds the one remaining photo.
            Assert.Equal(1, second.Split("ImageView #mainimage (image)").Length - 1);
            Assert.Contains("TextView #photoDescription \"The vineyard\"", Do("tap ll1"));
        }

        [Fact]
        public void VideoGalleryCuesTheTappedVideoAndSharesItsLink()
        {
            Register("anna@example.com");
            // The video gallery is started directly by activity name and module id.
            var videos = Do("start VideoGalleryModuleActivity moduleId=10");
            Assert.Contains("YouTubePlayerView #youtube_player_view2 cued tF3kq9Lm2Xa", videos);
            Assert.Contains("TextView #videogallerydesc \"The grape harvest\"", videos);
            // Opens the share options that hold the network buttons.
            Do("tap linearShare");
            // Before any row is tapped, the share sends the cued video's link.
            Assert.Contains("android.intent.extra.TEXT=http://www.youtube.com/watch?v=tF3kq9Lm2Xa", Do("tap shareTwiter"));
            // Tapping row 1 cues that video, and the next share sends its link.
            Assert.Contains("cued Pz8vR1nW4Qe", Do("item VideoGalleryListView 1"));
            Assert.Contains("[intent] android.intent.action.SEND type=text/plain package=com.twitter.android android.intent.extra.TEXT=http://www.youtube.com/watch?v=Pz8vR1nW4Qe", Do("tap shareTwiter"));
        }
    }
}
