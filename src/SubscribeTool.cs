/*
 * Hosts three subscription lists as tabs of a ViewPager: "My", "Application" and "Invitation",
 * each a fragment added to a TabAdapter in that order. Pulling down the swipe-refresh layout calls
 * loadData on the fragment of the selected tab. If no listed position matches, it reloads all
 * three, then clears the spinner through an empty BackgroundWorker. Leaving by the toolbar arrow
 * or the back button asks for confirmation first, and only "Yes" records "MainMenu" in
 * MainMenu.ThedeiceTracker and finishes. A FragmentRefreshListener can be stored and read back
 * through the getter and setter at the end.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;
using CyviMex.Fragments;
using CyviMex.Helpers;
using static AndroidX.AppCompat.App.AlertDialog;
using static AndroidX.AppCompat.Widget.SearchView;

namespace CyviMex
{
    /// <summary>
    /// The explicit Name fixes the Java class name to CyviMex.SubscribeTool instead of a generated
    /// one.
    /// </summary>
    [Activity(Label = "Channel Subscription",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Name = "CyviMex.SubscribeTool",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class SubscribeTool : AndroidX.AppCompat.App.AppCompatActivity
    {
        AndroidX.AppCompat.Widget.SearchView _searchView;
        public AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout;
        AndroidX.RecyclerView.Widget.RecyclerView _recyclerView;
        public SubscribeFragment.SubscribeToolRecyclerViewAdapter _adapter;
        /// <summary>
        /// Holds a single listener; each call to setFragmentRefreshListener replaces the one stored
        /// before.
        /// </summary>
        FragmentRefreshListener fragmentRefreshListener;
        /// <summary>
        /// Page identifier attached to every error log sent from this screen.
        /// </summary>
        private string pageCode = "M304";
        AndroidX.ViewPager.Widget.ViewPager My_viewPager;
        Google.Android.Material.Tabs.TabLayout Mytabs;
        SubscribeFragment mMySub;
        SubscribeSystemFragment mSysSub;
        SubscribeInvitationFragment Invitation;
        TabAdapter adapter;

        public interface FragmentRefreshListener
        {
            void OnRefresh();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Repeats the portrait lock already given in the Activity attribute.
                RequestedOrientation =Android.Content.PM.ScreenOrientation.Portrait;
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.subscribeTool);
                //My Toolbar
                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_left);// เปลี่ยน icon ของ back
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                MainMenu.ThedeiceTracker.FunctionUsedName = "SubscribeTool";
                My_viewPager = FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.viewpager);
                Mytabs = FindViewById<Google.Android.Material.Tabs.TabLayout>(Resource.Id.sliding_pageTab);

                // The pager gets its adapter before SetupWithViewPager, so the tab layout can
                // build one tab per page title.
                SetUpViewPager(My_viewPager);
                Mytabs.SetupWithViewPager(My_viewPager);

                refreshLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh; //Refresh
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        private void SetUpViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            try
            {
                // The fragments are kept in fields so the refresh handler can reload them by tab
                // index.
                mMySub = new SubscribeFragment("My");
                mSysSub = new SubscribeSystemFragment("Application");
                Invitation = new SubscribeInvitationFragment("Invitation");
                adapter = new TabAdapter(SupportFragmentManager);
                // The order of these calls gives pages the indexes 0, 1 and 2, which
                // RefreshLayout_Refresh compares with the selected tab position.
                adapter.AddFragment(mMySub, "My");
                adapter.AddFragment(mSysSub, "Application");
                adapter.AddFragment(Invitation, "Invitation");
                viewPager.Adapter = adapter;
                viewPager.Adapter.NotifyDataSetChanged();
                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewSubscribe);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker Work = new BackgroundWorker();
                // Tab 0 is "My", 1 is "Application", 2 is "Invitation"; for example, with
                // "Application" selected only mSysSub reloads.
                if (Mytabs.SelectedTabPosition == 0)
                {
                    mMySub.loadData();
                    // Writes the same fragment instance back into the adapter's list at the same
                    // index.
                    adapter.Fragments[0] = mMySub;
                }
                else if (Mytabs.SelectedTabPosition == 1)
                {
                    mSysSub.loadData();
                    adapter.Fragments[1] = mSysSub;
                }
                else if (Mytabs.SelectedTabPosition == 2)
                {
                    Invitation.loadData();
                    adapter.Fragments[2] = Invitation;
                }
                else
                {
                    // Any other position, such as -1 when the TabLayout reports no selected tab,
                    // reloads all three fragments.
                    mMySub.loadData();
                    adapter.Fragments[0] = mMySub;
                    mSysSub.loadData();
                    adapter.Fragments[1] = mSysSub;
                    Invitation.loadData();
                    adapter.Fragments[2] = Invitation;

                }
                // DoWork does nothing, so the completed handler runs soon after and hides the
                // spinner without waiting on any work.
                Work.DoWork += Work_DoWork;
                Work.RunWorkerCompleted += Work_RunWorkerCompleted;
                Work.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        // Toolbar
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        // The up arrow opens a Yes/No dialog and returns true at once; the screen
                        // closes only from the positive button.
                        AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        dialog.SetTitle("กลับเมนูหลัก");
                        dialog.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                        dialog.SetPositiveButton("ใช่", delegate
                        {
                            MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                            this.Finish();
                        });
                        // The negative button's handler is empty, so choosing it just dismisses
                        // the dialog.
                        dialog.SetNegativeButton("ไม่", delegate
                        {

                        });
                        dialog.Create().Show();
                        return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {

                SendErrorException(ex);
                // After the error is logged, handling falls back to the base class.
                return base.OnOptionsItemSelected(item);
            }
        }
        private void SendErrorException(Exception ex)
        {
            try
            {
                // The line number comes from the exception's top stack frame; any failure while
                // logging is swallowed.
                int linenum = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, linenum).Execute();
            }
            catch (Exception)
            {

            }
        }
        public override void OnBackPressed()
        {
            // Back press skips base.OnBackPressed, so the activity closes only when "Yes" is
            // chosen.
            AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            dialog.SetTitle("กลับเมนูหลัก");
            dialog.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
            dialog.SetPositiveButton("ใช่", delegate
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                this.Finish();
            });
            dialog.SetNegativeButton("ไม่", delegate
            {

            });
            dialog.Create().Show();
        }

        public FragmentRefreshListener GetFragmentRefreshListener()
        {
            return fragmentRefreshListener;
        }

        public void setFragmentRefreshListener(FragmentRefreshListener fragmentRefreshListener)
        {
            this.fragmentRefreshListener = fragmentRefreshListener;
        }
    }
}
