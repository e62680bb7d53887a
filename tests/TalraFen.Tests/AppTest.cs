using System.Net;
using System.Reflection;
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

        /// <summary>Starts the app as the launcher does, in a new process (none of the app's state kept in memory),
        /// after a first install when fresh, and returns the screen.</summary>
        protected static string Start(bool fresh, params string[] settings)
        {
            // The screens of the earlier process go, and their fragments with them, which listen to static events.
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
            return Host.Screen();
        }

        /// <summary>One launcher command; returns the screen after it.</summary>
        protected static string Do(string command) => Host.Execute(command);
    }
}
