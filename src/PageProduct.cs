/*
 * Hosts a two-tab product screen, with "package" and "promotion" product lists in a swipeable
 * pager under a tab strip, plus pull-to-refresh and a confirm-before-leaving dialog. OnCreate
 * builds the pager through SetUpViewPager, links the tabs to it and hooks the refresh gesture. A
 * refresh reloads the fragment of the selected tab, then runs an empty BackgroundWorker whose
 * completion stops the spinner. Every handler catches its own exceptions and passes them to
 * SendErrorException, which tags the error log with pageCode.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using CyviMex.Fragments;
using ViewPager = AndroidX.ViewPager.Widget.ViewPager;
using Google.Android.Material.Tabs;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using static CyviMex.MainMenu;

namespace CyviMex
{
    /// <summary>
    /// Listing Orientation and ScreenSize in ConfigurationChanges makes the activity handle those
    /// changes itself, so it is not recreated and the fragments and fields survive.
    /// </summary>
    [Activity(Label = "Product", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Name = "CyviMex.PageProduct")]
    public class PageProduct : AppCompatActivity
    {
        private ViewPager My_viewPager;
        private TabLayout Mytabs;
        private RecyclerView ProductRecycleView;
        private SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Sent with every error log from this page to identify where the error came from.
        /// </summary>
        private string pageCode = "M105";
        /// <summary>
        /// These fragment instances are kept so a refresh can reload the same objects the adapter
        /// shows.
        /// </summary>
        Fragments.ProductFragment myPackage;
        Fragments.ProductFragment myPromotion;
        TabAdapter adapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Xamarin.Essentials must be initialised with the activity before any of its APIs
                // are used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.page_product);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.backpage);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                ThedeiceTracker.FunctionUsedName = "Product";

                My_viewPager = FindViewById<ViewPager>(Resource.Id.my_viewpager_product);
                Mytabs = FindViewById<TabLayout>(Resource.Id.tabsProduct);
                // The pager's adapter is set before SetupWithViewPager, because the tabs are built
                // from the pager's adapter.
                SetUpViewPager(My_viewPager);
                Mytabs.SetupWithViewPager(My_viewPager);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayoutProduct);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void SetUpViewPager(ViewPager viewPager)
        {
            try
            {
                // The string argument selects which kind of product each fragment loads.
                myPackage = new ProductFragment("package");
                myPromotion = new ProductFragment("promotion");
                // The adapter's page order fixes the tab positions, with Package at 0 and
                // Promotion at 1, which RefreshLayout_Refresh relies on.
                adapter = new TabAdapter(SupportFragmentManager);
                adapter.AddFragment(myPackage, "Package");
                adapter.AddFragment(myPromotion, "Promotion");
                viewPager.Adapter = adapter;
                ProductRecycleView = FindViewById<RecyclerView>(Resource.Id.ProductRecycleView);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Only the visible tab is reloaded. For example, with Promotion selected, position 1
        /// reloads myPromotion alone.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                var worker = new BackgroundWorker();
                if (Mytabs.SelectedTabPosition == 0)
                {
                    myPackage.loadData();
                    adapter.Fragments[0] = myPackage;
                }
                else if (Mytabs.SelectedTabPosition == 1)
                {
                    myPromotion.loadData();
                    adapter.Fragments[1] = myPromotion;
                }
                else
                {
                    myPackage.loadData();
                    adapter.Fragments[0] = myPackage;
                    myPromotion.loadData();
                    adapter.Fragments[1] = myPromotion;
                }
                // DoWork is empty, so the worker only defers clearing the spinner.
                // BackgroundWorker raises RunWorkerCompleted through the synchronization context
                // captured at RunWorkerAsync, so the UI is touched from the UI thread.
                worker.DoWork += Work_DoWork;
                worker.RunWorkerCompleted += Work_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// No menu is inflated, so the toolbar shows only the up button.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // The toolbar's up arrow asks for confirmation before closing, matching
                // OnBackPressed. Returning true marks the click as handled.
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alert.SetTitle("กลับเมนูหลัก");
                    alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                    alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        // Resets the tracked screen name before finishing, so tracking reflects
                        // the return to the main menu.
                        MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                        Finish();
                    });
                    alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // After a logged failure the item falls back to default handling.
                return base.OnOptionsItemSelected(item);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                // Frame 0 is the frame where the exception was thrown. GetFileLineNumber gives 0
                // when no debug symbol information is available.
                int frameNum = 0;
                StackTrace st = new StackTrace(ex, true);
                var LineNumber = st.GetFrame(frameNum).GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, LineNumber).Execute();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// base.OnBackPressed is never called, so the back key leaves the page only through the
        /// dialog's positive button.
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("กลับเมนูหลัก");
            alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                Finish();
            });
            alert.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
    }
}
