// Stand-in for the Android.Views, AndroidX.Core.View, Material (tabs, bottom sheet), Locations and
// ProgressDialog members the vehicle, accident, safety and HR screens call: the touch hooks of the
// swipe-locked inspection pager, tab icons, the map picker's bottom sheet; and namespaces those
// screens name only in using lines.
using Android.Content;
using Android.Views;

namespace Android.Views
{
    public partial class View
    {
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }
    }

    public partial class ViewGroup
    {
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public partial class ViewPager
    {
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
    }
}

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout
    {
        public partial class Tab
        {
            public Tab SetIcon(global::Android.Graphics.Drawables.Drawable icon) { return this; }
        }
    }
}

namespace AndroidX.Core.View
{
    public static partial class MotionEventCompat
    {
        public static int GetActionMasked(MotionEvent e) { return (int)e.Action; }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetBehavior : Java.Lang.Object
    {
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; }
        public BottomSheetCallback Callback { get; private set; }

        public static BottomSheetBehavior From(View view) { return new BottomSheetBehavior(); }
        public void SetBottomSheetCallback(BottomSheetCallback cb) { Callback = cb; }

        public abstract partial class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}

namespace Android.Locations
{
    public partial class Address
    {
        public string SubThoroughfare { get; set; } = "";
    }
}

namespace Android.App
{
    public partial class ProgressDialog
    {
        public static ProgressDialog Show(Context context, Java.Lang.ICharSequence title, Java.Lang.ICharSequence message, bool indeterminate) { return Show(context, title?.ToString(), message?.ToString(), indeterminate, false); }
    }
}

namespace Android.Icu.Text
{
    public partial class ListFormatter : Java.Lang.Object { }
}

namespace Android.Preferences { internal class NamedOnly { } }
namespace Android.Database { internal class NamedOnly { } }
namespace Java.Interop { internal class NamedOnly { } }
namespace MikePhil.Charting.Animation { internal class NamedOnly { } }
namespace MikePhil.Charting.Highlight { internal class NamedOnly { } }

namespace Java.Lang
{
    public static partial class Math { }
}
