// Stand-in for the Java.Lang binding of Xamarin.Android.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public IntPtr Handle { get; protected set; }
        public Object() { }
        public virtual void Dispose() { }
        protected virtual void Dispose(bool disposing) { }
    }
}
