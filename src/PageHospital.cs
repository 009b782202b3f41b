/*
 * Shows a hospital finder screen with a list tab and a map tab. Both are built around one
 * location, taken from the intent extras "xtraLat"/"xtralng" when they parse to non-zero values
 * and otherwise from the device. OnCreate checks connectivity and location providers, resolves
 * that location and hands it to SetUpViewPager. Refreshing posts the current location to the
 * getHospitalListItem.php service twice: loadData fills the RecyclerView and load_hospital_Data
 * places markers. GetInfoWindow then looks up a tapped marker's hospital in the marker list. A
 * long press on the info window dials the contact number shown last. Location updates run only
 * between OnResume and OnPause.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using CyviMex.Fragments;
using CyviMex.Helpers;
using Xamarin.Essentials;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Google.Android.Material.Snackbar;
using Google.Android.Material.BottomNavigation;
using AndroidX.SwipeRefreshLayout.Widget;

namespace CyviMex
{        
    /// <summary>
    /// Portrait only; because orientation and screen-size changes are declared as handled, the
    /// activity is not recreated on those changes, so the fields below survive them.
    /// </summary>
    [Activity(Label = "โรงพยาบาล", Name = "CyviMex.PageHospital", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PageHospital : AndroidX.AppCompat.App.AppCompatActivity, ILocationListener, GoogleMap.IInfoWindowAdapter
    {
        string pageCode = "M303";
        /// <summary>
        /// Phone number from the info window rendered most recently; the InfoWindowLongClick
        /// handler dials it only when it is non-empty.
        /// </summary>
        string tel_seleted = "";
        /// <summary>
        /// Location used for both service queries; set from the last known fix in OnCreate and
        /// replaced by every OnLocationChanged callback.
        /// </summary>
        Android.Locations.Location device_current_location = null;
        Geocoder geocoder;
        /// <summary>
        /// Provider chosen in OnCreate; OnResume subscribes to updates only when this is non-null.
        /// </summary>
        string locationProvider;
        LocationManager myLocationManager2;
        /// <summary>
        /// Static, so one loading dialog is shared by OnCreate, loadData and SetUpRecyclerView
        /// across instances of this activity.
        /// </summary>
        static CyviMex.Helpers.newMyloading my_progressDialogMain = new CyviMex.Helpers.newMyloading();
        AndroidX.ViewPager.Widget.ViewPager My_viewPager;
        public AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Static map reference; OnDestroy resets it to null so the next instance sets the map up
        /// again.
        /// </summary>
        static public GoogleMap map_HospitalPage;
        Google.Android.Material.BottomNavigation.BottomNavigationView myBottomNavigation;
        /// <summary>
        /// Static list adapter, read by the search view's text-change filter; both exit paths set
        /// it to null before finishing.
        /// </summary>
        public static Fragments.HospitalFragment.HospitalRecyclerViewAdapter _adapter = null;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Raw JSON from the last list download, passed unparsed to the RecyclerView adapter.
        /// </summary>
        string hospital_json { get; set; }
        /// <summary>
        /// Parsed list rows; the item click handler indexes it by adapter position.
        /// </summary>
        List<Models.HospitalItems> HospitalItem { get; set; }
        /// <summary>
        /// Hospitals from the last map download; GetInfoWindow searches it by the marker title.
        /// </summary>
        List<Models.HospitalItems> _Hospital_Marker_Item = null;
        /// <summary>
        /// async void, so awaiting the Essentials geolocation call returns control to Android while
        /// the remaining setup runs later on the UI thread.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Initialize Xamarin Essentials
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                // Create your application here
                SetContentView(Resource.Layout.activity_page_hospital);



                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                this.SetSupportActionBar(toolbar);

                this.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back);
                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                CyviMex.MainMenu.ThedeiceTracker.FunctionUsedName = "Hospital";

                My_viewPager = FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.container);
                this.refreshLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.refresher);
                this.refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                // Pull-to-refresh reloads both the list and the map markers.
                this.refreshLayout.Refresh += RefreshLayout_Refresh;
                //Bottom Navigation
                myBottomNavigation = FindViewById<Google.Android.Material.BottomNavigation.BottomNavigationView>(Resource.Id.navigation);
                myBottomNavigation.NavigationItemSelected += BottomNavigation_NavigationItemSelected;

                // Shown before the location checks; hidden again at the end of the try or in the
                // catch.
                my_progressDialogMain.showProgress(this, "Loading List...", false);

                myLocationManager2 = (LocationManager)GetSystemService(Context.LocationService);
                // A second LocationManager lookup is used only for the provider-enabled checks.
                LocationManager lm2 = (LocationManager)GetSystemService(Context.LocationService);
                bool OK_GPS2 = false;
                bool OK_Network2 = false;
                OK_GPS2 = lm2.IsProviderEnabled(LocationManager.GpsProvider);
                OK_Network2 = lm2.IsProviderEnabled(LocationManager.NetworkProvider);

                //check internet connection
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Reached only when both GPS and network location are switched off; the
                    // Snackbar stays up until the user acts.
                    if ((!OK_GPS2) && (!OK_Network2))
                    {
                        Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                            .SetAction("ลองอีกครั้ง", (v) => { this.Finish(); this.StartActivity(this.Intent); })
                            .SetAction("ตั้งค่า", (v) =>
                            {
                                var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                                // NewTask flag is set on the settings intent before starting it.
                                intent.SetFlags(ActivityFlags.NewTask);
                                this.StartActivity(intent);
                            })
                        .Show();
                    }
                    else
                    {
                        Criteria locationCriteria = new Criteria();
                        // Coarse accuracy with no power limit; passing true to GetBestProvider
                        // restricts the choice to enabled providers, and it returns null when none
                        // match.
                        locationCriteria.Accuracy = Accuracy.Coarse;
                        locationCriteria.PowerRequirement = (Power.NoRequirement);
                        locationProvider = myLocationManager2.GetBestProvider(locationCriteria, true);


                        if (locationProvider == null)
                        {
                            locationProvider = LocationManager.NetworkProvider;
                        }
                        // Cached fix only, so it can be null even when a provider is enabled; the
                        // null case is handled below.
                        device_current_location = myLocationManager2.GetLastKnownLocation(locationProvider);

                        // Asks Essentials for a medium-accuracy fix; a null result means no
                        // location is available, and the screen stops at a Snackbar.
                        if (await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium)) == null)
                        {
                            Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                            .SetAction("Refresh", (v) => { this.Finish(); this.StartActivity(this.Intent); })
                            .Show();
                        }
                        else
                        {
                            if (device_current_location == null)
                            {
                                Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                                .SetAction("Refresh", (v) => { this.Finish(); this.StartActivity(this.Intent); })
                                .Show();
                            }
                            else
                            {
                                // Optional coordinates passed in by the caller; a missing extra
                                // becomes an empty string, so one missing value makes the device
                                // location the choice.
                                string vLat = this.Intent.GetStringExtra("xtraLat") ?? string.Empty;
                                string vLng = this.Intent.GetStringExtra("xtralng") ?? string.Empty;
                                if(vLat != string.Empty && vLng != string.Empty)
                                {
                                    double _Lat = 0.00;
                                    double _Lng = 0.00;
                                    try
                                    {
                                        // Parse failures are caught and become 0.00, which then
                                        // counts as "not given".
                                        _Lat = double.Parse(vLat);
                                        _Lng = double.Parse(vLng);
                                    }
                                    catch
                                    {
                                        _Lat = 0.00;
                                        _Lng = 0.00;
                                    }
                                    // Both values must be non-zero: "13.7" and "100.5" build a
                                    // synthetic Location, while "0" or "abc" for either one falls
                                    // back to device_current_location.
                                    if(_Lat != 0.00 && _Lng != 0.00)
                                    {
                                        // Empty provider name; only latitude and longitude of this
                                        // Location are read later.
                                        Android.Locations.Location _Loc = new Android.Locations.Location("");
                                        _Loc.Latitude = _Lat;
                                        _Loc.Longitude = _Lng;

                                        SetUpViewPager(My_viewPager, _Loc);
                                    }
                                    else
                                    {
                                        SetUpViewPager(My_viewPager, device_current_location);
                                    }
                                }
                                else
                                {
                                    SetUpViewPager(My_viewPager, device_current_location);
                                }
                                // Tab sync is subscribed only on the path where the pager was
                                // actually populated.
                                My_viewPager.PageSelected += My_viewPager_PageSelected;
                            }
                        }
                    }
                }
                // Reached on every path through the try, including offline and the Snackbar cases.
                my_progressDialogMain.hideProgress();
            }
            catch (Exception ex)
            {
                my_progressDialogMain.hideProgress();
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Builds the two tabs in a fixed order: list at index 0, map at index 1.
        /// My_viewPager_PageSelected and the bottom navigation handler rely on those positions.
        /// </summary>
        private void SetUpViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager, Android.Locations.Location _current_location)
        {
            try
            {
                double vLat;
                double vLng;
                // A null location falls back to the GlobalVariable default coordinates, so the
                // fragments always receive numbers.
                if (_current_location != null)
                {
                    vLat = _current_location.Latitude; vLng = _current_location.Longitude;
                }
                else
                {
                    vLat = GlobalVariable.firstLatitude; vLng = GlobalVariable.firstLongitude;
                }
                TabAdapter adapter = new TabAdapter(SupportFragmentManager);
                adapter.AddFragment(new Fragments.HospitalFragment(vLat, vLng), "รายการ");
                // The map fragment also gets the LocationManager shared with this activity.
                adapter.AddFragment(new Fragments.HospitalMapFragment(vLat, vLng, myLocationManager2), "แผนที่");
                viewPager.Adapter = adapter;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Keeps the bottom navigation in step with swipes. Pull-to-refresh and the search view are
        /// enabled only on the list tab. Relies on _searchView having been assigned in
        /// OnCreateOptionsMenu.
        /// </summary>
        private void My_viewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            switch (e.Position)
            {
                case 0:
                    myBottomNavigation.SelectedItemId = Resource.Id.navigation_Hospital_List;
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = ViewStates.Visible;
                    // Non-animated jump to the page that is already selected.
                    My_viewPager.SetCurrentItem(0, false);
                    break;
                case 1:
                    myBottomNavigation.SelectedItemId = Resource.Id.navigation_Hospital_Map;
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    break;
            }
        }

        /// <summary>
        /// Mirror of the page handler for taps on the bottom navigation: item List goes to page 0
        /// and item Map to page 1, with the same refresh and search visibility rules.
        /// </summary>
        private void BottomNavigation_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.navigation_Hospital_List:
                    this.refreshLayout.Enabled = true;
                    _searchView.Visibility = ViewStates.Visible;
                    My_viewPager.SetCurrentItem(0, false);
                    break;

                case Resource.Id.navigation_Hospital_Map:
                    this.refreshLayout.Enabled = false;
                    _searchView.Visibility = ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    break;
            }
        }

        /// <summary>
        /// Starts both downloads and then runs an empty BackgroundWorker. Its completion callback
        /// clears the spinner, so the spinner stops once the worker completes, regardless of
        /// whether the downloads have finished.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                var _bw = new BackgroundWorker();

                //reload data
                var recyclerView = My_viewPager.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                loadData(recyclerView);

                //reload map
                if(map_HospitalPage == null)
                {
                    FnSetUpGoogleMap();
                }
                else
                {
                    map_HospitalPage.Clear();
                }
                // Queries with device_current_location, not the intent override used when the tabs
                // were built.
                load_hospital_Data(device_current_location);

                _bw.DoWork += Work_DoWork;
                _bw.RunWorkerCompleted += Work_RunWorkerCompleted;
                _bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker, the only place that stops the refresh spinner.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Posts lat/lng as form values and parses the UTF-8 JSON reply into HospitalItem. The
        /// RecyclerView is populated only when the list is non-empty. The completion handler is
        /// marshalled to the UI thread because it touches views.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                my_progressDialogMain.showProgress(this, "Loading List...", false);
                WebClient client = new WebClient();
                string pathSVC = "getHospitalListItem.php";
                Uri uri = new Uri((GlobalVariable.ServicePath).ToString() + pathSVC);
                NameValueCollection parameter = new System.Collections.Specialized.NameValueCollection();
                // Requires device_current_location to be non-null; a null location throws here and
                // ends up in the outer catch.
                parameter.Add("lat", device_current_location.Latitude.ToString());
                parameter.Add("lng", device_current_location.Longitude.ToString());
                client.UploadValuesAsync(uri, parameter);
                client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws if the upload failed, which lands in the catch below
                            // and shows the "cannot fetch" toast.
                            hospital_json = Encoding.UTF8.GetString(e.Result);
                            HospitalItem = JsonConvert.DeserializeObject<List<Models.HospitalItems>>(hospital_json);

                            // A null list from a JSON "null" reply also throws here and takes the
                            // catch path.
                            if (HospitalItem.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                my_progressDialogMain.hideProgress();
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            my_progressDialogMain.hideProgress();
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Hidden again on every outcome; the earlier calls in the branches make
                        // this a repeat.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                my_progressDialogMain.hideProgress();
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Same request as loadData, but the reply is kept in _Hospital_Marker_Item and turned into
        /// one marker per hospital. It uses its own progress dialog so it does not share state with
        /// the list load.
        /// </summary>
        private void load_hospital_Data(Android.Locations.Location _cur_location)
        {
            // Declared outside the try so the outer catch can hide a dialog that was already
            // shown.
            Helpers.newMyloading progressDialog = null;
            try
            {
                progressDialog = new Helpers.newMyloading();
                progressDialog.showProgress(this, "Loading Map...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri((GlobalVariable.ServicePath).ToString() + "getHospitalListItem.php");

                NameValueCollection parameter = new System.Collections.Specialized.NameValueCollection();
                parameter.Add("lat", _cur_location.Latitude.ToString());
                parameter.Add("lng", _cur_location.Longitude.ToString());
                client.UploadValuesAsync(uri, parameter);
                client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs ee)
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string hospital_data = Encoding.UTF8.GetString(ee.Result);
                            // Replacing this list changes what GetInfoWindow can find for markers
                            // already on the map.
                            _Hospital_Marker_Item = JsonConvert.DeserializeObject<List<Models.HospitalItems>>(hospital_data);
                            if (_Hospital_Marker_Item.Count != 0)
                            {
                                foreach (var _item in _Hospital_Marker_Item)
                                {
                                    // Every marker uses the same hospital drawable.
                                    int marker_id = Resource.Drawable.hospital;

                                    // The hospital ID becomes the marker title; GetInfoWindow
                                    // parses it back to find the row. Requires map_HospitalPage to
                                    // be ready; otherwise FnMarkHospitalOnMap catches the failure.
                                    FnMarkHospitalOnMap(_item.HospitalID, new LatLng((double)_item.Latitude, (double)_item.Longitude), marker_id);
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูลบนแผนที่", ToastLength.Short).Show();
                            }
                            progressDialog.hideProgress();
                        }
                        catch (Exception ex)
                        {
                            progressDialog.hideProgress();
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                            SendErrorException(ex);
                        }
                        progressDialog.hideProgress();
                    }
                    );
                };
            }
            catch (Exception ex)
            {
                // Null-conditional because the dialog may not exist if construction itself threw.
                progressDialog?.hideProgress();
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Returns false only when a map is already held. Otherwise it requests the map
        /// asynchronously and returns true, even if the lookup threw. The map field is filled later
        /// in the ready callback, not before this returns.
        /// </summary>
        private bool FnSetUpGoogleMap()
        {
            try
            {
                // return if the map is already set up
                if (map_HospitalPage != null)
                {
                    return false;
                }

                // instantiate map fragment
                MapFragment fragMap = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.mapHospital);

                // on map ready
                OnMapReadyClass _onMapReadyClass = new OnMapReadyClass();
                // Runs once the map is ready: it stores the map, centres the camera, enables
                // gestures and the my-location layer, and installs this activity as the
                // info-window adapter.
                _onMapReadyClass.MapReadyAction += (googleMap) =>
                {
                    // The map is kept in a static field until this activity instance is destroyed.
                    map_HospitalPage = googleMap;
                    if (map_HospitalPage != null)
                    {
                        map_HospitalPage.MapType = GoogleMap.MapTypeNormal;
                    }

                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                    // Default centre when no device location is known yet.
                    LatLng _marker_point = new LatLng(GlobalVariable.firstLatitude, GlobalVariable.firstLongitude);
                    if (device_current_location != null)
                    {
                        builder.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    }
                    else
                    {
                        builder.Target(_marker_point);
                    }
                    // Fixed zoom 12, facing north, with no tilt.
                    builder.Zoom(12);
                    builder.Bearing(0);
                    builder.Tilt(0);

                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(builder.Build());
                    map_HospitalPage.MoveCamera(cameraUpdate);

                    map_HospitalPage.MyLocationEnabled = true;
                    map_HospitalPage.UiSettings.TiltGesturesEnabled = true;
                    map_HospitalPage.UiSettings.RotateGesturesEnabled = true;
                    map_HospitalPage.UiSettings.ScrollGesturesEnabled = true;
                    // Makes the map call GetInfoWindow on this activity for every marker tap.
                    map_HospitalPage.SetInfoWindowAdapter(this);
                    // Dials, without calling, the number captured by the last GetInfoWindow call;
                    // an empty number does nothing.
                    map_HospitalPage.InfoWindowLongClick += (s, e) =>
                    {
                        if (tel_seleted != "")
                        {
                            var uri = Android.Net.Uri.Parse("tel:" + tel_seleted);
                            var intent = new Intent(Intent.ActionDial, uri);
                            StartActivity(intent);
                        }
                    };
                };
                fragMap.GetMapAsync(_onMapReadyClass);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            return true;
        }
        /// <summary>
        /// Adds one marker whose title carries the hospital ID, with the icon scaled to 72x72 px.
        /// </summary>
        private void FnMarkHospitalOnMap(string title, LatLng mylatLng, int marker_point)
        {
            try
            {
                //add marker pin
                Bitmap customMarkerView = resizeMapIcons(72, 72, marker_point);
                var _propertyHospitalMarker = new Android.Gms.Maps.Model.MarkerOptions()
                .SetTitle(title)
                .SetPosition(mylatLng)
                .SetIcon(BitmapDescriptorFactory.FromBitmap(customMarkerView));
                map_HospitalPage.AddMarker(_propertyHospitalMarker);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Decodes a drawable resource through the application context and scales it to exactly
        /// width by height. Filtering is off, so pixels are not smoothed and the aspect ratio is
        /// not kept.
        /// </summary>
        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, ic_id);
            Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);
            return resizedBitmap;
        }

        /// <summary>
        /// Builds the adapter from the raw JSON rather than the parsed list. It gives the adapter
        /// "lat,lng" of the device location as saddr, for example "13.75,100.5".
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new Fragments.HospitalFragment.HospitalRecyclerViewAdapter(recyclerView.Context, hospital_json, Resources, recyclerView);
                _adapter.saddr = device_current_location.Latitude + "," + device_current_location.Longitude;
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(_adapter);
                recyclerView.SetItemClickListener((rv, position, view) => {
                    // The click only shows a toast when the row at that position has a null or
                    // empty HospitalID; other clicks do nothing here.
                    if (!(HospitalItem[position].HospitalID != "" && HospitalItem[position].HospitalID != null))
                    {
                        Toast.MakeText(this, "ไม่พบข้อมูล TicketNo", ToastLength.Short).Show();
                    }
                });
            }
            catch (Exception ex)
            {
                my_progressDialogMain.hideProgress();
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Every catch in the class routes here; the exception's top frame line number is read
        /// inside its own try so this method never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Inflates the search menu, but takes the SearchView from the activity layout by id. Each
        /// keystroke runs the static adapter's filter when an adapter exists. Submit only shows a
        /// toast and marks the event handled.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.menu_search, menu);
                _searchView = this.FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = (int)ImeAction.Done;
                SearchManager searchManager = (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                _searchView.QueryTextChange += (s, e) =>
                {
                    // Null until the first successful list load, so typing before that filters
                    // nothing.
                    if (_adapter != null)
                    {
                        _adapter.Filter.InvokeFilter(e.NewText);
                    }
                };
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

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // Toolbar back arrow asks for confirmation; only "yes" resets the tracker
                    // name, drops the static adapter and finishes.
                    case Android.Resource.Id.Home:
                        AndroidX.AppCompat.App.AlertDialog.Builder alrt = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alrt.SetTitle("กลับเมนูหลัก");
                        alrt.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                        alrt.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";

                            _adapter = null;
                            this.Finish();
                        });

                        alrt.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });

                        Dialog dialog = alrt.Create();
                        dialog.Show();

                        return true;
                    // Menu refresh repeats the pull-to-refresh reload of the list and map, without
                    // the BackgroundWorker.
                    case Resource.Id.action_Setting_Refresh:
                        //reload data
                        var recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                        loadData(recyclerView);

                        //reload map
                        if (map_HospitalPage == null)
                        {
                            FnSetUpGoogleMap();
                        }
                        else
                        {
                            map_HospitalPage.Clear();
                        }
                        load_hospital_Data(device_current_location);

                        return true;
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // After a failure, the base class handles the item.
                return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Overrides back without calling the base, so the activity closes only through "yes" in
        /// this dialog.
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alrt = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alrt.SetTitle("กลับเมนูหลัก");
            alrt.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");

            alrt.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                _adapter = null;
                this.Finish();
            });

            alrt.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });

            Dialog dialog = alrt.Create();
            dialog.Show();
        }
        /// <summary>
        /// Called while subscribed to updates when the chosen provider is turned off; the dialog
        /// offers the system location settings.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("Warning");
            alert.SetMessage("โทรศัพท์ของคุณปิดการระบุตำแหน่งไว้\nกรุณาเปิดการระบุตำแหน่งและกดปุ่ม Try again");
            alert.SetPositiveButton("Enable", (sender1, e1) =>
            {
                var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                intent.SetFlags(ActivityFlags.NewTask);
                StartActivity(intent);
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
        /// Keeps the latest fix for later refreshes; tabs already built keep the coordinates they
        /// were given.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
            device_current_location = location;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // No provider is set when OnCreate stopped early, so no updates are requested then.
            if (locationProvider != null)
            {
                // Zero minimum time and distance ask for every update the provider delivers.
                myLocationManager2.RequestLocationUpdates(locationProvider, 0, 0, this);
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            // Unsubscribes while the activity is in the background; it is resubscribed in
            // OnResume.
            myLocationManager2.RemoveUpdates(this);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clears the static map so a later instance does not reuse a map tied to this
            // destroyed activity.
            map_HospitalPage = null;
        }

        /// <summary>
        /// Builds the whole info window for a marker whose title parses as an integer, finding the
        /// hospital by matching the parsed value's string form against HospitalID. A non-numeric
        /// title, or any failure such as no matching row, returns null, which makes the map fall
        /// back to GetInfoContents.
        /// </summary>
        public View GetInfoWindow(Marker marker)
        {
            try
            {
                int _mkey;
                if (int.TryParse(marker.Title, out _mkey))
                {
                    List<Models.HospitalItems> _hospital_item = new List<Models.HospitalItems>();
                    // Several rows with the same ID are all kept; only the first is displayed.
                    _hospital_item.AddRange(_Hospital_Marker_Item.Where(x => x.HospitalID.Equals(_mkey.ToString())));

                    View _content = this.LayoutInflater.Inflate(Resource.Layout.custom_info_contents_hospital, null, false);

                    TextView txt_HospitalName = _content.FindViewById<TextView>(Resource.Id.txt_Hospital_Name);
                    txt_HospitalName.Text = _hospital_item.FirstOrDefault().HospitalName.ToString();
                    TextView txt_Province = _content.FindViewById<TextView>(Resource.Id.txt_Province);
                    txt_Province.Text = _hospital_item.FirstOrDefault().Province.ToString();
                    TextView txt_P_val = _content.FindViewById<TextView>(Resource.Id.txt_p_val);
                    txt_P_val.Text = _hospital_item.FirstOrDefault().Potential.ToString();
                    TextView txt_A_val = _content.FindViewById<TextView>(Resource.Id.txt_a_val);
                    txt_A_val.Text = _hospital_item.FirstOrDefault().HospitalAddress.ToString();
                    TextView txt_R_val = _content.FindViewById<TextView>(Resource.Id.txt_r_val);
                    // An empty remark or contact number is shown as "-".
                    txt_R_val.Text = (_hospital_item.FirstOrDefault().Remark.ToString() == "") ? "-" : _hospital_item.FirstOrDefault().Remark.ToString();
                    TextView txt_C_val = _content.FindViewById<TextView>(Resource.Id.txt_c_val);
                    txt_C_val.Text = (_hospital_item.FirstOrDefault().ContactNo.ToString() == "") ? "-" : _hospital_item.FirstOrDefault().ContactNo.ToString();
                    // Side effect: stores this hospital's number for the long-press dial handler.
                    tel_seleted = _hospital_item.FirstOrDefault().ContactNo.ToString();//set for call
                    return _content;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception Ex)
            {
                SendErrorException(Ex);
                return null;
            }
        }

        /// <summary>
        /// Returning null here as well leaves the map's default info window for markers that
        /// GetInfoWindow declines.
        /// </summary>
        public View GetInfoContents(Marker marker)
        {
            return null;
        }
    }
}
