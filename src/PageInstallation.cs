/*
 * Shows installation jobs near the device in two ViewPager pages, a list and a map, switched by
 * swiping or by the bottom navigation. OnCreate checks the network connection, the location
 * providers and a last known location. If all pass, it builds both page fragments from those
 * coordinates and asks for the Google map asynchronously. If any check fails, it hides the loading
 * dialog and shows a snackbar that can restart the activity. Pull-to-refresh posts the location,
 * device id and employee number to a web service, fills the recycler view from the JSON reply and
 * adds one coloured marker per job. Tapping a row or a marker opens the job detail screen.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Net;
using System.Collections.Specialized;
using System.Text;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Snackbar;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;

using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Android.Graphics;
using System.Diagnostics;
using CyviMex.Helpers;
using Location = Android.Locations.Location;

namespace CyviMex
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotating does not recreate
    /// the activity and rerun the location checks in OnCreate.
    /// </summary>
    [Activity(Label = "งานติดตั้ง", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Name = "CyviMex.PageInstallation")]
    public class PageInstallation : AppCompatActivity, ILocationListener
    {
        /// <summary>
        /// Sent as the page code with every error report from SendErrorException.
        /// </summary>
        private string pageCode = "-";

        ViewPager My_viewPager;

        /// <summary>
        /// Enabled only while the list page is showing; the page and navigation handlers turn it
        /// off on the map page.
        /// </summary>
        public SwipeRefreshLayout refreshLayout;

        /// <summary>
        /// Assigned only in OnCreateOptionsMenu, and the page and navigation handlers change its
        /// visibility, so they depend on the menu having been created first.
        /// </summary>
        AndroidX.AppCompat.Widget.SearchView _searchView;
        private BottomNavigationView myBottomNavigation;

        /// <summary>
        /// Static and replaced on every successful load; the search box filters through it with a
        /// null check because it stays null until the first load.
        /// </summary>
        public static Fragments.InstallRecyclerViewAdapter _adapter;

        Geocoder geocoder;

        /// <summary>
        /// Picked by GetBestProvider in OnCreate; OnResume registers for location updates only when
        /// it is not null.
        /// </summary>
        string locationProvider;
        LocationManager myLocationManager2;
        /// <summary>
        /// Set in OnCreate and replaced by OnLocationChanged; loadData, both click handlers and the
        /// map camera read it.
        /// </summary>
        Location device_current_location = null;

        Helpers.newMyloading my_progressDialogMainMap = new Helpers.newMyloading();

        /// <summary>
        /// Null until the map-ready callback assigns it; refresh clears it with a null check and
        /// FnSetUpGoogleMap returns early once it is set.
        /// </summary>
        internal GoogleMap map_install;

        /// <summary>
        /// Raw JSON from the last reply, kept because SetUpRecyclerView hands the string, not the
        /// parsed list, to the adapter.
        /// </summary>
        string install_json_main = null;

        /// <summary>
        /// Parsed reply; its first element carries the status code and message for the whole
        /// response.
        /// </summary>
        List<Models.InstallItem> _myInstallItem_main;

        Helpers.newMyloading my_progressDoalogMain = new Helpers.newMyloading();

        /// <summary>
        /// async void so the Geolocation call can be awaited; exceptions thrown after the await are
        /// still caught by the try below.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            try
            {

                // Set our view from the "main" layout resource
                RequestedOrientation = ScreenOrientation.Portrait;

                // Xamarin.Essentials must be initialised before the Geolocation call further down.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                SetContentView(Resource.Layout.layoutMainV2InstallRecyclerView);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbarNotify);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.action_left);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Records this screen as the function in use; both ways back to the menu set it to
                // "MainMenu" again.
                MainMenu.ThedeiceTracker.FunctionUsedName = "install";

                // Create your application here
                My_viewPager = FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.viewpager);

                geocoder = new Geocoder(this);

                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefreshlayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;

                myBottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.bottom_nav);
                myBottomNavigation.NavigationItemSelected += BottomNavigation_NavigationItemSelected;


                // Every early return below hides this dialog first so it is not left on screen.
                my_progressDoalogMain.showProgress(this, "Loading List...", true);

                myLocationManager2 = (LocationManager)this.GetSystemService(Context.LocationService);
                // A second manager instance, used only to test whether the GPS and network
                // providers are enabled.
                LocationManager locationManager2 = (LocationManager)GetSystemService(Context.LocationService);
                bool _gps_is_enabled = false;
                bool _net_is_enabled = false;
                _gps_is_enabled = locationManager2.IsProviderEnabled(LocationManager.GpsProvider);
                _net_is_enabled = locationManager2.IsProviderEnabled(LocationManager.NetworkProvider);

                // Coarse accuracy with no power requirement; with enabledOnly set to true,
                // GetBestProvider returns an enabled provider or null.
                Criteria locationCriteria2 = new Criteria();
                locationCriteria2.Accuracy = Accuracy.Coarse;
                locationCriteria2.PowerRequirement = Power.NoRequirement;

                locationProvider = myLocationManager2.GetBestProvider(locationCriteria2, true);

                // Without a provider there is nothing to ask for a cached fix, so the location
                // stays null and the check below stops the setup.
                device_current_location = locationProvider != null ? myLocationManager2.GetLastKnownLocation(locationProvider) : null;

                // With no network nothing is built; the loading dialog is hidden and a retry is offered.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Stops when there is no cached fix or when both GPS and network providers are
                    // off.
                    if (device_current_location == null || (_gps_is_enabled == false && _net_is_enabled == false))
                    {

                        my_progressDoalogMain.hideProgress();

                        Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                        .SetAction("ลองอีกครั้ง", (v) =>
                        {
                            // Finish followed by StartActivity with the same intent relaunches
                            // this screen, which runs every check in OnCreate again.
                            Finish();
                            StartActivity(Intent);
                        })
                        .SetAction("ตั้งค่า", (v) =>
                        {
                            // Opens the system location settings so the user can turn a provider
                            // on.
                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                            intent.SetFlags(ActivityFlags.NewTask);
                            this.StartActivity(intent);
                        }
                        )
                        .Show();

                        return;
                    }

                    // The provider is picked again, falling back to the network provider name, and
                    // the cached fix is read again; it can come back null at this point.
                    locationProvider = myLocationManager2.GetBestProvider(locationCriteria2, true);
                    if (locationProvider == null)
                    {
                        locationProvider = LocationManager.NetworkProvider;
                    }

                    device_current_location = myLocationManager2.GetLastKnownLocation(locationProvider);

                    // Asks for a fresh fix at medium accuracy. The result is only checked for
                    // null; the stored location stays the cached one.
                    var _temp_location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                    if (_temp_location == null)
                    {

                        my_progressDoalogMain.hideProgress();

                        Snackbar.Make(My_viewPager, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                        .SetAction("Refresh", (v) =>
                        {
                            Finish();
                            StartActivity(Intent);
                        })
                        .Show();

                        return;
                    }

                    if (device_current_location == null)
                    {

                        my_progressDoalogMain.hideProgress();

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

                        my_progressDoalogMain.hideProgress();

                        // Pages are built before the map is requested. The page handler is
                        // attached last, once the adapter is in place.
                        SetUpViewPager(My_viewPager, device_current_location);
                        FnSetUpGoogleMap();

                        My_viewPager.PageSelected += My_viewPager_PageSelected;

                    }
                }
                else
                {
                    // With no connection nothing is built and only the retry snackbar remains.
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
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Position 0 is the list and 1 is the map, matching the fragment order in SetUpViewPager.
        /// A swipe is mirrored in the bottom navigation, and refresh and search are enabled only on
        /// the list. Other positions are ignored.
        /// </summary>
        private void My_viewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {

            switch (e.Position)
            {
                case 0:
                    myBottomNavigation.SelectedItemId = Resource.Id.action_list;
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = ViewStates.Visible;
                    My_viewPager.SetCurrentItem(0, false);
                    break;
                case 1:
                    myBottomNavigation.SelectedItemId = Resource.Id.action_map;
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    break;
            }





        }

        /// <summary>
        /// Falls back to GlobalVariable's first coordinates when no location is passed. The list
        /// fragment is added first and the map second, and the page and navigation handlers rely on
        /// that order. The map fragment also receives the location manager.
        /// </summary>
        void SetUpViewPager(ViewPager viewPager, Location _current_location)
        {
            try
            {
                double _temp_lat;
                double _temp_lng;
                if (_current_location != null)
                {
                    _temp_lat = _current_location.Latitude;
                    _temp_lng = _current_location.Longitude;
                }
                else
                {
                    _temp_lat = GlobalVariable.firstLatitude;
                    _temp_lng = GlobalVariable.firstLongitude;
                }

                var adapter = new TabAdapter(this.SupportFragmentManager);
                adapter.AddFragment(new Fragments.InstallListFragment(_temp_lat, _temp_lng), "รายการ");
                adapter.AddFragment(new Fragments.InstallMapFragment(_temp_lat, _temp_lng, this.myLocationManager2), "แผนที่");
                viewPager.Adapter = adapter;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Same page rules as the swipe handler; item IDs other than list and map do nothing.
        /// </summary>
        void BottomNavigation_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_list:
                    refreshLayout.Enabled = true;
                    _searchView.Visibility = ViewStates.Visible;
                    My_viewPager.SetCurrentItem(0, false);
                    break;
                case Resource.Id.action_map:
                    refreshLayout.Enabled = false;
                    _searchView.Visibility = ViewStates.Gone;
                    My_viewPager.SetCurrentItem(1, false);
                    break;
            }

        }

        /// <summary>
        /// Clears all map markers before loading, so the markers always reflect the latest reply.
        /// The worker's DoWork is empty; its completion handler is what resets the refresh spinner.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker _bg = new BackgroundWorker();


                // Found by ID and passed to loadData, which builds the adapter on it once the
                // reply arrives.
                var _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewInstallList);

                map_install?.Clear();
                loadData(_recyclerView);


                _bg.DoWork += Work_DoWork;


                _bg.RunWorkerCompleted += Work_RunWorkerCompleted;

                _bg.RunWorkerAsync();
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
        /// Posts the current coordinates, device id and employee number as form fields. The reply
        /// is handled on the UI thread: status "200" in the first element fills the list and the
        /// map. Any other status shows that element's detail in a dialog. An empty list shows a
        /// toast. A failed request or parse shows a failure toast. The progress dialog is hidden in
        /// every one of these cases.
        /// </summary>
        void loadData(RecyclerView recyclerView)
        {

            try
            {
                my_progressDoalogMain.showProgress(this, "Loading...");

                WebClient _webclient = new WebClient();
                // The endpoint URL is the service path from GlobalVariable with the script name
                // appended.
                Uri action = new Uri((GlobalVariable.ServicePath).ToString() + "getInstallListItem.php");
                NameValueCollection formData = new NameValueCollection();
                formData.Add("lat", device_current_location.Latitude.ToString());
                formData.Add("lng", device_current_location.Longitude.ToString());
                formData.Add("uuid", CrossDeviceInfo.Current.Id.ToString());
                formData.Add("emp", GlobalVariable.UserEmployeeNo);

                _webclient.UploadValuesAsync(action, formData);

                _webclient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // The completion event is not raised on the UI thread, so every view and map
                    // change is posted back to it.
                    this.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading Result throws when the request failed or was cancelled; the
                            // catch below turns that into the failure toast.
                            install_json_main = Encoding.UTF8.GetString(e.Result);

                            _myInstallItem_main = JsonConvert.DeserializeObject<List<Models.InstallItem>>(install_json_main);

                            if (_myInstallItem_main.Count != 0)
                            {
                                // The first element's status code decides the outcome for the
                                // whole list.
                                if (_myInstallItem_main[0].StatusCode == "200")
                                {

                                    SetUpRecyclerView(recyclerView);

                                    foreach (var item in _myInstallItem_main)
                                    {

                                        // Pin colour comes from DateDiff: 0 is blue, positive is
                                        // orange and negative is red. For example, DateDiff 3
                                        // gives orange and -1 gives red.
                                        int _iconPin = Resource.Drawable.blue;
                                        if (item.DateDiff == 0)
                                        {
                                            _iconPin = Resource.Drawable.blue;
                                        }
                                        else if (item.DateDiff > 0)
                                        {
                                            _iconPin = Resource.Drawable.orange;
                                        }
                                        else if (item.DateDiff < 0)
                                        {
                                            _iconPin = Resource.Drawable.red;
                                        }

                                        // The marker title is the request number, which the marker
                                        // click handler reads back. If a Lat or Lng value cannot
                                        // be converted, it throws here, the remaining items get no
                                        // marker and the failure toast is shown.
                                        FnMarkInstallOnMap(item.RequestNo, new LatLng(Convert.ToDouble(item.Lat), Convert.ToDouble(item.Lng)), _iconPin);

                                    }
                                }
                                else
                                {
                                    // Shows the server's status detail; the OK button only closes
                                    // the dialog.
                                    Android.App.AlertDialog alertDialog = new Android.App.AlertDialog.Builder(this).Create();

                                    alertDialog.SetMessage(_myInstallItem_main[0].StatusDetail);

                                    alertDialog.SetButton("ตกลง", (c, ev) =>
                                    {
                                    });
                                    alertDialog.Show();
                                }
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(this, "ไม่พบข้อมูล", Android.Widget.ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            Android.Widget.Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", Android.Widget.ToastLength.Short).Show();
                        }

                        my_progressDoalogMain.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                // Reached when building or starting the request throws synchronously.
                my_progressDoalogMain.hideProgress();
                SendErrorException(ex);

            }


        }

        /// <summary>
        /// Scales the pin to 75 by 75 pixels and adds it to the map. If the map is not ready yet,
        /// AddMarker throws and the error is reported instead.
        /// </summary>
        private void FnMarkInstallOnMap(string Title, LatLng pos, int resourceId)
        {
            try
            {
                var bitmapRes = resizeMapIcons(75, 75, resourceId);
                var _markerOptions = new MarkerOptions();
                _markerOptions.SetTitle(Title);
                _markerOptions.SetPosition(pos);

                _markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmapRes));
                map_install.AddMarker(_markerOptions);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Decodes the drawable through the application context and returns a new bitmap scaled
        /// without filtering.
        /// </summary>
        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, ic_id);
            Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);

            return resizedBitmap;
        }

        /// <summary>
        /// The adapter gets the raw JSON string, not the parsed list. The click handler indexes
        /// the adapter's shown list by adapter position.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // Clears child attach-state listeners left from an earlier setup before a new
                // click listener is attached.
                recyclerView.ClearOnChildAttachStateChangeListeners();
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));


                // A new adapter on every load, also stored in the static field that the search box
                // filters.
                _adapter = new Fragments.InstallRecyclerViewAdapter(recyclerView.Context, install_json_main, this.Resources, recyclerView);
                recyclerView.SetAdapter(_adapter);


                recyclerView.SetItemClickListener((rv, position, view) =>
                {

                    Intent _Install_Detial = new Intent(view.Context, typeof(DialogFragments.PageInstallDetail));
                    _Install_Detial.PutExtra("RequestNo", _adapter._items[position].RequestNo);
                    // Coordinates are passed as strings, together with the request number of the
                    // tapped row.
                    _Install_Detial.PutExtra("device_current_lat", device_current_location.Latitude.ToString());
                    _Install_Detial.PutExtra("device_current_lng", device_current_location.Longitude.ToString());

                    this.StartActivity(_Install_Detial);
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }


        }

        /// <summary>
        /// A minimum time and distance of 0 ask for every update. Registration happens only when a
        /// provider was found, and OnPause removes it.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (locationProvider != null)
            {
                myLocationManager2.RequestLocationUpdates(locationProvider, 0, 0, this);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            myLocationManager2.RemoveUpdates(this);
        }

        /// <summary>
        /// Inflates the search menu. Each text change filters the current adapter, if there is one.
        /// Submitting only shows a toast and marks the event handled.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.searchMenu, menu);

                _searchView = menu.FindItem(Resource.Id.action_search).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();

                // The keyboard shows a Done action.
                _searchView.ImeOptions = (int)ImeAction.Done;

                var searchManager = (SearchManager)GetSystemService(Context.SearchService);

                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));

                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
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

        /// <summary>
        /// The Up button asks for confirmation before closing the screen; other items go to the
        /// base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    AndroidX.AppCompat.App.AlertDialog.Builder _alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    _alert.SetTitle("กลับเมนูหลัก");
                    _alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                    _alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                        Finish();
                    });

                    _alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                    });

                    Dialog _dialog = _alert.Create();
                    _dialog.Show();

                    return true;
                }
                else
                {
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
        /// The base method is not called, so Back only shows the confirmation and the screen closes
        /// only on "yes".
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder _alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            _alert.SetTitle("กลับเมนูหลัก");
            _alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
            _alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                Finish();
            });

            _alert.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });

            Dialog _dialog = _alert.Create();
            _dialog.Show();
        }

        /// <summary>
        /// Takes the line number of the exception's top frame, which is 0 when no debug information
        /// is available, and sends a device error log with this page code. Failures inside the
        /// reporter are swallowed because it is called from catch blocks.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int _lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, _lineNumber).Execute();
            }
            catch (Exception)
            {

            }
        }

        #region "GMap"

        /// <summary>
        /// Returns false when the map already exists. Otherwise it requests the map from the
        /// MapFragment asynchronously and returns true, even when an error was reported.
        /// </summary>
        private bool FnSetUpGoogleMap()
        {
            try
            {
                if (map_install != null)
                {
                    return false;
                }

                MapFragment mapFrag = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map_install);
                OnMapReadyClass _onMapReadyClass = new OnMapReadyClass();
                // When ready, the callback stores the map, centres the camera on the stored
                // location at zoom 12 with no bearing or tilt, enables the my-location layer and
                // gestures, and hooks marker clicks.
                _onMapReadyClass.MapReadyAction += (GoogleMap googleMap) =>
                {
                    map_install = googleMap;
                    if (map_install != null)
                    {
                        map_install.MapType = GoogleMap.MapTypeNormal;
                    }

                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                    LatLng latLng = new LatLng(device_current_location.Latitude, device_current_location.Longitude);

                    if (device_current_location != null)
                    {
                        builder.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    }
                    else
                    {
                        builder.Target(latLng);
                    }

                    builder.Zoom(12);
                    builder.Bearing(0);
                    builder.Tilt(0);
                    CameraPosition cameraPosition = builder.Build();
                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);

                    map_install.MoveCamera(cameraUpdate);

                    map_install.MyLocationEnabled = true;
                    map_install.UiSettings.TiltGesturesEnabled = true;
                    map_install.UiSettings.RotateGesturesEnabled = true;
                    map_install.UiSettings.ScrollGesturesEnabled = true;

                    map_install.MarkerClick += Map_install_MarkerClick;

                };

                mapFrag.GetMapAsync(_onMapReadyClass);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            return true;
        }

        /// <summary>
        /// Opens the detail screen for the marker's title, which FnMarkInstallOnMap set to the
        /// request number.
        /// </summary>
        private void Map_install_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            try
            {
                Intent _Install_Detial = new Intent(this, typeof(DialogFragments.PageInstallDetail));
                _Install_Detial.PutExtra("RequestNo", e.Marker.Title);
                _Install_Detial.PutExtra("device_current_lat", device_current_location.Latitude.ToString());
                _Install_Detial.PutExtra("device_current_lng", device_current_location.Longitude.ToString());
                this.StartActivity(_Install_Detial);


            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        #endregion

        #region "GPS"
        /// <summary>
        /// Later refreshes and the detail screens use the newest fix; the pages already built keep
        /// the coordinates they were created with.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            this.device_current_location = location;
        }

        /// <summary>
        /// Offers a button that opens the location settings when a provider is switched off.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
            AndroidX.AppCompat.App.AlertDialog.Builder _alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            _alert.SetTitle("Warning");
            _alert.SetMessage("โทรศัพท์ของคุณปิดการระบุตำแหน่งไว้\nกรุณาเปิดการระบุตำแหน่งและกดปุ่ม Try again");
            _alert.SetPositiveButton("Enable", (sender1, e1) =>
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                intent.SetFlags(ActivityFlags.NewTask);
                this.StartActivity(intent);
            });

            _alert.Show();
        }

        public void OnProviderEnabled(string provider)
        {

        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        #endregion
    }
}
