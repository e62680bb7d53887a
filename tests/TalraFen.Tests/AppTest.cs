using System.Net;
using System.Reflection;
using System.Text.Json.Nodes;
using Android.Runtime;
using Microsoft.AspNetCore.Builder;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalraFen.Tests
{
    /// <summary>
    /// Runs the app through the Android stand-in against the replacement server, started once in this process.
    /// The app's personal folder ($HOME) is a folder of its own; a fresh start empties it and gives the server
    /// its seed data again, so that no test sees what another one stored.
    /// </summary>
    public abstract class AppTest
    {
        protected static readonly string Home = Path.Combine(Path.GetTempPath(), "talrafen-tests-" + Environment.ProcessId);
        protected static WebApplication Server;

        static AppTest()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
        }

        /// <summary>Starts the app as the launcher does, after a first install when fresh, and returns the screen. It is one
        /// process with the earlier starts: their screens are finished, and of the app's state in memory only what this
        /// resets starts over.</summary>
        protected static string Start(bool fresh, params string[] settings)
        {
            // The screens of the earlier start go, and their fragments with them, which listen to static events.
            if (Host.AppAssembly != null)
            {
                Host.RunOnMain(() => Host.Stack.ToList().ForEach(a => a.Finish()));
                Host.WaitIdle();
            }
            Utils.jsonObject = null;
            Utils.clientSettingsJsonObject = null;
            Utils.userInfoJsonObject = null;
            Utils.selectedLanguage = "";
            Utils.userId = null;
            Utils.downloadRR = false;
            Utils.BasketItems.Clear();
            if (fresh || Server == null)
            {
                Server?.StopAsync().Wait();
                foreach (var entry in new DirectoryInfo(Home).EnumerateFileSystemInfos())
                    if (entry is DirectoryInfo dir) dir.Delete(true); else entry.Delete();
                Server = ServerHost.Start(Path.Combine(Home, "server"));
                WebRequest.DefaultWebProxy = new WebProxy(ServerHost.Url(Server));
            }
            Host.Launch(Assembly.Load("TalraFen"), settings.Select(s => s.Split('=', 2)).ToDictionary(kv => kv[0], kv => kv[1]));
            return Checked(Host.Screen());
        }

        /// <summary>One launcher command; returns the screen after it.</summary>
        protected static string Do(string command) => Checked(Host.Execute(command));

        /// <summary>A fresh install with these device settings, on the registration page with Anna Rossi's details (this
        /// e-mail, mobile 3331234567, address Via Po 2) typed and the privacy policy accepted; returns the screen.</summary>
        protected static string FillRegistration(string email, params string[] settings)
        {
            Start(true, settings);
            Do("tap regNortaLixLayout");
            Do("type setupNameTxt Anna Rossi");
            Do("type setupEmailTxt " + email);
            Do("type setupMobileTxt 3331234567");
            Do("type setupAddressTxt Via Po 2");
            return Do("tap settingsPrivacyCheckBox");
        }

        /// <summary>The same, registered in English; returns the first module's screen.</summary>
        protected static string Register(string email, params string[] settings)
        {
            FillRegistration(email, settings);
            return Do("tap languageBtnOk");
        }

        /// <summary>The registered user's id, as the app keeps it.</summary>
        protected static string UserId => File.ReadAllText(Path.Combine(Home, "userid.txt")).Trim();

        /// <summary>A file of the server's data folder (empty where there is none).</summary>
        protected static JsonObject Stored(string name)
        {
            string path = Path.Combine(Home, "server", name + ".json");
            return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
        }

        /// <summary>The last object of a file of the server's data folder whose field has this value.</summary>
        protected static JsonObject Stored(string name, string field, string value) =>
            Stored(name).Select(p => p.Value.AsObject()).LastOrDefault(o => o[field]?.ToString() == value);

        /// <summary>The number of the row of a list on the screen that shows this text (-1: none).</summary>
        protected static int Row(string screen, string list, string text)
        {
            int row = -1;
            foreach (var line in screen.Substring(screen.IndexOf("#" + list + " rows:", StringComparison.Ordinal)).Split('\n').Skip(1))
            {
                if (line.Trim().StartsWith("row ")) row = int.Parse(line.Trim().Substring(4));
                else if (line.Contains("\"" + text + "\"")) return row;
            }
            return -1;
        }

        /// <summary>A step fails where the command found no view, row or button, or the app's code threw.</summary>
        static string Checked(string screen)
        {
            Assert.False(screen.StartsWith("error: ") || screen.Contains("\n[crash] "), screen);
            return screen;
        }
    }
}
