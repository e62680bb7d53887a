// Stand-in for Android.Content.ContentResolver: the device's providers held in memory, one table a content URI
// (authority/path). The contacts provider keeps raw_contacts and data and shows them as contacts, phones and
// emails; the calendar provider starts with one local calendar (_id 1). Selections take "col = value",
// "col != value" and "col in (...)" joined by AND, values being ? (the next argument), 'text' or numbers.
// Setting "contacts": the device's contacts, "name:phone:email;..." (phone or email may be empty).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Database;
using Uri = Android.Net.Uri;
using Row = System.Collections.Generic.Dictionary<string, object>;

namespace Android.Content
{
    public partial class ContentResolver : Java.Lang.Object
    {
        const string RawContacts = "com.android.contacts/raw_contacts", Data = "com.android.contacts/data";
        const string NameType = "vnd.android.cursor.item/name", PhoneType = "vnd.android.cursor.item/phone_v2", EmailType = "vnd.android.cursor.item/email_v2";

        static readonly Dictionary<string, List<Row>> tables = new Dictionary<string, List<Row>>
        {
            ["com.android.calendar/calendars"] = new List<Row>
            {
                new Row { ["_id"] = 1L, ["name"] = "Local", ["calendar_displayName"] = "Local", ["account_name"] = "Local", ["account_type"] = "LOCAL", ["visible"] = 1 },
            },
        };

        public ContentResolver(Context context) { }

        /// <summary>
        /// A content URI whose authority no provider holds gives an empty cursor here, because an
        /// unknown table is made on the spot; the real resolver returns null for it.
        /// </summary>
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            if (uri.Scheme != "content") return null;
            lock (tables)
            {
                AddContactsOfSetting();
                var (table, id) = Locate(uri);
                var rows = Where(Rows(table), selection, selectionArgs, id).ToList();
                var columns = projection ?? rows.SelectMany(r => r.Keys).Distinct().ToArray();
                if (!string.IsNullOrWhiteSpace(sortOrder)) rows.Sort((a, b) => Compare(a, b, sortOrder));
                var cursor = new MatrixCursor(columns);
                foreach (var r in rows) cursor.AddRow(columns.Select(c => r.TryGetValue(c, out var v) ? v : null).ToArray());
                return cursor;
            }
        }

        /// <summary>
        /// Android's Insert throws IllegalArgumentException for a URI that no provider holds. Here
        /// any authority and path gets a table, and Update and Delete likewise work on any table.
        /// </summary>
        public Uri Insert(Uri url, ContentValues values)
        {
            lock (tables)
            {
                var (table, _) = Locate(url);
                var rows = Table(table);
                var row = new Row(values.Values);
                if (!row.TryGetValue("_id", out var id) || id == null)
                    row["_id"] = id = rows.Select(r => ToLong(r["_id"])).DefaultIfEmpty(0).Max() + 1;
                rows.Add(row);
                if (table == Data && Text(row, "mimetype") == NameType)
                    foreach (var raw in Table(RawContacts).Where(r => Same(r["_id"], row.GetValueOrDefault("raw_contact_id")))) raw["display_name"] = row.GetValueOrDefault("data1");
                return Uri.Parse("content://" + table + "/" + Convert.ToString(id, CultureInfo.InvariantCulture));
            }
        }

        public int Update(Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            lock (tables)
            {
                var (table, id) = Locate(uri);
                var rows = Where(Table(table), where, selectionArgs, id).ToList();
                foreach (var r in rows) foreach (var kv in values.Values) r[kv.Key] = kv.Value;
                return rows.Count;
            }
        }

        public int Delete(Uri url, string where, string[] selectionArgs)
        {
            lock (tables)
            {
                var (table, id) = Locate(url);
                var rows = Table(table);
                var gone = Where(rows, where, selectionArgs, id).ToList();
                rows.RemoveAll(gone.Contains);
                if (table == RawContacts) Table(Data).RemoveAll(d => gone.Any(r => Same(r["_id"], d.GetValueOrDefault("raw_contact_id"))));
                return gone.Count;
            }
        }

