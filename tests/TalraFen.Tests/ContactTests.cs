/*
 * Exercises the contact module after a fresh registration in either of two languages and checks
 * the screen dumps that Do returns. Calls, messages and browsing show up in those dumps as
 * [intent], [dialog] and [toast] lines instead of being carried out. The settings passed to
 * FillRegistration feed the device services: geocode.address=lat,lon entries answer the geocoder,
 * and location= sets the last fix. Contacts reads the device's contacts provider through
 * ContentResolver, so the add-contact test can check each row that was written.
 */
using Android.Content;
using Android.Provider;
using Xunit;

namespace TalraFen.Tests
{
    /// <summary>The contact module: its page, calls, SMS and e-mail, the phone's contacts, the map and navigation.</summary>
    public class ContactTests : AppTest
    {
        /// <summary>
        /// A geocoder entry mapping the module's address to the coordinates that the map assertions
        /// expect.
        /// </summary>
        const string Milano = "geocode.Via Roma 1, Milano=45.4642,9.19";

        /// <summary>A new user registers in the language of that spinner row (0 English, 1 Italiano) and opens the
        /// contact module from the home page; returns the screen.</summary>
        static string OpenContact(int language, params string[] settings)
        {
            // The settings go in with the registration, so they are in place before the module
            // opens.
            FillRegistration("carla@example.com", settings);
            Do("item setupLangSpinner " + language);
            Do("tap languageBtnOk");
            return Do("tap homePageModuelBtn4");
        }

        /// <summary>The phone's contacts of that name, each as its data rows ("mimetype: data1", the photo by size).</summary>
        static List<List<string>> Contacts(string name)
        {
            var resolver = new ContentResolver(null);
            var contacts = new List<List<string>>();
            // Raw contacts are matched on display_name, and each one's Data rows are then read by
            // raw_contact_id. A duplicate contact therefore appears as a second inner list.
            using (var raw = resolver.Query(ContactsContract.RawContacts.ContentUri, null, "display_name = ?", new[] { name }, null))
                while (raw.MoveToNext())
                {
                    var rows = new List<string>();
                    using (var data = resolver.Query(ContactsContract.Data.ContentUri, null, "raw_contact_id = ?", new[] { raw.GetString(raw.GetColumnIndex("_id")) }, null))
                        while (data.MoveToNext())
                        {
                            string type = data.GetString(data.GetColumnIndex("mimetype"));
                            // Photo rows keep the image as a blob in data15, so only its byte
                            // length is recorded. Every other kind records its data1 column.
                            rows.Add(type == ContactsContract.CommonDataKinds.Photo.ContentItemType
                                ? type + ": " + data.GetBlob(data.GetColumnIndex("data15")).Length + " bytes"
                                : type + ": " + data.GetString(data.GetColumnIndex("data1")));
                        }
                    contacts.Add(rows);
                }
            return contacts;
        }

        [Fact]
        public void ThePageShowsTheModulesContentInTheUsersLanguage()
        {
            var screen = OpenContact(0);
            Assert.Contains("TextView #txtTopBar \"Contact\"", screen);
            Assert.Contains("TextView #txtTopSubtitle \"Find us\"", screen);
            Assert.Contains("TextView #lblSubtitle \"Talra Fen shop\"", screen);
            Assert.Contains("TextView #txtLocation \"Via Roma 1, Milano\"", screen);
            Assert.Contains("TextView #txtPhones \"Shop +39021234567\\n\"", screen);
            Assert.Contains("TextView #txtMail \"Info info@talrafen.example\\n\"", screen);
            Assert.Contains("TextView #txtTime \"Mon-Sat 8:00-19:00\\n\"", screen);
            Assert.Contains("ImageView #imgSocialTypeitem", screen);
            Assert.Contains("TextView #txtChiama \"Call\"", screen);

            // In the second language the page shows translated labels and also a second phone
            // number, so the module's content differs by language as well as its labels.
            screen = OpenContact(1);
            Assert.Contains("TextView #txtTopBar \"Contatti\"", screen);
            Assert.Contains("TextView #txtPhones \"Negozio +39021234567\\nUfficio +39027654321\\n\"", screen);
            Assert.Contains("TextView #txtChiama \"Chiama\"", screen);
        }

