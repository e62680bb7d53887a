// Stand-in for the business's server: its data, a folder of JSON files (one object per file, keyed by id).
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The data folder, seeded at first start from the seed folder. Every request works under one lock on a fresh
/// <see cref="Db"/>, so files edited between requests are read anew.
/// </summary>
public class Store
{
    public readonly string Dir;

    public Store(string dir, string seed)
    {
        Dir = Path.GetFullPath(dir);
        if (!File.Exists(Path.Combine(Dir, "clients.json")))
        {
            foreach (var file in Directory.GetFiles(seed, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(Dir, Path.GetRelativePath(seed, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to, true);
            }
        }
    }

    public T Run<T>(Func<Db, T> work)
    {
        lock (this) return work(new Db(Dir));
    }
}

/// <summary>The files read during one request; Save writes one back.</summary>
public class Db
{
    static readonly JsonSerializerOptions Options = new() { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    readonly string dir;
    readonly Dictionary<string, JsonObject> files = new();

    public Db(string dir) => this.dir = dir;

    string PathOf(string name) => Path.Combine(dir, name + ".json");

    public JsonObject this[string name]
    {
        get
        {
            if (!files.TryGetValue(name, out var o))
                files[name] = o = File.Exists(PathOf(name)) ? JsonNode.Parse(File.ReadAllText(PathOf(name))).AsObject() : new JsonObject();
            return o;
        }
    }

    public void Save(string name) => File.WriteAllText(PathOf(name), this[name].ToJsonString(Options));

    /// <summary>The next free numeric key of a file.</summary>
    public int Next(string name) => this[name].Select(p => int.TryParse(p.Key, out var i) ? i : 0).DefaultIfEmpty(0).Max() + 1;

    /// <summary>A running number kept in ids.json, for ids that live inside other objects (module items, images).</summary>
    public int Counter(string name, int start)
    {
        var ids = this["ids"];
        int n = int.TryParse(ids[name]?.ToString(), out var last) ? last + 1 : start;
        ids[name] = n;
        Save("ids");
        return n;
    }

    /// <summary>Writes a file under images/ and gives the path the app prefixes to its name.</summary>
    public string SaveImage(string folder, string name, string base64)
    {
        Directory.CreateDirectory(Path.Combine(dir, "images", folder));
        File.WriteAllBytes(Path.Combine(dir, "images", folder, name), Convert.FromBase64String(base64));
        return "resources/images/" + folder + "/";
    }
}
