/*
 * Shows hospitals near the device as markers on a Google map. OnCreate restores the coordinates
 * from Arguments, takes a LocationManager from the activity when none was passed in, and reads a
 * last known location from a coarse provider. OnCreateView starts the asynchronous map setup and
 * the same POST to getHospitalListItem.php. Either one may finish first, so markers are added both
 * in the reply handler and in the map-ready callback, and FnMarkHospitalOnMap does nothing while
 * the map is unset. Tapping a marker builds an info window from the hospital whose id is the
 * marker title and remembers its phone number; a long click on that window opens the dialer with
 * it.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Android.Content;
using Android.Widget;
using Android.Locations;
using Android.Graphics;
using Android.App;
using Android.Runtime;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Acts as its own info window adapter; of the location listener methods, only
    /// OnLocationChanged does anything, storing the newest fix.
    /// </summary>
    public class HospitalMapFragment : AndroidX.Fragment.App.Fragment , ILocationListener, GoogleMap.IInfoWindowAdapter
    {
        /// <summary>
        /// Null until the map-ready callback runs; the callback also copies it into the static
        /// PageHospital.map_HospitalPage field.
        /// </summary>
        private GoogleMap map_HospitalPage;
        /// <summary>
        /// Last known location from OnCreate or the latest fix from OnLocationChanged; when set,
        /// the camera centres on it instead of the constructor coordinates.
        /// </summary>
        private Location device_current_location;
        private string locationProvider;
        /// <summary>
        /// Hospitals from the latest reply. GetInfoWindow looks up a marker's details here by
        /// hospital id.
        /// </summary>
        private List<HospitalItems> _Hospital_Marker_Item;
        public double device_current_lat { get; set; }
        public double device_current_lng { get; set; }

        public LocationManager hospitalFragmentLocationManager { get; set; }

        // Progress Dialog
        private newMyloading progressDialog = new newMyloading();
        // tel_selected 
        string tel_seleted = "";

        public HospitalMapFragment()
        {
        }

        /// <summary>
        /// Only the coordinates go into Arguments; the LocationManager is not in the bundle, so
        /// after recreation OnCreate takes it from the activity.
        /// </summary>
        public HospitalMapFragment(double lat,double lng,LocationManager hospitalLocationManager)
        {
            device_current_lat = lat;
            device_current_lng = lng;
            this.hospitalFragmentLocationManager = hospitalLocationManager;
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
            hospitalFragmentLocationManager = hospitalFragmentLocationManager ?? (LocationManager)Activity.GetSystemService(Context.LocationService);
            try
            {
                locationProvider = this.hospitalFragmentLocationManager.GetBestProvider(new Criteria(), false);
                //Set up criteria 
                Criteria criteria = new Criteria();
                // Coarse accuracy with no power requirement, and enabledOnly true in the call
                // below, so only an enabled provider meeting these criteria is returned, or null
                // if none is.
                criteria.Accuracy = Accuracy.Coarse;
                criteria.PowerRequirement = Power.NoRequirement;

                // Get the best available provider 
                locationProvider = this.hospitalFragmentLocationManager.GetBestProvider(criteria, true);
                if (locationProvider == null)
                {
                    // Falls back to the network provider name when no provider matched.
                    locationProvider = "network";
                }
                // Get current location
                device_current_location = this.hospitalFragmentLocationManager.GetLastKnownLocation(locationProvider);

            }
            catch (Exception ex)
            {
                SendErrorException(ex);




            }
        }
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_hospital_mapitem,
                         container, false);
            try
            {

                // The markers need map_HospitalPage, which is only set in the map-ready callback.
                // If the reply comes first, the markers are added once the map is ready.
                FnSetUpGoogleMap();
                // Both arguments are sent as the lat and lng form fields.
                load_hospital_Data(device_current_lat.ToString(), device_current_lng.ToString());

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return view;



        }
        /// <summary>
        /// Shows the progress dialog and posts the coordinates. Client_UploadValuesCompleted hides
        /// the dialog once the reply is handled, and the catch hides it when sending fails.
        /// </summary>
        private void load_hospital_Data(string _lat, string _lng)
        {
            try
            {
                progressDialog.showProgress(Activity,"Loading...",false);
                WebClient client = new WebClient();
                var uri = new System.Uri((GlobalVariable.ServicePath) + "getHospitalListItem.php");
                var myparameters = new System.Collections.Specialized.NameValueCollection();
                myparameters.Add("lat", _lat);
                myparameters.Add("lng", _lng);
                client.UploadValuesAsync(uri, myparameters);
                //// after successful method  
                client.UploadValuesCompleted += Client_UploadValuesCompleted;
            }
            catch (Exception ex)
            {
                progressDialog.hideProgress();
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Runs its work on the UI thread, and only while the fragment still has an Activity. It
        /// adds one marker per hospital, titled with its HospitalID so GetInfoWindow can find it
        /// again. If the map is not ready yet, those marker calls do nothing, and the map-ready
        /// callback adds the markers from _Hospital_Marker_Item instead.
        /// </summary>
        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            this.Activity?.RunOnUiThread(() =>
            {
                try
                {
                    // e.Result throws for a failed or cancelled request, which leads to the catch:
                    // the dialog closes, a toast shows and the error is reported.
                    string json = System.Text.Encoding.UTF8.GetString(e.Result);
                    _Hospital_Marker_Item = JsonConvert.DeserializeObject<List<HospitalItems>>(json);
                    if (_Hospital_Marker_Item.Count != 0)
                    {
                        foreach (var eachHospital in _Hospital_Marker_Item)
                        {
                            int marker_point = 0;
                            // Every hospital uses the same marker drawable.
                            marker_point = Resource.Drawable.icon_hospital_map;
                            FnMarkHospitalOnMap(eachHospital.HospitalID, new LatLng(eachHospital.Latitude, eachHospital.Longitude), marker_point);
                        }
                    }
                    else
                    {
                        Toast.MakeText(Activity, "ไม่พบข้อมูลบนแผนที่", ToastLength.Short).Show();
                    }

                    progressDialog.hideProgress();
                }
                catch (Exception ex)
                {
                    progressDialog.hideProgress();
                    Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Returns false without doing anything once the map is set. Otherwise it registers a ready
        /// callback and returns true, also after an exception has been reported. The callback
        /// stores the map, adds any markers already parsed, moves the camera, enables the map
        /// controls and the custom info windows, and publishes the map to PageHospital.
        /// </summary>
        bool FnSetUpGoogleMap()
        {
            try
            {
                if (map_HospitalPage != null)
                {
                    return false;
                }
                tel_seleted = "";
                // The map is looked up through the activity's framework FragmentManager; if no
                // MapFragment has this id, the call below throws and the catch reports it.
                var mapFragment = (MapFragment)Activity.FragmentManager.FindFragmentById(Resource.Id.map_hospital);
                OnMapReadyClass readyCallback = new OnMapReadyClass();
                readyCallback.MapReadyAction += (googleMap) =>
                {
                    map_HospitalPage = googleMap;
                    if (map_HospitalPage != null)
                    {
                        map_HospitalPage.MapType = GoogleMap.MapTypeNormal;
                        // Covers the case where the reply arrived before the map was ready.
                        if (_Hospital_Marker_Item != null)
                        {
                            foreach (var eachHospital in _Hospital_Marker_Item)
                            {
                                FnMarkHospitalOnMap(eachHospital.HospitalID, new LatLng(eachHospital.Latitude, eachHospital.Longitude), Resource.Drawable.icon_hospital_map);
                            }
                        }
                    }

                    CameraPosition.Builder ocameraPosition = CameraPosition.InvokeBuilder();
                    LatLng olatLnginit = new LatLng(device_current_lat, device_current_lng);
                    // Prefers a real location fix; for example, with no cached fix the camera
                    // centres on the latitude and longitude passed to the constructor.
                    if (device_current_location != null)
                    {
                        ocameraPosition.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    }
                    else
                    {
                        ocameraPosition.Target(olatLnginit);
                    }

                    // Zoom 12 with no rotation or tilt, applied at once with MoveCamera rather
                    // than animated.
                    ocameraPosition.Zoom(12);
                    ocameraPosition.Bearing(0);
                    ocameraPosition.Tilt(0);
                    CameraUpdate ocameraPositionUpdate = CameraUpdateFactory.NewCameraPosition(ocameraPosition.Build());

                    map_HospitalPage.MoveCamera(ocameraPositionUpdate);

                    map_HospitalPage.MyLocationEnabled = true;
                    map_HospitalPage.UiSettings.TiltGesturesEnabled = true;
                    map_HospitalPage.UiSettings.RotateGesturesEnabled = true;
                    map_HospitalPage.UiSettings.ScrollGesturesEnabled = true;
                    map_HospitalPage.SetInfoWindowAdapter(this);
                    map_HospitalPage.SetIndoorEnabled(true);
                    // Dials the number that GetInfoWindow stored when the window was built; while
                    // it is empty, a long click does nothing.
                    map_HospitalPage.InfoWindowLongClick += (s, e) =>
                    {
                        if (tel_seleted != "")
                        {
                            Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + tel_seleted);
                            Intent callIntent = new Intent(Intent.ActionDial, uri);
                            StartActivity(callIntent);
                        }


                    };


                    PageHospital.map_HospitalPage = map_HospitalPage;

                };
                mapFragment.GetMapAsync(readyCallback);





            }
            catch (Exception ex)
            {
                SendErrorException(ex);

            }
            return true;

        }
        /// <summary>
        /// Does nothing while the map is unset. Otherwise it adds a marker at the given position
        /// with a 72 by 72 icon and the given title, which is the hospital id string.
        /// </summary>
        void FnMarkHospitalOnMap(string title, LatLng mylatLng, int marker_point)
        {
            try
            {
                if (map_HospitalPage == null)
                {
                    return;
                }
                // The drawable is decoded and scaled again for every marker.
                Bitmap bitmapMarker = resizeMapIcons(72, 72, marker_point);

                var markerOptions1 = new MarkerOptions();
                markerOptions1.SetTitle(title);
                markerOptions1.SetPosition(mylatLng);
                markerOptions1.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmapMarker));

                map_HospitalPage.AddMarker(markerOptions1);

            }
            catch (Exception ex)
            {
                SendErrorException(ex);

            }

        }
        /// <summary>
        /// Same reporting as in the list fragment, under the page code "M303-1"; any failure while
        /// reporting is swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string pageName = "M303-1";
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageName, ex, line).Execute();

            }
            catch (Exception)
            {
            }
        }

        public void OnLocationChanged(Location location)
        {
            // Only stored; a later fix changes the camera centre only if it arrives before the
            // map-ready callback runs.
            device_current_location = location;
        }

        public void OnProviderDisabled(string provider)
        {

        }

        public void OnProviderEnabled(string provider)
        {

        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {

        }
        /// <summary>
        /// Decodes the drawable from the application resources and scales it without filtering to
        /// width by height pixels, for example 72 by 72.
        /// </summary>
        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {

            Bitmap imageBitmap = BitmapFactory.DecodeResource(Application.Context.Resources, ic_id);
            Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);
            return resizedBitmap;

        }

        public View GetInfoContents(Marker marker)
        {
            // When GetInfoWindow returns null, the map asks this method next, and null here too
            // means the default info window is used.
            return null;
        }

        /// <summary>
        /// Parses the marker title as an integer; a non-numeric title returns null, so the map
        /// falls back to the default window. Otherwise it takes the first hospital whose HospitalID
        /// equals that number as text, for example a title of "17" matches "17". It fills the info
        /// view and records that hospital's phone number for the long-click dial. Any exception is
        /// reported, and null is returned.
        /// </summary>
        public View GetInfoWindow(Marker marker)
        {
            try
            {
                if (Int32.TryParse(marker.Title, out int id))
                {
                    List<HospitalItems> _Hospital_Info_Item = new List<HospitalItems>();
                    _Hospital_Info_Item.AddRange(_Hospital_Marker_Item.Where(x => (x.HospitalID.Equals(id.ToString()))));

                    // Inflated with no parent, since the map draws the returned view itself.
                    View view = this.LayoutInflater.Inflate(Resource.Layout.fragment_hospital_mapitem_info, null);

                    view.FindViewById<TextView>(Resource.Id.txt_HospitalName).Text = _Hospital_Info_Item.FirstOrDefault().HospitalName.ToString();
                    view.FindViewById<TextView>(Resource.Id.txt_Province).Text = _Hospital_Info_Item.FirstOrDefault().Province.ToString();
                    view.FindViewById<TextView>(Resource.Id.txt_Potential).Text = _Hospital_Info_Item.FirstOrDefault().Potential.ToString();
                    view.FindViewById<TextView>(Resource.Id.txt_HospitalAddress).Text = _Hospital_Info_Item.FirstOrDefault().HospitalAddress.ToString();
                    // An empty remark or contact number is shown as "-".
                    view.FindViewById<TextView>(Resource.Id.txt_Remark).Text = _Hospital_Info_Item.FirstOrDefault().Remark.ToString() == "" ? "-" : _Hospital_Info_Item.FirstOrDefault().Remark.ToString();
                    view.FindViewById<TextView>(Resource.Id.txt_ContactNo).Text = _Hospital_Info_Item.FirstOrDefault().ContactNo.ToString() == "" ? "-" : _Hospital_Info_Item.FirstOrDefault().ContactNo.ToString();

                    // Stored even when empty, so a long click on a window with no number does
                    // nothing.
                    tel_seleted = _Hospital_Info_Item.FirstOrDefault().ContactNo.ToString();

                    return view;
                }
                return null;

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return null;
            }

        }
    }
}
