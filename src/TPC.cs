/*
 * Shows the TPC team screen for one province at a time. On start it asks the user to pick a
 * province from a list that is fetched once from the service and then cached. The first pick
 * builds a two-page pager, a list fragment and a map fragment, centred on the device's last known
 * location or a fixed fallback point. Later picks, the refresh menu item and the pull-to-refresh
 * gesture reload both existing fragments for the current province instead of rebuilding them. The
 * bottom bar and the pager stay in step, and failed location checks in OnCreate show a snackbar
 * that restarts the activity.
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
    using Android.Locations;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using AndroidX.SwipeRefreshLayout.Widget;
    using AndroidX.ViewPager.Widget;
    using Google.Android.Material.BottomNavigation;
    using Google.Android.Material.Snackbar;
    using Newtonsoft.Json;
    using Plugin.Connectivity;
    using CyviMex.DialogFragments;
    using CyviMex.Fragments;
    using CyviMex.Helpers;
    using CyviMex.Models;
    using Xamarin.Essentials;
    using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
    using Location = Android.Locations.Location;
    using SearchView = AndroidX.AppCompat.Widget.SearchView;


    /// <summary>
    /// Locked to portrait. Orientation and keyboard changes are declared as handled, so Android
    /// does not recreate the activity for them and the fragments and province survive.
    /// </summary>
    [Activity(Label = "TPC", Name = "CyviMex.TPC", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class TPC : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Tags every error log sent by SendErrorException, so reports from this screen can be told
        /// apart from its sub-screens.
        /// </summary>
        string pageCode = "801";

        ViewPager My_viewPager;
        /// <summary>
        /// Public, so code holding this activity can toggle the pull-to-refresh state. It is
        /// enabled only while the list page is shown.
        /// </summary>
        public SwipeRefreshLayout refreshLayout;

        /// <summary>
        /// Spinner shown while the province list request is in flight. It is hidden in the
        /// request's completion handler on both the success and failure paths.
        /// </summary>
        private newMyloading progressProvince = new newMyloading();
        private newMyloading my_progressDoalogMain = new newMyloading();

        SearchView _searchView;
        BottomNavigationView myBottomNavigation;
        /// <summary>
        /// Static and shared, so the search box can filter whatever list adapter currently exists.
        /// This class only reads it, and the null-conditional call skips filtering while it is
        /// unset.
        /// </summary>
        public static TPCListFragment.TPCRecyclerViewAdapter _adapter;



        /// <summary>
        /// Provider chosen by GetBestProvider, falling back to the network provider in OnCreate's
        /// success path.
        /// </summary>
        string locationProvider;
        /// <summary>
        /// Kept as a field because the map fragment is handed this manager when it is built.
        /// </summary>
        LocationManager myLocationManager2;
        /// <summary>
        /// Last known fix used to centre both fragments. When it is null, SetUpViewPager uses the
        /// global first latitude and longitude instead.
        /// </summary>
        Location device_current_location = null;

        List<ModelTPCTeam> lstTeam;
        /// <summary>
        /// Cache of provinces. When it is non-empty, the picker opens straight from it with no
        /// network call; when it is empty, the list is fetched first.
        /// </summary>
        List<TableItem> lstProvince = new List<TableItem>();
        /// <summary>
        /// An empty string means no province has been picked yet. DialogCarSetValue uses this to
        /// choose between building the pager and reloading it.
        /// </summary>
        string province = "";
      
        /// <summary>
        /// Async void because of the awaited geolocation request. Exceptions thrown before or after
        /// that await are both routed to SendErrorException by the surrounding try.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            try
            {
                RequestedOrientation = ScreenOrientation.Portrait;
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.tpc);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_material);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                myBottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.navigation);
                myBottomNavigation.NavigationItemSelected += BottomNavigation_NavigationItemSelected;
                // Records the function the user is in on the shared tracker. Leaving through
                // either confirmation dialog resets it to "MainMenu".
                MainMenu.ThedeiceTracker.FunctionUsedName = "TPC";

                My_viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                // The pull gesture reloads both fragments. A completion callback then clears the
                // spinner; see RefreshLayout_Refresh.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                // Called before any location check, so the province picker (loaded asynchronously
                // on first use) appears even when the checks below fail.
                DialogProvinceSearch();

                var geoCriteria = new Criteria();
                var myLocationManager = (LocationManager)GetSystemService(Context.LocationService);
                var gpsEnable = false;
                var networkEnable = false;

                myLocationManager2 = (LocationManager)GetSystemService(Context.LocationService);
                gpsEnable = myLocationManager.IsProviderEnabled(LocationManager.GpsProvider);
                networkEnable = myLocationManager.IsProviderEnabled(LocationManager.NetworkProvider);

                geoCriteria.Accuracy = Accuracy.Coarse; //  set the accuracy (Accuracy.Coarse-Network Provider  / Accuracy.Fine - GPS)  
                geoCriteria.PowerRequirement = Power.NoRequirement;
                // With enabledOnly set to true, only enabled providers qualify. A null result
                // leaves the location null, which sends the code to the snackbar branch below.
                locationProvider = myLocationManager2.GetBestProvider(geoCriteria, true);
                device_current_location = locationProvider != null ? myLocationManager2.GetLastKnownLocation(locationProvider) : null;


                // When offline, none of the checks run and no message is shown. The page-change
                // handler is also never attached, so swiping pages does not update the bottom bar.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The && binds tighter than ||, so this branch runs when there is no last
                    // known fix, or when both GPS and network providers are off.
                    if (device_current_location == null || !gpsEnable && !networkEnable)
                    {
                        Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                         .SetAction("ลองอีกครั้ง", (v) =>
                         {
                             Finish();
                             StartActivity(Intent);
                         })
                         .SetAction("ตั้งค่า", (v) =>
                         {
                             Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                             intent.SetFlags(ActivityFlags.NewTask);
                             StartActivity(intent);
                         })
                        .Show();
                    }
                    else
                    {
                        // The provider is queried again here. If none is enabled it falls back to
                        // the network provider name, so GetLastKnownLocation always gets a
                        // non-null argument.
                        locationProvider = myLocationManager2.GetBestProvider(geoCriteria, true);

                        if (locationProvider == null)
                        {
                            locationProvider = LocationManager.NetworkProvider;
                        }

                        device_current_location = myLocationManager2.GetLastKnownLocation(locationProvider);

                        // The fresh fix is only tested for null and its position is not kept. The
                        // fragments are still centred on the last known location read just below.
                        if (await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium)) == null)
                        {
                            Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                             .SetAction("Refresh", (v) =>
                             {
                                 Finish();
                                 StartActivity(Intent);
                             })
                            .Show();
                            return;
                        }
                        else
                        {
                            // Covers a provider that is enabled but has no cached fix, even though
                            // the fresh request above succeeded.
                            if (device_current_location == null)
                            {
                                Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                                 .SetAction("Refresh", (v) =>
                                 {
                                     Finish();
                                     StartActivity(Intent);
                                 })
                                .Show();
                                return;
                            }
                        }

                        // Attached only when the device is online and every location check passed.
                        My_viewPager.PageSelected += My_viewPager_PageSelected;
                    }
                }

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                // The put_search menu also carries the province and refresh items handled in
                // OnOptionsItemSelected.
                MenuInflater.Inflate(Resource.Menu.put_search, menu);
                // Taken from the inflated menu item's action view. If it is missing, the
                // resulting exception is reported and the menu is still shown.
                _searchView = menu.FindItem(Resource.Id.action_search).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();

                _searchView.ImeOptions = 6;
                Android.App.SearchManager manager = (Android.App.SearchManager)GetSystemService(SearchService);
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));
                // this is for listening to query updates and deal with them accordingly.
                _searchView.QueryTextChange += (object s, SearchView.QueryTextChangeEventArgs e) =>
                {
                    // Typing before the list adapter exists is ignored. Each change of the text
                    // refilters the list.
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };

                // listening for submit of SearchView *to give a toast of displaying the item
                _searchView.QueryTextSubmit += (object s, SearchView.QueryTextSubmitEventArgs e) =>
                {
                    // Setting Handled tells the SearchView the submit was consumed, so only the
                    // toast is shown. Filtering itself happens on each text change above.
                    Toast.MakeText(this, "คุณกำลังค้นหาทีม : " + e.Query, ToastLength.Short).Show();
                    e.Handled = true;
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Posts the employee number to the province service. On completion, back on the UI thread,
        /// it either opens the picker or shows an alert, then hides the spinner in every case.
        /// </summary>
        void LoadProvinceList()
        {
            try
            {

                progressProvince.showProgress(this, "Loading Data ...", false);
                WebClient client = new WebClient();
                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + "getParamTPCProvince.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("emp", GlobalVariable.UserEmployeeNo.ToString());
                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += (o, e) =>

                    RunOnUiThread(delegate

                    {
                        try
                        {
                            // Reading e.Result throws when the request failed, so network errors
                            // land in the catch below as a connection-failure alert.
                            string result = Encoding.UTF8.GetString(e.Result);

                            // Replaces the cache. A JSON literal of null yields a null list, and
                            // the Count check then throws into the same catch.
                            lstProvince = JsonConvert.DeserializeObject<List<TableItem>>(result);

                            if (lstProvince.Count > 0)
                            {

                                DialogGeneralListView dialog = new DialogGeneralListView(lstProvince, "ProvinceList", "ค้นหาจังหวัด");
                                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                dialog.itemSelect += DialogCarSetValue;
                                // Not cancelable, so the user must pick a province before the
                                // pager can be built.
                                dialog.Cancelable = false;
                                dialog.Show(ft, "dialog fragment");

                            }
                            else
                            {
                                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูลจังหวัด");

                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    return;
                                });
                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }
                        }
                        catch (System.Exception)
                        {
                            AlertDialog.Builder alert = new AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                return;
                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }
                        progressProvince.hideProgress();

                    });

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Uses the cached list when present. Otherwise it defers to LoadProvinceList, which opens
        /// the same picker once the data arrives.
        /// </summary>
        void DialogProvinceSearch()
        {
            if (lstProvince.Count > 0)
            {

                DialogGeneralListView dialog = new DialogGeneralListView(lstProvince, "ProvinceList", "ค้นหาจังหวัด");
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                dialog.itemSelect += DialogCarSetValue;
                dialog.Cancelable = false;
                dialog.Show(ft, "dialog fragment");
            }
            else
            {
                LoadProvinceList();
            }
        }

        /// <summary>
        /// The first pick builds the fragments; each later pick reloads them. For example, picking
        /// province A with province empty builds the pager, and picking B afterwards only reloads
        /// data. A picked value that is an empty string leaves province empty, so the next pick
        /// builds again.
        /// </summary>
        void DialogCarSetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            if (province == "")
            {
                province = e.returnText1;
                SetUpViewPager(My_viewPager, province, true);
            }
            else
            {
                province = e.returnText1;
                SetUpViewPager(My_viewPager, province, false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // The toolbar back arrow asks for confirmation. Only "yes" resets the tracker
                    // and closes the activity.
                    case Android.Resource.Id.Home:
                        AlertDialog.Builder alert3 = new AlertDialog.Builder(this);
                        alert3.SetTitle("กลับเมนูหลัก");
                        alert3.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");

                        alert3.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                            this.Finish();

                        });

                        alert3.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });
                        Dialog dialog3 = alert3.Create();
                        dialog3.Show();

                        return true;


                    case Resource.Id.menu_Province:
                        DialogProvinceSearch();
                        return true;

                    case Resource.Id.menu_refresh:

                        // Before a province is picked, the fragments are still null. Any exception
                        // here is swallowed without being reported.
                        try
                        {
                            var recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerview_tpc);
                            tuListFrag.loadData(recyclerView, province);
                            tuMapFrag.load_car_Data(province);
                            tuMapFrag.load_fault_Data(province);
                        }
                        catch
                        { }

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

        /// <summary>
        /// Does not call the base method, so the back key only closes the screen through the
        /// confirmation dialog.
        /// </summary>
        public override void OnBackPressed()
        {
            AlertDialog.Builder alert3 = new AlertDialog.Builder(this);
            alert3.SetTitle("กลับเมนูหลัก");
            alert3.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");

            alert3.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                this.Finish();

            });

            alert3.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });
            Dialog dialog3 = alert3.Create();
            dialog3.Show();
        }

        private void SendErrorException(System.Exception ex)
        {
            try
            {
                // Takes the file line number of the exception's top stack frame and sends it with
                // the page code. Any failure while reporting is ignored, so error handling never
                // throws.
                int line = (new StackTrace(ex, true)).GetFrame(0).GetFileLineNumber();
                (new SendMobileDeviceErrorLog(this, pageCode, ex, line)).Execute();
            }
            catch (System.Exception)
            {

            }

        }

        /// <summary>
        /// When flag is true, it creates the tab adapter and both fragments for the province. When
        /// flag is false, it reuses the fragments made earlier and asks them to reload. The false
        /// path needs a prior true call.
        /// </summary>
        private void SetUpViewPager(ViewPager viewPager, string province, bool flag)
        {
            try
            {
                if (flag)
                {
                    double latitude;
                    double longitude;
                    if (device_current_location != null)
                    {
                        latitude = device_current_location.Latitude;
                        longitude = device_current_location.Longitude;
                    }
                    else
                    {
                        // Fallback centre when no last known fix exists, so the fragments can
                        // still be built.
                        latitude = GlobalVariable.firstLatitude;
                        longitude = GlobalVariable.firstLongitude;
                    }

                    // The list is added first and the map second. Positions 0 and 1 are the
                    // indexes that the bottom bar and PageSelected handlers rely on.
                    TabAdapter adapter = new TabAdapter(this.SupportFragmentManager);
                    tuListFrag = new TPCListFragment(latitude, longitude, province);
                    adapter.AddFragment(tuListFrag, "รายการ");
                    tuMapFrag = new TPCMapFragment(latitude, longitude, myLocationManager2, province);
                    adapter.AddFragment(tuMapFrag, "แผนที่");
                    viewPager.Adapter = adapter;
                }
                else
                {
                    var background = new BackgroundWorker();
                    var recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerview_tpc);
                    // The recycler view lives in the list fragment's layout. It is looked up from
                    // the activity because the fragment is already attached by the time this runs.
                    tuListFrag.loadData(recyclerView, province);
                    tuMapFrag.load_car_Data(province);
                    tuMapFrag.load_fault_Data(province);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Position 0 is the list, with pull-to-refresh and search enabled. Position 1 is the map,
        /// with both disabled. Passing false to SetCurrentItem switches pages without the scroll
        /// animation.
        /// </summary>
        void BottomNavigation_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.nav_list:
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = ViewStates.Visible;
                    My_viewPager.SetCurrentItem(0, false);
                    break;
                case Resource.Id.nav_map:
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    break;

            }
        }

        /// <summary>
        /// Runs when the user swipes. It keeps the bottom bar selection, the refresh gesture and
        /// the search box in step with the page now shown.
        /// </summary>
        private void My_viewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            int current_position = e.Position;

            switch (current_position)
            {
                case 0:
                    myBottomNavigation.SelectedItemId = Resource.Id.nav_list;
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = ViewStates.Visible;
                    My_viewPager.SetCurrentItem(current_position, false);
                    break;
                case 1:
                    myBottomNavigation.SelectedItemId = Resource.Id.nav_map;
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = ViewStates.Gone;
                    My_viewPager.SetCurrentItem(current_position, false);
                    break;
            }
        }

        /// <summary>
        /// Starts the reloads of both fragments, then runs a worker with no work. Its completion
        /// handler turns the spinner off, which is not tied to when the reloads themselves finish.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                var background = new BackgroundWorker();
                var recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerview_tpc);
                tuListFrag.loadData(recyclerView, province);
                tuMapFrag.load_car_Data(province);
                tuMapFrag.load_fault_Data(province);
                background.DoWork += Work_DoWork;
                background.RunWorkerCompleted += Work_RunWorkerCompleted;
                background.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// The only effect of the refresh worker: it stops the pull-to-refresh spinner.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {

        }
        /// <summary>
        /// Both fragments are created only in SetUpViewPager's first-pick branch and stay null
        /// until a province is chosen.
        /// </summary>
        TPCListFragment tuListFrag;
        TPCMapFragment tuMapFrag;
        string lstTeamjson ="";
    }
}
