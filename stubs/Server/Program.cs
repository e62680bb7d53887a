// Stand-in for the business's server: the small working replacement that the app reaches through a proxy setting.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.StaticFiles;

namespace Server;

/// <summary>
/// Starts the server on 127.0.0.1. The app keeps its SITE_ADDRESS and sends its requests through a proxy, so
/// they arrive in absolute form ("GET http://api.server.example/api/... HTTP/1.1"); Kestrel routes those by path.
/// </summary>
public static class ServerHost
{
    /// <summary>dotnet run --project stubs/Server -- [--port 5080] [--data DIR] (default: talrafen-server-data in the temp folder)</summary>
    public static void Main(string[] args)
    {
        int port = 5080;
        string data = Path.Combine(Path.GetTempPath(), "talrafen-server-data");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--data") data = args[i + 1];
        }
        var app = Start(data, port);
        Console.WriteLine("Server on " + Url(app) + ", data in " + Path.GetFullPath(data));
        app.WaitForShutdown();
    }

    /// <summary>Starts the server (port 0: a free port) on the data folder, seeding it at first start.</summary>
    public static WebApplication Start(string dataDir, int port = 0)
    {
        var store = new Store(dataDir, Path.Combine(AppContext.BaseDirectory, "seed"));
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(k => k.Listen(IPAddress.Loopback, port));
        var app = builder.Build();
        app.Use(async (context, next) =>
        {
            try { await next(); }
            catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidOperationException)
            {
                await Routes.Fail(400, e.Message).ExecuteAsync(context);
            }
        });
        Routes.Map(app, store);
        Directions.Map(app);
        FacebookPicture.Map(app);
        app.Start();
        return app;
    }

    /// <summary>The address the server listens on, e.g. "http://127.0.0.1:41234".</summary>
    public static string Url(WebApplication app) =>
        app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
}

static class Routes
{
    // Module types whose items the content loader can add; their items sit in fields_content.<lang>.<type>.
    static readonly string[] ItemTypes = { "news", "events" };

