/*
 * Lists the outstanding faults for one team. Team, work type, licence plate and coordinates arrive
 * as intent extras, and any missing one becomes an empty string. The team and coordinates are
 * posted to the fault service, and the raw JSON reply is kept and handed to a new list adapter,
 * which also backs the search filter and the row-click lookup. Tapping a row opens a full-screen
 * detail dialog for its ticket number. Leaving the screen resets the tracker to "TPC" and clears
 * the shared static adapter.
 */
namespace CyviMex
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Text;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using AndroidX.SwipeRefreshLayout.Widget;
    using Newtonsoft.Json;
    using CyviMex.DialogFragments;
    using CyviMex.Fragments;
    using CyviMex.Helpers;
    using CyviMex.Models;
    using Xamarin.Essentials;
    using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
    using SearchView = AndroidX.AppCompat.Widget.SearchView;

    /// <summary>
    /// Locked to portrait, with orientation and keyboard changes handled without recreating the
    /// activity, so the loaded list is kept.
    /// </summary>
    [Android.App.Activity(Label = "งานค้างเหตุเสีย", Name = "CyviMex.TPCFaultList", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class TPCFaultList : AndroidX.AppCompat.App.AppCompatActivity
    {
        SearchView _searchView;

        /// <summary>
        /// Filled from the intent extras in OnCreate. teamCode, myLat and myLng are posted to the
        /// service; the others are only displayed.
        /// </summary>
        string teamCode = "";
        string workType = "";
        string LicensePlate = "";
        string myLat = "";
        string myLng = "";

        /// <summary>
        /// Page code for this screen's error logs, a sub-code of the TPC screen's code.
        /// </summary>
        string pageCode = "801-2";

        /// <summary>
        /// Spinner shown for each fault request and hidden in its completion, or in the outer catch
        /// if the request could not be started.
        /// </summary>
        newMyloading progressDialog = new newMyloading();

        /// <summary>
        /// Static, so the search box and click handler reach the current adapter. It is cleared on
        /// every exit path so the next instance starts without a stale list.
        /// </summary>
        public static FaultListFragment.FaultRecyclerViewAdapter _adapter;
        public SwipeRefreshLayout refreshLayout;


        TextView txtTeam;
        TextView txtWorkType;
        TextView txtLicensePlate;

        AndroidX.RecyclerView.Widget.RecyclerView recyclerview_Fault;
        /// <summary>
        /// The adapter builds its rows from this raw JSON; the click handler indexes the adapter's
        /// list.
        /// </summary>
        string fault_json;
         /// <summary>
         /// Parsed from the same JSON as fault_json. It is only used to decide whether there is
         /// anything to show.
         /// </summary>
         List<FaultItem> _myFaultItem;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                RequestedOrientation = ScreenOrientation.Portrait;
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.tpc_fault_list);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_material);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                teamCode = Intent.GetStringExtra("teamCode") ?? string.Empty;
                workType = Intent.GetStringExtra("workType") ?? string.Empty;
                LicensePlate = Intent.GetStringExtra("LicensePlate") ?? string.Empty;
                myLat = Intent.GetStringExtra("lat") ?? string.Empty;
                myLng = Intent.GetStringExtra("lng") ?? string.Empty;

                txtTeam = FindViewById<TextView>(Resource.Id.txt_team);
                txtWorkType = FindViewById<TextView>(Resource.Id.txt_workType);
                txtLicensePlate = FindViewById<TextView>(Resource.Id.txt_licensePlate);

                recyclerview_Fault = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerview_faultTPC);

                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;

                txtTeam.Text = teamCode;
                txtWorkType.Text = workType;
                txtLicensePlate.Text = LicensePlate;

                // The load is asynchronous. The click listener is attached to the view right away
                // and reads the adapter only when a row is tapped.
                loadData(recyclerview_Fault);
                SetRecyclerClickListener(recyclerview_Fault);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Starts a reload, then runs a worker with no work whose completion stops the spinner.
        /// Stopping the spinner does not wait for the reload to finish.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                var background = new BackgroundWorker();
                var recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerview_faultTPC);
                loadData(recyclerview_Fault);
                background.DoWork += Work_DoWork;
                background.RunWorkerCompleted += Work_RunWorkerCompleted;
                background.RunWorkerAsync();
            }
            catch (System.Exception ex)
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
        /// Posts the team code and coordinates. On a non-empty reply it replaces the adapter; on an
        /// empty reply it shows a toast and leaves the list already shown as it is.
        /// </summary>
        private void loadData(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                WebClient client = new WebClient();

                string url = "getFaultListItem1.22.php";

                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + url);
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("tu", teamCode);
                parameters.Add("lat", myLat);
                parameters.Add("lng", myLng);
                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += (o, e) =>

                    RunOnUiThread(delegate
                    {
                        try
                        {
                            // Kept as a raw string because the adapter parses its own rows from
                            // it. Reading e.Result throws on a failed request, which leads to the
                            // catch toast.
                            fault_json = Encoding.UTF8.GetString(e.Result);

                            _myFaultItem = JsonConvert.DeserializeObject<List<FaultItem>>(fault_json);


                            // A JSON null reply makes the list null, so this check throws and the
                            // catch toast is shown instead.
                            if (_myFaultItem.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);

                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (System.Exception)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }

                        // Runs on both the success and failure paths of the completion, so the
                        // spinner never stays up after a reply.
                        progressDialog.hideProgress();

                    });

            }
            catch (System.Exception ex)
            {
                progressDialog.hideProgress();
                SendErrorException(ex);
            }
        }

        private void SetUpRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                // A new adapter is made on every successful load and stored in the static field,
                // so search and clicks always use the latest data.
                _adapter = new FaultListFragment.FaultRecyclerViewAdapter(recyclerView.Context, fault_json, Resources, recyclerView);

                recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(_adapter);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {

                switch (item.ItemId)
                {
                    // Before finishing, it restores the tracker to the TPC screen and drops the
                    // static adapter.
                    case Android.Resource.Id.Home:

                        MainMenu.ThedeiceTracker.FunctionUsedName = "TPC";
                        _adapter = null;
                        Finish();
                        return true;


                    case Resource.Id.menu_refresh:

                        // Same reload as the pull gesture, but with no refresh spinner to clear.
                        loadData(recyclerview_Fault);
                        return true;


                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }

        }

        public override void OnBackPressed()
        {
            // The base call runs before the tracker reset and adapter clear below, so those still
            // happen while the activity is finishing.
            base.OnBackPressed();
            try
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "TPC";
                _adapter = null;
                Finish();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// A tapped row opens the full-screen detail of its ticket, looked up in the adapter's
        /// shown (filtered) list by row position.
        /// </summary>
        void SetRecyclerClickListener(AndroidX.RecyclerView.Widget.RecyclerView myrecyclerView)
        {
            try
            {
                myrecyclerView.SetItemClickListener((rv, position, view) =>
                {
                    // A null or empty ticket number cannot be looked up, so a toast is shown
                    // instead of opening the dialog.
                    if (_adapter._items[position].TicketNo != "" && _adapter._items[position].TicketNo != null)
                    {
                        CreateFaultDetailDialog dialog = new CreateFaultDetailDialog(_adapter._items[position].TicketNo);
                        FragmentTransaction ft = FragmentManager.BeginTransaction();
                        // The no-title, full-screen style is set before Show so the dialog is
                        // created with it.
                        dialog.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.FullScreenDialogStyle);
                        dialog.Show(ft, "Fault Info");
                    }
                    else
                    {
                        Toast.MakeText(this, "ไม่พบข้อมูล TicketNo", ToastLength.Short).Show();
                    }
                });
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try { 
            MenuInflater.Inflate(Resource.Menu.PutSearchOnly, menu);
            _searchView = menu.FindItem(Resource.Id.action_search).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();

            _searchView.ImeOptions = 6;
            Android.App.SearchManager manager = (Android.App.SearchManager)GetSystemService(SearchService);
            _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));
            // this is for listening to query updates and deal with them accordingly.
            _searchView.QueryTextChange += (object s, SearchView.QueryTextChangeEventArgs e) =>
            {
                // Typing before the first successful load is ignored because the adapter is still
                // null.
                _adapter?.Filter.InvokeFilter(e.NewText);
            };

            // listening for submit of SearchView *to give a toast of displaying the item
            _searchView.QueryTextSubmit += (object s, SearchView.QueryTextSubmitEventArgs e) =>
            {
                // Only shows a toast and marks the submit handled; the text-change handler above
                // does the filtering.
                Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                e.Handled = true;
            };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        private void SendErrorException(System.Exception ex)
        {
            try
            {
                // Reports the exception's top-frame line number with page code "801-2". Failures
                // while reporting are swallowed.
                int line = (new StackTrace(ex, true)).GetFrame(0).GetFileLineNumber();
                (new SendMobileDeviceErrorLog(this, pageCode, ex, line)).Execute();
            }
            catch (System.Exception)
            {

            }

        }
    }
}
