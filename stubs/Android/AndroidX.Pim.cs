// Stand-in for the AndroidX/Material pieces the personal-inventory screens use: theme attribute
// lookup (TypedValue), ResourcesCompat fonts, and the AppCompat/Material namespaces they import.
using Android.Content;
using Android.Util;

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
            /// <summary>The stand-in has no theme attributes: an attribute stands for itself.</summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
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
        public static Android.Graphics.Typeface GetFont(Context context, int id) { return Android.Graphics.Typeface.Default; }
    }
}

namespace AndroidX.AppCompat.Content.Res
{
    public static partial class AppCompatResources
    {
    }
}

namespace Google.Android.Material.AppBar
{
    public partial class AppBarLayout : global::Android.Widget.LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string SearchService = "search";
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public global::Android.App.Application Application => (global::Android.App.Application)global::Android.App.Application.Context;
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);
    }
}

namespace Android.Views
{
    public partial class View
    {
        public int MinimumHeight { get; set; }
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Graphics.Paint Paint { get; } = new Android.Graphics.Paint();
    }
}

namespace Android.Graphics
{
    public partial class Paint
    {
        public bool UnderlineText { get; set; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        public int ImeOptions { get; set; }
    }
}
