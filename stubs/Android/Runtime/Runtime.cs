// Stand-in for Android.Runtime of Xamarin.Android: the binding attributes and casts.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
    }

    public enum JniHandleOwnership { DoNotTransfer = 0 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute { }

    /// <summary>Resource ids are the app's own constants here: nothing to update.</summary>
    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static partial class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class
        {
            return (TResult)(object)instance;
        }
    }
}
