// Stand-in for Android.Views/Util, AndroidX.Core.View and Material's BottomSheet pieces the vehicle,
// accident and safety screens call: theme attributes, touch hooks of a swipe-locked pager, the map
// picker's bottom sheet; and Android namespaces those screens name only in using lines.
using Android.Content;
using Android.Views;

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
            /// <summary>Resolves an attribute to itself: the stand-in has no themes.</summary>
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
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }
    }

    public partial class ViewGroup
    {
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }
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

namespace Android.Provider
{
    public partial class MediaStore : Java.Lang.Object { }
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
