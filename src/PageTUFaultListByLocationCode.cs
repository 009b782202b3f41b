/*
 * Shows the fault list for one location code in a single-tab ViewPager, with a search box that
 * filters a shared static adapter. OnCreate reads the location code, FTTx flag and coordinates
 * from the Intent, sets the toolbar title from them, and hands them to the tab's fragment.
 * Exceptions in setup and search wiring are caught and sent as device error logs tagged with the
 * page code.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager.Widget;
using System.Diagnostics;
using System.Collections.Generic;

namespace CyviMex
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PageTUFaultListByLocationCode : AppCompatActivity
    {
        /// <summary>
        /// Page code sent with every error log from this activity.
        /// </summary>
        string pageCode = "M107-1";
        string paramLcode;
        string paramIsFttx;
        string param_cur_lat;
        string param_cur_long;
        /// <summary>
        /// Static and shared across instances; the search filter uses it only when it is non-null,
        /// and both exit paths reset it to null.
        /// </summary>
        public static Fragments.FaultListFragment.FaultRecyclerViewAdapter _adapter;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.activity_fault_list_by_location_code);

                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back_white);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Missing extras become empty strings, so the title and the fragment never receive
                // null.
                paramLcode = Intent.GetStringExtra("lcode") ?? string.Empty;
                paramIsFttx = Intent.GetStringExtra("isfttx") ?? string.Empty;
                param_cur_lat = Intent.GetStringExtra("lat") ?? string.Empty;
                param_cur_long = Intent.GetStringExtra("lng") ?? string.Empty;
                // Only the exact value "0" gives the XDSL title; "1", an empty string or any other
                // value gives "FTTx : " plus the location code.
                if (paramIsFttx == "0")
                {
                    SupportActionBar.Title = "XDSL : " + paramLcode;
                }
                else
                {
                    SupportActionBar.Title = "FTTx : " + paramLcode;
                }

                var viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
                SetUpViewPager(viewPager);

            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }

        private void SetUpViewPager(ViewPager viewPager)
        {
            try
            {
                TabAdapter adapter = new TabAdapter(SupportFragmentManager);
                // The only tab, built from the four Intent values read in OnCreate.
                adapter.AddFragment(new Fragments.FaultListByNodeFragment(paramLcode, paramIsFttx, param_cur_lat, param_cur_long), "Fault List by Location code");

                viewPager.Adapter = adapter;

            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                var stackTrace = new System.Diagnostics.StackTrace(ex, true);
                // Frame 0 of the exception's own trace is the frame that threw; the line number is
                // 0 when no debug symbols are available.
                int lineNumber = stackTrace.GetFrame(0).GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, lineNumber).Execute();
            }
            catch (Exception)
            {
            }
        }


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                // The search view is looked up in the activity layout, not in the menu; if it is
                // missing, the NullReferenceException is caught below and logged.
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.action_search);
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;

                var searchManager = (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                _searchView.QueryTextChange += delegate (object s, AndroidX.AppCompat.Widget.SearchView.QueryTextChangeEventArgs e)
                {
                    // Each keystroke re-filters the current list, for example typing "A1" filters
                    // on "A1"; nothing happens while no adapter is set.
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
                _searchView.QueryTextSubmit += delegate (object s, AndroidX.AppCompat.Widget.SearchView.QueryTextSubmitEventArgs e)
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    // Marking the submit as handled stops SearchView's default handling, so only
                    // the toast is shown.
                    e.Handled = true;
                };
                
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override void OnBackPressed()
        {
            // The base handler is not called; the activity clears the shared adapter and finishes
            // itself.
            _adapter = null;
            this.Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow behaves like back, clearing the shared adapter before
            // finishing.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                _adapter = null;
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

    }

}
