/*
 * Shows installation jobs as markers on a Google map and opens a job's detail page when its marker
 * is tapped. The constructor saves a fallback position in the argument bundle. OnCreate reads that
 * position back, picks a location provider and takes its last known fix. OnCreateView requests the
 * map and then posts the position, employee number and device id to the job service. The response
 * handler adds one marker per job to map_install, which the map-ready callback sets, with an icon
 * chosen by the sign of DateDiff. Caught exceptions go to SendErrorException, which reports them
 * under pageCode.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using CyviMex.Helpers;
using CyviMex.Models;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;

namespace CyviMex.Fragments
{
    public class InstallMapFragment : AndroidX.Fragment.App.Fragment, ILocationListener
    {
        #region Properties
        /// <summary>
        /// Fallback map centre; it is also posted to the job service and passed as text to the
        /// detail page.
        /// </summary>
        public double device_current_lat { get; set; }
        public double device_current_lng { get; set; }
        /// <summary>
        /// Comes from the constructor, or from the activity's location service in OnCreate when the
        /// constructor was not given one.
        /// </summary>
        public Android.Locations.LocationManager InstallFragmentLocationManager { get; set; }
        #endregion Properties

        /// <summary>
        /// Null until the map-ready callback runs; once set, FnSetUpGoogleMap returns early and
        /// FnMarkInstallOnMap adds markers to it.
        /// </summary>
        private GoogleMap map_install;
        /// <summary>
        /// Last known fix read in OnCreate and replaced by OnLocationChanged; when not null it is
        /// preferred over the fallback lat/lng as the camera target.
        /// </summary>
        private Android.Locations.Location device_current_location;
        private string locationProvider;
        /// <summary>
        /// Jobs parsed from the most recent service response.
        /// </summary>
        private List<InstallItem> _myInstall_Marker_Item;

        #region Variables
        /// <summary>
        /// Page code attached to every error report sent by SendErrorException.
        /// </summary>
        string pageCode = "M104-202";
        /// <summary>
        /// Loading overlay shown by load_install_Data and hidden at the end of the response
        /// handler.
        /// </summary>
        newMyloading progressDialog = new newMyloading();
        #endregion  Variables

        #region Constructor

        /// <summary>
        /// Used when Android recreates the fragment; the position then comes only from Arguments,
        /// and the location manager from OnCreate.
        /// </summary>
        public InstallMapFragment()
        {
        }

        /// <summary>
        /// lat/lng are the fallback map centre and are also sent to the job service; a null
        /// location manager is replaced in OnCreate by the activity's.
        /// </summary>
        public InstallMapFragment(double lat, double lng, Android.Locations.LocationManager InstallLocationManager)
        {
            this.device_current_lat = lat;
            this.device_current_lng = lng;
            this.InstallFragmentLocationManager = InstallLocationManager;
            // Keeping lat/lng in Arguments lets OnCreate restore them after recreation through the
            // parameterless constructor, where the fields would otherwise start at 0.
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);
        }
        #endregion Constructor

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // When Arguments is null the ?? keeps the field, and when the key is absent GetDouble
            // returns the field itself, so either way the current value survives.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
            InstallFragmentLocationManager = InstallFragmentLocationManager ?? (Android.Locations.LocationManager)Activity.GetSystemService(Context.LocationService);

            try
            {
                locationProvider = InstallFragmentLocationManager.GetBestProvider(new Criteria(), false);

                Criteria criteriaForLocationService = new Criteria
                {
                    Accuracy = Accuracy.Coarse,
                    PowerRequirement = Power.NoRequirement
                };
                // enabledOnly is true, so this returns null when no enabled provider meets the
                // coarse-accuracy, any-power criteria.
                locationProvider = InstallFragmentLocationManager.GetBestProvider(criteriaForLocationService, true);

                if(locationProvider == null)
                {
                    // Falls back to the network provider name when no enabled provider was found.
                    locationProvider = "network";
                }

                // GetLastKnownLocation can return null, in which case the camera uses the fallback
                // lat/lng; any exception here is reported and also leaves device_current_location
                // null.
                device_current_location = InstallFragmentLocationManager.GetLastKnownLocation(locationProvider);

            }
            catch (Exception ex)
            {
                // Error Logs
                SendErrorException(ex);
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.InstallMap_Fragment, container, false);
            // The map is requested before the request starts, so the map callback has set
            // map_install when the response arrives and the markers are placed.
            FnSetUpGoogleMap();
            // Posts the fallback coordinates, not the last known fix, formatted with
            // double.ToString.
            load_install_Data(device_current_lat.ToString(), device_current_lng.ToString());

            return view;
        }

        private void load_install_Data(string _lat, string _lng)
        {
            // Shows the loading overlay, then posts a form to getInstallListItem.php without
            // blocking; Client_UploadValuesCompleted handles the reply.
            try
            {
                progressDialog.showProgress(Activity, "Loading...", false);
                WebClient webClient = new WebClient();

                Uri uri = new Uri(GlobalVariable.ServicePath + "getInstallListItem.php");
                // The form fields are lat, lng, emp (the signed-in employee number) and uuid (the
                // device id from the DeviceInfo plugin).
                NameValueCollection parameters = new NameValueCollection
                {
                    { "lat", _lat },
                    { "lng", _lng},
                    { "emp", GlobalVariable.UserEmployeeNo },
                    {"uuid", CrossDeviceInfo.Current.Id}
                };
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += Client_UploadValuesCompleted;
            }
            catch (Exception ex)
            {
                // Error Logs
                SendErrorException(ex);
            }
        }

        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            // WebClient raises completion off the UI thread, so markers and toasts are run on the
            // activity's UI thread; if the fragment has no Activity nothing runs, hideProgress
            // included.
            this.Activity?.RunOnUiThread(() => {
                try 
                {
                    // e.Result throws when the request failed or was cancelled; the catch then
                    // shows a short toast and reports the error.
                    string res = Encoding.UTF8.GetString(e.Result);
                    _myInstall_Marker_Item = JsonConvert.DeserializeObject<List<InstallItem>>(res);
                    // The body must be a JSON array of InstallItem; an empty array shows a toast
                    // instead of markers.
                    if (_myInstall_Marker_Item.Count != 0)
                    {
                        int i = 0;
                        foreach(var installItem in _myInstall_Marker_Item)
                        {
                            // DateDiff selects the icon: 0 gives map_mark_default, 2 gives
                            // map_mark_future, and -1 gives map_mark_past.
                            int ic_datenow = Resource.Drawable.map_mark_default;
                            if (installItem.DateDiff == 0)
                            { 
                                ic_datenow = Resource.Drawable.map_mark_default; 
                            } 
                            else if (installItem.DateDiff > 0) 
                            { 
                                ic_datenow = Resource.Drawable.map_mark_future;
                            } 
                            else if (installItem.DateDiff < 0) 
                            { 
                                ic_datenow = Resource.Drawable.map_mark_past; 
                            }

                            i++;
                            // The RequestNo becomes the marker title, which
                            // Map_install_MarkerClick later sends on as the request number.
                            FnMarkInstallOnMap(installItem.RequestNo, new LatLng(installItem.Lat ,installItem.Lng), ic_datenow);

                        }
                    }
                    else
                    {
                        Toast.MakeText(Activity, "ไม่พบข้อมูลบนแผนที่", ToastLength.Short).Show();
                    }

                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    SendErrorException(ex);
                }
           
                // Placed after the try/catch, so the overlay is hidden on both success and
                // failure.
                progressDialog.hideProgress();
            });

        }
        private void FnMarkInstallOnMap(string title, LatLng pos, int resourceId)
        {
            try
            {
                // Every marker icon is scaled to 75 by 75 pixels before it is added.
                Bitmap icon = resizeMapIcons(75, 75, resourceId);

                var marker = new MarkerOptions();
                marker.SetTitle(title);
                marker.SetPosition(pos);
                marker.SetIcon(BitmapDescriptorFactory.FromBitmap(icon));
                this.map_install.AddMarker(marker);
            }
            catch (Exception ex)
            {
                // Error Logs
                SendErrorException(ex);
            }
        }
        private bool FnSetUpGoogleMap()
        {
            // Returns false when the map is already set, and true otherwise, even when setup threw
            // and was reported.
            try
            {
                if (map_install != null)
                {
                    return false;
                }


                // The map fragment is looked up in the activity's framework FragmentManager, not
                // this fragment's child manager; if the cast fails, GetMapAsync throws and the
                // exception is reported.
                MapFragment map_fragment = Activity.FragmentManager.FindFragmentById(Resource.Id.map_install) as MapFragment;

                // Onmap Ready Event
                OnMapReadyClass onMapReadyClass = new OnMapReadyClass();
                // Runs once the map is ready: stores the map, centres the camera, enables the
                // my-location layer and gestures, and hooks marker taps.
                onMapReadyClass.MapReadyAction += delegate (GoogleMap googleMap)
                {
                    map_install = googleMap;
                    if (map_install != null)
                    {
                        map_install.MapType = GoogleMap.MapTypeNormal;
                    }

                    // Base on Gps Location      //default Center map on
                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                    LatLng default_location = new LatLng(this.device_current_lat, this.device_current_lng);
                    // For example, with a last fix at 13.7, 100.5 the camera starts there; with no
                    // fix it starts at the constructor's lat/lng.
                    if (device_current_location != null)
                    {
                        builder.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    }
                    else
                    {
                        builder.Target(default_location);
                    }
                    // Zoom 12 with bearing 0 and tilt 0 gives a flat, north-up city-level view.
                    builder.Zoom(12);
                    builder.Bearing(0);
                    builder.Tilt(0);
                    CameraPosition cameraPosition = builder.Build();
                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
                    map_install.MoveCamera(cameraUpdate);

                    //Setting
                    map_install.MyLocationEnabled = true;
                    map_install.UiSettings.TiltGesturesEnabled = true;           //Drag Drop Tilt //  Turn On
                    map_install.UiSettings.RotateGesturesEnabled = true;         //Rotate Turn On
                    map_install.UiSettings.ScrollGesturesEnabled = true;         // Scroll Map Turn On


                    //Event Click
                    map_install.MarkerClick += Map_install_MarkerClick;
                };
                map_fragment.GetMapAsync(onMapReadyClass);
            }
            catch (Exception ex)
            {
                // Error Logs
                SendErrorException(ex);
            }
            return true;
        }

        /// <summary>
        /// Opens PageInstallDetail with the tapped marker's title as RequestNo and the fallback
        /// lat/lng as strings; if the host activity is not PageInstallation, the cast throws and
        /// the exception is reported.
        /// </summary>
        private void Map_install_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            try
            {
                // The page holds the same map and opens the tapped job itself.
                if (((PageInstallation)Activity).map_install != null) return;
                Intent StartTimeActivity = new Intent(Context, typeof(DialogFragments.PageInstallDetail));
                StartTimeActivity.PutExtra("RequestNo", e.Marker.Title);
                StartTimeActivity.PutExtra("device_current_lat", device_current_lat.ToString());
                StartTimeActivity.PutExtra("device_current_lng", device_current_lng.ToString());
                StartActivity(StartTimeActivity);
            }
            catch (Exception ex)
            {
                // Error Logs
                SendErrorException(ex);
            }

        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // Only stores the new fix; the camera is placed once in the map-ready callback, so
            // later fixes do not move it.
            device_current_location = location;
        }
        /// <summary>
        /// The remaining ILocationListener members have no work to do here.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
        }
        public void OnProviderEnabled(string provider)
        {
        }
        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        #region Funtion
        /// <summary>
        /// Reports the file line number of the exception's top stack frame; any failure while
        /// reporting is swallowed, so this never throws back into its caller.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                var line = st.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {


            }
        }

        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            // Decodes the drawable through the application's resources and scales it with
            // filtering turned off.
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, ic_id);
            return Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);
        }
        #endregion Funtion
    }
}
