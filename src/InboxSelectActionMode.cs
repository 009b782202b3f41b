using Android.Views;

namespace CyviMex
{
    /// <summary>
    /// Action bar of the inbox select mode: a "select all" check item; closing the mode leaves
    /// select mode.
    /// </summary>
    public class InboxSelectActionMode : Java.Lang.Object, ActionMode.ICallback
    {
        private readonly InboxRecyclerViewAdapter mAdapter;
        private IMenuItem mSelectAll;
        private bool destroyed;

        public InboxSelectActionMode(Activity context, InboxRecyclerViewAdapter adapter)
        {
            mAdapter = adapter;
        }

        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            mode.MenuInflater.Inflate(Resource.Menu.menu_inbox_actionmode, menu);
            mSelectAll = menu.FindItem(Resource.Id.tagsSelectAll_menu);
            return true;
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return false;
        }

        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            if (item.ItemId != Resource.Id.tagsSelectAll_menu)
                return false;

            item.SetChecked(!item.IsChecked);
            if (item.IsChecked)
                mAdapter.onSelectedAll();
            else
                mAdapter.unSelectedAll();
            return true;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
            if (destroyed)
                return;
            destroyed = true;
            mAdapter.setSelectMode(false);
        }

        public void SetActionBarTitle(string title, ActionMode mode)
        {
            if (mode != null && !destroyed)
                mode.Title = title;
        }

        public void SetCheckBox(bool isChecked)
        {
            mSelectAll?.SetChecked(isChecked);
        }
    }
}
