// Stand-in for Material's BottomSheetBehavior (network map): the sheet keeps its state; hidden
// hides its view.
using Android.Views;

namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3, StateCollapsed = 4, StateHidden = 5;
        View sheet;
        int state = StateCollapsed;
        BottomSheetCallback callback;
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; }

        public static BottomSheetBehavior From(View view) { return new BottomSheetBehavior { sheet = view }; }
        public void SetBottomSheetCallback(BottomSheetCallback c) { callback = c; }

        public int State
        {
            get { return state; }
            set
            {
                state = value;
                sheet.Visibility = value == StateHidden ? ViewStates.Gone : ViewStates.Visible;
                callback?.OnStateChanged(sheet, value);
            }
        }

        public abstract partial class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}
