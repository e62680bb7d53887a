// Stand-in for Android.Content.Context and ContextWrapper: what the app asks of its context.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity",
            LayoutInflaterService = "layout_inflater", LocationService = "location", NotificationService = "notification",
            WindowService = "window";

        /// <summary>
        /// No NewTask flag is asked for when the context is not an activity, though Android throws
        /// without it; the activity, if this context is one, is handed on as the starter.
        /// </summary>
        public virtual void StartActivity(Intent intent) { Host.StartActivity(this as App.Activity, intent, -1); }
        public virtual ComponentName StartService(Intent service) { return Host.StartService(this, service); }
        public virtual bool StopService(Intent service) { return Host.StopService(service); }
        public virtual void SendBroadcast(Intent intent) { Host.SendBroadcast(intent); }

        public virtual Context ApplicationContext => Host.Application;
        public virtual string PackageName => Host.Manifest.Package;
        public virtual PM.PackageManager PackageManager => PM.PackageManager.Instance;

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return SharedPreferences.Get(name); }

        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        static readonly Dictionary<string, string> serviceTypes = new Dictionary<string, string>
        {
            { LocationService, "Android.Locations.LocationManager" }, { ConnectivityService, "Android.Net.ConnectivityManager" },
            { WindowService, "Android.Views.IWindowManager" }, { NotificationService, "Android.App.NotificationManager" },
        };

        /// <summary>The layout inflater for this context; other services are one object each, made from the
        /// class that Android names for the service (its (Context) or () constructor; for an interface, its class).</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService) return Views.LayoutInflater.From(this);
            lock (services)
            {
                Java.Lang.Object service;
                if (services.TryGetValue(name, out service)) return service;
                string typeName;
                // Any name outside these four and the layout inflater gives null here, though
                // Android returns managers for many other services.
                if (!serviceTypes.TryGetValue(name, out typeName)) return null;
                var type = typeof(Context).Assembly.GetType(typeName);
                if (type != null && type.IsInterface) type = typeof(Context).Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && type.IsAssignableFrom(t));
                if (type == null) return null;
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                var withContext = type.GetConstructor(flags, null, new[] { typeof(Context) }, null);
                service = (Java.Lang.Object)(withContext != null ? withContext.Invoke(new object[] { ApplicationContext ?? this }) : Activator.CreateInstance(type, true));
                return services[name] = service;
            }
        }
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }
    }

    public enum FileCreationMode { Private = 0 }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) : this(pkg?.PackageName, cls.FullName) { Type = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        public string ShortClassName => ClassName?.Substring(ClassName.LastIndexOf('.') + 1);
        /// <summary>The app's class it names (by full or short name), or null.</summary>
        public Type Type { get; private set; }
        internal Type Resolve() { return Type ?? (Type = Host.AppType(ClassName)); }
        public override string ToString() { return "ComponentInfo{" + PackageName + "/" + ClassName + "}"; }
    }
}
