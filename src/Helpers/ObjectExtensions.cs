namespace CyviMex.Helpers
{
    /// <summary>
    /// Wraps a .NET object so it can travel where Java objects are expected (filter results), and
    /// unwraps it again.
    /// </summary>
    public static class ObjectExtensions
    {
        public static JavaHolder ToJavaObject<TObject>(this TObject value)
        {
            return new JavaHolder(value);
        }

        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            JavaHolder holder = value as JavaHolder;
            return holder == null ? default(TObject) : (TObject)holder.Instance;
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
