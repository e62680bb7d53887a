using Xunit;

namespace TalraFen.Tests
{
    public class NewsEventsGalleryTests : AppTest
    {
        /// <summary>A new user of this device registers in English and lands on the home page.</summary>
        static string Register(string device)
        {
            Start(fresh: true, "android_id=" + device);
            Do("tap regNortaLixLayout");
            Do("type setupNameTxt Anna Rossi");
            Do("type setupEmailTxt anna@example.com");
            Do("type setupMobileTxt 3331234567");
            Do("type setupAddressTxt Via Po 2");
            Do("type setupCountryTxt Italy");
            Do("tap settingsSexCheckBoxF");
            Do("tap settingsPrivacyCheckBox");
            return Do("tap languageBtnOk");
        }

        /// <summary>The number of the list's row that shows this text (other tests may add items before it).</summary>
        static int Row(string screen, string text)
        {
            int row = -1;
            foreach (var line in screen.Split('\n'))
            {
                if (line.Trim().StartsWith("row ")) row = int.Parse(line.Trim().Substring(4));
                else if (row >= 0 && line.Contains(text)) return row;
            }
            throw new Xunit.Sdk.XunitException("No row shows " + text);
        }

        static string OpenNewsArticle(string device, string title)
        {
            Assert.Contains("== HomePageModuelActivity ==", Register(device));
            var list = Do("tap homePageModuelBtn2");
            Assert.Contains("TextView #TxtNewsDate \"2025-05-02\"", list);
            return Do("item listview " + Row(list, "\"" + title + "\""));
        }

        static string OpenEvent(string device, string title)
        {
            Register(device);
            var list = Do("tap homePageModuelBtn3");
            return Do("item eventsList " + Row(list, "\"" + title + "\""));
        }

        [Fact]
        public void NewsArticleShowsItsPicturesBodyAndLinkAndPagesToTheNext()
        {
            var article = OpenNewsArticle("i5-news-article", "Summer opening");
            Assert.Contains("== NewsModuleSubcategoryActivity ==", article);
            Assert.Contains("TextView #newsitemTitle \"Summer opening\"", article);
            Assert.Contains("TextView #nextTitle \"New terrace\"", article);
            Assert.Contains("JustifiedTextView \"From June we open at 8.\"", article);
            Assert.Contains("ImageView #image3 (image)", article);

            Assert.Contains("[intent] android.intent.action.VIEW data=http://www.talrafen.example/summer", Do("tap txtLinkImg1"));

            var next = Do("tap imgNextimg");
            Assert.Contains("TextView #newsitemTitle \"New terrace\"", next);
            Assert.Contains("TextView #previoustitle \"Summer opening\"", next);
        }

        [Fact]
        public void LongNewsBodyFillsThePageAndTheSetupGoesOn()
        {
            // A line of 200 words is two blocks of 100 words; the share buttons after it are wired.
            var article = OpenNewsArticle("i5-news-long", "New terrace");
            Assert.Contains("JustifiedTextView \"Twenty new seats wait for you", article);
            Assert.Contains("a long day of work.\"", article);
            Assert.Equal(2, article.Split("JustifiedTextView").Length - 1);
            Assert.Contains("[toast] There is no picture available", Do("tap imgFacebook"));
        }

        [Fact]
        public void SharingAPictureHandsItToEachNetworksApp()
        {
            OpenNewsArticle("i5-news-share", "Summer opening");
            foreach (var (button, package) in new[] { ("imgFacebook", "com.facebook.katana"), ("imgGooglePLus", "com.google.android.apps.plus"), ("imgTwitter", "com.twitter.android"), ("imgLinkedin", "com.linkedin.android") })
                Assert.Contains("[intent] android.intent.action.SEND type=image/* package=" + package + " android.intent.extra.STREAM=file://" + Path.Combine(Home, "Images", "News", "c.png"), Do("tap " + button));
        }

        [Fact]
        public void FullScreenGalleryShowsThePicturesOfANewsItemAnEventAndAProduct()
        {
            OpenNewsArticle("i5-news-gallery", "Summer opening");
            var gallery = Do("tap NewsImgLayout");
            Assert.Contains("== FullScreenGalleryActivity ==", gallery);
            Assert.Contains("TextView #positionTransition \"1\"", gallery);
            Assert.Contains("TextView #divider \" / 3\"", gallery);
            Assert.Contains("TextView #positionTransition \"3\"", Do("page vPager 2"));

            Do("back");
            Do("tap btnHomeMenu");
            Do("button Home");
            Do("item eventsList " + Row(Do("tap homePageModuelBtn3"), "\"Tasting evening\""));
            Assert.Contains("TextView #divider \" / 1\"", Do("tap imageLayoutEvent"));

            Do("back");
            Do("tap topbar_dec_btn");
            Do("button Home");
            Do("item listView " + Row(Do("tap homePageModuelBtn5"), "\"Wines\""));
            Do("item listviewContent " + Row(Do("screen"), "\"Red wine\""));
            gallery = Do("tap imageLayoutClick");
            Assert.Contains("== FullScreenGalleryActivity ==", gallery);
            Assert.Contains("TextView #divider \" / 1\"", gallery);
        }

