// Stand-in for the Java.* bindings of Mono.Android: Java.Lang.Object (a plain .NET object here,
// wrapping .NET values where the app hands them over), strings, exceptions and runnables.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Java.Lang
{
    public interface ICharSequence : IDisposable
    {
    }

    public partial class Object : IDisposable
    {
        /// <summary>The .NET value this object wraps, when it was made from one.</summary>
        public object Value { get; protected set; }
        public IntPtr Handle => IntPtr.Zero;

        public Object() { }
        internal Object(object value) { Value = value; }

        public virtual void Dispose() { }

        public override string ToString() { return Value != null ? Value.ToString() : base.ToString(); }
        public override bool Equals(object obj) { return Value != null && obj is Object o ? Equals(Value, o.Value) : base.Equals(obj); }
        public override int GetHashCode() { return Value != null ? Value.GetHashCode() : base.GetHashCode(); }

        public static implicit operator Object(string s) { return s == null ? null : new String(s); }
        public static implicit operator Object(int v) { return new Object(v); }
        public static implicit operator Object(long v) { return new Object(v); }
        public static implicit operator Object(bool v) { return new Object(v); }
        public static implicit operator Object(double v) { return new Object(v); }
        public static implicit operator Object(float v) { return new Object(v); }
        public static explicit operator int(Object o) { return Convert.ToInt32(o.Value); }
        public static explicit operator long(Object o) { return Convert.ToInt64(o.Value); }
        public static explicit operator bool(Object o) { return Convert.ToBoolean(o.Value); }
        public static explicit operator double(Object o) { return Convert.ToDouble(o.Value); }
        public static explicit operator string(Object o) { return o?.ToString(); }

        /// <summary>A Java array of the given items (kept as one object holding them).</summary>
        public static Object FromArray<T>(T[] items) { return new Object(items); }

        public T[] ToArray<T>()
        {
            if (Value is T[] a) return a;
            if (Value is System.Collections.IEnumerable e) return e.Cast<T>().ToArray();
            return new T[0];
        }
    }

    public sealed partial class String : Object, ICharSequence
    {
        public String(string s) : base(s) { }
        public int Length() { return ((string)Value).Length; }
    }

    public partial class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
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

    public partial class Runnable : Object
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public void Run() { action?.Invoke(); }
    }

    public partial class Thread : Object
    {
        readonly Action action;
        public Thread(Action action) { this.action = action; }
        public void Start() { System.Threading.Tasks.Task.Run(action); }
        public static void Sleep(long ms) { System.Threading.Thread.Sleep((int)ms); }
    }

    public static partial class JavaSystem
    {
        public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }
}

namespace Java.Util
{
    public partial class Locale : Java.Lang.Object
    {
        public string Language { get; }
        public string Country { get; }
        public Locale(string language) { Language = language; }
        public Locale(string language, string country) { Language = language; Country = country; }
        public static Locale Default { get; set; } = new Locale("th", "TH");
        public static Locale Us { get; } = new Locale("en", "US");
        public static Locale ForLanguageTag(string tag) { return new Locale(tag); }
    }
}

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public string AbsolutePath { get; }
        public string Path => AbsolutePath;
        public File(string path) { AbsolutePath = path; }
        public File(File dir, string name) { AbsolutePath = System.IO.Path.Combine(dir.AbsolutePath, name); }
        public File(string dir, string name) { AbsolutePath = System.IO.Path.Combine(dir, name); }
        public bool Exists() { return System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath); }
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(AbsolutePath); return true; }
        public bool Delete() { if (System.IO.File.Exists(AbsolutePath)) System.IO.File.Delete(AbsolutePath); return true; }
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public long Length() { return new System.IO.FileInfo(AbsolutePath).Length; }
    }
}
