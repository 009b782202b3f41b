// Stand-in for Android.Views/Util, AndroidX.Core.View and Material's BottomSheet pieces the vehicle,
// accident and safety screens call: theme attributes, touch hooks of a swipe-locked pager, the map
// picker's bottom sheet; and Android namespaces those screens name only in using lines.
using Android.Content;
using Android.Views;

namespace Android.Views
{
    public partial class View
    {
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }
        public Android.OS.IBinder WindowToken => null;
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

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        Android.Widget.EditText srcText;

        /// <summary>The box's own text field (search_src_text), as the library's layout holds it.</summary>
        public override Android.Views.View Find(System.Func<Android.Views.View, bool> match)
        {
            srcText ??= new Android.Widget.EditText(Context) { Id = StandIn.Host.ResValue("Id", "search_src_text") };
            return match(srcText) ? srcText : base.Find(match);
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
        public const int StateExpanded = 3, StateCollapsed = 4, StateHidden = 5;
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; }
        public int State { get; set; } = StateCollapsed;
        BottomSheetCallback callback;

        public static BottomSheetBehavior From(View view) { return new BottomSheetBehavior(); }
        public void SetBottomSheetCallback(BottomSheetCallback cb) { callback = cb; }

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
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) { return Show(context, title, message, indeterminate, false); }
        public static ProgressDialog Show(Context context, Java.Lang.ICharSequence title, Java.Lang.ICharSequence message, bool indeterminate) { return Show(context, title?.ToString(), message?.ToString(), indeterminate, false); }
    }

    public partial class DialogFragment
    {
        public void Show(FragmentTransaction transaction, string tag) { Core.Show(transaction.Manager, tag, () => OnCreateDialog(null)); }
    }
}

namespace StandIn
{
    public abstract partial class FragmentTransactionCore
    {
        internal FragmentManagerCore Manager => manager;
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