        /// <summary>
        /// The authority argument is not used here; each operation goes to the table named by its
        /// own URI.
        /// </summary>
        public ContentProviderResult[] ApplyBatch(string authority, IList<ContentProviderOperation> operations)
        {
            var results = new ContentProviderResult[operations.Count];
            for (int i = 0; i < operations.Count; i++)
            {
                var op = operations[i];
                var values = new ContentValues(op.Values);
                foreach (var br in op.BackReferences) values.Values[br.Key] = long.Parse(results[br.Value].Uri.LastPathSegment, CultureInfo.InvariantCulture);
                switch (op.Type)
                {
                    case ContentProviderOperation.Kind.Insert: results[i] = new ContentProviderResult(Insert(op.Uri, values)); break;
                    case ContentProviderOperation.Kind.Update: results[i] = new ContentProviderResult(Update(op.Uri, values, op.Selection, op.SelectionArgs)); break;
                    default: results[i] = new ContentProviderResult(Delete(op.Uri, op.Selection, op.SelectionArgs)); break;
                }
            }
            return results;
        }

        static string contactsSetting;

        /// <summary>The contacts the setting names replace those it named before (the others stay).</summary>
        void AddContactsOfSetting()
        {
            string value;
            if (!Android.Runtime.Host.Settings.TryGetValue("contacts", out value) || value == contactsSetting) return;
            contactsSetting = value;
            foreach (var raw in Table(RawContacts).Where(r => Text(r, "account_type") == "setting").ToList())
                Delete(Uri.Parse("content://" + RawContacts + "/" + Text(raw, "_id")), null, null);
            foreach (var contact in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = contact.Split(':');
                var raw = new ContentValues();
                raw.Put("account_type", "setting");
                long id = long.Parse(Insert(Uri.Parse("content://" + RawContacts), raw).LastPathSegment, CultureInfo.InvariantCulture);
                var kinds = new[] { NameType, PhoneType, EmailType };
                for (int i = 0; i < kinds.Length && i < parts.Length; i++)
                {
                    if (parts[i].Trim().Length == 0) continue;
                    var data = new ContentValues();
                    data.Put("raw_contact_id", id);
                    data.Put("mimetype", kinds[i]);
                    data.Put("data1", parts[i].Trim());
                    if (i > 0) data.Put("data2", i == 1 ? 2 : 1); // a mobile number, a home address
                    Insert(Uri.Parse("content://" + Data), data);
                }
            }
        }

        /// <summary>The table (authority/path) a URI names, and the row id when it ends in one.</summary>
        static (string table, string id) Locate(Uri uri)
        {
            var segments = uri.PathSegments.ToList();
            string id = null;
            if (segments.Count > 1 && segments.Last().All(char.IsDigit)) { id = segments.Last(); segments.RemoveAt(segments.Count - 1); }
            return (uri.Authority + "/" + string.Join("/", segments), id);
        }

        static List<Row> Table(string table)
        {
            if (!tables.TryGetValue(table, out var rows)) tables[table] = rows = new List<Row>();
            return rows;
        }

        /// <summary>The rows a query reads: the contacts provider's views are made from raw_contacts and data.</summary>
        static IEnumerable<Row> Rows(string table)
        {
            switch (table)
            {
                case "com.android.contacts/contacts":
                    // Only _id, display_name and has_phone_number are given here, far fewer
                    // columns than the real contacts table has.
                    return Table(RawContacts).Select(r => new Row
                    {
                        ["_id"] = r["_id"], ["display_name"] = r.GetValueOrDefault("display_name"),
                        ["has_phone_number"] = Table(Data).Any(d => Same(d.GetValueOrDefault("raw_contact_id"), r["_id"]) && Text(d, "mimetype") == PhoneType) ? 1 : 0,
                    }).ToList();
                case "com.android.contacts/data/phones": return DataOf(PhoneType);
                case "com.android.contacts/data/emails": return DataOf(EmailType);
                default: return Table(table);
            }
        }

