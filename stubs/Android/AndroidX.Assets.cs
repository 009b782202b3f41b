// Stand-in for AndroidX.Core.Content.Resources (ResourcesCompat) and the theme attribute lookup
// the asset-verification screens call.
namespace AndroidX.Core.Content.Resources
{
    public static partial class ResourcesCompat
    {
        public static Android.Graphics.Typeface GetFont(Android.Content.Context context, int id) { return Android.Graphics.Typeface.Default; }
    }
}

namespace Android.Util
{
    public partial class TypedValue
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
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs) { outValue.ResourceId = resid; return true; }
        }
    }
}

namespace Android.Content
{
    public partial class DialogClickEventArgs : System.EventArgs
    {
        public int Which { get; }
        public DialogClickEventArgs(int which) { Which = which; }
    }
}
