// Stand-in for the Android.App members the asset screens call: the four-argument
// ProgressDialog.Show and DialogFragment.Show on a transaction.
using Android.Content;

namespace Android.App
{
    public partial class ProgressDialog
    {
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) { return Show(context, title, message, indeterminate, false); }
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
