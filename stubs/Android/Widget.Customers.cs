// Stand-in for the Android members the customer and network-info screens call: the activity's
// class name and component, the search service key, SearchView IME options and ProgressBar.SetProgress.
namespace Android.App
{
    public partial class Activity
    {
        public string LocalClassName => GetType().FullName;
        public Android.Content.ComponentName ComponentName => new Android.Content.ComponentName(PackageName, GetType().FullName);
    }
}

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string SearchService = "search";
    }
}

namespace Android.Widget
{
    public partial class ProgressBar
    {
        public void SetProgress(int progress, bool animate) { Progress = progress; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        public int ImeOptions { get; set; }
    }
}