        [Fact]
        public void EventConfirmationIsPostedOnceAndRefreshesTheUser()
        {
            Register("i5-events-confirm");
            var list = Do("tap homePageModuelBtn3");
            Assert.Contains("TextView #EventsItemHeading \"20/06/2026 -- 19:00 - 22:00\"", list);
            Do("item eventsList " + Row(list, "\"Tasting evening\""));

            var form = Do("tap btnPageEventsConfirmation");
            Assert.Contains("EditText #txtName \"Anna Rossi\"", form);
            Assert.Contains("CheckBox #sexFCheckBox [x]", form);
            Do("type txtAddress Via Dante 5");
            Assert.Contains("EditText #txtNrPeople hint:\"Insert N° pers.\"", Do("tap btnPopupOk"));
            Do("type txtNrPeople 2");
            Assert.DoesNotContain("[dialog]", Do("tap btnPopupOk"));

            string userId = File.ReadAllText(Path.Combine(Home, "userid.txt")).Trim();
            var stored = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(Home, "server", "confirmations.json"))).AsObject()
                .Select(c => c.Value).Single(c => c["user"].ToString() == userId);
            Assert.Equal("111", stored["event"].ToString());
            Assert.Equal(2, stored["peopleNumber"].GetValue<int>());
            Assert.Contains("Via Dante 5", File.ReadAllText(Path.Combine(Home, "userInfoJson.txt")));

            // The refreshed details fill the next form; the server refuses a second confirmation.
            Assert.Contains("EditText #txtAddress \"Via Dante 5\"", Do("tap btnPageEventsConfirmation"));
            Do("type txtNrPeople 3");
            Assert.Contains("Partecipazione all’evento già confermata!", Do("tap btnPopupOk"));
        }

        [Fact]
        public void SetAlertAddsTheEventToTheCalendarOnce()
        {
            OpenEvent("i5-events-alert", "Tasting evening");
            Assert.Contains("[toast] Event added", Do("tap btnPageEventsSetAlert"));
            Assert.Contains("[toast] This event has already been added.", Do("tap btnPageEventsSetAlert"));
        }

        [Fact]
        public void EventArrowsPageAndOnlyAConfirmableEventOffersConfirmation()
        {
            Assert.Contains("TextView #txtNextTitle \"Cooking class\"", OpenEvent("i5-events-arrows", "Tasting evening"));
            var next = Do("tap imgNext");
            Assert.Contains("TextView #txtPageEventsSubTitle \"Cooking class\"", next);
            Assert.DoesNotContain("btnPageEventsConfirmation", next);
            var prev = Do("tap imgPrev");
            Assert.Contains("TextView #txtPageEventsSubTitle \"Tasting evening\"", prev);
            Assert.Contains("Button #btnPageEventsConfirmation", prev);
        }

        [Fact]
        public void PhotoGalleryShowsPagesOfSixAndTheTappedPhotoLargeAndSharesIt()
        {
            Register("i5-photos");
            Do("tap homePageModuelBtn2");
            Do("tap btnMenu");
            var gallery = Do("button Gallery");
            Assert.Contains("== PhotoGaleryModuleActivity ==", gallery);
            Assert.Contains("ViewPager #galleryModuleViewPager page 0/2", gallery);
            Assert.Equal(6, gallery.Split("ImageView #mainimage (image)").Length - 1);
            Assert.Contains("TextView #photoDescription \"The shop\"", gallery);

            Assert.Contains("TextView #photoDescription \"The garden\"", Do("tap ll2"));
            Assert.Contains("[intent] android.intent.action.SEND type=image/* package=com.facebook.katana android.intent.extra.STREAM=file://" + Path.Combine(Home, "Images", "PhotoGallery", "b.png"), Do("tap imageViewFacebook"));

            var second = Do("tap imgPhotoGalleryNext");
            Assert.Contains("ViewPager #galleryModuleViewPager page 1/2", second);
            Assert.Equal(1, second.Split("ImageView #mainimage (image)").Length - 1);
            Assert.Contains("TextView #photoDescription \"The vineyard\"", Do("tap ll1"));
        }

        [Fact]
        public void VideoGalleryCuesTheTappedVideoAndSharesItsLink()
        {
            Register("i5-videos");
            var videos = Do("start VideoGalleryModuleActivity moduleId=10");
            Assert.Contains("YouTubePlayerView #youtube_player_view2 cued tF3kq9Lm2Xa", videos);
            Assert.Contains("TextView #videogallerydesc \"The grape harvest\"", videos);
            Assert.Contains("cued Pz8vR1nW4Qe", Do("item VideoGalleryListView 1"));
            Do("tap linearShare");
            Assert.Contains("[intent] android.intent.action.SEND type=text/plain package=com.twitter.android android.intent.extra.TEXT=http://www.youtube.com/watch?v=Pz8vR1nW4Qe", Do("tap shareTwiter"));
        }
    }
}
