// Stand-in for the AndroidX/Material pieces the personal-inventory screens use: the application
// of an activity, underlined text, and the AppCompat/Material namespaces they import.
using Android.Content;
using Android.Util;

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

namespace Android.App
{
    public partial class Activity
    {
        public global::Android.App.Application Application => (global::Android.App.Application)global::Android.App.Application.Context;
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

