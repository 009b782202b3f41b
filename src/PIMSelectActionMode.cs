using System;
using Android.App;
using Android.Views;

namespace CyviMex
{
    /// <summary>
    /// Contextual action bar of the PIM list while items are being selected: shows the count and a
    /// "select all" check item; closing it leaves selection mode.
    /// </summary>
    public class PIMSelectActionMode : Java.Lang.Object, ActionMode.ICallback
    {
        private readonly Activity mcontext;
        private readonly PIMRecyclerViewAdapter adapter;
        private IMenuItem selectAllItem;

        public PIMSelectActionMode(Activity context, PIMRecyclerViewAdapter adapter)
        {
            mcontext = context;
            this.adapter = adapter;
        }

        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            mode.MenuInflater.Inflate(Resource.Menu.menu_pim_actionmode, menu);
            selectAllItem = menu.FindItem(Resource.Id.tagsPIMSelectAll_menu);
            return true;
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return false;
        }

        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            try
            {
                if (item.ItemId == Resource.Id.tagsPIMSelectAll_menu)
                {
                    item.SetChecked(!item.IsChecked);
                    if (item.IsChecked)
                    {
                        adapter.onSelectedAll();
                    }
                    else
                    {
                        adapter.unSelectedAll();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return false;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
            // Back or the close button: setSelectMode(false) finishes this mode again, which is
            // why it is only called while the list is still in selection mode.
            if (adapter.getMode() == "edit")
            {
                adapter.setSelectMode(false);
            }
        }

        public void SetActionBarTitle(string title, ActionMode mode)
        {
            if (mode != null)
            {
                mode.Title = title;
            }
        }

        public void SetCheckBox(bool isChecked)
        {
            selectAllItem?.SetChecked(isChecked);
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(mcontext, "PIM", ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
