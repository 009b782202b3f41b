/*
 * Draws fault markers near a position on a map and opens the ticket detail dialog when a marker is
 * tapped. OnCreate restores the start coordinates from Arguments, picks a location provider and
 * reads a last-known fix. OnCreateView asks for the map asynchronously, then posts the coordinates
 * and employee number to the fault service. The reply handler picks an icon for each fault from
 * its IsFTTx, appoint and kpi values and adds it through FnMarkFaultOnMap. The map-ready callback
 * centres the camera and subscribes marker taps. Exceptions along the way are reported through
 * SendErrorException under one page code.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;
using CyviMex.Helpers;
using CyviMex.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.Widget;
using Newtonsoft.Json;
using Android.Views;
using static Android.Widget.AdapterView;
using CyviMex.DialogFragments;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace CyviMex.Fragments
{
    /// <summary>
    /// As an ILocationListener, only OnLocationChanged does anything, and all it does is replace
    /// device_current_location.
    /// </summary>
    public class TUFaultMapFragment : Fragment, ILocationListener
    {
        /// <summary>
        /// Stays null until the map-ready callback sets it. FnSetUpGoogleMap skips setup once it is
        /// set, and FnMarkFaultOnMap adds markers to it.
        /// </summary>
        private GoogleMap map_fault;
        /// <summary>
        /// Used only by the map-ready callback as the camera target. When null, the camera falls
        /// back to device_current_lat and device_current_lng.
        /// </summary>
        private Location device_current_location;
        private string locationProvider;
        /// <summary>
        /// The last deserialized marker list; it is replaced on each reply.
        /// </summary>
        private List<TUFaultMarker> _myFault_Marker_Item;
        /// <summary>
        /// Used both as request parameters and as the camera fallback. They default to 0 when
        /// neither the constructor nor Arguments supplies them.
        /// </summary>
        public double device_current_lat { get; set; }
        public double device_current_lng { get; set; }
        /// <summary>
        /// The constructor sets this but does not put it in Arguments. After re-creation it is
        /// null, and OnCreate fetches one from the activity.
        /// </summary>
        public LocationManager FaultFragmentLocationManager { get; set; }
        /// <summary>
        /// Shown when the request starts and hidden on every exit of the reply handler, and also
        /// when the request cannot be started.
        /// </summary>
        newMyloading progressDialog = new newMyloading();
        /// <summary>
        /// Needed for framework re-creation; the coordinates then come from Arguments.
        /// </summary>
        public TUFaultMapFragment()
        {
        }

        public TUFaultMapFragment(double lat, double lng, LocationManager FaultLocationManager)
        {
            device_current_lat = lat;
            device_current_lng = lng;
            FaultFragmentLocationManager = FaultLocationManager;
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Arguments values win when present; otherwise the constructor values, or 0, are kept.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
            FaultFragmentLocationManager = FaultFragmentLocationManager ?? (LocationManager)Activity.GetSystemService(Context.LocationService);
            try
            {

                // This result is overwritten at 462. The effective provider is the best enabled
                // one for coarse accuracy with no power requirement.
                locationProvider = FaultFragmentLocationManager.GetBestProvider(new Criteria(), false);
                Criteria c = new Criteria();
                c.Accuracy = Accuracy.Coarse;
                c.PowerRequirement = Power.NoRequirement;

                locationProvider = FaultFragmentLocationManager.GetBestProvider(c, true);

                // GetBestProvider with enabledOnly true returns null when no enabled provider
                // fits, so the network provider is used by name.
                if (locationProvider == null)
                {
                    locationProvider = LocationManager.NetworkProvider;
                }

                // May be null when the provider has no fix yet. It also throws without location
                // permission, and the catch logs the error and leaves the field null.
                device_current_location = FaultFragmentLocationManager.GetLastKnownLocation(locationProvider);
            }
            catch (Exception exp)
            {
                SendErrorException(exp);
            }

        }

        /// <summary>
        /// The map is asked for before the fault request starts, so its ready callback runs on the
        /// UI thread ahead of the upload callback and map_fault is set when markers are added.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.TU_FaultMapPage, container, false);
            try
            {
                // Map setup is requested first; the marker request then runs in parallel.
                FnSetUpGoogleMap();
                // The coordinates are sent as double.ToString() text, which follows the current
                // culture's number format.
                load_fault_Data(device_current_lat.ToString(), device_current_lng.ToString());

            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
            return view;
        }

        private void load_fault_Data(string _lat, string _lng)
        {
            try
            {
                progressDialog.showProgress(Activity, "Loading...", false);
                WebClient client = new WebClient();
                // The endpoint name is appended to GlobalVariable.ServicePath.
                System.Uri uri = new System.Uri(GlobalVariable.ServicePath.ToString() + "getFaultMarkerItem1.22.php");
                var formContent = new NameValueCollection();
                formContent.Add("lat", _lat);
                formContent.Add("lng", _lng);
                // The logged-in employee number goes with the coordinates.
                formContent.Add("emp", GlobalVariable.UserEmployeeNo);
                client.UploadValuesAsync(uri, formContent);
                client.UploadValuesCompleted += new UploadValuesCompletedEventHandler(Client_UploadValuesCompleted);
            }
            catch (Exception exp)
            {
                // If the request could not be started, no completion event will come to hide the
                // progress dialog, so it is hidden here.
                progressDialog.hideProgress();
                SendErrorException(exp);
            }

        }

        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            // If the fragment is detached before the reply, Activity is null and the reply is
            // dropped with the progress dialog still shown.
            Activity?.RunOnUiThread(() =>
            {
                try
                {
                    String strResult = Encoding.UTF8.GetString(e.Result);

                    // A JSON array becomes the list. A JSON null gives a null list, which makes
                    // Count throw into the catch below.
                    _myFault_Marker_Item = JsonConvert.DeserializeObject<List<TUFaultMarker>>(strResult);

                    // An empty list shows a "nothing on the map" toast and adds no markers.
                    if (_myFault_Marker_Item.Count != 0)
                    {

                        int r = 0;
                        foreach (var item in _myFault_Marker_Item)
                        {
                            // This default is overwritten on every path below. The icon family
                            // comes from IsFTTx: 0 uses TU_marker_internet_*, and any other value
                            // uses fault_marker_internet_NS_*. Within a family, appoint 0/1/2/3
                            // picks appt, appt_met, in_progress or missed_appt, and kpi 0/1/2
                            // picks the _g, _y or _r suffix. An appoint outside 0–3 is treated as
                            // 0, and a kpi outside 0–2 as 0. For example, IsFTTx 1, appoint 3, kpi
                            // 2 gives fault_marker_internet_NS_missed_appt_kpi_r.
                            int drawable_id = Resource.Drawable.fault_marker_internet;
                            //เช็คว่าเป็น ONT หรือปล่าว
                            if (item.IsFTTx == 0)
                            {
                                if (item.appoint == 0)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_g;
                                    }
                                }
                                else if (item.appoint == 1)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_met_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_met_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_met_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_met_kpi_g;
                                    }
                                }
                                else if (item.appoint == 2)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_in_progress_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_in_progress_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_in_progress_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_in_progress_kpi_g;
                                    }
                                }
                                else if (item.appoint == 3)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_missed_appt_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_missed_appt_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_missed_appt_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_missed_appt_kpi_g;
                                    }
                                }
                                else
                                {
                                    // An appoint outside 0–3 falls back to the appt icons used for
                                    // 0.
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.TU_marker_internet_appt_kpi_g;
                                    }
                                }
                            }
                            else
                            {
                                // Any non-zero IsFTTx selects the NS icon family; the appoint and
                                // kpi mapping matches the branch above.
                                if (item.appoint == 0)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_g;
                                    }
                                }
                                else if (item.appoint == 1)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_met_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_met_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_met_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_met_kpi_g;
                                    }
                                }
                                else if (item.appoint == 2)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_in_progress_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_in_progress_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_in_progress_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_in_progress_kpi_g;
                                    }
                                }
                                else if (item.appoint == 3)
                                {
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_missed_appt_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_missed_appt_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_missed_appt_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_missed_appt_kpi_g;
                                    }
                                }
                                else
                                {
                                    // As with the other family, an unknown appoint uses the appt
                                    // icons.
                                    if (item.kpi == 0)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_g;
                                    }
                                    else if (item.kpi == 1)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_y;
                                    }
                                    else if (item.kpi == 2)
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_r;
                                    }
                                    else
                                    {
                                        drawable_id = Resource.Drawable.fault_marker_internet_NS_appt_kpi_g;
                                    }
                                }
                            }

                            r++;
                            // The ticket number becomes the marker title. The tap handler passes
                            // that title to the detail dialog as its ticket, so it must stay the
                            // ticket number.
                            FnMarkFaultOnMap(item.TicketNo, new LatLng(item.Latitude, item.Longitude), drawable_id);
                        }
                    }
                    else
                    {
                        Android.Widget.Toast.MakeText(Activity, "ไม่พบข้อมูลบนแผนที่", ToastLength.Short).Show();
                    }
                    // Hidden only after every marker has been attempted.
                    progressDialog.hideProgress();
                }
                catch (Exception ee)
                {
                    progressDialog.hideProgress();
                    Android.Widget.Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    // A null list, bad JSON or a failed request (via e.Result) all end here: the
                    // progress dialog is hidden, a toast is shown and the error is logged.
                    SendErrorException(ee);
                }
            });
        }

        /// <summary>
        /// Each icon is scaled to 75×75 pixels before it is turned into a marker. A failure here,
        /// such as a null map or an undecodable resource, is logged, only this marker is skipped,
        /// and the loop in the reply handler continues.
        /// </summary>
        private void FnMarkFaultOnMap(string title, LatLng pos, int resourceId)
        {
            try
            {
                Bitmap icon = resizeMapIcons(75, 75, resourceId);
                MarkerOptions markerOpt1 = new MarkerOptions();
                markerOpt1.SetTitle(title);
                markerOpt1.SetPosition(pos);
                markerOpt1.SetIcon(BitmapDescriptorFactory.FromBitmap(icon));
                map_fault.AddMarker(markerOpt1);
            }
            catch (Exception exc)
            {
                SendErrorException(exc);
            }

        }

        /// <summary>
        /// Returns false when the map is already set up and true otherwise, including when setup
        /// threw. The map is looked up in the activity's platform FragmentManager by
        /// fault_map_view. If it is not found, GetMapAsync throws on null, the error is logged and
        /// map_fault stays null.
        /// </summary>
        private bool FnSetUpGoogleMap()
        {
            try
            {
                if (map_fault != null) return false;


                MapFragment mapFragment = (MapFragment)Activity.FragmentManager.FindFragmentById(Resource.Id.fault_map_view);
                OnMapReadyClass readyCallback = new OnMapReadyClass();
                // This lambda runs when the map is ready. It stores the map, positions the camera
                // and hooks taps.
                readyCallback.MapReadyAction += (googleMap) =>
                {
                    map_fault = googleMap;
                    if (map_fault != null)
                    {
                        map_fault.MapType = GoogleMap.MapTypeNormal;
                    }
                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();

                    LatLng set_default_camera_position = new LatLng(device_current_lat, device_current_lng);




                    // The last-known fix wins. Otherwise the passed coordinates are used, which
                    // are (0, 0) when none were supplied.
                    if (device_current_location != null)
                    {
                        builder.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    }
                    else
                    {
                        builder.Target(set_default_camera_position);
                    }

                    // Zoom 12, facing north, no tilt.
                    builder.Zoom(12);
                    builder.Bearing(0);
                    builder.Tilt(0);

                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(builder.Build());
                    map_fault.MoveCamera(cameraUpdate);
                    map_fault.MyLocationEnabled = true;
                    map_fault.UiSettings.TiltGesturesEnabled = true;
                    map_fault.UiSettings.RotateGesturesEnabled = true;
                    map_fault.UiSettings.ScrollGesturesEnabled = true;
                    // Taps go to Map_fault_MarkerClick. It is subscribed inside the ready callback
                    // because the map does not exist earlier.
                    map_fault.MarkerClick += Map_fault_MarkerClick;
                };
                mapFragment.GetMapAsync(readyCallback);
            }
            catch (Exception exc)
            {

                SendErrorException(exc);
            }


            return true;
        }

        private void Map_fault_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            try
            {
                // Once the page holds the map (after a mode switch or a refresh), its own handler
                // opens taps.
                if (((PageTUFault)Activity).map_faultPage != null) return;
                // The marker title is the ticket number set in FnMarkFaultOnMap.
                CreateFaultDetailDialog f = new CreateFaultDetailDialog(e.Marker.Title);
                // The dialog is an Android.App.DialogFragment, so it needs the platform
                // FragmentManager, not the AndroidX one.
                Android.App.FragmentTransaction transaction = Activity.FragmentManager.BeginTransaction();
                // The style must be set before Show, because it is applied when the dialog is
                // created.
                f.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.CustomDialogStyle);
                // Show adds the dialog with the tag "Fault Info" and commits the transaction.
                f.Show(transaction, "Fault Info");
            }
            catch (Exception exc)
            {
                SendErrorException(exc);
            }
        }

        /// <summary>
        /// Reports under this fragment's page code with the top frame's file line number, which is
        /// 0 without debug info. Failures during reporting are swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string pageCode = "M107-2";
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
            }
            catch (Exception) { }
        }

        public void OnLocationChanged(Location location)
        {
            // Only stored here. The camera reads it once in the map-ready callback, so later fixes
            // do not move the map.
            device_current_location = location;
        }
        /// <summary>
        /// The provider and status callbacks are deliberately empty.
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
        /// <summary>
        /// Decodes the drawable at full size from the application resources, then scales it to
        /// width × height without filtering. A failed decode returns null, which makes
        /// CreateScaledBitmap throw to the caller.
        /// </summary>
        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            Bitmap largeIcon = BitmapFactory.DecodeResource(Application.Context.Resources, ic_id);
            Bitmap answer = Bitmap.CreateScaledBitmap(largeIcon, width, height, false);
            return answer;
        }
    }
}
