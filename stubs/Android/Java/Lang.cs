// Stand-in for the Java.Lang binding of Xamarin.Android.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public IntPtr Handle { get; protected set; }
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        public virtual void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        // Values boxed as Java objects and back, as the binding allows.
        public static implicit operator Object(int value) { return new Integer(value); }
        public static implicit operator Object(long value) { return new Long(value); }
        public static implicit operator Object(double value) { return new Double(value); }
        public static implicit operator Object(float value) { return new Float(value); }
        public static implicit operator Object(bool value) { return new Boolean(value); }
        public static implicit operator Object(string value) { return value == null ? null : new String(value); }
        public static explicit operator int(Object value) { return ((Integer)value).Value; }
        public static explicit operator long(Object value) { return ((Long)value).Value; }
        public static explicit operator double(Object value) { return ((Double)value).Value; }
        public static explicit operator float(Object value) { return ((Float)value).Value; }
        public static explicit operator bool(Object value) { return ((Boolean)value).Value; }
        public static explicit operator string(Object value) { return value?.ToString(); }
    }

    /// <summary>A boxed value (Integer, Long, Double, Float).</summary>
    public abstract partial class Number : Object
    {
        public abstract double DoubleValue();
        public int IntValue() { return (int)DoubleValue(); }
        public long LongValue() { return (long)DoubleValue(); }
    }

    public sealed partial class Integer : Number
    {
        public Integer(int value) { Value = value; }
        public int Value { get; }
        public override double DoubleValue() { return Value; }
        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object o) { return o is Integer i && i.Value == Value; }
        public override int GetHashCode() { return Value; }
    }

    public sealed partial class Long : Number
    {
        public Long(long value) { Value = value; }
        public long Value { get; }
        public override double DoubleValue() { return Value; }
        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object o) { return o is Long i && i.Value == Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }

    public sealed partial class Double : Number
    {
        public Double(double value) { Value = value; }
        public double Value { get; }
        public override double DoubleValue() { return Value; }
        public override string ToString() { return Value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public override bool Equals(object o) { return o is Double i && i.Value == Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }

    public sealed partial class Float : Number
    {
        public Float(float value) { Value = value; }
        public float Value { get; }
        public override double DoubleValue() { return Value; }
        public override string ToString() { return Value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public override bool Equals(object o) { return o is Float i && i.Value == Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }

    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public partial class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable() { }
        public Runnable(Action handler) { action = handler; }
        public virtual void Run() { action?.Invoke(); }
    }

    public partial interface ICharSequence : Android.Runtime.IJavaObject { }

    public partial class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() { return value; }
        public override bool Equals(object o) { return o is String s && s.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    public sealed partial class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true), False = new Boolean(false);
        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public bool BooleanValue() { return Value; }
        public override string ToString() { return Value ? "true" : "false"; }
        public override bool Equals(object o) { return o is Boolean b && b.Value == Value; }
        public override int GetHashCode() { return Value ? 1 : 0; }
    }

    public partial class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception cause) : base(message, cause) { }
        public virtual string LocalizedMessage => Message;
        public virtual void PrintStackTrace() { Console.Error.WriteLine(this); }
    }

    public partial class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public partial class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public partial class InterruptedException : Exception
    {
        public InterruptedException() { }
        public InterruptedException(string message) : base(message) { }
    }
}
