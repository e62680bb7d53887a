// Stand-in for Android.Content.Context and Intent.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public virtual void StartActivity(Intent intent) { }
    }

    public partial class ContextWrapper : Context
    {
    }

    public partial class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(Context context, Type type) { Type = type; }
        /// <summary>The activity, service or receiver class this intent names.</summary>
        public Type Type { get; set; }
        public readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
    }
}