        [Fact]
        public void CallingTheOneNumberAsksAndHandsTheCallToThePhone()
        {
            OpenContact(0);
            // With a single number, tapping call only asks for confirmation; no intent is sent
            // until Yes.
            var screen = Do("tap imgChiama");
            Assert.Contains("[dialog] Call", screen);
            Assert.Contains("Confirm your call +39021234567", screen);
            Assert.DoesNotContain("[intent]", screen);

            screen = Do("button Yes");
            Assert.Contains("[intent] android.intent.action.CALL data=tel:+39021234567", screen);
        }

        [Fact]
        public void SeveralNumbersAreListedAndTheChosenOneIsCalled()
        {
            OpenContact(1);
            // With two numbers a list popup appears. Picking row 1 asks to confirm that number, No
            // sends nothing, and picking it again and answering Yes places the call.
            var screen = Do("tap imgChiama");
            Assert.Contains("ListView #listPopupCall rows: 2", screen);
            Assert.Contains("TextView #nameLabel \"Ufficio\"", screen);
            Assert.Contains("TextView #phoneNrTxt \"+39027654321\"", screen);

            screen = Do("item listPopupCall 1");
            Assert.Contains("Conferma chiamata +39027654321", screen);
            screen = Do("button No");
            Assert.DoesNotContain("[intent]", screen);
            Do("item listPopupCall 1");
            screen = Do("button Yes");
            Assert.Contains("[intent] android.intent.action.CALL data=tel:+39027654321", screen);
        }

        [Fact]
        public void SmsAndEmailGoToTheOtherAppWithTheNumberOrAddress()
        {
            OpenContact(0);
            var screen = Do("tap imgSms");
            // SMS goes out at once as SENDTO with no confirmation. E-mail goes through a chooser
            // that wraps a SEND intent carrying the address as an extra.
            Assert.Contains("[intent] android.intent.action.SENDTO data=sms:+39021234567", screen);

            screen = Do("tap imgViaEmail");
            Assert.Contains("[intent] android.intent.action.CHOOSER android.intent.extra.INTENT=android.intent.action.SEND type=plain/text android.intent.extra.EMAIL=[info@talrafen.example]", screen);

            // Several addresses: the one picked from the list.
            OpenContact(1);
            Assert.Contains("ListView #listPopupCall rows: 2", Do("tap imgViaEmail"));
            screen = Do("item listPopupCall 1");
            Assert.Contains("android.intent.extra.EMAIL=[ordini@talrafen.example]", screen);
        }

        [Fact]
        public void TheBusinessIsAddedToTheContactsAndReplacedWhenItsNameExists()
        {
            OpenContact(0);
            // Any contact with this name is deleted first, so the add starts from none whatever
            // earlier tests left on the device.
            new ContentResolver(null).Delete(ContactsContract.RawContacts.ContentUri, "display_name = ?", new[] { "TalraFen" });

            var screen = Do("tap imgAgiungi");
            Assert.Contains("[toast] Contact added", screen);
            var contact = Assert.Single(Contacts("TalraFen"));
            Assert.Contains("vnd.android.cursor.item/name: TalraFen", contact);
            Assert.Contains("vnd.android.cursor.item/phone_v2: +39021234567", contact);
            Assert.Contains("vnd.android.cursor.item/email_v2: info@talrafen.example", contact);
            Assert.Contains("vnd.android.cursor.item/postal-address_v2: Via Roma 1, Milano", contact);
            // The photo row must exist and have a non-zero length.
            Assert.Contains(contact, row => row.StartsWith("vnd.android.cursor.item/photo: ") && !row.EndsWith(": 0 bytes"));

            // A second add finds the name, warns and writes nothing yet. After OK the contact is
            // replaced: still a single raw contact with the same five rows.
            screen = Do("tap imgAgiungi");
            Assert.Contains("[dialog] Warning!", screen);
            Assert.Contains("'TalraFen' exists in your Contacts list.", screen);
            Assert.Single(Contacts("TalraFen"));
            screen = Do("button OK");
            Assert.Contains("[toast] Contact update", screen);
            Assert.Equal(5, Assert.Single(Contacts("TalraFen")).Count);
        }

