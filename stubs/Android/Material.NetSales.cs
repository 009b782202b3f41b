// Stand-in for Material's bottom sheet state (the network map collapses its search sheet).
namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetBehavior
    {
        public const int StateExpanded = 3, StateCollapsed = 4, StateHidden = 5;
        public int State { get; set; } = StateCollapsed;
    }
}
