using System;

namespace CyviMex.Helpers
{
    /// <summary>
    /// Wraps .NET objects as Java objects for Filter results and unwraps them again.
    /// </summary>
    public static class ObjectExtensions
    {
        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            if (value == null)
                return null;
            return new JavaHolder(value);
        }

        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
                return default(TObject);
            if (!(value is JavaHolder holder))
                throw new InvalidOperationException("Only objects made by ToJavaObject can be converted back.");
            return (TObject)holder.Instance;
        }
    }

    public class JavaHolder : Java.Lang.Object
    {
        public readonly object Instance;

        public JavaHolder(object instance)
        {
            Instance = instance;
        }
    }
}
