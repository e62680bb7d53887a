// Stand-in for Android.Provider: the contracts (URIs and column names) of the contacts, calendar and media
// providers, which ContentResolver holds in memory, and the device's secure settings, from Host.Settings:
//   android_id = the device's id (Settings.Secure.AndroidId; 16 hex digits, "9774d56d682e549c" when not set)
using Android.Content;
using Android.Runtime;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    public static partial class ContactsContract
    {
        public static partial class Contacts
        {
            public static readonly Uri ContentUri = Uri.Parse("content://com.android.contacts/contacts");
            public static partial class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
            }
        }

        public static partial class RawContacts
        {
            public static readonly Uri ContentUri = Uri.Parse("content://com.android.contacts/raw_contacts");
            public static partial class InterfaceConsts
            {
                public const string AccountName = "account_name";
                public const string AccountType = "account_type";
            }
        }

        public static partial class Data
        {
            public static readonly Uri ContentUri = Uri.Parse("content://com.android.contacts/data");
            public static partial class InterfaceConsts
            {
                public const string RawContactId = "raw_contact_id";
                public const string Mimetype = "mimetype";
            }
        }

        public static partial class CommonDataKinds
        {
            /// <summary>
            /// Only two of Android's phone types are here, with Android's values.
            /// </summary>
            public enum PhoneDataKind { Callback = 8, CompanyMain = 10 }

            public static partial class StructuredName
            {
                public const string ContentItemType = "vnd.android.cursor.item/name";
                public const string DisplayName = "data1";
                public const string GivenName = "data2";
                public const string FamilyName = "data3";
            }

            public static partial class Phone
            {
                public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
                public const string Number = "data1";
                public static readonly Uri ContentUri = Uri.Parse("content://com.android.contacts/data/phones");
                public static partial class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                    public const string Data1 = "data1";
                    public const string Type = "data2";
                }
            }

            public static partial class Email
            {
                public const string ContentItemType = "vnd.android.cursor.item/email_v2";
                public const string Address = "data1";
                public static readonly Uri ContentUri = Uri.Parse("content://com.android.contacts/data/emails");
                public static partial class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                    public const string Data1 = "data1";
                    public const string Data2 = "data2";
                    public const string Type = "data2";
                }
            }

            public static partial class StructuredPostal
            {
                public const string ContentItemType = "vnd.android.cursor.item/postal-address_v2";
                public const string FormattedAddress = "data1";
            }

            public static partial class Photo
            {
                public const string ContentItemType = "vnd.android.cursor.item/photo";
                public const string PhotoBytes = "data15";
            }
        }
    }

    public static partial class CalendarContract
    {
        public static partial class Events
        {
            public static readonly Uri ContentUri = Uri.Parse("content://com.android.calendar/events");
        }
    }

    public static partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static partial class Images
        {
            public static partial class Media
            {
                public static readonly Uri ExternalContentUri = Uri.Parse("content://media/external/images/media");
                public static partial class InterfaceConsts
                {
                    public const string Data = "_data";
                }
            }
        }
    }

    public static partial class Settings
    {
        public static partial class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The secure setting of that name from Host.Settings, or null.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // The resolver is ignored: values come from Host.Settings, not from the settings
                // provider that Android reads through it. A name that is not set gives null, as on
                // Android, except android_id, which falls back to a fixed id.
                lock (Host.Settings)
                    if (Host.Settings.TryGetValue(name, out var value)) return value;
                return name == AndroidId ? "9774d56d682e549c" : null;
            }
        }
    }
}
