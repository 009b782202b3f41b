// Stand-in for ProgressBar.SetProgress, as the network-info SP/DP list calls it.
namespace Android.Widget
{
    public partial class ProgressBar
    {
        public void SetProgress(int progress, bool animate) { Progress = progress; }
    }
}
