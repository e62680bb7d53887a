// Stand-in for Java.Interop: Export (a method named for a layout's onClick) and JavaCast.
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public partial class ExportAttribute : Attribute
    {
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public static partial class JavaObjectExtensions
    {
        /// <summary>The same object seen as TResult; null stays null, another type throws.</summary>
        public static TResult JavaCast<TResult>(this Android.Runtime.IJavaObject instance) where TResult : class, Android.Runtime.IJavaObject
        {
            return instance == null ? null : (TResult)(object)instance;
        }
    }
}
