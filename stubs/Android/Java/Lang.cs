// Stand-in for the Java.Lang binding of Xamarin.Android.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public Object() { }
        public virtual void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        // Values boxed as Java objects and back, as the binding allows.
        public static implicit operator Object(int value) { return new Integer(value); }
    }

    /// <summary>A boxed value (Integer).</summary>
    public abstract partial class Number : Object
    {
    }

    public sealed partial class Integer : Number
    {
        public Integer(int value) { Value = value; }
        public int Value { get; }
        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object o) { return o is Integer i && i.Value == Value; }
        public override int GetHashCode() { return Value; }
    }

    public partial interface ICharSequence : Android.Runtime.IJavaObject { }

    public sealed partial class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public override string ToString() { return Value ? "true" : "false"; }
        public override bool Equals(object o) { return o is Boolean b && b.Value == Value; }
        /// <summary>
        /// Java's Boolean hash is 1231 for true and 1237 for false; this stub gives 1 and 0.
        /// </summary>
        public override int GetHashCode() { return Value ? 1 : 0; }
    }

    public partial class Throwable : System.Exception
    {
        public Throwable(string message) : base(message) { }
    }

    public partial class Exception : Throwable
    {
        public Exception(string message) : base(message) { }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public partial class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException(string message) : base(message) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public partial class InterruptedException : Exception
    {
        public InterruptedException(string message) : base(message) { }
    }
}