        static List<Row> DataOf(string mimetype)
        {
            return Table(Data).Where(d => Text(d, "mimetype") == mimetype).Select(d =>
            {
                var row = new Row(d) { ["contact_id"] = d.GetValueOrDefault("raw_contact_id") };
                row["display_name"] = Table(RawContacts).FirstOrDefault(r => Same(r["_id"], row["contact_id"]))?.GetValueOrDefault("display_name");
                return row;
            }).ToList();
        }

        static IEnumerable<Row> Where(IEnumerable<Row> rows, string selection, string[] args, string id)
        {
            var tests = new List<Func<Row, bool>>();
            if (id != null) tests.Add(r => Same(r.GetValueOrDefault("_id"), id));
            int next = 0;
            string Value(string token)
            {
                token = token.Trim();
                if (token == "?") return args[next++];
                return token.StartsWith("'") && token.EndsWith("'") && token.Length > 1 ? token.Substring(1, token.Length - 2).Replace("''", "'") : token;
            }
            if (!string.IsNullOrWhiteSpace(selection))
                foreach (var term in Regex.Split(selection.Trim(), @"\s+and\s+", RegexOptions.IgnoreCase))
                {
                    // Only column terms with =, ==, !=, <> or IN, joined by AND, are read. OR,
                    // LIKE, other operators and nested expressions end in ArgumentException, where
                    // SQLite would take them.
                    var m = Regex.Match(term, @"^\s*\(?\s*(\w+)\s*(==|=|!=|<>|\bin\b)\s*(.*?)\s*\)?\s*$", RegexOptions.IgnoreCase);
                    if (!m.Success) throw new ArgumentException("selection not understood: " + term);
                    string column = m.Groups[1].Value, op = m.Groups[2].Value.ToLowerInvariant(), rhs = m.Groups[3].Value;
                    if (op == "in")
                    {
                        var set = rhs.Trim().TrimStart('(').TrimEnd(')').Split(',').Where(t => t.Trim().Length > 0).Select(Value).ToList();
                        tests.Add(r => set.Any(v => Same(r.GetValueOrDefault(column), v)));
                    }
                    else
                    {
                        var value = Value(rhs);
                        bool equal = op == "=" || op == "==";
                        // A row whose column is missing or null passes a != test here, while SQL's
                        // NULL comparison would leave that row out.
                        tests.Add(r => Same(r.GetValueOrDefault(column), value) == equal);
                    }
                }
            return rows.Where(r => tests.All(t => t(r)));
        }

        /// <summary>
        /// Each comma-separated key is read as a column name with an optional DESC. Any other word,
        /// such as COLLATE, is ignored, so text always compares ordinally.
        /// </summary>
        static int Compare(Row a, Row b, string sortOrder)
        {
            foreach (var key in sortOrder.Split(','))
            {
                var parts = key.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                object x = a.GetValueOrDefault(parts[0]), y = b.GetValueOrDefault(parts[0]);
                int c = IsNumber(x) && IsNumber(y) ? ToDouble(x).CompareTo(ToDouble(y)) : string.CompareOrdinal(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture));
                if (parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase)) c = -c;
                if (c != 0) return c;
            }
            return 0;
        }

        static string Text(Row r, string column) { return Convert.ToString(r.GetValueOrDefault(column), CultureInfo.InvariantCulture); }
        static bool IsNumber(object v) { return v != null && double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out _); }
        static double ToDouble(object v) { return double.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture); }
        static long ToLong(object v) { return IsNumber(v) ? (long)ToDouble(v) : 0; }
        /// <summary>Values match as numbers when both are numbers, else as text.</summary>
        static bool Same(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            return IsNumber(a) && IsNumber(b) ? ToDouble(a) == ToDouble(b) : Convert.ToString(a, CultureInfo.InvariantCulture) == Convert.ToString(b, CultureInfo.InvariantCulture);
        }
    }
}
