/*
 * Runs a three-tab order screen. SetUpViewPager builds three OCSMyOrderSaleFragment instances with
 * the codes "1", "2" and "3" and hands them to an OCSTabAdapter in that order, and the TabLayout
 * takes its tabs from that pager. One SearchView filters only the list on the selected tab and
 * resets the other two with an empty query. It does this while the text changes and also when the
 * user switches tabs with text already typed. The refresh menu item reloads all three lists and
 * clears the query, while back or Home asks for confirmation before finishing. Caught exceptions
 * are reported through SendErrorException.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.Tabs;
using CyviMex.Fragments;
using CyviMex.Helpers;
using System;
using System.Diagnostics;

namespace CyviMex
{
    /// <summary>
    /// Name fixes the Java class name that Android registers for this activity, so the manifest
    /// entry does not depend on a generated name.
    /// </summary>
    [Activity(Label = "My Order", Name = "CyviMex.OCSMyOrder")]
    public class OCSMyOrder : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Passed with every error report sent from this screen.
        /// </summary>
        private string pageCode = "M208-2";
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        TabLayout Mytabs;
        /// <summary>
        /// Static, so each new instance overwrites it; this field and _searchView hold the views of
        /// the most recently created OCSMyOrder.
        /// </summary>
        public static AndroidX.ViewPager.Widget.ViewPager viewPager;
        private string TypePage;
        public static AndroidX.AppCompat.Widget.SearchView _searchView;
        private OCSTabAdapter adapter;
        /// <summary>
        /// The three tab fragments are kept so that search and refresh can reach them directly.
        /// Adapter positions 0, 1 and 2 belong to mySaleFrag, myOrderSourceFrag and myOrderDesFrag,
        /// in that order.
        /// </summary>
        OCSMyOrderSaleFragment mySaleFrag;
        OCSMyOrderSaleFragment myOrderSourceFrag;
        OCSMyOrderSaleFragment myOrderDesFrag;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // Create your application here
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Records this activity's local class name as the function in use on
                // MainMenu.ThedeiceTracker.
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();
                SetContentView(Resource.Layout.my_order);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Assigned here because OnCreateOptionsMenu, the tab handler and refresh all read
                // this field. The SearchView lives in the layout, not in the inflated menu.
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchMyOrder);

                Mytabs = FindViewById<TabLayout>(Resource.Id.tabsMyOrder);
                viewPager = FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.mViewPagerAppRespones);
                // The adapter must be attached before SetupWithViewPager, which builds one tab per
                // adapter page from the adapter's page titles.
                SetUpViewPager(viewPager);

                Mytabs.SetupWithViewPager(viewPager);
                viewPager.Adapter.NotifyDataSetChanged();
                // From here on, a tab switch moves any typed query over to the new tab.
                Mytabs.TabSelected += Mytabs_TabSelected;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Acts only when the SearchView holds text: the new tab's list is filtered by that text
        /// and the other two are filtered with an empty string. For example, with the query "abc"
        /// and a switch to position 1, myOrderSourceFrag filters by "abc" while mySaleFrag and
        /// myOrderDesFrag are reset. With an empty query nothing is refiltered.
        /// </summary>
        private void Mytabs_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            try
            {
                if (_searchView.Query != "")
                {
                    switch (e.Tab.Position)
                    {
                        case 0:
                            // An exception inside a case, for instance from the selected
                            // fragment's _adapter, is dropped here and never reaches
                            // SendErrorException.
                            try
                            {
                                mySaleFrag._adapter.Filter.InvokeFilter(_searchView.Query);
                                if (myOrderSourceFrag != null && myOrderSourceFrag._adapter != null)
                                {
                                    myOrderSourceFrag._adapter.Filter.InvokeFilter("");
                                }
                                if (myOrderDesFrag != null && myOrderDesFrag._adapter != null)
                                {
                                    myOrderDesFrag._adapter.Filter.InvokeFilter("");
                                }
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        case 1:
                            try
                            {
                                myOrderSourceFrag._adapter.Filter.InvokeFilter(_searchView.Query);
                                if (mySaleFrag != null && mySaleFrag._adapter != null)
                                {
                                    mySaleFrag._adapter.Filter.InvokeFilter("");
                                }
                                if (myOrderDesFrag != null && myOrderDesFrag._adapter != null)
                                {
                                    myOrderDesFrag._adapter.Filter.InvokeFilter("");
                                }
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        case 2:
                            try
                            {
                                myOrderDesFrag._adapter.Filter.InvokeFilter(_searchView.Query);
                                if (mySaleFrag != null && mySaleFrag._adapter != null)
                                {
                                    mySaleFrag._adapter.Filter.InvokeFilter("");
                                }
                                if (myOrderSourceFrag != null && myOrderSourceFrag._adapter != null)
                                {
                                    myOrderSourceFrag._adapter.Filter.InvokeFilter("");
                                }
                            }
                            catch (Exception)
                            {
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// The AddFragment order sets tab positions 0, 1 and 2, which the tab handler, the search
        /// handler and refresh all index by. All three fragments are the same type and differ only
        /// by the code passed to the constructor.
        /// </summary>
        void SetUpViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            try
            {
                adapter = new OCSTabAdapter(SupportFragmentManager);
                mySaleFrag = new OCSMyOrderSaleFragment("1");
                myOrderSourceFrag = new OCSMyOrderSaleFragment("2");
                myOrderDesFrag = new OCSMyOrderSaleFragment("3");

                adapter.AddFragment(mySaleFrag, "ขาย");
                adapter.AddFragment(myOrderSourceFrag, "คีย์คำขอ");
                adapter.AddFragment(myOrderDesFrag, "รับงาน");
                viewPager.Adapter = adapter;
                // With three pages, a limit of 3 exceeds the two neighbours any page can have.
                // Every page therefore stays alive off screen, and its _adapter stays available
                // for the reset-to-empty filter calls.
                viewPager.OffscreenPageLimit = 3;

                viewPager.Click += (s, e) =>
                {

                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Home and refresh are handled here and return true, so the base class does nothing more;
        /// other items fall through to the base.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        // Home does not finish directly. The activity closes only from the
                        // dialog's positive button, and the negative button just dismisses the
                        // dialog.
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetTitle("คำเตือน");
                        alert.SetMessage("คุณต้องการออกจากหน้านี้");
                        alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            Finish();
                        });

                        alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });

                        Dialog dialog = alert.Create();
                        dialog.Show();
                        return true;
                    case Resource.Id.action_refresh:
                        try
                        {
                            // Each fragment reloads its own data and is written back to the same
                            // adapter slot, so indexes 0, 1 and 2 keep matching the tab positions.
                            // A null fragment is skipped.
                            if (mySaleFrag != null)
                            {
                                mySaleFrag.loadData();
                                adapter.Fragments[0] = mySaleFrag;
                            }
                            if (myOrderSourceFrag != null)
                            {
                                myOrderSourceFrag.loadData();
                                adapter.Fragments[1] = myOrderSourceFrag;
                            }
                            if (myOrderDesFrag != null)
                            {
                                myOrderDesFrag.loadData();
                                adapter.Fragments[2] = myOrderDesFrag;
                            }
                            // After reloading, the pager is told to rebind and the query is
                            // cleared. Passing false sets the text without submitting it, so
                            // QueryTextSubmit and its toast do not fire.
                            viewPager.Adapter.NotifyDataSetChanged();
                            _searchView.SetQuery("", false);
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                        return true;
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                // Returning true marks the item as handled even when handling failed.
                SendErrorException(ex);
                return true;
            }
        }

        /// <summary>
        /// Besides inflating the refresh menu, this wires up the SearchView from the layout. Its
        /// text handlers are attached only here, so live filtering starts once the options menu has
        /// been created.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.action_refresh, menu);
                // Done makes the keyboard show a finish action instead of a search action.
                _searchView.ImeOptions = (int)ImeAction.Done;

                var searchManger = (Android.App.SearchManager)GetSystemService(Context.SearchService);
                // The searchable configuration is looked up for this activity's own component
                // name.
                _searchView.SetSearchableInfo(searchManger.GetSearchableInfo(ComponentName));


                // Every text change refilters the selected tab with the new text and resets the
                // other two with an empty string. For example, typing "12" on position 2 filters
                // myOrderDesFrag by "12" and resets mySaleFrag and myOrderSourceFrag.
                _searchView.QueryTextChange += (s, e) =>
                {
                    try
                    {
                        viewPager.Adapter.NotifyDataSetChanged();
                        if (Mytabs.SelectedTabPosition == 0)
                        {
                            mySaleFrag._adapter.Filter.InvokeFilter(e.NewText);
                            if (myOrderSourceFrag != null)
                            {
                                myOrderSourceFrag._adapter.Filter.InvokeFilter("");
                            }
                            if (myOrderDesFrag != null)
                            {
                                myOrderDesFrag._adapter.Filter.InvokeFilter("");
                            }
                        }
                        else if (Mytabs.SelectedTabPosition == 1)
                        {
                            myOrderSourceFrag._adapter.Filter.InvokeFilter(e.NewText);
                            if (mySaleFrag != null)
                            {
                                mySaleFrag._adapter.Filter.InvokeFilter("");
                            }
                            if (myOrderDesFrag != null)
                            {
                                myOrderDesFrag._adapter.Filter.InvokeFilter("");
                            }
                        }
                        else if (Mytabs.SelectedTabPosition == 2)
                        {
                            myOrderDesFrag._adapter.Filter.InvokeFilter(e.NewText);
                            if (mySaleFrag != null)
                            {
                                mySaleFrag._adapter.Filter.InvokeFilter("");
                            }
                            if (myOrderSourceFrag != null)
                            {
                                myOrderSourceFrag._adapter.Filter.InvokeFilter("");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                    }
                };
                // Setting Handled to true tells the SearchView the submit was consumed, so it does
                // not launch its own search; the query only produces a short toast.
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    e.Handled = true;
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// The base method is not called, so back never closes the screen directly. Only the
        /// positive button of the same confirmation dialog used for Home finishes it.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });

                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the exception's stack trace with file information and takes the line number of
        /// frame 0, the frame where the exception was thrown; that number is 0 when no debug
        /// symbols are available. Any failure while reporting is swallowed, so error handling never
        /// throws back into the caller.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var trace = new StackTrace(ex, true);
                var linenumber = trace.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, linenumber).Execute();
            }
            catch (Exception) { }
        }
    }
}
