// Stand-in for Android.Content's search service and an activity's component name (the inbox and channel screens' search boxes).
using Android.Content;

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
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);
    }
}
