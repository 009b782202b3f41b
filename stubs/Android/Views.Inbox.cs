// Stand-in for Android.Util.TypedValue, theme attribute lookup, and the view members the inbox rows use (minimum height, posted runnables, image state, the search box IME action).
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
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                outValue.ResourceId = resid;
                return true;
            }
        }
    }
}

namespace Android.Views
{
    public partial class View
    {
        public int MinimumHeight { get; set; }
        public bool Post(Java.Lang.Runnable r) { return Post(r.Run); }
    }
}

namespace Android.Widget
{
    public partial class ImageView
    {
        public void SetImageState(int[] state, bool merge) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        public int ImeOptions { get; set; }
    }
}
