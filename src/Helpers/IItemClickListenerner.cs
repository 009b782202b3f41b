/*
 * Callback for item clicks: view, position and whether it was long.
 */
using Android.Views;

namespace CyviMex.Helpers
{
    public interface IItemClickListenerner
    {
        void OnClick(View intemView, int position, bool isLongClick);
    }
}
