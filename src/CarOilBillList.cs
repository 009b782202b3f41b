/*
 * Shows the oil bills for one whiteLabel in two tabs, the current month and the previous month,
 * each an OilBillListFragment inside a ViewPager. The whiteLabel value comes in as an intent
 * extra. It is added to the toolbar title and passed to both fragments and to the CarOilBill
 * screen that the floating button opens. When that screen returns with request code 102, both
 * fragments reload, which relies on SetUpViewPager having stored them. Exceptions in setup and in
 * the result callback are reported through SendErrorException and are not rethrown.
 */
using System;
using System.Globalization;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager.Widget;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Tabs;
using CyviMex.Fragments;
using CyviMex.Helpers;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace CyviMex
{
    [Activity(Label = "รายการบิลน้ำมัน", Name = "CyviMex.CarOilBillList", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class CarOilBillList : AppCompatActivity
    {
        TabLayout Mytabs;
        string whiteLabel;
        ViewPager viewPager;
        FloatingActionButton fab_add;
        /// <summary>
        /// Sent with every error log so that the report can be traced to this screen.
        /// </summary>
        string pageCode = "M106-4";
        /// <summary>
        /// Shared loading indicator from getInstance. SetUpViewPager hides it once the tabs are
        /// built, on both the success and the failure path.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        string passMonth;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // Xamarin.Essentials needs Platform.Init with the current activity before any of
                // its APIs are used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();

                SetContentView(Resource.Layout.PickupTank);
                Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // A missing extra becomes an empty string, so the title ends in " | " with nothing
                // after it and the fragments get "" instead of null.
                whiteLabel = Intent.GetStringExtra("whiteLabel") ?? string.Empty;
                SupportActionBar.Title = SupportActionBar.Title + " | " + whiteLabel;

                fab_add = FindViewById<FloatingActionButton>(Resource.Id.fab_add);
                fab_add.Click += Fab_add_Click;

                viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
                Mytabs = FindViewById<TabLayout>(Resource.Id.Sliding_tabs);
                // The adapter is assigned inside SetUpViewPager before SetupWithViewPager runs, so
                // the TabLayout makes one tab per page, titled with the text given to AddFragment.
                SetUpViewPager(viewPager); // set tab fragment
                Mytabs.SetupWithViewPager(viewPager);

            }

            catch (System.Exception e)
            {
                SendErrorException(e);
            }
        }



        void Fab_add_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CarOilBill));
            intent.PutExtra("whiteLabel", whiteLabel);
            // OnActivityResult matches on 102 only. Because the result code is not checked, the
            // lists reload whether the bill screen saved or was cancelled.
            StartActivityForResult(intent, 102);
        }

        /// <summary>
        /// Kept as fields so that OnActivityResult can reach the fragments later. They stay null if
        /// SetUpViewPager failed before assigning them, which the null checks allow for.
        /// </summary>
        private OilBillListFragment OilBillthisMonth;
        private OilBillListFragment OilBillBeforeMonth;
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 102)
                {
                    if (OilBillthisMonth != null)
                    {
                        OilBillthisMonth.InnitReload();
                    }
                    if (OilBillBeforeMonth != null)
                    {
                        OilBillBeforeMonth.InnitReload();
                    }
                }

            }
            catch (System.Exception e)
            {
                SendErrorException(e);
            }
            // Reached even when a reload throws, because the catch above absorbs the exception.
            base.OnActivityResult(requestCode, resultCode, data);
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            return base.OnCreateOptionsMenu(menu);

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handle action bar item clicks here. The action bar will
            // automatically handle clicks on the Home/Up button, so long
            // as you specify a parent activity in AndroidManifest.xml.
            int id = item.ItemId;

            // The Up arrow closes this activity directly instead of navigating to a declared
            // parent.
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Finish();
        }

        private void SetUpViewPager(ViewPager viewPager)
        {
            try
            {
                // A fixed en-US culture makes the month names in the tab titles English whatever
                // the device locale is, for example "March".
                CultureInfo culture = new CultureInfo("en-US");
                DateTime dateNow = DateTime.Today;
                DateTime firstDayBeginCurrentMonth = new DateTime(dateNow.Year, dateNow.Month, 1);
                // AddMonths(-1) also crosses a year boundary, so in January the second tab is
                // labelled December.
                DateTime firstDayBeginPreviousMonth = firstDayBeginCurrentMonth.AddMonths(-1);
                DateTime lastDayEndPreviousMonth = firstDayBeginCurrentMonth.AddDays(-1);


                var adapter = new TabAdapter(SupportFragmentManager);

                // Both fragments get the same whiteLabel and differ only in the period key passed
                // as the second argument.
                OilBillthisMonth = new OilBillListFragment(whiteLabel, "this_month");
                adapter.AddFragment(OilBillthisMonth, "เดือนปัจุบัน (" + dateNow.ToString("MMMM", culture) + ")");
                OilBillBeforeMonth = new OilBillListFragment(whiteLabel, "before_month");
                adapter.AddFragment(OilBillBeforeMonth, "เดือนก่อนหน้า (" + firstDayBeginPreviousMonth.ToString("MMMM", culture) + ")");
                viewPager.Adapter = adapter;

                my_progressDialogMain.hideProgress();
            }
            catch (System.Exception e)
            {
                SendErrorException(e);
                my_progressDialogMain.hideProgress();
            }
        }

        private void SendErrorException(System.Exception ex)
        {
            try
            {
                // Passing true asks for file and line data. GetFrame(0) is the frame where the
                // exception was thrown, and its line number is 0 when no debug symbols are
                // available.
                var stackTrace = new System.Diagnostics.StackTrace(ex, true);
                var lineNumber = stackTrace.GetFrame(0).GetFileLineNumber();
                // The empty catch below keeps a failure in error reporting from crashing the
                // screen.
                new SendMobileDeviceErrorLog(this, pageCode, ex, lineNumber).Execute();
            }
            catch (System.Exception) { }
        }
    }
}
