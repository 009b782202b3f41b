/*
 * Lets the user choose a point on a Google map and shows network equipment, seven.php results and
 * shops around it. OnCreate picks the starting point from the last known device location or from
 * lat/lng intent extras. FnSetUpGoogleMap then waits for the map asynchronously, drops a draggable
 * pin and may run a first search. find_location_LatLng is the shared point that dragging, the
 * filter dialog and the toolbar action update, and the submit button passes it with the isFTTX and
 * NetworkDistance filters to get_NetworkEQ_naer, which posts three requests whose handlers add
 * markers on the UI thread. Marker titles carry a type prefix that GetInfoWindow and
 * GetInfoContents split on to choose the info window, and equipment windows also draw a route from
 * the equipment to the pin.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Android.Widget;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using System.Net.Http;
using Android.Locations;
using Android.Views;
using Android.Graphics;
using Java.Util;
using Java.Lang;

using Android.Content;
using Com.Google.Maps.Android;
using CyviMex.Helpers;
using CyviMex.Models;
using System.Net.NetworkInformation;
using Plugin.Connectivity;
using AndroidX.CardView.Widget;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Data;
using AndroidX.Core.App;
using Google.Android.Material.BottomSheet;
using Google.Android.Material.FloatingActionButton;
using AndroidX.CoordinatorLayout.Widget;
using Android.Views.InputMethods;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Android.Net;
using Newtonsoft.Json;

namespace CyviMex
{
    [Activity(Label = "Network Viewer", Name = "CyviMex.NetworkViewer")]
    public class NetworkViewer : AndroidX.AppCompat.App.AppCompatActivity, ILocationListener, GoogleMap.IInfoWindowAdapter
    {
        /// <summary>
        /// Page code sent with every error report built in SendErrorException.
        /// </summary>
        string pageCode = "M206";
        /// <summary>
        /// Camera target used by FnUpdateCameraPosition; both values are compile-time constants.
        /// </summary>
        const double latitude = 0.0;
        const double longitude = 0.0;

        /// <summary>
        /// Toggles the map between satellite and normal display through
        /// ChkSatelliteMode_CheckedChange.
        /// </summary>
        CheckBox chkSatelliteMode;
        GoogleMap map;
        Geocoder geocoder;
        /// <summary>
        /// Point the next search is made around. It starts at the GlobalVariable first coordinates
        /// and is replaced by the device location, the intent extras, a marker drag, the filter
        /// dialog or the camera centre.
        /// </summary>
        LatLng find_location_LatLng;

        /// <summary>
        /// Latest device fix; OnLocationChanged keeps it current while the activity is resumed.
        /// Whether it is null decides if the map-ready callback runs a first search.
        /// </summary>
        Location device_current_location;
        /// <summary>
        /// Assigned only when at least one location provider is enabled in OnCreate; OnResume and
        /// OnPause use it to start and stop updates.
        /// </summary>
        LocationManager myLocationManager;
        /// <summary>
        /// Result of the last reverse geocoding done for txtCurrentAddress.
        /// </summary>
        IList<Address> addressesCur;
        TextView txtCurrentAddress;

        Button btnSubmitFideDP;

        RadioButton rad_adsl_vdsl, rad_fttx, rad_isfttx_all;
        RadioButton rad_Distance_300_m, rad_Distance_500_m, rad_Distance_700_m, rad_Distance_1_km;

        FloatingActionButton fabInfeasible;
        /// <summary>
        /// Provider name chosen in OnCreate and passed to RequestLocationUpdates.
        /// </summary>
        string locationProvider;

        View layout_main;

        /// <summary>
        /// Sent as the isfttx field of the equipment request; the three network radio buttons set
        /// "1", "0" or "all".
        /// </summary>
        string isFTTX = "1";

        /// <summary>
        /// Sent as the dist field of the equipment request; the distance radio buttons set 300,
        /// 500, 700 or 1000, and the initial value matches the 300 button.
        /// </summary>
        int NetworkDistance = 300;

        /// <summary>
        /// Options of the last pin placed by FnMarkOnMap. GetInfoWindow reads its position as the
        /// route destination, and a long press on the map changes that position.
        /// </summary>
        MarkerOptions target_fide_marker;

        /// <summary>
        /// Equipment list from the latest accepted equipment response; each SP marker's title
        /// carries its index into this list.
        /// </summary>
        List<NetworkEQ> NetworkEQ_point;
        /// <summary>
        /// Items from the latest seven.php response.
        /// </summary>
        List<SevenItems> Seven_point;

        /// <summary>
        /// Client of the most recent equipment request; the completion handler compares its sender
        /// with this field to drop responses from earlier searches.
        /// </summary>
        WebClient mClient;
        System.Uri mUrl;

        /// <summary>
        /// Items from the latest shopInArea.php response; their markers carry ShopCode, and details
        /// are fetched separately when a shop window opens.
        /// </summary>
        List<ShopPointArea> ShopPoint;

        /// <summary>
        /// Progress dialog shown while the equipment request or a shop detail download runs.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();

        /// <summary>
        /// Route line drawn by DrawTripOnMap, removed before a new one is drawn.
        /// </summary>
        Polyline mPolyline;
        /// <summary>
        /// Text of the last equipment info window, shared when the user long-presses an info
        /// window.
        /// </summary>
        string sendText = "";
        /// <summary>
        /// Wires the views and handlers, resolves the starting point and starts map setup. The
        /// order matters: find_location_LatLng must be settled before FnSetUpGoogleMap, because the
        /// map-ready callback reads it for the camera and the pin.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.activity_network_viewer);

                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.menu_icon);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                LinearLayout bottom_sheet = FindViewById<LinearLayout>(Resource.Id.persistence_bottom_sheet_searchPlace_main);
                BottomSheetBehavior bottomSheetBehavior = BottomSheetBehavior.From(bottom_sheet);

                // Records this screen's name on MainMenu.ThedeiceTracker.
                MainMenu.ThedeiceTracker.FunctionUsedName = "NetworkViewer";

                layout_main = FindViewById<CoordinatorLayout>(Resource.Id.persistence_layout_main);
                // When collapsed the sheet shows a 300 pixel strip, and it can also be swiped away
                // entirely.
                bottomSheetBehavior.PeekHeight = 300;
                bottomSheetBehavior.Hideable = true;

                bottomSheetBehavior.SetBottomSheetCallback(new MyBottomSheetCallBack());

                // This button only collapses the bottom sheet; the map's own my-location button is
                // enabled separately in the map-ready callback.
                FindViewById<FloatingActionButton>(Resource.Id.my_location).Click += delegate
                {
                    bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                };

                chkSatelliteMode = FindViewById<CheckBox>(Resource.Id.chkSatelliteMode);
                Typeface tf = ResourcesCompat.GetFont(this, Resource.Font.THSarabunNew);
                chkSatelliteMode.SetTypeface(tf, TypefaceStyle.Normal);

                // Default start point, kept when neither the device nor the intent supplies one.
                find_location_LatLng = new LatLng(GlobalVariable.firstLatitude, GlobalVariable.firstLongitude);
                geocoder = new Geocoder(this);

                chkSatelliteMode.CheckedChange += ChkSatelliteMode_CheckedChange;

                btnSubmitFideDP = FindViewById<Button>(Resource.Id.btnSubmitFideDP);
                rad_adsl_vdsl = FindViewById<RadioButton>(Resource.Id.rad_adsl_vdsl);
                rad_adsl_vdsl.Click += Rad_adsl_vdsl_Click;
                rad_fttx = FindViewById<RadioButton>(Resource.Id.rad_fttx);
                rad_fttx.Click += Rad_fttx_Click;
                rad_isfttx_all = FindViewById<RadioButton>(Resource.Id.rad_isfttx_all);
                rad_isfttx_all.Click += Rad_isfttx_all_Click;

                rad_Distance_300_m = FindViewById<RadioButton>(Resource.Id.rad_Distance_300_m);
                rad_Distance_300_m.Click += Rad_Distance_300_m_Click;
                rad_Distance_500_m = FindViewById<RadioButton>(Resource.Id.rad_Distance_500_m);
                rad_Distance_500_m.Click += Rad_Distance_500_m_Click;
                rad_Distance_700_m = FindViewById<RadioButton>(Resource.Id.rad_Distance_700_m);
                rad_Distance_700_m.Click += Rad_Distance_700_m_Click;
                rad_Distance_1_km = FindViewById<RadioButton>(Resource.Id.rad_Distance_1_km);
                rad_Distance_1_km.Click += Rad_Distance_1_km_Click;

                btnSubmitFideDP.Click += BtnSubmitFideDP_Click;
                txtCurrentAddress = FindViewById<TextView>(Resource.Id.txtCurrentAddress);

                // Providers are checked first; with both GPS and network off, the user is asked to
                // open settings and no location manager is kept, so no device fix is read.
                LocationManager lm = (LocationManager)GetSystemService(Context.LocationService);

                bool gpsEnabled = false;
                bool networkEnabled = false;
                gpsEnabled = lm.IsProviderEnabled(LocationManager.GpsProvider);
                networkEnabled = lm.IsProviderEnabled(LocationManager.NetworkProvider);

                if (!gpsEnabled && !networkEnabled) // Sim can't locate
                {
                    AndroidX.AppCompat.App.AlertDialog.Builder simsettingAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    simsettingAlert.SetTitle("Warning !!");
                    simsettingAlert.SetCancelable(false);
                    simsettingAlert.SetMessage("ไม่สามารถระบุตำแหน่งได้\nกรุณาเปิดการระบุตำแหน่ง");
                    // Opens the system location settings, then runs CheckNetworkAndLocation, which
                    // shows the warning again if both providers are still off at that moment.
                    simsettingAlert.SetPositiveButton("ตั้งค่า", (senderAlert, e1) =>
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);

                        CheckNetworkAndLocation();
                    });

                    // Restarts the activity with the same intent, so the provider check and any
                    // coordinate extras are evaluated again.
                    simsettingAlert.SetNegativeButton("ลองอีกครั้ง", (senderAlert, e1) =>
                    {
                        Finish();
                        StartActivity(this.Intent);
                    });
                    simsettingAlert.Show();
                }
                else
                {

                    myLocationManager = (LocationManager)GetSystemService(Context.LocationService);

                    // The second GetBestProvider call, with coarse accuracy and enabled providers
                    // only, replaces the first result; when it finds none, the network provider is
                    // used by name.
                    locationProvider = myLocationManager.GetBestProvider(new Criteria(), false);
                    Criteria cirtiriaLoca = new Criteria();
                    cirtiriaLoca.Accuracy = Android.Locations.Accuracy.Coarse;
                    cirtiriaLoca.PowerRequirement = Power.NoRequirement;
                    locationProvider = myLocationManager.GetBestProvider(cirtiriaLoca, true);

                    if (locationProvider == null)
                    {
                        locationProvider = LocationManager.NetworkProvider;
                    }
                    // The last known fix can be null, for example when the provider has no cached
                    // location; then the pin stays at the start point and no automatic search
                    // runs.
                    device_current_location = myLocationManager.GetLastKnownLocation(locationProvider);

                    if (device_current_location == null)
                    {
                        device_current_location = myLocationManager.GetLastKnownLocation(locationProvider);
                    }
                    else
                    {
                        // With a cached fix, the address text is filled from it and it becomes the
                        // search point.
                        this.Initialize_GetAddress_Location(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                        find_location_LatLng = new LatLng(device_current_location.Latitude, device_current_location.Longitude);
                    }
                }

                // Coordinates passed in the intent override the device location. Both extras must
                // be present and non-empty, and text that double.Parse rejects leaves both values
                // at zero.
                string strLat = Intent.GetStringExtra("xtraLat") ?? string.Empty;
                string strlng = Intent.GetStringExtra("xtralng") ?? string.Empty;
                if ((strLat != string.Empty) && (strlng != string.Empty))
                {
                    double rlatitude = 0f, rlongitude = 0f;
                    try
                    {
                        rlatitude = double.Parse(strLat);
                        rlongitude = double.Parse(strlng);
                    }
                    catch
                    {
                        rlatitude = 0f;
                        rlongitude = 0f;
                    }
                    // Zero on either axis counts as missing, so such a point is ignored. Example:
                    // extras "13.7" and "100.5" parse and become the pin point, while "abc" with
                    // "100.5" falls back to 0 and 0 and changes nothing.
                    if (rlatitude != 0 && rlongitude != 0)
                    {
                        this.Initialize_GetAddress_Location(new LatLng(rlatitude, rlongitude));
                        find_location_LatLng = new LatLng(rlatitude, rlongitude);
                    }
                }

                // Map setup is asynchronous: this call only requests the map, and the markers and
                // first search happen in the ready callback.
                FnSetUpGoogleMap();

                // Runs right after the map request, so it moves the camera only if the map field
                // is already set.
                FnUpdateCameraPosition();
            }

            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reports an exception together with the file line of its top stack frame;
        /// GetFileLineNumber gives 0 when no line information is available. Any failure while
        /// reporting is swallowed, so calling this from a catch block never throws a second
        /// exception.
        /// </summary>
        private void SendErrorException(System.Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Re-checks the internet connection and the location providers, then shows a blocking
        /// dialog for the first problem found. No connection takes precedence; with a connection, a
        /// dialog appears only when GPS and network providers are both off.
        /// </summary>
        private void CheckNetworkAndLocation()
        {
            try
            {
                LocationManager lm = (LocationManager)GetSystemService(Context.LocationService);

                bool gpsEnabled = false;
                bool networkEnabled = false;
                gpsEnabled = lm.IsProviderEnabled(LocationManager.GpsProvider);
                networkEnabled = lm.IsProviderEnabled(LocationManager.NetworkProvider);


                if (CrossConnectivity.Current.IsConnected)
                {
                    if (!gpsEnabled && !networkEnabled)//device settings GPS and network disconnect
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder simsettingAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        simsettingAlert.SetTitle("Warning !!");
                        simsettingAlert.SetCancelable(false);
                        simsettingAlert.SetMessage("ไม่สามารถระบุตำแหน่งได้\nกรุณาเปิดการระบุตำแหน่ง");
                        simsettingAlert.SetPositiveButton("ตั้งค่า", (senderAlert, e1) =>
                        {
                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                            intent.SetFlags(ActivityFlags.NewTask);
                            StartActivity(intent);

                            CheckNetworkAndLocation();
                        });

                        simsettingAlert.SetNegativeButton("ลองอีกครั้ง", (senderAlert, e1) =>
                        {
                            Finish();
                            StartActivity(this.Intent);
                        });
                        simsettingAlert.Show();
                    }
                }
                else
                {
                    var alertNetWorkConn = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alertNetWorkConn.SetTitle("Warning !!");
                    alertNetWorkConn.SetCancelable(false);
                    alertNetWorkConn.SetMessage("ไม่สามารถเชื่อมต่อบริการได้\nกรุณาเปิดการเชื่อมต่ออินเตอร์เน็ต");
                    alertNetWorkConn.SetPositiveButton("ตั้งค่า", (senderAlert, e1) =>
                    {
                        // The no-connection dialog opens the network operator settings and does
                        // not check again afterwards.
                        Intent intent = new Intent(Android.Provider.Settings.ActionNetworkOperatorSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    });
                    alertNetWorkConn.SetNegativeButton("ลองอีกครั้ง", (senderAlert, e1) =>
                    {
                        Finish();
                        StartActivity(this.Intent);
                    });
                    alertNetWorkConn.Show();
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Switches between satellite and normal map types. Before the map is ready the map field
        /// is null, and the resulting exception is reported instead.
        /// </summary>
        private void ChkSatelliteMode_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {
                    map.MapType = GoogleMap.MapTypeSatellite;
                }
                else
                {
                    map.MapType = GoogleMap.MapTypeNormal;
                }

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// The filter radio handlers only store a value; nothing is searched until the submit
        /// button is pressed.
        /// </summary>
        private void Rad_isfttx_all_Click(object sender, EventArgs e)
        {
            try
            {
                isFTTX = "all";
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Rad_Distance_1_km_Click(object sender, EventArgs e)
        {
            try
            {
                NetworkDistance = 1000;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Rad_Distance_700_m_Click(object sender, EventArgs e)
        {
            try
            {
                NetworkDistance = 700;

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Rad_Distance_500_m_Click(object sender, EventArgs e)
        {
            try
            {
                NetworkDistance = 500;

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Rad_Distance_300_m_Click(object sender, EventArgs e)
        {
            try
            {
                NetworkDistance = 300;

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Rad_fttx_Click(object sender, EventArgs e)
        {
            try
            {
                isFTTX = "1";

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Rad_adsl_vdsl_Click(object sender, EventArgs e)
        {
            try
            {
                isFTTX = "0";

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Runs a search at the current pin point with the selected filters. map.Clear removes
        /// every marker and the route line, so the previous results are replaced by a fresh pin
        /// before the new requests start.
        /// </summary>
        private void BtnSubmitFideDP_Click(object sender, EventArgs e)
        {
            try
            {
                LatLng find_location = find_location_LatLng;
                map.Clear();
                this.FnMarkOnMap("Location", find_location, Resource.Drawable.pin_mobile);
                this.get_NetworkEQ_naer(find_location, this.isFTTX, NetworkDistance);

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reverse-geocodes the point into txtCurrentAddress. Only one result is requested, so the
        /// loop writes the address of that single entry; when nothing is found the text keeps its
        /// previous value, and geocoder failures are reported without changing it.
        /// </summary>
        private void Initialize_GetAddress_Location(LatLng _pLocation)
        {
            try
            {
                addressesCur = geocoder.GetFromLocation(_pLocation.Latitude, _pLocation.Longitude, 1);
                if (addressesCur != null)
                {
                    for (int i = 0; i < addressesCur.Count; i++)
                    {
                        Address Address_CurMark = addressesCur.FirstOrDefault();

                        // Address parts are joined with spaces, so a null part leaves only its
                        // separator; a second line holds the coordinates.
                        this.txtCurrentAddress.Text = Address_CurMark.FeatureName + " " + Address_CurMark.SubThoroughfare + " " + Address_CurMark.Thoroughfare + " " + Address_CurMark.SubLocality + " " + Address_CurMark.Locality + " " + Address_CurMark.SubAdminArea + " " + Address_CurMark.AdminArea + "\nพิกัด : " + Address_CurMark.Latitude.ToString() + ", " + Address_CurMark.Longitude.ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Requests the map once. It returns false without doing anything when the map is already
        /// set; otherwise it registers the ready callback and returns true, even when setup threw.
        /// </summary>
        private bool FnSetUpGoogleMap()
        {
            try
            {
                #region"Setup map control objects"

                if (map != null)
                {
                    return false;
                }
                // The map is looked up through the framework FragmentManager and cast to
                // MapFragment, so the layout's map fragment has to be of that type.
                MapFragment mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map);
                OnMapReadyClass OnMapReadyClass_Listener = new OnMapReadyClass();
                OnMapReadyClass_Listener.MapReadyAction += (GoogleMap googleMap) =>
                {
                    // Runs once the map is ready; from here on the map field is set and the other
                    // handlers can use it.
                    map = googleMap;
                    if (map != null)
                    {
                        map.MapType = GoogleMap.MapTypeNormal;
                    }

                    CameraPosition.Builder _CameraBuilder = CameraPosition.InvokeBuilder();

                    // The camera targets find_location_LatLng, which holds the device location,
                    // the point passed in through the intent, or the start point.
                    if (device_current_location != null)
                    {
                        if (find_location_LatLng != null)
                        {
                            _CameraBuilder.Target(new LatLng(find_location_LatLng.Latitude, find_location_LatLng.Longitude));
                        }
                        else
                        {
                            _CameraBuilder.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                        }
                    }
                    else
                    {
                        _CameraBuilder.Target(find_location_LatLng);
                    }

                    // Zoom 18 with zero bearing and tilt gives a close, north-up view of the start
                    // point.
                    _CameraBuilder.Zoom(18);
                    _CameraBuilder.Bearing(0);
                    _CameraBuilder.Tilt(0);

                    CameraUpdate _CameraUpdate = CameraUpdateFactory.NewCameraPosition(_CameraBuilder.Build());

                    map.MoveCamera(_CameraUpdate);

                    // Shows the map's location dot and button; the map requires location
                    // permission at run time for this.
                    map.MyLocationEnabled = true;

                    map.UiSettings.TiltGesturesEnabled = true;
                    map.UiSettings.RotateGesturesEnabled = true;
                    map.UiSettings.ScrollGesturesEnabled = true;

                    // The first search runs only when a device fix exists, and it always sends "1"
                    // and 500 rather than the current radio selections.
                    if (device_current_location != null)
                    {
                        if (find_location_LatLng != null)
                        {
                            this.FnMarkOnMap("Location", new LatLng(find_location_LatLng.Latitude, find_location_LatLng.Longitude), Resource.Drawable.pin_mobile);
                            this.get_NetworkEQ_naer(new LatLng(find_location_LatLng.Latitude, find_location_LatLng.Longitude), "1", 500);
                        }
                        else
                        {
                            this.FnMarkOnMap("Location", new LatLng(device_current_location.Latitude, device_current_location.Longitude), Resource.Drawable.pin_mobile);
                            this.get_NetworkEQ_naer(new LatLng(device_current_location.Latitude, device_current_location.Longitude), "1", 500);
                        }
                    }

                    else
                    {
                        // With no device location the pin is placed at find_location_LatLng and no
                        // search is made until the user submits.
                        this.FnMarkOnMap("Location", find_location_LatLng, Resource.Drawable.pin_mobile);
                    }

                    // A long press on any info window shares sendText, which holds the text of the
                    // last equipment window shown.
                    map.InfoWindowLongClick += (s, e) =>
                    {
                        Helpers.shareToOtherApp.shareText(this, sendText ,"ข่ายสาย", "ข่ายสาย", "แชร์ไปยัง");
                    };
                    // This activity supplies info windows through GetInfoWindow and
                    // GetInfoContents.
                    map.SetInfoWindowAdapter(this);
                };

                mapFragment.GetMapAsync(OnMapReadyClass_Listener);
                #endregion

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return true;
        }

        /// <summary>
        /// Animates to the latitude and longitude constants at zoom 15, and does so only when the
        /// map is already set.
        /// </summary>
        private void FnUpdateCameraPosition()
        {
            try
            {
                if (map != null)
                {
                    CameraPosition.Builder _CameraBuilder = CameraPosition.InvokeBuilder();
                    _CameraBuilder.Target(new LatLng(latitude, longitude));
                    _CameraBuilder.Zoom(15);

                    CameraUpdate _CameraUpdate = CameraUpdateFactory.NewCameraPosition(_CameraBuilder.Build());

                    this.map.AnimateCamera(_CameraUpdate);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Adds a fixed marker with a 48 by 48 icon. Its title has no "|" prefix, so
        /// GetInfoContents shows its title and snippet in the default layout.
        /// </summary>
        private void FnSevenMarkOnMap(string title, LatLng pos, int resourceId, string textSnippet)
        {
            try
            {
                Bitmap bitmap = resizeMapIcons(48, 48, resourceId);

                MarkerOptions _Marker1 = new MarkerOptions();
                _Marker1.SetTitle(title);
                _Marker1.SetPosition(pos);
                _Marker1.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));
                _Marker1.SetSnippet(textSnippet);

                Marker currentMarker = this.map.AddMarker(_Marker1);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Places the user's pin: a draggable 96 by 96 marker titled with the area name from
        /// Initialize_GetAddress_Location_fine, with the coordinates as snippet. The options are
        /// kept in target_fide_marker as the route destination, and the drag-end and long-press
        /// handlers are attached on each call.
        /// </summary>
        private void FnMarkOnMap(string title, LatLng pos, int resourceId)
        {
            try
            {
                MarkerOptions _Marker1 = new MarkerOptions();

                _Marker1.SetPosition(pos);

                Bitmap bitmap = resizeMapIcons(96, 96, resourceId);
                _Marker1.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));

                _Marker1.Draggable(true);
                _Marker1.SetTitle(this.Initialize_GetAddress_Location_fine(pos));
                _Marker1.SetSnippet("LatLng : " + pos.Latitude.ToString() + ", " + pos.Longitude.ToString());

                target_fide_marker = _Marker1;

                Marker currentMarker = this.map.AddMarker(target_fide_marker);

                map.MarkerDragEnd += cur_location_MarkerDragEnd;
                map.MapLongClick += Map_MapLongClick;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Moves the stored pin options to the pressed point, which changes the route destination
        /// used by GetInfoWindow; find_location_LatLng is left as it is.
        /// </summary>
        private void Map_MapLongClick(object sender, GoogleMap.MapLongClickEventArgs e)
        {
            try
            {
                LatLng latlng = new LatLng(e.Point.Latitude, e.Point.Longitude);
                target_fide_marker.SetPosition(latlng);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// After a drag, refreshes the pin's title and snippet for its new point and makes that
        /// point the next search point. The info window is hidden before the text changes.
        /// </summary>
        void cur_location_MarkerDragEnd(object sender, GoogleMap.MarkerDragEndEventArgs e)
        {
            try
            {
                LatLng _latLng = e.Marker.Position;
                e.Marker.HideInfoWindow();
                e.Marker.Title = this.Initialize_GetAddress_Location_fine(_latLng);
                e.Marker.Snippet = "LatLng : " + _latLng.Latitude.ToString() + ", " + _latLng.Longitude.ToString();
                find_location_LatLng = _latLng;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }


        }

        /// <summary>
        /// Returns the sub-admin area of the single reverse-geocoded result, or null when the
        /// geocoder returns nothing or throws.
        /// </summary>
        private string Initialize_GetAddress_Location_fine(LatLng _pLocation)
        {
            string txt = null;
            try
            {

                IList<Address> addresses;
                addresses = geocoder.GetFromLocation(_pLocation.Latitude, _pLocation.Longitude, 1);
                if (addresses != null)
                {
                    for (int i = 0; i < addresses.Count; i++)
                    {
                        Address Address_Mark = addresses.FirstOrDefault();
                        txt = Address_Mark.SubAdminArea;
                    }
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return txt;
        }

        /// <summary>
        /// Starts three independent POST requests around the point: equipment from
        /// getNetworkAvability.php with the filter and distance, and seven.php and shopInArea.php
        /// with coordinates only. Each response arrives in its own handler, in any order, and adds
        /// its markers. The progress dialog shown here is hidden only by the equipment handler.
        /// </summary>
        private void get_NetworkEQ_naer(LatLng LatLng_location_point, string isfttx, int dist)
        {
            try
            {
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                // mClient is replaced on every search so that the equipment handler can recognise
                // the latest request.
                mClient = new WebClient();
                mUrl = new System.Uri(GlobalVariable.ServicePath + "getNetworkAvability.php");

                NameValueCollection postData = new NameValueCollection();
                // Coordinates are formatted with the current culture's ToString.
                postData.Add("lat", LatLng_location_point.Latitude.ToString());
                postData.Add("lng", LatLng_location_point.Longitude.ToString());
                postData.Add("isfttx", isfttx);
                postData.Add("dist", dist.ToString());

                mClient.UploadValuesAsync(mUrl, postData);
                mClient.UploadValuesCompleted += clientNetworkEQ_UploadValuesCompleted;

                WebClient SevenClient = new WebClient();
                System.Uri Sevenurl = new System.Uri(GlobalVariable.ServicePath + "seven.php");

                NameValueCollection PostDataSeven = new NameValueCollection();
                PostDataSeven.Add("lat", LatLng_location_point.Latitude.ToString());
                PostDataSeven.Add("lng", LatLng_location_point.Longitude.ToString());

                SevenClient.UploadValuesAsync(Sevenurl, PostDataSeven);
                SevenClient.UploadValuesCompleted += SevenClient_UploadValuesCompleted;


                WebClient ShopClient = new WebClient();
                System.Uri Shopurl = new System.Uri(GlobalVariable.ServicePath + "shopInArea.php");

                NameValueCollection PostDataShop = new NameValueCollection();
                PostDataShop.Add("lat", LatLng_location_point.Latitude.ToString());
                PostDataShop.Add("lng", LatLng_location_point.Longitude.ToString());

                ShopClient.UploadValuesAsync(Shopurl, PostDataShop);
                ShopClient.UploadValuesCompleted += ShopClient_UploadValuesCompleted;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Adds a shop marker for each item, with an empty snippet. The title "SHOP|" plus ShopCode
        /// is what GetInfoContents splits to load the shop details. A failed request throws when
        /// e.Result is read, and the exception is reported.
        /// </summary>
        private void ShopClient_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            // Map changes are posted to the UI thread with RunOnUiThread.
            RunOnUiThread(() =>
            {
                try
                {
                    string json = System.Text.Encoding.UTF8.GetString(e.Result);

                    ShopPoint = JsonConvert.DeserializeObject<List<ShopPointArea>>(json);
                    if (ShopPoint.Count() != 0)
                    {
                        int resId = Resource.Drawable.shopicon;

                        foreach (ShopPointArea data in ShopPoint)
                        {
                            string text = "";
                            this.FnShopMarkOnMap("SHOP|" + data.ShopCode.ToString(), new LatLng((double)data.ShopLatitude, (double)data.ShopLongitude), resId, text);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    this.SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Shop markers use a 110 by 55 icon, wider than it is tall.
        /// </summary>
        private void FnShopMarkOnMap(string title, LatLng pos, int resourceId, string textSnippet)
        {
            try
            {
                Bitmap bitmap = resizeMapIcons(110, 55, resourceId);

                MarkerOptions _Marker1 = new MarkerOptions();
                _Marker1.SetTitle(title);
                _Marker1.SetPosition(pos);
                _Marker1.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));
                _Marker1.SetSnippet(textSnippet);

                Marker currentMarker = this.map.AddMarker(_Marker1);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Adds one marker per seven.php item, titled with its name and with address and distance
        /// in the snippet. Example: address "A" and distance 120 give "A", a new line, then the
        /// distance label followed by 120.
        /// </summary>
        private void SevenClient_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string json = System.Text.Encoding.UTF8.GetString(e.Result);

                    Seven_point = JsonConvert.DeserializeObject<List<SevenItems>>(json);
                    if (Seven_point.Count() != 0)
                    {
                        int resId = Resource.Drawable.sevenicon;

                        foreach (SevenItems data in Seven_point)
                        {
                            string text = data.address + "\nระยะทาง : " + data.distance;
                            this.FnSevenMarkOnMap(data.name.ToString(), new LatLng((double)data.lat, (double)data.lon), resId, text);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    this.SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Equipment markers use a 65 by 65 icon and no snippet, because GetInfoWindow builds their
        /// whole window.
        /// </summary>
        private void FnMarkNetworkEQOnMap(string title, LatLng pos, int resourceId)
        {
            try
            {
                Bitmap bitmap = resizeMapIcons(65, 65, resourceId);

                MarkerOptions _Marker1 = new MarkerOptions();
                _Marker1.SetTitle(title);
                _Marker1.SetPosition(pos);
                _Marker1.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));

                Marker currentMarker = this.map.AddMarker(_Marker1);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Turns the equipment response into markers coloured by pin usage, then hides the progress
        /// dialog; an empty list shows a short toast instead.
        /// </summary>
        private void clientNetworkEQ_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string json = System.Text.Encoding.UTF8.GetString(e.Result);

                    // Responses from any client other than the latest mClient are dropped. This
                    // return leaves the lambda before the progress dialog is hidden; the latest
                    // request's handler hides it.
                    if (sender != mClient)
                    {
                        return;
                    }
                    NetworkEQ_point = JsonConvert.DeserializeObject<List<NetworkEQ>>(json);
                    if (NetworkEQ_point.Count() != 0)
                    {
                        int resId = Resource.Drawable.adsl_0percent;

                        int i = 0;
                        foreach (NetworkEQ data in NetworkEQ_point)
                        {
                            resId = Resource.Drawable.adsl_0percent;
                            // Pin usage in percent, computed in float as PinInService over PinAll
                            // times 100. Example: 30 of 40 gives 75, which selects a 60to90 icon.
                            // With PinAll 0 the result is NaN when none are in service, failing
                            // every test and landing in the 0 icon, or infinity otherwise, landing
                            // in the top icon.
                            var percentPin = ((float)data.PinInService / (float)data.PinAll) * 100;
                            // IsFTTX 0 selects the ADSL icon set and any other value selects the
                            // FTTx set. Example: exactly 90 gives the ADSL 60to90 icon but the
                            // FTTx 90to100 icon.
                            if (data.IsFTTX == 0)
                            {
                                if (percentPin > 90) //90-100%
                                {
                                    resId = Resource.Drawable.adsl_90to100percent;
                                }
                                else if (percentPin > 59) //60-90%
                                {
                                    resId = Resource.Drawable.adsl_60to90percent;
                                }
                                else if (percentPin > 19) //20-60%
                                {
                                    resId = Resource.Drawable.adsl_20to60percent;
                                }
                                else //0-20%
                                {
                                    resId = Resource.Drawable.adsl_0percent;
                                }
                            }
                            else
                            {
                                resId = Resource.Drawable.fttx_0percent;
                                if (percentPin >= 90) //90-100%
                                {
                                    resId = Resource.Drawable.fttx_90to100percent;
                                }
                                else if (percentPin > 59) //60-90%
                                {
                                    resId = Resource.Drawable.fttx_60to90percent;
                                }
                                else if (percentPin > 19) //20-60%
                                {
                                    resId = Resource.Drawable.fttx_20to60percent;
                                }
                                else //0-20%
                                {
                                    resId = Resource.Drawable.fttx_0percent;
                                }
                            }

                            // The title "SP|" plus the list index lets GetInfoWindow find the item
                            // again in NetworkEQ_point.
                            this.FnMarkNetworkEQOnMap("SP|" + i.ToString(), new LatLng((double)data.Latitude, (double)data.Longitude), resId);
                            i++;
                        }
                    }
                    else
                    {
                        Toast text = Toast.MakeText(this, "ไม่พบข้อมูลข่ายสาย", ToastLength.Short);
                        text.Show();
                    }
                }
                catch (System.Exception ex)
                {
                    this.SendErrorException(ex);
                }

                // Runs after success, an empty result and a caught failure alike.
                my_progressDialogMain.hideProgress();

            });
        }

        /// <summary>
        /// Decodes a drawable through the application context and scales it to the given pixel size
        /// without filtering. Callers pass 96, 65 or 48 square, or 110 by 55.
        /// </summary>
        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, ic_id);
            Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);
            return resizedBitmap;
        }

        /// <summary>
        /// Key handler for an EditText. Enter on key-down is consumed and hides the keyboard, and
        /// other keys pass through; if the sender is not an EditText, the cast throws, which is
        /// reported with Handled set to false.
        /// </summary>
        protected void onEditTextKeyPress(object sender, View.KeyEventArgs e)
        {
            try
            {
                if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
                {
                    e.Handled = true;
                    DismissKeyboard();
                    var eText = (EditText)sender;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (System.Exception ex)
            {
                e.Handled = false;
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Hides the soft keyboard from the focused view's window; with no focused view nothing
        /// happens.
        /// </summary>
        private void DismissKeyboard()
        {
            try
            {
                View view = CurrentFocus;
                if (view != null)
                {
                    var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(view.WindowToken, 0);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Menu Inflation
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.activity_network_viewer, menu);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Starts updates with zero minimum time and distance, so every fix reaches
        /// OnLocationChanged. When no provider was enabled in OnCreate, myLocationManager is null
        /// and the exception is reported.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {

                myLocationManager.RequestLocationUpdates(locationProvider, 0, 0, this);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Stops the updates started in OnResume so the listener is not called while the activity
        /// is paused.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                myLocationManager.RemoveUpdates(this);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Only stores the fix; neither the pin nor the search point follows the device.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            try
            {
                device_current_location = location;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        /// <summary>
        /// Handles the filter dialog, the camera-centre action and the Home confirmation. Other
        /// items go to the base class, and an exception still returns true.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {

                    case Resource.Id.mapSearchPlace:
                        // The dialog reports coordinates through OnCoordinateSearchComplete,
                        // handled by dialog_OnSearch_Location, and with Cancelable false it is not
                        // dismissed by back or an outside tap.
                        DialogNetworkFilter search_place_dialog = new DialogNetworkFilter();
                        Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();

                        search_place_dialog.OnCoordinateSearchComplete += dialog_OnSearch_Location;
                        search_place_dialog.Cancelable = false;
                        search_place_dialog.Show(ft, "Search Location");

                        return true;

                    case Resource.Id.go_myLocation:
                        // Uses the camera centre as the new search point and pins it after
                        // clearing the map; no search runs until submit.
                        var cameraposition = map.CameraPosition;
                        var target = cameraposition.Target;
                        find_location_LatLng = target;

                        map.Clear();
                        this.FnMarkOnMap("Location", target, Resource.Drawable.pin_mobile);
                        return true;
                    case Android.Resource.Id.Home:
                        // Home asks for confirmation before finishing, the same as the back
                        // button.
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetTitle("กลับเมนูหลัก");
                        alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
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
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Moves the camera to the dialog's coordinates at zoom 15, replaces the map contents with
        /// a pin there and makes it the search point. Both texts must be non-empty after trimming;
        /// double.Parse throws on non-numeric text, which is reported and leaves everything
        /// unchanged.
        /// </summary>
        private void dialog_OnSearch_Location(object sender, DialogNetworkFilterEventArgs e)
        {
            try
            {
                string address_lat = e.address_Lat_Text.Trim();
                string address_lng = e.address_Lng_Text.Trim();

                if (address_lat != null && address_lng != null && address_lat != "" && address_lng != "")
                {
                    var location_point = new LatLng(double.Parse(address_lat), double.Parse(address_lng));
                    find_location_LatLng = location_point;

                    if (map != null)
                    {
                        CameraPosition.Builder _CameraBuilder = CameraPosition.InvokeBuilder();
                        _CameraBuilder.Target(location_point);
                        _CameraBuilder.Zoom(15);

                        CameraUpdate _CameraUpdate = CameraUpdateFactory.NewCameraPosition(_CameraBuilder.Build());

                        this.map.AnimateCamera(_CameraUpdate);
                    }
                    map.Clear();
                    this.FnMarkOnMap("Location", location_point, Resource.Drawable.pin_mobile);
                }
            }

            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// The base OnBackPressed is not called, so back finishes the activity only after the user
        /// confirms.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("กลับเมนูหลัก");
                alert.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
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
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// The map calls this for markers whose GetInfoWindow returned null, to fill the default
        /// frame. SP markers get the default content, SHOP markers with a code get the detail view
        /// from GetShopInfo, and any other marker, such as the pin or seven.php items, gets a bold
        /// title over a grey snippet.
        /// </summary>
        public View GetInfoContents(Marker marker)
        {
            try
            {
                // Titles are split on "|": "SP|3" gives type SP and id 3, while a title without
                // "|" yields one part and a null id.
                string[] mrTitle = marker.Title.Split("|");
                string markerType = mrTitle[0];
                string markerId = null;
                if (mrTitle.Length > 1)
                {
                    markerId = mrTitle[1];
                }

                if (markerType.Equals("SP")) // Network
                {
                    return null;
                }

                else if (markerType.Equals("SHOP"))
                {
                    // An empty code, from a blank ShopCode, returns null so the default content is
                    // used.
                    if (markerId != "")
                    {
                        return GetShopInfo(markerId);
                    }
                    return null;
                }

                Context context = this.ApplicationContext;
                LinearLayout info = new LinearLayout(context);
                info.Orientation = Orientation.Vertical;

                TextView title = new TextView(context);
                title.SetTextColor(Android.Graphics.Color.Black);
                title.Gravity = GravityFlags.Center;
                title.SetTypeface(null, TypefaceStyle.Bold);
                title.Text = marker.Title;

                TextView snippet = new TextView(context);
                snippet.SetTextColor(Android.Graphics.Color.Gray);
                snippet.Text = marker.Snippet;

                info.AddView(title);
                info.AddView(snippet);

                return info;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                return null;
            }
        }

        /// <summary>
        /// Downloads the shop details synchronously from shopDetail.php with the code in the query
        /// string, plus the image when ShopIMG is set, then fills the inflated layout. Blank
        /// address, hours, phone or location show "-". The info window cannot appear until both
        /// downloads finish.
        /// </summary>
        private View GetShopInfo(string shopCode)
        {
            try
            {
                // The layout is inflated without a parent because it becomes the info window
                // content.
                View shop_window = this.LayoutInflater.Inflate(Resource.Layout.WindowShopLayout, null);
                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                string url = GlobalVariable.ServicePath + "shopDetail.php?shopCode=" + shopCode;
                WebClient client = new WebClient();
                client.Headers["Content-type"] = "application/json";
                client.Encoding = System.Text.Encoding.UTF8;

                ShopItemDetail shopDetail = JsonConvert.DeserializeObject<ShopItemDetail>(client.DownloadString(url));
                if (shopDetail != null)
                {
                    if (shopDetail.ShopIMG != null && shopDetail.ShopIMG.Trim() != "")
                    {
                        Bitmap shopImage = GetImageBitmapFromUrl(shopDetail.ShopIMG.Trim());
                        shop_window.FindViewById<ImageView>(Resource.Id.imgShop).SetImageBitmap(shopImage);
                    }
                    shop_window.FindViewById<TextView>(Resource.Id.txtShopName).Text = shopDetail.ShopCode.Trim() + " " + shopDetail.ShopName.Trim();
                    shop_window.FindViewById<TextView>(Resource.Id.txtShopAddress).Text = shopDetail.ShopAddress == null || shopDetail.ShopAddress.Trim().Equals("") ? "-" : shopDetail.ShopAddress.Trim();
                    shop_window.FindViewById<TextView>(Resource.Id.txtShopTimeOpen).Text = shopDetail.timeOpen == null || shopDetail.timeOpen.Trim().Equals("") ? "-" : shopDetail.timeOpen.Trim();
                    shop_window.FindViewById<TextView>(Resource.Id.txtShopPhone).Text = shopDetail.ShopPhone == null || shopDetail.ShopPhone.Trim().Equals("") ? "-" : shopDetail.ShopPhone.Trim();
                    shop_window.FindViewById<TextView>(Resource.Id.txtShopLocation).Text = shopDetail.ShopLocation == null || shopDetail.ShopLocation.Trim().Equals("") ? "-" : shopDetail.ShopLocation.Trim();
                }

                my_progressDialogMain.hideProgress();
                return shop_window;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                my_progressDialogMain.hideProgress();
                return null;
            }
        }

        /// <summary>
        /// Downloads the bytes synchronously and decodes them; an empty body, or bytes
        /// BitmapFactory cannot decode, give null.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;
            using (WebClient webClient = new WebClient())
            {
                byte[] imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length != 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }

        /// <summary>
        /// Builds the full custom window for SP markers only. Every other marker gets null here, so
        /// the map falls back to GetInfoContents, and a missing or non-numeric id also yields null.
        /// </summary>
        public View GetInfoWindow(Marker marker)
        {
            try
            {
                string[] mrTitle = marker.Title.Split("|");
                string markerType = mrTitle[0];
                string markerId = null;
                if (mrTitle.Length > 1)
                {
                    markerId = mrTitle[1];
                }

                if (markerType.Equals("SP")) // Network
                {
                    int index;
                    if (int.TryParse(markerId, out index))
                    {
                        // The index has to fit the current NetworkEQ_point; submit clears the map
                        // before a new search, which keeps marker indexes and list in step.
                        string locationCode = NetworkEQ_point[index].LocationCode;
                        View info_window = this.LayoutInflater.Inflate(Resource.Layout.WindowLayout, null);

                        info_window.FindViewById<TextView>(Resource.Id.text_EQ).Text = NetworkEQ_point[index].LocationCode + " : " + NetworkEQ_point[index].EQDetail;

                        string networkType = "XDSL";
                        // IsFTTX 0 is labelled XDSL and any other value FTTx.
                        if (NetworkEQ_point[index].IsFTTX.ToString().Equals("0"))
                        {
                            networkType = "XDSL";
                        }
                        else
                        {
                            networkType = "FTTx";
                        }
                        info_window.FindViewById<TextView>(Resource.Id.text_card).Text = "[" + networkType + "] " + NetworkEQ_point[index].CardType;
                        info_window.FindViewById<TextView>(Resource.Id.text_spdp).Text = NetworkEQ_point[index].DP;

                        PieChart piechartPort = info_window.FindViewById<PieChart>(Resource.Id.piePort);
                        PieChart piechartPin = info_window.FindViewById<PieChart>(Resource.Id.piePin);

                        // Port chart
                        List<PieEntry> PortEntries = new List<PieEntry>();
                        // Two slices, free then in use, take the two colours in that order; the
                        // centre shows free over total with thousands separators, for example
                        // 1,200 / 1,536.
                        PortEntries.Add(new PieEntry((float)NetworkEQ_point[index].PortAvai, "ว่าง"));
                        PortEntries.Add(new PieEntry((float)NetworkEQ_point[index].PortInService, "ใช้"));

                        PieDataSet PortSet = new PieDataSet(PortEntries, "");
                        int[] piecolorsPort = new int[] { (int)Resources.GetColor(Resource.Color.colorGreenPie), (int)Resources.GetColor(Resource.Color.colorButton2) };
                        PortSet.SetColors(piecolorsPort);
                        PortSet.SetDrawValues(false);
                        PortSet.SetDrawIcons(false);
                        PortSet.SelectionShift = 5f;
                        PortSet.HighlightEnabled = true;
                        PortSet.YValuePosition = PieDataSet.ValuePosition.OutsideSlice;
                        PieData PortData = new PieData(PortSet);

                        piechartPort.Data = PortData;
                        piechartPort.CenterText = "ว่าง\n" + NetworkEQ_point[index].PortAvai.ToString("N0") + " / " + NetworkEQ_point[index].PortAll.ToString("N0");
                        piechartPort.SetCenterTextSize(9f);
                        piechartPort.SetCenterTextColor((int)Resources.GetColor(Resource.Color.colorWhite));
                        piechartPort.SetDrawCenterText(true);
                        piechartPort.SetHoleColor((int)Resources.GetColor(Resource.Color.windowBackground));
                        piechartPort.Legend.Enabled = false;
                        piechartPort.SetDrawSliceText(false);
                        piechartPort.Data.SetDrawValues(false);
                        piechartPort.Description.Enabled = false;
                        piechartPort.HoleRadius = 70f;
                        piechartPort.SetTransparentCircleColor((int)Resources.GetColor(Resource.Color.colorgray));
                        piechartPort.ViewPortHandler.SetMaximumScaleX(1f);
                        piechartPort.ViewPortHandler.SetMaximumScaleY(1f);
                        piechartPort.SetTouchEnabled(false);
                        piechartPort.SetPadding(0, 0, 0, 0);
                        // Touch and scaling are disabled, and the negative extra offsets enlarge
                        // the ring within its view.
                        piechartPort.SetExtraOffsets(-15f, -5f, -15f, -5f);
                        piechartPort.Invalidate();
                        piechartPort.SetNoDataText("");

                        // Pin chart
                        List<PieEntry> PinEntries = new List<PieEntry>();
                        // The pin chart repeats the port chart's setup with PinAvai and
                        // PinInService.
                        PinEntries.Add(new PieEntry((float)NetworkEQ_point[index].PinAvai, "ว่าง"));
                        PinEntries.Add(new PieEntry((float)NetworkEQ_point[index].PinInService, "ใช้"));

                        PieDataSet PinSet = new PieDataSet(PinEntries, "");
                        int[] piecolorsPin = new int[] { (int)Resources.GetColor(Resource.Color.colorGreenPie), (int)Resources.GetColor(Resource.Color.colorButton2) };
                        PinSet.SetColors(piecolorsPin);
                        PinSet.SetDrawValues(false);
                        PinSet.SetDrawIcons(false);
                        PinSet.SelectionShift = 5f;
                        PinSet.HighlightEnabled = true;
                        PinSet.YValuePosition = PieDataSet.ValuePosition.OutsideSlice;
                        PieData PinData = new PieData(PinSet);

                        piechartPin.Data = PinData;
                        piechartPin.CenterText = "ว่าง\n" + NetworkEQ_point[index].PinAvai.ToString("N0") + " / " + NetworkEQ_point[index].PinAll.ToString("N0");
                        piechartPin.SetCenterTextSize(9f);
                        piechartPin.SetCenterTextColor((int)Resources.GetColor(Resource.Color.colorWhite));
                        piechartPin.SetDrawCenterText(true);
                        piechartPin.SetHoleColor((int)Resources.GetColor(Resource.Color.windowBackground));
                        piechartPin.Legend.Enabled = false;
                        piechartPin.SetDrawSliceText(false);
                        piechartPin.Data.SetDrawValues(false);
                        piechartPin.Description.Enabled = false;
                        piechartPin.HoleRadius = 70f;
                        piechartPin.SetTransparentCircleColor((int)Resources.GetColor(Resource.Color.colorgray));
                        piechartPin.ViewPortHandler.SetMaximumScaleX(1f);
                        piechartPin.ViewPortHandler.SetMaximumScaleY(1f);
                        piechartPin.SetTouchEnabled(false);
                        piechartPin.SetPadding(0, 0, 0, 0);
                        piechartPin.SetExtraOffsets(-15f, -5f, -15f, -5f);
                        piechartPin.Invalidate();
                        piechartPin.SetNoDataText("");

                        // sendText is rebuilt each time an equipment window opens, so a long press
                        // shares the figures of the last one shown.
                        sendText = locationCode + " " + NetworkEQ_point[index].EQDetail + "\nCard: [" + networkType + "] " + NetworkEQ_point[index].CardType
                            + "\nPort ทั้งหมด: " + NetworkEQ_point[index].PortAll.ToString()
                            + "\nPort ที่ใช้งาน: " + NetworkEQ_point[index].PortInService.ToString() + "\nPort ว่าง: " + NetworkEQ_point[index].PortAvai.ToString()
                            + "\nSP/DP: " + NetworkEQ_point[index].DP + "\nPin ทั้งหมด: " + NetworkEQ_point[index].PinAll.ToString()
                            + "\nPin ที่ใช้งานอยู่: " + NetworkEQ_point[index].PinInService.ToString() + "\nPin ว่าง: " + NetworkEQ_point[index].PinAvai.ToString();

                        // Only one route line is kept: the previous one is removed before a new
                        // one is drawn.
                        if (mPolyline != null)
                        {
                            mPolyline.Remove();
                        }

                        // The route runs from the equipment marker to the stored pin position.
                        // DrawTripOnMap parses the returned string as directions JSON, and the
                        // summed distance it returns is shown with thousands separators.
                        string url = MapFunctionHelper.GetDirectionJsonAsync(marker.Position, target_fide_marker.Position);
                        int distance = DrawTripOnMap(url);

                        info_window.FindViewById<TextView>(Resource.Id.txt_Route).Text = distance.ToString("#,##0");
                        return info_window;
                    }
                    return null;
                }

                else if (markerType.Equals("SHOP"))
                {
                    return null;
                }

                return null;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                return null;
            }
        }

        /// <summary>
        /// Parses a directions response, sums the distance values of the first route's legs and
        /// draws that route's overview polyline as a 10-pixel teal geodesic line with square caps
        /// and round joints. Example: legs of 1200 and 350 give 1550, shown as 1,550. A response
        /// with no routes throws at routes[0], which is reported, and 0 is returned with nothing
        /// drawn.
        /// </summary>
        private int DrawTripOnMap(string json)
        {
            int TotalDistance = 0;
            try
            {

                DirectionParser direction_result = JsonConvert.DeserializeObject<DirectionParser>(json);
                string encoding_route = direction_result.routes[0].overview_polyline.points;

                foreach (Leg leg in direction_result.routes[0].legs)
                {
                    TotalDistance = TotalDistance + leg.distance.value;
                }

                // PolyUtil.Decode turns the encoded polyline string into points, which are copied
                // into a Java ArrayList for AddAll.
                IList<LatLng> decoding_route = PolyUtil.Decode(encoding_route);
                ArrayList route = new ArrayList();
                foreach (LatLng latLng in decoding_route)
                {
                    route.Add(latLng);
                }

                var polylineoption = new PolylineOptions()
                .AddAll(route)
                .InvokeWidth(10)
                .InvokeColor((int)Android.Graphics.Color.Teal)
                .InvokeStartCap(new SquareCap())
                .InvokeEndCap(new SquareCap())
                .InvokeJointType(JointType.Round)
                .Geodesic(true);

                this.mPolyline = map.AddPolyline(polylineoption);

                LatLng Origin_location = decoding_route[0];
                LatLng Destination_location = decoding_route[decoding_route.Count - 1];
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return TotalDistance;
        }

        /// <summary>
        /// Bottom sheet callback with empty handlers, so slides and state changes have no effect.
        /// </summary>
        public class MyBottomSheetCallBack : BottomSheetBehavior.BottomSheetCallback
        {
            public override void OnSlide(View bottomSheet, float slideOffset)
            {
            }

            public override void OnStateChanged(View bottomSheet, int newState)
            {
            }
        }

    }

}