        [Fact]
        public void TheMapShowsTheAddressAsAMarker()
        {
            OpenContact(0, Milano);
            // The marker sits at the geocoded coordinates, and the camera centers on them at zoom
            // 14.5.
            var screen = Do("tap imgMap");
            Assert.Contains("== ContactMapActivity ==", screen);
            Assert.Contains("Map markers: \"We are here!\" (45.4642,9.19); route: 0 points; camera: 45.4642,9.19 zoom 14.5", screen);
        }

        [Fact]
        public void AnAddressTheGeocoderDoesNotKnowShowsTheWarning()
        {
            // The geocoder only knows a different address, so the module's own address stays
            // unresolved.
            OpenContact(0, "geocode.Via Roma 10, Torino=45.07,7.68");
            var screen = Do("tap imgMap");
            Assert.Contains("Map markers: none", screen);
            // The map waits 5 s for the address before it warns.
            for (int i = 0; i < 40 && !screen.Contains("[dialog] Warning!"); i++) { Thread.Sleep(250); screen = Do("wait"); }
            Assert.Contains("[dialog] Warning!", screen);
            Assert.Contains("Google maps needs to access your location.", screen);
            // By the time the warning shows, the progress indicator must be gone.
            Assert.DoesNotContain("[progress]", screen);
        }

        [Fact]
        public void NavigationGoesFromTheLastFixToTheAddress()
        {
            // location= sets a fix whose reverse geocoding gives the start address, and the Milano
            // entry resolves the destination.
            OpenContact(0, "location=45.07,7.68", "geocode.Piazza Castello, Torino=45.0705,7.6805", Milano);
            var screen = Do("tap imgNavig");
            // The VIEW intent carries the fix's address as saddr and the module's address as
            // daddr. The comma and newline after the start address are part of the expected text.
            Assert.Contains("[intent] android.intent.action.VIEW data=http://maps.google.com/maps?saddr=Piazza Castello, Torino,\n,&daddr=Via Roma 1, Milano", screen);

            // Starting the navigation screen directly with the address draws both markers and a
            // 2-point route, from the fix to the address.
            screen = Do("start ContactNavigationActivity address=Via Roma 1, Milano");
            Assert.Contains("== ContactNavigationActivity ==", screen);
            // The directions service's route: the line from the fix to the address.
            Assert.Contains("Map markers: \"You are here\" (45.07,7.68), \"We are here\" (45.4642,9.19); route: 2 points", screen);
        }

        [Fact]
        public void WithoutAFixNavigationSaysSo()
        {
            // Without a location= setting there is no fix, so only a toast appears and no intent
            // is sent.
            OpenContact(0, "geocode.Piazza Castello, Torino=45.0705,7.6805");
            var screen = Do("tap imgNavig");
            Assert.Contains("[toast] Can't determine the current address.", screen);
            Assert.DoesNotContain("[intent]", screen);
        }

        [Fact]
        public void ASocialLinkOpensInTheBrowser()
        {
            OpenContact(0);
            var screen = Do("tap imgSocialTypeitem");
            // The social icon sends a VIEW intent for its configured link.
            Assert.Contains("[intent] android.intent.action.VIEW data=https://www.facebook.com/talrafen", screen);
        }
    }
}
