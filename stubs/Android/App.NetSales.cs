// Stand-in for the Android.App / AndroidX widget members the network map and sales screens call:
// an activity's class name and component, DialogFragment.Show on a transaction, a view's window
// token and the search box's IME options.
namespace Android.App
{
    public partial class Activity
    {
        public string LocalClassName => GetType().FullName;
        public Android.Content.ComponentName ComponentName => new Android.Content.ComponentName(PackageName, GetType().FullName);
    }

    public partial class DialogFragment
    {
        public int Show(FragmentTransaction transaction, string tag) { Core.Show(transaction.Manager, tag, () => OnCreateDialog(null)); return 0; }
    }
}

namespace StandIn
{
    public abstract partial class FragmentTransactionCore
    {
        internal FragmentManagerCore Manager => manager;
    }
}

namespace Android.Views
{
    public partial class View
    {
        public Android.OS.IBinder WindowToken => null;
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        public int ImeOptions { get; set; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        /// <summary>The box's own query field (search_src_text); the screen shows the query on the box's line.</summary>
        void AddQueryField(Android.Content.Context context)
        {
            AddView(new Android.Widget.EditText(context) { Id = StandIn.Host.ResValue("Id", "search_src_text"), Visibility = Android.Views.ViewStates.Gone });
        }
    }
}
