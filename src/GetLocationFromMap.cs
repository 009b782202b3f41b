/*
 * Lets the user pick a map coordinate and hands it back to the calling activity as result extras.
 * OnCreate checks that a location provider is on, then sets the starting point from
 * GlobalVariable, replaces it with the last known device location, and replaces that with numeric
 * intent extras if both are given. It then asks the map fragment for its GoogleMap, which arrives
 * later. Dragging the marker, choosing the map-center menu item, or searching by coordinates each
 * update find_location_LatLng, which the confirm checkbox returns with Result.Ok. Location updates
 * are registered in OnResume and removed in OnPause, and exceptions in the handlers are passed to
 * SendErrorException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using AndroidX.AppCompat.App;
using Plugin.Connectivity;
using Android.Widget;
using AndroidWidget = Android.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views.InputMethods;
using AndroidX.CoordinatorLayout.Widget;
using Google.Android.Material.Snackbar;
using Java.Lang;
using System.Diagnostics;
using Android.Locations;
using System.Net;
using Android.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Google.Android.Material.BottomSheet;
using Android.Graphics;

namespace CyviMex
{
    /// <summary>
    /// Implements ILocationListener to receive its own provider updates, and IInfoWindowAdapter so
    /// marker info windows go through GetInfoWindow and GetInfoContents.
    /// </summary>
    [Activity(Label = "เลือกพิกัดจากแผนที่", Name = "CyviMex.GetLocationFromMap")]
    public class GetLocationFromMap : AndroidX.AppCompat.App.AppCompatActivity, ILocationListener, GoogleMap.IInfoWindowAdapter
    {
        /// <summary>
        /// Page code sent with every error report so the log shows which screen failed.
        /// </summary>
        private string pageCode = "M308";

        /// <summary>
        /// Shared progress indicator, hidden once the equipment-point response has been handled.
        /// </summary>
        Helpers.newMyloading my_progressDialogMain = Helpers.newMyloading.getInstance();

        /// <summary>
        /// Zero coordinates, used for the camera and marker when no device location is known, and
        /// as the target in FnUpdateCameraPosition.
        /// </summary>
        const double latitude = 0.0, longitude = 0.0;
        /// <summary>
        /// Null until the map-ready callback runs; FnSetUpGoogleMap uses it to avoid asking for the
        /// map twice.
        /// </summary>
        GoogleMap map;
        Geocoder geocoder;
        /// <summary>
        /// The chosen point, sent back on confirm; it is overwritten by the device location, intent
        /// extras, marker drags, the map-center action and the coordinate search.
        /// </summary>
        LatLng find_location_LatLng;

        /// <summary>
        /// Last known fix at start-up, then replaced by each OnLocationChanged update.
        /// </summary>
        Android.Locations.Location device_current_location;
        LocationManager myLocationManager;
        IList<Address> addressesCur;
        Android.Widget.TextView txtCurrentAddress;
        string locationProvider;

        string sendText = "";

        Android.Views.View layout_main;
        Android.Widget.CheckBox confirmLocation;
        /// <summary>
        /// Options of the last pick marker placed by FnMarkOnMap, kept so the long-click handler
        /// can change its position.
        /// </summary>
        MarkerOptions target_fide_marker;
        List<NetworkEQ> NetworkEQ_point;

        WebClient mClient;
        System.Uri mUrl;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.activity_main_getlocation);

                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.previous);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                LinearLayout layoutView_btn_BottomSheetBehavior = FindViewById<LinearLayout>(Resource.Id.bottom_sheet);
                var view_btn_BottomSheetBehavior = BottomSheetBehavior.From(layoutView_btn_BottomSheetBehavior);

                MainMenu.ThedeiceTracker.FunctionUsedName = "GetLocationFromMap";
                layout_main = FindViewById<AndroidX.CoordinatorLayout.Widget.CoordinatorLayout>(Resource.Id.coordinator_layout);
                view_btn_BottomSheetBehavior.PeekHeight = 300;
                view_btn_BottomSheetBehavior.Hideable = true;

                view_btn_BottomSheetBehavior.SetBottomSheetCallback(new MyBottomSheetCallBack());

                confirmLocation = (Android.Widget.CheckBox)FindViewById(Resource.Id.confirmLocation);
                confirmLocation.Click += ConfirmLocation_Click;
                txtCurrentAddress = FindViewById<Android.Widget.TextView>(Resource.Id.txtCurrentAddress);

                // Starting value only; the branches below replace it when a device fix or valid
                // extras exist.
                find_location_LatLng = new LatLng(GlobalVariable.firstLatitude, GlobalVariable.firstLongitude);
                geocoder = new Geocoder(this);
                Android.Locations.LocationManager locationManager = (Android.Locations.LocationManager)GetSystemService(Context.LocationService);

                bool gps_enabled = false;
                bool network_enabled = false;

                gps_enabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.GpsProvider);
                network_enabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.NetworkProvider);
                // With both GPS and network providers off, no location can be read, so a
                // non-cancelable dialog is shown and the provider setup below is skipped.
                if (!gps_enabled && !network_enabled)
                {
                    AlertDialog.Builder Net_Loc_builder = new AlertDialog.Builder(this);
                    Net_Loc_builder.SetTitle("Warning !!");
                    Net_Loc_builder.SetCancelable(false);
                    Net_Loc_builder.SetMessage("ไม่สามารถระบุตำแหน่งได้\nกรุณาเปิดการระบุตำแหน่ง");
                    Net_Loc_builder.SetPositiveButton("ตั้งค่า", delegate (object sender1, DialogClickEventArgs e1)
                    {
                        Intent myIntent = new Intent(Settings.ActionLocationSourceSettings);
                        myIntent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(myIntent);
                        // Runs right after starting the settings screen, so it shows the warning
                        // again if both providers are still off.
                        CheckNetworkAndLocation();
                    });
                    Net_Loc_builder.SetNegativeButton("ลองอีกครั้ง", delegate (object sender1, DialogClickEventArgs e1)
                    {
                        this.Finish();
                        // Restarts this screen with the same intent and extras so the checks run
                        // again from the start.
                        StartActivity(this.Intent);
                    });
                    Net_Loc_builder.Show();
                }
                else
                {
                    myLocationManager = (LocationManager)GetSystemService(Context.LocationService);
                    // This first lookup (no criteria, any provider) is replaced by the coarse,
                    // enabled-only lookup below.
                    locationProvider = myLocationManager.GetBestProvider(new Criteria(), false); ;

                    Criteria criteria = new Criteria();
                    criteria.Accuracy = Accuracy.Coarse;
                    criteria.PowerRequirement = Power.NoRequirement;

                    locationProvider = myLocationManager.GetBestProvider(criteria, true);

                    // GetBestProvider returns null when no enabled provider meets the criteria;
                    // the network provider is then used both here and later in OnResume.
                    if (locationProvider == null)
                    {
                        locationProvider = LocationManager.NetworkProvider;
                    }

                    device_current_location = myLocationManager.GetLastKnownLocation(locationProvider);

                    if (device_current_location == null)
                    {
                        // The snackbar stays until the user taps Refresh, which restarts the
                        // activity to try again.
                        Snackbar.Make(layout_main, "ไม่พบตำแหน่งปัจจุบัน", Snackbar.LengthIndefinite)
                        .SetAction("Refresh", (v) => {
                            this.Finish();
                            StartActivity(this.Intent);
                        }).Show();

                        device_current_location = myLocationManager.GetLastKnownLocation(locationProvider);
                    }
                    else
                    {
                        // Fills the address text from the reverse-geocoded device position and
                        // makes that position the starting choice.
                        Initialize_GetAddress_Location(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                        find_location_LatLng = new LatLng(device_current_location.Latitude, device_current_location.Longitude);
                    }
                }

                // The two extra keys differ in case and must be sent exactly as written here.
                string xtralat = Intent.GetStringExtra("xtraLat") ?? string.Empty;
                string xtralng = Intent.GetStringExtra("xtralng") ?? string.Empty;

                if (xtralat != string.Empty && xtralng != string.Empty)
                {
                    double xtralat_convert = 0;
                    double xtralng_convert = 0;
                    // Conversion uses the current culture; text that does not parse becomes 0 for
                    // both values, e.g. "13.75" with "abc" gives (0, 0).
                    try
                    {
                        xtralat_convert = System.Convert.ToDouble(xtralat);
                        xtralng_convert = System.Convert.ToDouble(xtralng);
                    }
                    catch
                    {
                        xtralat_convert = 0;
                        xtralng_convert = 0;
                    }

                    // A zero in either value counts as no coordinate, so a point on the equator or
                    // prime meridian passed in this way is ignored.
                    if (xtralat_convert != 0 && xtralng_convert != 0)
                    {
                        Initialize_GetAddress_Location(new LatLng(xtralat_convert, xtralng_convert));
                        find_location_LatLng = new LatLng(xtralat_convert, xtralng_convert);
                    }
                }

                // The map arrives later; if its callback has not run yet, map is still null and
                // the camera update below does nothing.
                FnSetUpGoogleMap();
                FnUpdateCameraPosition();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Handles the confirm checkbox: with a chosen point it asks for confirmation, otherwise it
        /// shows a toast asking the user to pick a point first.
        /// </summary>
        private void ConfirmLocation_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (find_location_LatLng != null)
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetMessage("ยืนยันตำแหน่งที่เลือก");
                    builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        Intent intent = new Intent();
                        // The caller reads the "lat" and "long" extras as text formatted with the
                        // current culture.
                        intent.PutExtra("lat", find_location_LatLng.Latitude.ToString());
                        intent.PutExtra("long", find_location_LatLng.Longitude.ToString());
                        SetResult(Result.Ok, intent);
                        this.Finish();
                    });
                    builder.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                        // Unchecks the box so a later tap raises the confirmation again.
                        confirmLocation.Checked = false;
                    });
                    builder.Create().Show();
                }
                else
                {
                    Android.Widget.Toast.MakeText(this, "ไม่พบพิกัดเป้าหมาย กรุณาเลือกพิกัดก่อน", Android.Widget.ToastLength.Short).Show();
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reports an exception with the line number of its first stack frame (0 when no line
        /// information exists) through SendMobileDeviceErrorLog. Errors during reporting are
        /// swallowed so the calling catch block never throws.
        /// </summary>
        private void SendErrorException(System.Exception ex)
        {
            try
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                int LineNumber = stackTrace.GetFrame(0).GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, LineNumber).Execute();
            }
            catch (System.Exception exs)
            {

            }
        }

        /// <summary>
        /// Checks connectivity and location providers again. If connected with both providers off
        /// it shows the location warning; if not connected it shows an internet warning; if
        /// connected with a provider on it does nothing.
        /// </summary>
        private void CheckNetworkAndLocation()
        {
            try
            {
                Android.Locations.LocationManager locationManager = (Android.Locations.LocationManager)GetSystemService(Context.LocationService);

                bool gps_enabled = false;
                bool network_enabled = false;

                gps_enabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.GpsProvider);
                network_enabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.NetworkProvider);

                if (CrossConnectivity.Current.IsConnected)
                {
                    if (!gps_enabled && !network_enabled)
                    {
                        AlertDialog.Builder Net_Loc_builder = new AlertDialog.Builder(this);
                        Net_Loc_builder.SetTitle("Warning !!");
                        Net_Loc_builder.SetCancelable(false);
                        Net_Loc_builder.SetMessage("ไม่สามารถระบุตำแหน่งได้\nกรุณาเปิดการระบุตำแหน่ง");
                        Net_Loc_builder.SetPositiveButton("ตั้งค่า", delegate (object sender1, DialogClickEventArgs e1)
                        {
                            Intent myIntent = new Intent(Settings.ActionLocationSourceSettings);
                            myIntent.SetFlags(ActivityFlags.NewTask);
                            StartActivity(myIntent);
                            CheckNetworkAndLocation();
                        }
                        );
                        Net_Loc_builder.SetNegativeButton("ลองอีกครั้ง", delegate (object sender1, DialogClickEventArgs e1)
                        {
                            this.Finish();
                            StartActivity(this.Intent);
                        }
                        );
                        Net_Loc_builder.Show();
                    }
                }
                else
                {
                    AlertDialog.Builder Net_Loc_builder = new AlertDialog.Builder(this);
                    Net_Loc_builder.SetTitle("Warning !!");
                    Net_Loc_builder.SetCancelable(false);
                    Net_Loc_builder.SetMessage("ไม่สามารถเชื่อมต่อบริการได้\nกรุณาเปิดการเชื่อมต่ออินเตอร์เน็ต");
                    Net_Loc_builder.SetPositiveButton("ตั้งค่า", delegate (object sender1, DialogClickEventArgs e1)
                    {
                        // Unlike the location dialog, this button opens network operator settings
                        // without checking again.
                        Intent myIntent = new Intent(Settings.ActionNetworkOperatorSettings);
                        myIntent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(myIntent);
                    }
                    );
                    Net_Loc_builder.SetNegativeButton("ลองอีกครั้ง", delegate (object sender1, DialogClickEventArgs e1)
                    {
                        this.Finish();
                        StartActivity(this.Intent);
                    }
                    );
                    Net_Loc_builder.Show();
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reverse-geocodes a point into one line of address parts plus its coordinates and puts it
        /// in txtCurrentAddress. It asks for at most one result, so the loop body runs at most once
        /// and always uses that first address.
        /// </summary>
        private void Initialize_GetAddress_Location(LatLng _pLocation)
        {
            try
            {
                addressesCur = null;
                addressesCur = geocoder.GetFromLocation(_pLocation.Latitude, _pLocation.Longitude, 1);

                if (addressesCur != null)
                {
                    for (int i = 0; i < addressesCur.Count; i++)
                    {
                        Address address = addressesCur.FirstOrDefault();
                        txtCurrentAddress.Text = address.FeatureName + " " + address.SubThoroughfare + " " + address.Thoroughfare +
                            " " + address.SubLocality + " " + address.Locality + " " + address.SubAdminArea +

                            " " + address.AdminArea +
                            "\nพิกัด : " + address.Latitude.ToString() + ", " + address.Longitude.ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Returns false without doing anything if the map is already set; otherwise asks for it
        /// asynchronously and returns true, even when an exception was reported.
        /// </summary>
        private bool FnSetUpGoogleMap()
        {
            try
            {
                if (map != null)
                {
                    return false;
                }

                MapFragment mapFrag = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map_fragment);

                var onMapReadyClass = new OnMapReadyClass();
                // Runs once the map is ready: it positions the camera at zoom 18 on the device
                // fix, or on (0, 0) if none, enables gestures and the my-location layer, and
                // places the draggable pick marker.
                onMapReadyClass.MapReadyAction += delegate (GoogleMap googleMap)
                {
                    map = googleMap;

                    if (map != null)
                    {
                        map.MapType = GoogleMap.MapTypeNormal;
                    }

                    CameraPosition.Builder cameraPosition = CameraPosition.InvokeBuilder();
                    LatLng empty_LatLng = new LatLng(latitude, longitude);
                    if (device_current_location != null)
                    {
                        cameraPosition.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    }
                    else
                    {
                        cameraPosition.Target(empty_LatLng);
                    }
                    cameraPosition.Zoom(18);
                    cameraPosition.Bearing(0);
                    cameraPosition.Tilt(0);
                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition.Build());
                    map.MoveCamera(cameraUpdate);
                    map.MyLocationEnabled = true;
                    map.UiSettings.TiltGesturesEnabled = true;
                    map.UiSettings.RotateGesturesEnabled = true;
                    map.UiSettings.ScrollGesturesEnabled = true;

                    if (device_current_location != null)
                    {
                        FnMarkOnMap("Location", new LatLng(device_current_location.Latitude, device_current_location.Longitude), Resource.Drawable.Drop64);
                    }
                    else
                    {
                        FnMarkOnMap("Location", new LatLng(latitude, longitude), Resource.Drawable.Drop64);
                    }
                    // A long press on an info window shares sendText through the system share
                    // sheet.
                    map.InfoWindowLongClick += (_s, _e) =>
                    {
                        Helpers.shareToOtherApp.shareText(this, sendText, "ข่ายสาย", "ข่ายสาย", "แชร์ไปยัง");
                    };

                    // Both adapter methods return null, so the map draws its default info window
                    // with the marker title and snippet.
                    map.SetInfoWindowAdapter(this);
                };
                mapFrag.GetMapAsync(onMapReadyClass);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return true;
        }

        /// <summary>
        /// Animates the camera to the constant coordinates at zoom 15; it does nothing while map is
        /// null.
        /// </summary>
        private void FnUpdateCameraPosition()
        {
            try
            {
                if (map != null)
                {
                    CameraPosition.Builder cameraPosition = CameraPosition.InvokeBuilder();
                    cameraPosition.Target(new LatLng(latitude, longitude));
                    cameraPosition.Zoom(15);
                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition.Build());
                    map.AnimateCamera(cameraUpdate);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Adds a draggable 96x96 pick marker at pos. Its title is the reverse-geocoded sub-admin
        /// area (null if none) and its snippet is the coordinates. It keeps the options in
        /// target_fide_marker and subscribes the drag-end and long-click handlers. The title
        /// argument is not used.
        /// </summary>
        private void FnMarkOnMap(string title, LatLng pos, int resourceId)
        {
            try
            {
                MarkerOptions markerOptions = new MarkerOptions();
                markerOptions.SetPosition(pos);
                Android.Graphics.Bitmap smallMarker = resizeMapIcons(96, 96, resourceId);
                markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(smallMarker));
                markerOptions.Draggable(true);
                markerOptions.SetTitle(Initialize_GetAddress_Location_fine(pos));
                markerOptions.SetSnippet("LatLng : " + pos.Latitude.ToString() + ", " + pos.Longitude.ToString());
                target_fide_marker = markerOptions;
                map.AddMarker(target_fide_marker);
                map.MarkerDragEnd += cur_location_MarkerDragEnd;
                map.MapLongClick += this.Map_MapLongClick;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Copies the long-pressed point into the kept MarkerOptions.
        /// </summary>
        private void Map_MapLongClick(object sender, GoogleMap.MapLongClickEventArgs e)
        {
            try
            {
                LatLng position_get = new LatLng(e.Point.Latitude, e.Point.Longitude);
                target_fide_marker.SetPosition(position_get);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// After a drag, updates the marker's title and snippet for its new position and stores
        /// that position as the chosen point. Hiding the info window first stops the old text from
        /// showing.
        /// </summary>
        private void cur_location_MarkerDragEnd(object sender, GoogleMap.MarkerDragEndEventArgs e)
        {
            try
            {
                LatLng position_get = e.Marker.Position;
                e.Marker.HideInfoWindow();
                e.Marker.Title = Initialize_GetAddress_Location_fine(position_get);
                e.Marker.Snippet = "LatLng : " + position_get.Latitude.ToString() + ", " + position_get.Longitude.ToString();
                find_location_LatLng = position_get;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Returns the sub-admin area of the first geocoded address for the point, or null when
        /// there is no address or geocoding fails.
        /// </summary>
        private string Initialize_GetAddress_Location_fine(LatLng _pLocation)
        {
            IList<Address> addressesCurLocal;
            string result = null;

            try
            {
                addressesCurLocal = geocoder.GetFromLocation(_pLocation.Latitude, _pLocation.Longitude, 1);

                if (addressesCurLocal != null)
                {
                    for (int i = 0; i < addressesCurLocal.Count; i++)
                    {
                        Address address = addressesCurLocal.FirstOrDefault();
                        result =
                            address.SubAdminArea;
                    }
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return result;
        }

        /// <summary>
        /// Places a fixed 65x65 equipment marker titled with the given text; unlike the pick marker
        /// it cannot be dragged.
        /// </summary>
        private void FnMarkNetworkEQOnMap(string title, LatLng pos, int resourceId)
        {
            try
            {
                Android.Graphics.Bitmap smallMarker = resizeMapIcons(65, 65, resourceId);
                MarkerOptions markerOptions = new MarkerOptions();
                markerOptions.SetTitle(title);
                markerOptions.SetPosition(pos);
                markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(smallMarker));

                map.AddMarker(markerOptions);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Parses the JSON list of equipment points from the upload response and adds one marker
        /// per point, titled by its index. The work runs on the UI thread because it touches the
        /// map and toasts. Reading e.Result throws if the upload failed; the catch reports this,
        /// and the progress indicator is hidden either way.
        /// </summary>
        void clientNetworkEQ_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string vr = Encoding.UTF8.GetString(e.Result);
                    NetworkEQ_point = JsonConvert.DeserializeObject<List<NetworkEQ>>(vr);


                    if (NetworkEQ_point.Count() != 0)
                    {
                        int i = 0;
                        foreach (var eq_point in NetworkEQ_point)
                        {
                            int _temp_image_resource = Resource.Drawable.GREEN;
                            // Percentage of pins in service, e.g. 45 of 50 gives 90. With PinAll
                            // 0, float division gives NaN (0/0) or Infinity, so every comparison
                            // below is false for NaN and true for Infinity.
                            float per = ((float)eq_point.PinInService / (float)eq_point.PinAll) * 100;

                            // Non-FTTX: above 90 is GREEN, above 59 BLUE, above 19 YELLOW,
                            // otherwise GREEN. So 90 exactly gives BLUE.
                            if (eq_point.IsFTTX == 0)
                            {
                                if (per > 90)
                                {
                                    _temp_image_resource = Resource.Drawable.GREEN;
                                }
                                else if (per > 59)
                                {
                                    _temp_image_resource = Resource.Drawable.BLUE;
                                }
                                else if (per > 19)
                                {
                                    _temp_image_resource = Resource.Drawable.YELLOW;
                                }
                                else
                                {
                                    _temp_image_resource = Resource.Drawable.GREEN;
                                }
                            }
                            else
                            {
                                // FTTX: 90 or more is FTTX_GREEN, above 59 FTTX_YELLOW, above 19
                                // FTTX_BLUE, otherwise plain FTTX. So 90 exactly gives FTTX_GREEN.
                                _temp_image_resource = Resource.Drawable.FTTX;
                                if (per >= 90)
                                {
                                    _temp_image_resource = Resource.Drawable.FTTX_GREEN;
                                }
                                else if (per > 59)
                                {
                                    _temp_image_resource = Resource.Drawable.FTTX_YELLOW;
                                }
                                else if (per > 19)
                                {
                                    _temp_image_resource = Resource.Drawable.FTTX_BLUE;
                                }
                                else
                                {
                                    _temp_image_resource = Resource.Drawable.FTTX;
                                }
                            }

                            this.FnMarkNetworkEQOnMap(i.ToString(), new LatLng(eq_point.Latitude, eq_point.Longitude), _temp_image_resource);
                            i++;
                        }

                    }
                    else
                    {
                        Toast.MakeText(this, "ไม่พบข้อมูลข่ายสาย", ToastLength.Short).Show();
                    }
                }
                catch (System.Exception ex)
                {
                    SendErrorException(ex);
                }

                my_progressDialogMain.hideProgress();
            });
        }

        /// <summary>
        /// Decodes a drawable from application resources and scales it to width by height without
        /// filtering; the source's aspect ratio is not kept.
        /// </summary>
        public Android.Graphics.Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            Android.Graphics.Bitmap imageBitmap = Android.Graphics.BitmapFactory.DecodeResource(Application.Context.Resources, ic_id);
            Android.Graphics.Bitmap resizedBitmap = Android.Graphics.Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);
            return resizedBitmap;
        }

        /// <summary>
        /// On Enter key-down it consumes the key and hides the keyboard; other keys stay unhandled
        /// so the EditText processes them.
        /// </summary>
        protected void onEditTextKeyPress(object sender, Android.Views.View.KeyEventArgs e)
        {
            try
            {
                if ((e.Event.Action == KeyEventActions.Down) && (e.KeyCode == Keycode.Enter))
                {
                    e.Handled = true;

                    DismissKeyboard();
                    EditText editText = (EditText)sender;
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
        /// Hides the soft keyboard using the focused view's window token; with no focused view it
        /// does nothing.
        /// </summary>
        private void DismissKeyboard()
        {
            try
            {
                View currentFocus = this.CurrentFocus;
                if (currentFocus != null)
                {
                    ((InputMethodManager)GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(currentFocus.WindowToken, HideSoftInputFlags.None);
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
                MenuInflater.Inflate(Resource.Menu.map_search_title, menu);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // Min time and min distance 0 ask for every update the provider produces while the
                // screen is in the foreground.
                myLocationManager.RequestLocationUpdates(locationProvider, 0, 0, this);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            try
            {
                // Stops the updates registered in OnResume so none are delivered while paused.
                myLocationManager.RemoveUpdates(this);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Only records the newest fix; it does not move the camera, the marker or the chosen
        /// point.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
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

        public void OnProviderDisabled(string provider) { }

        public void OnProviderEnabled(string provider) { }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras) { }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Resource.Id.action_search_location:
                        {
                            DialogNetworkFilter dialog = new DialogNetworkFilter();
                            FragmentTransaction transaction = FragmentManager.BeginTransaction();
                            dialog.OnCoordinateSearchComplete += dialog_OnSearch_Location;
                            dialog.Cancelable = false;
                            dialog.Show(transaction, "Search Location");
                        }
                        break;
                    case Resource.Id.action_current_location:
                        {
                            // Uses the center of the current camera view, not the device fix, as
                            // the new chosen point. Clear removes every marker, including
                            // equipment markers, before the single pick marker is added back.
                            LatLng current_point = map.CameraPosition.Target;
                            find_location_LatLng = current_point;
                            map.Clear();
                            FnMarkOnMap("Location", current_point, Resource.Drawable.Drop64);
                        }
                        break;
                    case Android.Resource.Id.Home:
                        {
                            var builder = new AlertDialog.Builder(this);
                            builder.SetTitle("กลับเมนูหลัก");
                            builder.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                            builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                            {
                                this.Finish();
                            });
                            builder.SetNegativeButton("ไม่", (senderAlert, args) => {
                            });
                            builder.Create().Show();
                        }
                        break;
                    default:
                        // Unhandled items go to the base class; handled ones, and ones whose
                        // handler threw, return true.
                        return base.OnOptionsItemSelected(item);
                }


                return true;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return true;
        }

        private void dialog_OnSearch_Location(object sender, DialogNetworkFilterEventArgs e)
        {
            try
            {
                string get_lat_txt = e.address_Lat_Text.Trim();
                string get_long_txt = e.address_Lng_Text.Trim();

                if (get_lat_txt != null && get_long_txt != null && get_lat_txt != "" && get_long_txt != "")
                {
                    LatLng customCoordinate = new LatLng(System.Convert.ToDouble(get_lat_txt), System.Convert.ToDouble(get_long_txt));
                    find_location_LatLng = customCoordinate;
                    if (map != null)
                    {
                        CameraPosition.Builder cameraPosition = CameraPosition.InvokeBuilder();
                        cameraPosition.Target(customCoordinate);
                        cameraPosition.Zoom(15);
                        CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition.Build());
                        map.AnimateCamera(cameraUpdate);
                    }
                    map.Clear();
                    FnMarkOnMap("Location", customCoordinate, Resource.Drawable.Drop64);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Replaces the default back action with a confirmation; the screen closes only when the
        /// user taps Yes.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("กลับเมนูหลัก");
                builder.SetMessage("คุณต้องการกลับสู่เมนูหลัก ใช่หรือไม่");
                builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });
                builder.SetNegativeButton("ไม่", (senderAlert, args) => {
                });
                builder.Create().Show();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public View GetInfoContents(Marker marker)
        {
            return null;
        }

        public View GetInfoWindow(Marker marker)
        {
            try
            {
                return null;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                return null;
            }
        }

        /// <summary>
        /// Bottom-sheet callback with empty overrides; the sheet's slide and state changes trigger
        /// nothing here.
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
