// Stand-in for theme attribute lookup (Android.Util.TypedValue, Resources.Theme.ResolveAttribute)
// and AndroidX ResourcesCompat fonts, as the customer and network lists call them.
namespace Android.Util
{
    public partial class TypedValue : Java.Lang.Object
    {
        public int ResourceId { get; set; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public partial class Theme
        {
            /// <summary>The theme's value of an attribute is the attribute's own resource here.</summary>
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                outValue.ResourceId = resid;
                return true;
            }
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static partial class ResourcesCompat
    {
        public static Android.Graphics.Typeface GetFont(Android.Content.Context context, int id) { return Android.Graphics.Typeface.Default; }
    }
}
