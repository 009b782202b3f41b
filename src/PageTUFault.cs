/*
 * Shows nearby faults on two pages, a list and a map, in either a per-customer view or a per-node
 * view. OnCreate checks connectivity and location and builds the pager once a last known position
 * exists. After that, the mode radio buttons and pull-to-refresh drive reloads by calling
 * FnSetUpGoogleMap, loadData and load_fault_Marker_Data in that order. Both loads post the current
 * latitude, longitude and employee number to a mode-specific endpoint and handle the JSON reply on
 * the UI thread. Shared state is the display mode, the last known location, the map once it is
 * ready and a static list adapter that the search box filters.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Snackbar;
using Newtonsoft.Json;
using Square.Picasso;
using CyviMex.DialogFragments;
using CyviMex.Fragments;
using CyviMex.Helpers;
using CyviMex.Models;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using Xamarin.Essentials;
using static AndroidX.AppCompat.Widget.SearchView;
using static Google.Android.Material.BottomNavigation.BottomNavigationView;
using static CyviMex.Fragments.FaultListFragment;

namespace CyviMex
{
    /// <summary>
    /// The activity is held in portrait both by this attribute and again in OnCreate. Orientation
    /// and screen size are declared as handled changes, so such a change does not recreate the
    /// activity, and the fields below and the loaded lists survive it.
    /// </summary>
    [Activity(Label = "เหตุเสีย TU", Name = "CyviMex.PageTUFault", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PageTUFault : AndroidX.AppCompat.App.AppCompatActivity, Android.Locations.ILocationListener
    {
        /// <summary>
        /// Passed with every report from SendErrorException so that reports from this screen can be
        /// told apart.
        /// </summary>
        string pageCode = "M107";
        /// <summary>
        /// The marker load and the list load each have their own loading dialog, so each reply
        /// hides only the dialog of its own request.
        /// </summary>
        Helpers.newMyloading my_progressDialogMainMap = new Helpers.newMyloading();
        Helpers.newMyloading my_progressDoalogMain = new Helpers.newMyloading();
        View layout_main;

        /// <summary>
        /// Holds either "cust" or "node". It picks the endpoints in both loaders, how the marker
        /// reply is parsed and what a marker tap opens. Any other value loads the customer
        /// endpoints but draws no markers.
        /// </summary>
        string FaultdisplayMode = "cust";
        /// <summary>
        /// Position shared by every request, by the map camera and by node marker taps. OnCreate
        /// sets it from the last known fix, and OnLocationChanged replaces it while updates run. A
        /// later refresh or mode switch therefore posts the newer position, while the pager
        /// fragments keep the coordinates they were built with.
        /// </summary>
        Android.Locations.Location device_current_location;

        Geocoder geocoder;
        /// <summary>
        /// Provider chosen in OnCreate. OnResume requests updates from it only when it is not null.
        /// </summary>
        string locationProvider;

        LocationManager myLocationManager2;
        RadioButton rdoCustomer;
        RadioButton rdoNode;
        ViewPager My_viewPager;
        public SwipeRefreshLayout refreshLayout;

        /// <summary>
        /// Null until the ready callback in FnSetUpGoogleMap assigns it. FnSetUpGoogleMap checks it
        /// so it does not ask for the map again once the map is held.
        /// </summary>
        internal Android.Gms.Maps.GoogleMap map_faultPage;
        BottomNavigationView myBottomNavigation;
        int selectionMenu;
        /// <summary>
        /// Static, so it outlives this instance; both exit paths set it to null before Finish. It
        /// is replaced on each non-empty list reply and read by the search box, the mode switches
        /// and the list's tap handler.
        /// </summary>
        public static FaultRecyclerViewAdapter _adapter;
        AndroidX.AppCompat.Widget.SearchView _searchView;


        /// <summary>
        /// This holds the raw JSON of the last list response, from which the adapter builds its list.
        /// </summary>
        string fault_json_node = "";

        /// <summary>
        /// Hold the last deserialized replies: the list rows, the customer markers and the node
        /// markers. Each load replaces its list whole instead of adding to it.
        /// </summary>
        List<FaultItem> _myFaultItem_By_node = new List<FaultItem>();
        List<TUFaultMarker> _FaultMarkerByCust = new List<TUFaultMarker>();
        List<TUFaultMarkerByNode> _FaultMarkerByNode = new List<TUFaultMarkerByNode>();

        /// <summary>
        /// Runs the startup checks in order: connectivity, then a last known fix with at least one
        /// provider on, then a Geolocation request, and only then the pager. Each failed check
        /// hides the loading dialog and shows an indefinite snackbar whose action restarts the
        /// activity with its own intent, so every check runs again from the start. The try block
        /// also covers code after the await, so exceptions raised there are reported here and not
        /// passed on.
        /// </summary>
        protected override async void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
                // Essentials must be initialised before Geolocation.GetLocationAsync is awaited
                // further down.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                SetContentView(Resource.Layout.layoutPage_TUFaultListMap);
                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_linear1);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // Records which function the tracker is on; both exit paths set it back to
                // "MainMenu" before finishing.
                MainMenu.ThedeiceTracker.FunctionUsedName = "TU";

                rdoCustomer = FindViewById<RadioButton>(Resource.Id.radioButton_cust);
                rdoNode = FindViewById<RadioButton>(Resource.Id.radioButton_node);

                rdoCustomer.Click += RdoCustomer_Click;
                rdoNode.Click += RdoNode_Click;


                geocoder = new Geocoder(this);


                MainMenu.ThedeiceTracker.FunctionUsedName = "TU";
                My_viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                // Pull-to-refresh is enabled only while the list page is shown; the page and tab
                // handlers turn it off on the map page.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                myBottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.myBottomNavigation);
                myBottomNavigation.NavigationItemSelected += BottomNavigation_NavigationItemSelected;

                // Each outcome of the checks below hides this dialog before loadData can show it
                // again.
                my_progressDoalogMain.showProgress(this, "Loading List...", true);

                myLocationManager2 = (LocationManager)this.GetSystemService(Context.LocationService);
                LocationManager locationManager_1 = (LocationManager)GetSystemService(Context.LocationService);

                bool gpsIsEnable = false;
                bool networkIsEnable = false;
                gpsIsEnable = locationManager_1.IsProviderEnabled(LocationManager.GpsProvider);
                networkIsEnable = locationManager_1.IsProviderEnabled(LocationManager.NetworkProvider);

                // Coarse accuracy with no power limit, passed to GetBestProvider with enabledOnly
                // true, so only a provider that is currently on can be chosen. When none is on,
                // locationProvider is null and no last known location is read.
                Criteria _criteria = new Criteria();
                _criteria.Accuracy = Accuracy.Coarse;
                _criteria.PowerRequirement = Power.NoRequirement;

                locationProvider = myLocationManager2.GetBestProvider(_criteria, true);
                // Reads the last fix only when a provider was found. A null provider leaves
                // device_current_location null, which the check below treats as having no
                // position.
                device_current_location = locationProvider != null ? myLocationManager2.GetLastKnownLocation(locationProvider) : null;



                // Without a connection neither endpoint can be reached, so nothing else is tried
                // and the snackbar restarts the activity.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Stops when there is no last fix or when both providers are off; the pager is
                    // not built in this case.
                    if (device_current_location == null || (!gpsIsEnable && !networkIsEnable))
                    {
                        my_progressDoalogMain.hideProgress();


                        Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                                .SetAction("ลองอีกครั้ง", (v) =>
                                {
                                    this.Finish();
                                    this.StartActivity(this.Intent);
                                })
                                .SetAction("ตั้งค่า", (v) =>
                                {
                                    Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                    intent.SetFlags(ActivityFlags.NewTask);
                                    this.StartActivity(intent);
                                })
                                .Show();



                    }
                    else
                    {
                        // The provider is chosen again and falls back to the network provider when
                        // none is enabled, so GetLastKnownLocation always receives a provider name
                        // here.
                        locationProvider = myLocationManager2.GetBestProvider(_criteria, true);
                        if (locationProvider == null)
                        {
                            locationProvider = LocationManager.NetworkProvider;
                        }
                        device_current_location = myLocationManager2.GetLastKnownLocation(locationProvider);

                        // Asks Essentials for a medium-accuracy fix. Only whether it is null is
                        // checked; the position used afterwards is still the last known fix from
                        // the LocationManager.
                        var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                        if (location == null)
                        {
                            my_progressDoalogMain.hideProgress();
                            Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                                    .SetAction("Refresh", (v) =>
                                    {
                                        this.Finish();
                                        this.StartActivity(this.Intent);
                                    })
                                    .Show();
                            return;
                        }
                        else
                        {
                            // The Essentials fix does not replace the last known fix, so a null
                            // last fix still stops startup even when Geolocation succeeded.
                            if(device_current_location == null)
                            {
                                my_progressDoalogMain.hideProgress();
                                Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                                        .SetAction("Refresh", (v) =>
                                        {
                                            this.Finish();
                                            this.StartActivity(this.Intent);
                                        })
                                        .Show();
                                return;
                            }


                            // The only path that builds the pager. The page-change handler is
                            // attached after the adapter is set. The display mode is still "cust"
                            // at this point, so the list fragment starts in customer mode.
                            my_progressDoalogMain.hideProgress();
                            SetUpViewPager(My_viewPager, device_current_location, FaultdisplayMode);
                            My_viewPager.PageSelected += My_viewPager_PageSelected;
                        }
                    }
                }
                else
                {
                    my_progressDoalogMain.hideProgress();

                    Snackbar.Make(My_viewPager, "ไม่สามารถดึงข้อมูลได้", Snackbar.LengthIndefinite)
                    .SetAction("Refresh", (v) =>
                    {
                        Finish();
                        StartActivity(Intent);
                    })
                    .Show();
                }

            }
            catch (Exception ex)
            {
                // Any startup exception is reported through SendErrorException and not rethrown.
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Keeps the bottom tabs in step with a swipe. Page 0 is the list and page 1 the map,
        /// matching the order in which SetUpViewPager adds the fragments. Setting SelectedItemId
        /// raises NavigationItemSelected, which applies the same refresh and search settings, so
        /// both entry points leave the screen in the same state.
        /// </summary>
        private void My_viewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            switch (e.Position)
            {
                case 0:
                    myBottomNavigation.SelectedItemId = Resource.Id.tab_list;
                    // Pull-to-refresh and search apply only to the list, so both are turned on
                    // here and turned off for the map page.
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = Android.Views.ViewStates.Visible;
                    My_viewPager.SetCurrentItem(0, false);
                    return;
                case 1:
                    myBottomNavigation.SelectedItemId = Resource.Id.tab_map;
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = Android.Views.ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    return;
            }
        }

        /// <summary>
        /// Pull-to-refresh asks for the map as the mode switches do, then reloads both the list
        /// and the markers for the current mode and last known position.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                // The worker's DoWork is empty, so its completion arrives almost at once and stops
                // the spinner. It does not wait for the two web requests, which show their
                // progress through their own loading dialogs.
                BackgroundWorker work = new BackgroundWorker();
                // The map is requested first, so the marker reply can draw on it once the ready
                // callback has run. Both loads read device_current_location, which holds the
                // latest fix.
                FnSetUpGoogleMap();
                RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerview2);
                loadData(recyclerView, FaultdisplayMode);
                load_fault_Marker_Data(device_current_location, FaultdisplayMode);
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;
                work.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Raised through the context that started the worker, here the UI thread, so the view can
        /// be changed directly.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Builds the two pages once. Without a location it falls back to the global first
        /// coordinates: a null location makes both fragments start at GlobalVariable.firstLatitude
        /// and firstLongitude. The coordinates are passed to the fragments as plain values when
        /// they are constructed.
        /// </summary>
        private void SetUpViewPager(ViewPager viewPager, Android.Locations.Location _current_location, string _Mode_Type)
        {
            try
            {
                Double lat;
                Double lng;
                if (_current_location != null)
                {
                    lat = _current_location.Latitude;
                    lng = _current_location.Longitude;
                }
                else
                {
                    lat = GlobalVariable.firstLatitude;
                    lng = GlobalVariable.firstLongitude;
                }

                // SupportFragmentManager owns these pages. FnSetUpGoogleMap looks up its map
                // through the framework FragmentManager by view id instead.
                TabAdapter adapter = new TabAdapter(this.SupportFragmentManager);

                adapter.AddFragment(new FaultListFragment(lat, lng, _Mode_Type), "รายการ");
                adapter.AddFragment(new TUFaultMapFragment(lat, lng, myLocationManager2), "แผนที่");

                viewPager.Adapter = adapter;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// A tab tap moves the pager without animation. The pager then raises PageSelected, which
        /// selects the same tab again; this repeat does not move the page, because that page is
        /// already current.
        /// </summary>
        private void BottomNavigation_NavigationItemSelected(object sender, NavigationItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.tab_list:
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = Android.Views.ViewStates.Visible;
                    My_viewPager.SetCurrentItem(0, false);
                    return;
                case Resource.Id.tab_map:
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = Android.Views.ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    return;
            }
        }

        /// <summary>
        /// Loads the list for one mode. Each call creates its own WebClient with its own reply
        /// handler, so every mode switch or refresh starts an independent request.
        /// </summary>
        private void loadData(RecyclerView recyclerView , string display_Mode)
        {
            try
            {

                string methodName = "getFaultListItem1.22.php";
                // "node" picks the node list endpoint; "cust" and any other value use the customer
                // endpoint.
                if (display_Mode == "cust")
                {
                    methodName = "getFaultListItem1.22.php";
                }
                else if (display_Mode == "node")
                {
                    methodName = "getFaultListItemByNode1.22.php";
                }
                else
                {
                    methodName = "getFaultListItem1.22.php";
                }

                my_progressDoalogMain.showProgress(this, "Loading List...", true);
                WebClient webClient = new WebClient();
                // ServicePath is joined directly to the file name, so it must already end with a
                // path separator.
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + methodName);
                // Sent as form fields. The coordinates come from device_current_location rather
                // than from a parameter, so a null location makes this throw and the outer catch
                // reports it.
                System.Collections.Specialized.NameValueCollection postData = new System.Collections.Specialized.NameValueCollection()
                {
                {"lat", device_current_location.Latitude.ToString()},
                {"lng", device_current_location.Longitude.ToString()},
                {"emp", GlobalVariable.UserEmployeeNo}
                };

                webClient.UploadValuesAsync(uri, postData);
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs ee) => {
                    // RunOnUiThread makes sure views are touched on the UI thread, whichever
                    // thread raises the completion.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // A failed request makes ee.Result throw, and a reply that is not a
                            // JSON list makes deserialization throw. Both end in the catch and
                            // show the short failure toast.
                            fault_json_node = System.Text.Encoding.UTF8.GetString(ee.Result);
                            // The raw text is kept in fault_json_node because SetUpRecyclerView
                            // builds the adapter from that text; this list is used only for the
                            // empty check.
                            _myFaultItem_By_node = JsonConvert.DeserializeObject<List<FaultItem>>(fault_json_node);

                            // An empty reply keeps the previous adapter and rows on screen; only a
                            // non-empty reply rebuilds them.
                            if (_myFaultItem_By_node.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }

                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Placed after the try and catch, so the dialog is hidden after both
                        // success and failure.
                        my_progressDoalogMain.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Loads the map markers for one mode. Unlike loadData, it takes the position as a
        /// parameter. The mode is captured by the reply handler, so the reply is parsed by the mode
        /// that was in force when the request started.
        /// </summary>
        private void load_fault_Marker_Data(Android.Locations.Location _cur_location, string display_Mode)
        {
            try
            {
                // "node" picks the node endpoint; "cust" and any other value use the customer
                // endpoint. The reply handler then draws only for "cust" or "node".
                string methodName = "getFaultMarkerItem1.22.php";
                if (display_Mode == "cust")
                {
                    methodName = "getFaultMarkerItem1.22.php";
                }
                else if (display_Mode == "node")
                {
                    methodName = "getFaultMarkerItemByNode1.22.php";
                }
                else
                {
                    methodName = "getFaultMarkerItem1.22.php";
                }

                my_progressDialogMainMap.showProgress(this, "Loading Data...", false);

                WebClient webClient = new WebClient();

                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + methodName);
                System.Collections.Specialized.NameValueCollection postData = new System.Collections.Specialized.NameValueCollection()
                {
                    {"lat", _cur_location.Latitude.ToString()},
                    {"lng", _cur_location.Longitude.ToString()},
                    {"emp", GlobalVariable.UserEmployeeNo}
                };

                webClient.UploadValuesAsync(uri, postData);
                // Same pattern as loadData: each call has its own client and handler, and the
                // handler moves to the UI thread before it touches the map.
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs ee) => {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string fault_json = System.Text.Encoding.UTF8.GetString(ee.Result);

                            // A customer reply carries one marker per ticket.
                            if (display_Mode == "cust")
                            {
                                _FaultMarkerByCust = JsonConvert.DeserializeObject<List<TUFaultMarker>>(fault_json);
                                // The map can still be null if its ready callback has not run; in
                                // that case nothing is cleared. Clearing removes the markers and
                                // circles of any earlier load, even when the new list turns out
                                // empty.
                                if (map_faultPage != null)
                                {
                                    map_faultPage.Clear();
                                }
                                if (_FaultMarkerByCust.Count != 0)
                                {
                                    int run_ID = 0;
                                    foreach (var item in _FaultMarkerByCust)
                                    {
                                        // Default icon; each branch below overwrites it, so it is
                                        // never shown.
                                        int res_id = Resource.Drawable.nike_map_loc;

                                        // The icon is picked from three fields. IsFTTx 0 uses the
                                        // map icon set, and any other value uses the FTTx set.
                                        // appoint 0 to 3 picks a group, and other values fall back
                                        // to the appoint 0 group. kpi 0, 1 and 2 pick the variant,
                                        // and other values fall back to kpi 0. Example: IsFTTx 0,
                                        // appoint 2, kpi 1 gives
                                        // nike_map_appoint_switch_supportSoon; IsFTTx 1, appoint
                                        // 7, kpi 5 gives icon_deicetracker_fromappoint_FTTx.
                                        if (item.IsFTTx == 0)
                                        {
                                            if (item.appoint == 0)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionFro;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionSoon;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionOut;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionFro;
                                                }
                                            }
                                            else if (item.appoint == 1)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_normalFro;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_normalSoon;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_normalOut;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_normalFro;
                                                }
                                            }
                                            else if (item.appoint == 2)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_supportFro;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_supportSoon;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_supportOut;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_supportFro;
                                                }
                                            }
                                            else if (item.appoint == 3)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_setnew_functionFro;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_setnew_functionSoon;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_setnew_functionOut;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_setnew_functionFro;
                                                }
                                            }
                                            else
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionFro;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionSoon;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionOut;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.nike_map_appoint_switch_functionFro;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (item.appoint == 0)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromappoint_FTTx;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_soonappoint_FTTx;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_outappoint_FTTx;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromappoint_FTTx;
                                                }
                                            }
                                            else if (item.appoint == 1)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromnormal_FTTx;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_soonnormal_FTTx;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_outnormal_FTTx;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromnormal_FTTx;
                                                }
                                            }
                                            else if (item.appoint == 2)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromsupport_FTTx;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_soonsupport_FTTx;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_outsupport_FTTx;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromsupport_FTTx;
                                                }
                                            }
                                            else if (item.appoint == 3)
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromsetnew_FTTx;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_soonsetnew_FTTx;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_outsetnew_FTTx;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromsetnew_FTTx;
                                                }
                                            }
                                            else
                                            {
                                                if (item.kpi == 0)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromappoint_FTTx;
                                                }
                                                else if (item.kpi == 1)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_soonappoint_FTTx;
                                                }
                                                else if (item.kpi == 2)
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_outappoint_FTTx;
                                                }
                                                else
                                                {
                                                    res_id = Resource.Drawable.icon_deicetracker_fromappoint_FTTx;
                                                }
                                            }
                                        }
                                        run_ID += 1;
                                        // The ticket number becomes the marker title, and
                                        // Map_fault_MarkerClick reads it back to open the detail
                                        // dialog.
                                        FnMarkFaultByCustOnMap(item.TicketNo,
                                            new Android.Gms.Maps.Model.LatLng((double)item.Latitude, (double)item.Longitude),
                                            res_id);

                                    }
                                }
                            }
                            else if (display_Mode == "node")
                            {
                                // A node reply carries one marker per location code, with a fault
                                // count that sets the circle size and a time value that sets its
                                // colour.
                                _FaultMarkerByNode = JsonConvert.DeserializeObject<List<TUFaultMarkerByNode>>(fault_json);

                                if (map_faultPage != null)
                                {
                                    map_faultPage.Clear();
                                }

                                if (_FaultMarkerByNode.Count != 0)
                                {
                                    foreach (var item in _FaultMarkerByNode)
                                    {
                                        int resource_id = 0;
                                        // Only IsFTTX 1 picks the FTTx cluster icon; any other
                                        // value gets the plain cluster icon.
                                        if (item.IsFTTX == 1)
                                        {
                                            resource_id = Resource.Drawable.type_faultices_fav_cluster_fttx_67;
                                        }
                                        else
                                        {
                                            resource_id = Resource.Drawable.type_faultices_fav_cluster_67;
                                        }


                                        // The colours use Color.ParseColor's #AARRGGBB form, and
                                        // all of them have the same leading alpha byte, so the
                                        // circles are drawn translucent over the map.
                                        string clur_color = "#4cFFFFFF";
                                        // Four bands: 0 to 1080 inclusive, above 1080 up to 1440,
                                        // above 1440, and negative values for the last branch. For
                                        // example, UserTime 1200 falls in the second band, and -5
                                        // falls in the last.
                                        if (item.UserTime >= 0 && item.UserTime <= 1080)//0-18:00
                                        {
                                            clur_color = "#4c008B00";//green
                                        }
                                        else if (item.UserTime > 1080 && item.UserTime <= 1440)
                                        {
                                            clur_color = "#4cfe0121";//red
                                        }
                                        else if (item.UserTime > 1440)
                                        {
                                            clur_color = "#4c000000";//black
                                        }
                                        else
                                        {
                                            clur_color = "#4cFFFFFF";//WHITE
                                        }

                                        // CircleOptions takes its radius in metres, so three
                                        // faults give a 1050 m circle and a count of zero gives a
                                        // circle with zero radius.
                                        int calc_radius = 0;

                                        calc_radius = item.countFault * 350;

                                        // The title carries the location code and the snippet
                                        // carries the IsFTTX value as text. Map_fault_MarkerClick
                                        // passes both to the location-code list page.
                                        FnMarkFaultByNodeOnMap(item.LocationCode,
                                            new Android.Gms.Maps.Model.LatLng((double)item.Latitude, (double)item.Longitude),
                                            resource_id, item.countFault, item.IsFTTX.ToString(), clur_color, calc_radius);

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure while parsing or drawing shows a short toast. Map
                            // changes made before the failure stay on the map.
                            Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                        }
                        // Hidden after either outcome, because it sits after the try and catch.
                        my_progressDialogMainMap.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                // Reached only when setting up the request fails. The dialog is hidden here
                // because no reply will arrive to hide it.
                SendErrorException(ex);
                my_progressDialogMainMap.hideProgress();
                return;
            }
        }

        /// <summary>
        /// Adds one customer fault marker whose icon is the bitmap that resizeMapIcons returns for
        /// 75, 75 and the drawable id. If map_faultPage is still null, AddMarker throws inside the
        /// try and the error is reported through SendErrorException.
        /// </summary>
        void FnMarkFaultByCustOnMap(string title, Android.Gms.Maps.Model.LatLng pos, int resourceId)
        {
            try
            {

                Bitmap secondIconIcon = mySyncFunctionClass.resizeMapIcons(75, 75, resourceId);
                Android.Gms.Maps.Model.MarkerOptions MarkerForCalltoTask = new Android.Gms.Maps.Model.MarkerOptions();
                MarkerForCalltoTask.SetTitle(title);
                MarkerForCalltoTask.SetPosition(pos);
                MarkerForCalltoTask.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(secondIconIcon));

                map_faultPage.AddMarker(MarkerForCalltoTask);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Draws one node as a filled circle centred on the node, plus its marker. The circle is
        /// added first, then the marker. Radius defaults to 0.
        /// </summary>
        void FnMarkFaultByNodeOnMap(string title, Android.Gms.Maps.Model.LatLng pos
            , int resourceId, int label, string isfttx_Snippet
            , string ColorRant, int Radius = 0)
        {
            try
            {
                Bitmap secondIconIcon = mySyncFunctionClass.resizeMapIcons(75, 75, resourceId);
                Android.Gms.Maps.Model.MarkerOptions MarkerForCalltoTask = new Android.Gms.Maps.Model.MarkerOptions();
                MarkerForCalltoTask.SetTitle(title);
                MarkerForCalltoTask.SetPosition(pos);
                MarkerForCalltoTask.SetSnippet(isfttx_Snippet);
                MarkerForCalltoTask.SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromBitmap(secondIconIcon));


                #region Circle Rant By user mark
                Android.Gms.Maps.Model.CircleOptions cop = new Android.Gms.Maps.Model.CircleOptions();
                // ColorRant must be a string that Color.ParseColor accepts; a bad value throws
                // before anything is added, so neither the circle nor the marker appears.
                cop.InvokeFillColor(Android.Graphics.Color.ParseColor(ColorRant));
                cop.InvokeStrokeColor(Android.Graphics.Color.Blue);
                cop.InvokeStrokeWidth(1);
                cop.InvokeCenter(pos);
                cop.InvokeRadius(Radius);

                map_faultPage.AddCircle(cop);
                #endregion


                map_faultPage.AddMarker(MarkerForCalltoTask);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Requests the map. It returns false when the map is already held; otherwise it starts
        /// GetMapAsync and returns true, even if setup threw. The map is assigned only when the
        /// ready callback runs, so calls made before then still find it null and request it again.
        /// </summary>
        bool FnSetUpGoogleMap()
        {
            try
            {
                if (map_faultPage != null)
                {
                    return false;
                }

                // The fragment is found through the framework FragmentManager by its view id, so
                // the layout must hold a framework MapFragment with that id or the cast fails.
                Android.Gms.Maps.MapFragment mapFragment = (Android.Gms.Maps.MapFragment)FragmentManager.FindFragmentById(Resource.Id.fault_map_view);

                OnMapReadyClass onMapReady = new OnMapReadyClass();
                onMapReady.MapReadyAction += (Android.Gms.Maps.GoogleMap googleMap) => {
                    // The map is stored first so that later marker loads can draw on it; the rest
                    // of the callback only configures the view.
                    map_faultPage = googleMap;
                    if (map_faultPage != null)
                    {
                        map_faultPage.MapType = Android.Gms.Maps.GoogleMap.MapTypeNormal;
                    }

                    // The camera starts at the current fix, or at the global first coordinates
                    // when there is none. It uses zoom 12, faces north and has no tilt.
                    Android.Gms.Maps.Model.CameraPosition.Builder builder = Android.Gms.Maps.Model.CameraPosition.InvokeBuilder();
                    Android.Gms.Maps.Model.LatLng _defoult_location = new Android.Gms.Maps.Model.LatLng(GlobalVariable.firstLatitude, GlobalVariable.firstLongitude);
                    if (device_current_location != null)
                    {
                        builder.Target(new Android.Gms.Maps.Model.LatLng(device_current_location.Latitude, (device_current_location.Longitude)));
                    }
                    else
                    {
                        builder.Target(_defoult_location);
                    }

                    builder.Zoom(12);
                    builder.Bearing(0);
                    builder.Tilt(0);

                    Android.Gms.Maps.CameraUpdate cameraUpdate = Android.Gms.Maps.CameraUpdateFactory.NewCameraPosition(builder.Build());
                    map_faultPage.MoveCamera(cameraUpdate);

                    map_faultPage.MyLocationEnabled = true; // enables blue circle for current location
                    map_faultPage.UiSettings.TiltGesturesEnabled = true;
                    map_faultPage.UiSettings.RotateGesturesEnabled = true;
                    map_faultPage.UiSettings.ScrollGesturesEnabled = true;

                    // Taps go to Map_fault_MarkerClick, which reads the display mode at tap time.
                    map_faultPage.MarkerClick += Map_fault_MarkerClick;
                };

                mapFragment.GetMapAsync(onMapReady);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return true;
        }

        /// <summary>
        /// Chooses what to open from the mode at tap time. In "cust" mode the marker title is a
        /// ticket number and opens the detail dialog. In any other mode the title and snippet are
        /// passed as the location code and the FTTx flag to PageTUFaultListByLocationCode, together
        /// with the current coordinates as text.
        /// </summary>
        private void Map_fault_MarkerClick(object sender, Android.Gms.Maps.GoogleMap.MarkerClickEventArgs e)
        {
            try
            {
                if (FaultdisplayMode == "cust")
                {
                    CreateFaultDetailDialog CreateFaultDetail = new CreateFaultDetailDialog(e.Marker.Title);
                    var trans = FragmentManager.BeginTransaction();
                    CreateFaultDetail.SetStyle(Android.App.DialogFragmentStyle.NoTitle, Resource.Style.Dialog_Slideup);
                    CreateFaultDetail.Show(trans, "Fault Info");
                }
                else
                {
                    // The node list page receives the coordinates as string extras, so it has to
                    // parse them back.
                    Intent intent_1 = new Intent(this, typeof(PageTUFaultListByLocationCode));
                    intent_1.PutExtra("lcode", e.Marker.Title);
                    intent_1.PutExtra("isfttx", e.Marker.Snippet);
                    intent_1.PutExtra("lat", device_current_location.Latitude.ToString());
                    intent_1.PutExtra("lng", device_current_location.Longitude.ToString());
                    this.StartActivity(intent_1);
                }

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Builds a fresh adapter from the raw JSON of the last response. A tap opens the detail
        /// for the ticket at the same position in the adapter's shown list.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                recyclerView.ClearOnChildAttachStateChangeListeners();
                // A new layout manager and a new adapter are made on each call, so the scroll
                // position resets whenever a non-empty reply arrives.
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                // The adapter receives the raw JSON text of the last list reply, not the list
                // deserialized in loadData.
                _adapter = new FaultRecyclerViewAdapter(recyclerView.Context, fault_json_node, Resources, recyclerView);
                recyclerView.SetAdapter(_adapter);

                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                    // This opens the same dialog as a customer marker tap, but with the
                    // full-screen slide-up style instead of the plain slide-up one.
                    CreateFaultDetailDialog CreateFaultDetail = new CreateFaultDetailDialog(_adapter._items[position].TicketNo);
                    var trans = FragmentManager.BeginTransaction();
                    CreateFaultDetail.SetStyle(Android.App.DialogFragmentStyle.NoTitle, Resource.Style.Dialog_Slideup_Fullscreen);
                    CreateFaultDetail.Show(trans, "Fault Info");
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Switches to node mode. The old filter and search text are cleared first so the new list
        /// starts unfiltered, then the list and markers are reloaded. This handler first asks for
        /// the map, so it is held before the markers arrive; the call is a no-op once it is held.
        /// </summary>
        private void RdoNode_Click(object sender, EventArgs e)
        {
            try
            {
                // The mode is set before the loads, so both requests and any later marker tap use
                // "node".
                FaultdisplayMode = "node";

                _adapter?.Filter.InvokeFilter("");
                _searchView.OnActionViewCollapsed();

                FnSetUpGoogleMap();
                RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerview2);
                loadData(recyclerView, FaultdisplayMode);
                load_fault_Marker_Data(device_current_location, FaultdisplayMode);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }
        /// <summary>
        /// Switches back to customer mode with the same reset, map request and reload as the node
        /// switch.
        /// </summary>
        private void RdoCustomer_Click(object sender, EventArgs e)
        {
            try
            {
                // Same order as the node switch: set the mode, reset the search, ask for the map,
                // then reload.
                FaultdisplayMode = "cust";

                _adapter?.Filter.InvokeFilter("");
                _searchView.OnActionViewCollapsed();

                FnSetUpGoogleMap();
                RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerview2);
                loadData(recyclerView, FaultdisplayMode);
                load_fault_Marker_Data(device_current_location, FaultdisplayMode);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return;
            }
        }

        /// <summary>
        /// Reports an exception with this page's code and the line of the frame where it was
        /// thrown. Any failure while reporting is swallowed, so callers that run this from a catch
        /// block never get a second exception.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace _stackTrace = new StackTrace(ex, true);
                // Frame 0 of a trace built from an exception is the method that threw.
                // GetFileLineNumber returns 0 when no line information is available.
                int LineForCodeError = _stackTrace.GetFrame(0).GetFileLineNumber();
                SendMobileDeviceErrorLog sendData = new SendMobileDeviceErrorLog(this, pageCode, ex, LineForCodeError);
                sendData.Execute();
                return;
            }
            catch (Exception EndEx)
            { return; }

        }

        #region "ActionBar Custom"

        /// <summary>
        /// Inflates the menu and sets _searchView, which the page handler, the tab handler and the
        /// mode switches use. It is null until this runs.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            try
            {
                //Inflate the menu; this adds items to the action bar if it is present.


                MenuInflater.Inflate(Resource.Menu.faultsubmenu, menu);

                _searchView = menu.FindItem(Resource.Id.searchViewFault).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();
                _searchView.ImeOptions = 6;
                SearchManager _SearchManager = (SearchManager)GetSystemService(Android.App.Application.SearchService);
                _searchView.SetSearchableInfo(_SearchManager.GetSearchableInfo(ComponentName));

                // The list is filtered on every keystroke once a list load has set _adapter.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
                // Marking the submit as handled stops the SearchView's default submit behaviour.
                // The query only produces a toast, because the list has already been filtered as
                // the text changed.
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
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            try
            {
                int id = item.ItemId;
                switch (id)
                {
                    // Home asks for confirmation before leaving. On "yes" it restores the tracker
                    // name and clears the static adapter before Finish, the same as the back
                    // button.
                    case Android.Resource.Id.Home:
                        /////////////// Exit without save data
                        AndroidX.AppCompat.App.AlertDialog.Builder alertMsg = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alertMsg.SetTitle("กลับเมนูหลัก");
                        alertMsg.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                        alertMsg.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                            _adapter = null;
                            this.Finish();
                        });
                        alertMsg.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });
                        Dialog diaMsg = alertMsg.Create();
                        diaMsg.Show();
                        return true;

                    // Shows the marker definition panel as a dialog over this page without leaving
                    // it.
                    case Resource.Id.action_marker_definition:

                        Panel.PanelFaultMarkerDefinition panelMarker = new Panel.PanelFaultMarkerDefinition();
                        var trans_panelMarker = FragmentManager.BeginTransaction();
                        panelMarker.Show(trans_panelMarker, "Marker Definition");
                        return true;


                    default:
                        return base.OnOptionsItemSelected(item);

                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }

        }
        /// <summary>
        /// The base method is not called, so back never closes the activity by itself; the activity
        /// is left only through the "yes" button.
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("กลับเมนูหลัก");
            alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                _adapter = null;
                this.Finish();
            });
            alert.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }
        #endregion

        #region "GPS Tracking"
        /// <summary>
        /// Only stores the fix; nothing reloads. The new position is used at the next refresh, mode
        /// switch or node marker tap.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
            device_current_location = location;
        }

        /// <summary>
        /// Raised while updates are registered and the provider is turned off. The dialog only
        /// opens location settings; nothing reloads after the provider is turned back on.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("Warning");
            alert.SetMessage("โทรศัพท์ของคุณปิดการระบุตำแหน่งไว้\nกรุณาเปิดการระบุตำแหน่งและกดปุ่ม Try again");
            alert.SetPositiveButton("Enable", (sender1, e1) =>
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                intent.SetFlags(ActivityFlags.NewTask);
                this.StartActivity(intent);
            });
            alert.Show();
        }

        public void OnProviderEnabled(string provider)
        {

        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {

        }

        /// <summary>
        /// Requests updates with zero minimum time and zero minimum distance, so each fix the
        /// provider delivers reaches OnLocationChanged. Nothing is requested when OnCreate found no
        /// enabled provider.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (locationProvider != null)
            {
                myLocationManager2.RequestLocationUpdates(locationProvider, 0, 0, this);
            }
        }

        /// <summary>
        /// Stops the updates started in OnResume, so the listener is not called while the page is
        /// paused.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            myLocationManager2.RemoveUpdates(this);
        }
        #endregion
    }

}