    public static void Map(WebApplication app, Store store)
    {
        // Client settings and languages; a posted settings document replaces them and is recorded as an update.
        app.MapGet("/api/client/{id}", (string id) => store.Run(db =>
            Client(db, id) is JsonObject c ? J(c["settings"]) : Fail(404, "No such client")));
        app.MapPost("/api/client/{id}", async (string id, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (Client(db, id) is not JsonObject c) return Fail(404, "No such client");
            if (b["settings"] is not JsonArray) return Fail(400, "settings wanted");
            c["settings"] = new JsonObject { ["settings"] = b["settings"].DeepClone() };
            db.Save("clients");
            return Ok(new() { ["lastUpdate"] = Record(db, id, "settings", c["settings"].DeepClone()) });
        }); });

        // Client modules: the main menu is the modules in their order, but those kept out of it ("inMenu": false);
        // lastUpdate is the last recorded update.
        app.MapGet("/api/client/{id}/modules", (string id) => store.Run(db =>
        {
            if (Client(db, id) is not JsonObject c) return Fail(404, "No such client");
            var modules = c["modules"].AsArray();
            return J(new JsonObject
            {
                ["main_menu"] = new JsonArray(modules.Where(m => m["inMenu"]?.GetValue<bool>() != false).Select(m => (JsonNode)new JsonObject { ["id"] = m["id"].DeepClone(), ["type"] = S(m["type"]), ["name"] = S(m["name"]) }).ToArray()),
                ["client_modules"] = modules.DeepClone(),
                ["lastUpdate"] = LastUpdate(db, id)
            });
        }));
        // A module posted whole replaces (or adds) it; a deleted one goes; both are recorded as updates.
        app.MapPost("/api/client/{id}/modules/{moduleId}", async (string id, string moduleId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (Client(db, id) is not JsonObject c) return Fail(404, "No such client");
            if (b["type"] == null || b["fields_content"] is not JsonObject) return Fail(400, "type and fields_content wanted");
            var modules = c["modules"].AsArray();
            var module = new JsonObject { ["id"] = int.TryParse(moduleId, out var n) ? n : moduleId, ["type"] = S(b["type"]), ["name"] = S(b["name"]), ["fields_content"] = b["fields_content"].DeepClone() };
            int at = modules.ToList().FindIndex(m => S(m["id"]) == moduleId);
            if (at < 0) modules.Add(module); else modules[at] = module;
            db.Save("clients");
            return Ok(new() { ["lastUpdate"] = Record(db, id, "module", ModuleUpdate(module, "", false, WholeModuleData(module))) });
        }); });
        app.MapDelete("/api/client/{id}/modules/{moduleId}", (string id, string moduleId) => store.Run(db =>
        {
            var modules = Client(db, id)?["modules"]?.AsArray();
            int at = modules == null ? -1 : modules.ToList().FindIndex(m => S(m["id"]) == moduleId);
            if (at < 0) return Fail(404, "No such module");
            var module = modules[at].AsObject();
            modules.RemoveAt(at);
            db.Save("clients");
            return Ok(new() { ["lastUpdate"] = Record(db, id, "module", ModuleUpdate(module, "", true, new JsonObject())) });
        }));

        app.MapGet("/api/custom-labels/{id}", (string id) => store.Run(db =>
            Client(db, id) is JsonObject c ? J(c["labels"] ?? new JsonObject()) : Fail(404, "No such client")));

        // Updates recorded after the posted {"lastUpdate":N}, oldest first.
        app.MapPost("/api/get-updates/{id}", async (string id, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            int after = Int(b["lastUpdate"]);
            var updates = db["updates"].Where(u => S(u.Value["client"]) == id && int.Parse(u.Key) > after).OrderBy(u => int.Parse(u.Key))
                .Select(u => (JsonNode)new JsonObject { ["id_update"] = int.Parse(u.Key), ["type_update"] = S(u.Value["type_update"]), ["content"] = u.Value["content"].DeepClone() });
            return J(new JsonObject { ["updates"] = new JsonArray(updates.ToArray()) });
        }); });

        // Images: SITE_ADDRESS + an image's "path" + its name.
        app.MapGet("/resources/images/{**file}", (string file) =>
        {
            string root = Path.Combine(store.Dir, "images") + Path.DirectorySeparatorChar;
            string path = Path.GetFullPath(Path.Combine(root, file));
            if (!path.StartsWith(root, StringComparison.Ordinal) || !File.Exists(path)) return Results.NotFound();
            return Results.File(path, new FileExtensionContentTypeProvider().TryGetContentType(path, out var type) ? type : "application/octet-stream");
        });

        // Users: registration gives the id (a known imei gets its own back); a post merges fields into the user.
        app.MapPost("/api/user", async (HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            var users = db["users"];
            string imei = S(b["imei"]);
            string id = imei != "" ? users.FirstOrDefault(u => S(u.Value["imei"]) == imei).Key : null;
            if (id == null)
            {
                id = db.Next("users").ToString();
                users[id] = new JsonObject { ["id"] = int.Parse(id), ["imei"] = "", ["registered"] = Now() };
            }
            var user = users[id].AsObject();
            Merge(user, b);
            SetAgent(db, user);
            db.Save("users");
            return Ok(new() { ["userId"] = int.Parse(id) });
        }); });
        app.MapGet("/api/user/{id}", (string id) => store.Run(db =>
            db["users"][id] is JsonObject u ? J(u) : Fail(404, "No such user")));
        app.MapPost("/api/user/{id}", async (string id, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (db["users"][id] is not JsonObject user) return Fail(404, "No such user");
            Merge(user, b);
            SetAgent(db, user);
            db.Save("users");
            return Ok(new() { ["userId"] = user["id"].DeepClone() });
        }); });

        // Event participation: once per user and event (a repeat is 400 Bad Request); the form's details fill the user.
        app.MapPost("/api/event-confirm/{eventId}/{userId}", async (string eventId, string userId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (FindItem(db, "events", eventId) == null) return Fail(404, "No such event");
            var confirmations = db["confirmations"];
            if (confirmations.Any(c => S(c.Value["event"]) == eventId && S(c.Value["user"]) == userId)) return Fail(400, "Participation already confirmed");
            int id = db.Next("confirmations");
            var confirmation = new JsonObject();
            Merge(confirmation, b);
            confirmation["event"] = eventId;
            confirmation["user"] = userId;
            confirmation["date"] = Now();
            confirmations[id.ToString()] = confirmation;
            db.Save("confirmations");
            if (db["users"][userId] is JsonObject user)
            {
                foreach (var key in new[] { "name", "address", "mobileNumber", "email", "gender" })
                    if (S(b[key]) != "") user[key] = S(b[key]);
                SetAgent(db, user);
                db.Save("users");
            }
            return Ok(new() { ["id"] = id });
        }); });

        // Orders and their status.
        app.MapPost("/api/order-catalog/order", async (HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (b["orderItems"] is not JsonArray items || items.Count == 0) return Fail(400, "orderItems wanted");
            int id = db.Next("orders");
            var order = new JsonObject();
            Merge(order, b);
            order["id"] = id;
            order["received"] = Now();
            if (S(order["status"]) == "") order["status"] = "oco_pending";
            db["orders"][id.ToString()] = order;
            db.Save("orders");
            return Ok(new() { ["orderId"] = id });
        }); });
        app.MapPost("/api/order-catalog/order/{id}", async (string id, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (db["orders"][id] is not JsonObject order) return Fail(404, "No such order");
            Merge(order, b);
            order["updated"] = Now();
            db.Save("orders");
            return Ok(new() { ["orderId"] = order["id"].DeepClone() });
        }); });

        // Requests and reports: categories of the request-report module, with their modules' names.
        app.MapGet("/api/request-report/request-categories/{moduleId}", (string moduleId) => store.Run(db =>
        {
            if (ClientOfModule(db, moduleId) is not string client) return Fail(404, "No such module");
            var modules = db["clients"][client]["modules"].AsArray();
            var categories = (db["clients"][client]["categories"]?.AsArray() ?? new JsonArray()).Select(c =>
            {
                var category = c.DeepClone().AsObject();
                category["modules"] = new JsonArray((c["modules"]?.AsArray() ?? new JsonArray()).Select(m => (JsonNode)new JsonObject
                    { ["id"] = Int(m), ["name"] = S(modules.FirstOrDefault(x => S(x["id"]) == S(m))?["name"]) }).ToArray());
                return (JsonNode)category;
            });
            return J(new JsonObject { ["categories"] = new JsonArray(categories.ToArray()) });
        }));
        // A user's requests or reports (userId, type, lang, limit, offset in the body), newest first, each with
        // its last answersLimit answers (oldest first); older ones come from request-get-answers.
        app.MapPost("/api/request-report/all/{moduleId}", async (string moduleId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            string client = ClientOfModule(db, moduleId), user = S(b["userId"]), type = S(b["type"]), lang = S(b["lang"]);
            var found = db["requests"].Where(q => S(q.Value["client"]) == client && S(q.Value["hidden"]) != "true"
                    && S(q.Value["user"]) == user && (type == "" || S(q.Value["type"]) == type) && (lang == "" || S(q.Value["lang"]) == lang))
                .OrderByDescending(q => int.Parse(q.Key)).Skip(Int(b["offset"])).Take(Int(b["limit"]) > 0 ? Int(b["limit"]) : int.MaxValue);
            return J(new JsonObject { ["requests"] = new JsonArray(found.Select(q => (JsonNode)RequestOut(db, q.Key, Int(b["answersLimit"]))).ToArray()) });
        }); });
        app.MapPost("/api/request-report/request-get-answers/{requestId}", async (string requestId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (db["requests"][requestId] == null) return Fail(404, "No such request");
            var answers = Answers(db, requestId).OrderByDescending(a => Int(a["id"])).Skip(Int(b["offset"])).Take(Int(b["limit"]) > 0 ? Int(b["limit"]) : int.MaxValue);
            return J(new JsonObject { ["answers"] = new JsonArray(answers.Select(a => (JsonNode)AnswerOut(a)).ToArray()) });
        }); });
        // A new request (about a content: module, contentId) or report (categoryId); its description is the first answer.
        app.MapPost("/api/request-report/new/{userId}", async (string userId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (db["users"][userId] is not JsonObject user) return Fail(404, "No such user");
            string type = S(b["type"]) == "" ? "request" : S(b["type"]), module = S(b["module"]);
            if (type != "request" && type != "report") return Fail(400, "type is request or report");
            string client = ClientOfModule(db, module) ?? S(user["client_id"]);
            if (Client(db, client) is not JsonObject c) return Fail(400, "module wanted");
            string lang = S(b["lang"] ?? user["lang"]);
            int id = db.Next("requests");
            db["requests"][id.ToString()] = new JsonObject
            {
                ["id"] = id, ["client"] = client, ["user"] = userId, ["type"] = type, ["status"] = "rr_open", ["title"] = S(b["title"]),
                ["lang"] = lang != "" ? lang : S(c["settings"]["settings"][0]["languages"][0]["shortName"]), ["date"] = Now(),
                ["module"] = module, ["moduleTitle"] = S(c["modules"].AsArray().FirstOrDefault(m => S(m["id"]) == module)?["name"]),
                ["contentId"] = S(b["contentId"]), ["contentTitle"] = ContentTitle(c, module, lang, S(b["contentId"])), ["categoryId"] = S(b["categoryId"]),
                ["gps"] = S(b["gps"]), ["hidden"] = false
            };
            db.Save("requests");
            if (S(b["description"]) != "" || b["images"] is JsonObject { Count: > 0 }) AddAnswer(db, id.ToString(), "app", b);
            return Ok(new() { ["id"] = id, ["requestId"] = id });
        }); });
        // An answer of the user ("app"), or of the business when the body says "sender":"web".
        app.MapPost("/api/request-report/answer/{userId}", async (string userId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            string requestId = S(b["request_report_id"]), sender = S(b["sender"]) == "" ? "app" : S(b["sender"]);
            if (db["requests"][requestId] is not JsonObject request) return Fail(404, "No such request");
            if (sender == "app" && S(request["user"]) != userId) return Fail(403, "Not this user's request");
            if (S(request["status"]) != "rr_open") return Fail(400, "The request is closed");
            return Ok(new() { ["id"] = AddAnswer(db, requestId, sender, b) });
        }); });
        // The user has read a business answer.
        app.MapPost("/api/request-report/update-status/{userId}", async (string userId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (UserAnswer(db, userId, S(b["answer_id"])) is not JsonObject answer) return Fail(404, "No such answer");
            answer["status"] = "read";
            db.Save("answers");
            return Ok();
        }); });
        // The user takes back an answer of their own.
        app.MapDelete("/api/request-report/delete/{userId}", async (string userId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            string id = S(b["answer_id"]);
            if (UserAnswer(db, userId, id) is not JsonObject answer || S(answer["sender"]) != "app") return Fail(404, "No such answer");
            db["answers"].Remove(id);
            db.Save("answers");
            return Ok();
        }); });
        app.MapGet("/api/request-report/hide-request/{requestId}", (string requestId) => store.Run(db =>
        {
            if (db["requests"][requestId] is not JsonObject request) return Fail(404, "No such request");
            request["hidden"] = true;
            db.Save("requests");
            return Ok();
        }));

        // Read receipts of push notifications.
        app.MapPost("/api/notification/edit/{id}", async (string id, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            var receipt = new JsonObject();
            Merge(receipt, b);
            receipt["received"] = Now();
            db["notifications"][id] = receipt;
            db.Save("notifications");
            return Ok();
        }); });

        // Geo-marketing fixes: {"gps":"lat,lng","user":"..","lang":".."}.
        app.MapPost("/api/location/{clientId}", async (string clientId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            var parts = S(b["gps"]).Split(',');
            if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng)) return Fail(400, "gps is \"lat,lng\"");
            int id = db.Next("locations");
            db["locations"][id.ToString()] = new JsonObject { ["client"] = clientId, ["user"] = S(b["user"]), ["lang"] = S(b["lang"]), ["lat"] = lat, ["lng"] = lng, ["date"] = Now() };
            db.Save("locations");
            return Ok();
        }); });

        // Content loader: the modules an agent can add content to, {"<module id>":"<name>"}.
        app.MapGet("/api/content-loader/available-modules", () => store.Run(db =>
        {
            var modules = new JsonObject();
            foreach (var client in db["clients"])
                foreach (var m in client.Value["modules"].AsArray().Where(m => ItemTypes.Contains(S(m["type"]))))
                    modules[S(m["id"])] = S(m["name"]);
            return J(modules);
        }));
        // A sales agent's PIN (body "pin") for the user (body "userId").
        app.MapPost("/api/content-loader/auth-agent", async (HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            var agent = Agent(db, S(b["userId"]), S(b["pin"]));
            return agent == null ? Fail(401, "Wrong PIN") : Ok(new() { ["agent"] = S(agent["name"]) });
        }); });
        // An agent's content for a news or events module: added as (or replacing, by "id") an item in every language.
        app.MapPost("/api/content-loader/content/save/{userId}", async (string userId, HttpRequest r) => { var b = await Body(r); return store.Run(db =>
        {
            if (Agent(db, userId, r.Headers["Pin"].ToString()) == null) return Fail(401, "Wrong PIN");
            string moduleId = S(b["moduleType"]), client = ClientOfModule(db, moduleId);
            var module = client == null ? null : Client(db, client)["modules"].AsArray().First(m => S(m["id"]) == moduleId).AsObject();
            string list = S(module?["type"]);
            if (!ItemTypes.Contains(list)) return Fail(404, "No such module");
            var old = S(b["id"]) == "" ? null : FindItem(db, list, S(b["id"]));
            int id = old != null ? Int(old["id"]) : db.Counter("item", 1000);
            var images = new JsonArray();
            var added = new JsonArray();
            foreach (var entry in (b["images"] as JsonObject ?? new JsonObject()).OrderBy(e => Int(e.Key)).Select(e => e.Value))
            {
                if (S(entry["data"]) == "")
                {
                    var kept = old?["images"]?.AsArray().FirstOrDefault(i => S(i["id"]) == S(entry["id"]));
                    if (kept != null) images.Add(kept.DeepClone());
                    continue;
                }
                int imageId = db.Counter("item", 1000);
                // A picture keeps the file name the app gives it (as an answer's does), else gets one.
                string name = Path.GetFileName(S(entry["name"]));
                if (name == "") name = id + "-" + imageId + ".jpg";
                var image = new JsonObject { ["id"] = imageId, ["name"] = name, ["path"] = db.SaveImage(client + "/content", name, S(entry["data"])) };
                images.Add(image);
                added.Add(new JsonObject { ["id"] = imageId, ["name"] = name });
            }
            var item = new JsonObject { ["id"] = id, ["title"] = S(b["title"]), ["images"] = images, ["url"] = new JsonObject { ["mask"] = "", ["link"] = "" }, ["bodyTitle"] = S(b["subtitle"]), ["bodyText"] = S(b["description"]) };
            if (list == "news") item["date"] = PhpDate(Now(), "UTC");
            else { item["canConfirm"] = "0"; item["location"] = ""; item["eventStart"] = PhpDate(Now(), "UTC"); item["eventEnd"] = PhpDate(Now(), "UTC"); }
            foreach (var language in module["fields_content"].AsObject())
            {
                var items = language.Value[list] as JsonArray;
                if (items == null) language.Value[list] = items = new JsonArray();
                int at = items.ToList().FindIndex(i => Int(i["id"]) == id);
                if (at >= 0) items[at] = item.DeepClone(); else items.Insert(0, item.DeepClone());
            }
            db.Save("clients");
            db["content"][id.ToString()] = new JsonObject { ["client"] = S(b["client"]), ["agent"] = userId, ["module"] = moduleId, ["title"] = S(b["title"]), ["subtitle"] = S(b["subtitle"]), ["description"] = S(b["description"]), ["date"] = Now() };
            db.Save("content");
            Record(db, client, "module", ModuleUpdate(module, id.ToString(), false, item.DeepClone()));
            return Ok(new() { ["contentId"] = id.ToString(), ["images"] = added });
        }); });
    }

    // Answers are JSON with slashes escaped ("resources\/images\/..."), as the app counts them in the raw text.
    static IResult J(JsonNode node, int status = 200) =>
        Results.Text(node.ToJsonString().Replace("/", "\\/"), "application/json", Encoding.UTF8, status);

    static IResult Ok(JsonObject more = null)
    {
        var o = new JsonObject { ["success"] = true };
        foreach (var p in (more ?? new JsonObject()).ToList()) { more.Remove(p.Key); o[p.Key] = p.Value; }
        return J(o);
    }

    public static IResult Fail(int status, string message) => J(new JsonObject { ["success"] = false, ["message"] = message }, status);

    /// <summary>The body's fields: a JSON object (whatever its content type).</summary>
    static async Task<JsonObject> Body(HttpRequest r)
    {
        string text = (await new StreamReader(r.Body).ReadToEndAsync()).Trim();
        if (text.StartsWith('{')) return JsonNode.Parse(text).AsObject();
        if (text.Length > 0) throw new FormatException("A JSON object is wanted");
        return new JsonObject();
    }

    static string S(JsonNode n) => n == null ? "" : n is JsonValue ? n.ToString() : n.ToJsonString();
    static int Int(JsonNode n) => int.TryParse(S(n), out var i) ? i : 0;
    static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    static JsonObject PhpDate(string date, string zone) => new() { ["date"] = date, ["timezone_type"] = 3, ["timezone"] = zone };

    static void Merge(JsonObject into, JsonObject from)
    {
        foreach (var p in from.Where(p => p.Key != "id")) into[p.Key] = p.Value?.DeepClone();
    }

    static JsonObject Client(Db db, string id) => id == null ? null : db["clients"][id] as JsonObject;

    static string ClientOfModule(Db db, string moduleId) =>
        db["clients"].FirstOrDefault(c => c.Value["modules"].AsArray().Any(m => S(m["id"]) == moduleId)).Key;

    /// <summary>An item (news, events) by id in any module and language.</summary>
    static JsonObject FindItem(Db db, string list, string id) =>
        db["clients"].SelectMany(c => c.Value["modules"].AsArray()).Where(m => S(m["type"]) == list)
            .SelectMany(m => m["fields_content"].AsObject().Select(l => l.Value[list] as JsonArray ?? new JsonArray()))
            .SelectMany(items => items).FirstOrDefault(i => S(i?["id"]) == id) as JsonObject;

    /// <summary>The agent whose e-mail is the user's and whose PIN is this.</summary>
    static JsonNode Agent(Db db, string userId, string pin)
    {
        string email = S(db["users"][userId]?["email"]);
        return db["clients"].SelectMany(c => c.Value["agents"]?.AsArray() ?? new JsonArray())
            .FirstOrDefault(a => pin != "" && S(a["pin"]) == pin && email != "" && S(a["email"]).Equals(email, StringComparison.OrdinalIgnoreCase));
    }

    static void SetAgent(Db db, JsonObject user) =>
        user["salesAgent"] = S(user["email"]) != "" && db["clients"].SelectMany(c => c.Value["agents"]?.AsArray() ?? new JsonArray())
            .Any(a => S(a["email"]).Equals(S(user["email"]), StringComparison.OrdinalIgnoreCase));

    static int LastUpdate(Db db, string client) =>
        db["updates"].Where(u => S(u.Value["client"]) == client).Select(u => int.Parse(u.Key)).DefaultIfEmpty(0).Max();

    static int Record(Db db, string client, string type, JsonNode content)
    {
        int id = db.Next("updates");
        db["updates"][id.ToString()] = new JsonObject { ["client"] = client, ["type_update"] = type, ["date"] = Now(), ["content"] = content };
        db.Save("updates");
        return id;
    }

    static JsonObject ModuleUpdate(JsonObject module, string itemId, bool deleted, JsonNode data) => new()
    {
        ["module_id"] = S(module["id"]), ["type"] = S(module["type"]), ["deleted"] = deleted ? "true" : "false", ["item_id"] = itemId, ["data"] = data
    };

    /// <summary>A whole module's update data: its fields_content, where a catalog's categories come as a list.</summary>
    static JsonObject WholeModuleData(JsonObject module)
    {
        var data = module["fields_content"].DeepClone().AsObject();
        foreach (var language in data)
            if (language.Value?["categories"] is JsonObject categories)
                language.Value["categories"] = new JsonArray(categories.Select(c => { var o = c.Value.DeepClone().AsObject(); o["id"] = Int(c.Key); return (JsonNode)o; }).ToArray());
        return data;
    }

    /// <summary>The title (or name) of the module's content with this id, in the language (the first one when it has none).</summary>
    static string ContentTitle(JsonObject client, string moduleId, string lang, string contentId)
    {
        var content = client["modules"].AsArray().FirstOrDefault(m => S(m["id"]) == moduleId)?["fields_content"] as JsonObject;
        var items = new Stack<JsonNode>(new[] { contentId == "" || content == null ? null : content[lang] ?? content.FirstOrDefault().Value });
        while (items.Count > 0)
        {
            var n = items.Pop();
            if (n is JsonObject o && S(o["id"]) == contentId && (o["title"] ?? o["name"]) != null) return S(o["title"] ?? o["name"]);
            foreach (var child in n is JsonObject obj ? obj.Select(p => p.Value) : n as JsonArray ?? Enumerable.Empty<JsonNode>()) items.Push(child);
        }
        return "";
    }

    static IEnumerable<JsonObject> Answers(Db db, string requestId) =>
        db["answers"].Select(a => a.Value.AsObject()).Where(a => S(a["request"]) == requestId);

    static JsonObject UserAnswer(Db db, string userId, string answerId) =>
        db["answers"][answerId] is JsonObject a && S(db["requests"][S(a["request"])]?["user"]) == userId ? a : null;

    static JsonObject RequestOut(Db db, string id, int answersLimit)
    {
        var o = db["requests"][id].DeepClone().AsObject();
        o["date"] = PhpDate(S(o["date"]), "UTC");
        var answers = Answers(db, id).OrderByDescending(a => Int(a["id"])).Take(answersLimit > 0 ? answersLimit : int.MaxValue).Reverse();
        o["answers"] = new JsonArray(answers.Select(a => (JsonNode)AnswerOut(a)).ToArray());
        return o;
    }

    static JsonObject AnswerOut(JsonObject a)
    {
        var o = a.DeepClone().AsObject();
        o["request_report_id"] = o["request"]?.DeepClone();
        return o;
    }

    /// <summary>Stores an answer; its pictures ({"0":{"name":..,"data":base64},..}) go under images/&lt;client&gt;/requests.</summary>
    static int AddAnswer(Db db, string requestId, string sender, JsonObject b)
    {
        int id = db.Next("answers");
        string client = S(db["requests"][requestId]["client"]);
        var pictures = new JsonArray();
        foreach (var entry in (b["images"] as JsonObject ?? new JsonObject()).OrderBy(e => Int(e.Key)).Select(e => e.Value))
        {
            if (S(entry["data"]) == "") continue;
            string name = Path.GetFileName(S(entry["name"]));
            if (name == "") name = id + "-" + pictures.Count + ".jpg";
            string path = db.SaveImage(client + "/requests", name, S(entry["data"]));
            pictures.Add(new JsonObject { ["id"] = pictures.Count + 1, ["serverName"] = name, ["name"] = name, ["path"] = path });
        }
        db["answers"][id.ToString()] = new JsonObject
        {
            ["id"] = id, ["request"] = int.Parse(requestId), ["description"] = S(b["description"]), ["status"] = "sent",
            ["date"] = Now(), ["sender"] = sender, ["gps"] = S(b["gps"]), ["pictures"] = pictures
        };
        db.Save("answers");
        return id;
    }
}
