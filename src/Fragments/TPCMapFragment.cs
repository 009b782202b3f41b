/*
 * Shows one province's vehicle positions and fault tickets on a Google map, fetched from two web
 * service endpoints, and turns taps on markers into detail views. The constructor stores the start
 * coordinates and province in Arguments, OnCreate reads them back and picks a location provider,
 * and OnCreateView asks for the map asynchronously and starts both POST requests. Each request's
 * completion handler parses a JSON list on the UI thread and adds markers, keeping them in listCar
 * or listFault so the next load can remove them first. Marker titles are "tag|value" strings and
 * snippets are pipe-joined fields; the info window adapter and the click listener split them again
 * to choose a layout, a dialog or an activity. Exceptions are caught in almost every method and
 * handed to SendErrorException.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Media;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Graphics.Drawable;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using CyviMex;
using CyviMex.DialogFragments;
using CyviMex.Models;
using AndroidX.Core.Content;
using Fragment = AndroidX.Fragment.App.Fragment;
using Uri = System.Uri;
using static Android.Gms.Maps.GoogleMap;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Acts as its own info window adapter and info window click listener; FnSetUpGoogleMap
    /// registers this instance with the map once it is ready. Of the location listener methods,
    /// only OnLocationChanged stores anything.
    /// </summary>
    public class TPCMapFragment : Fragment, ILocationListener, IInfoWindowAdapter, IOnInfoWindowClickListener
    {
        /// <summary>
        /// Start latitude; the camera uses it when no last known location exists, and
        /// OnInfoWindowClick passes it on when a marker's latitude is exactly 0.
        /// </summary>
        public double device_current_lat { get; set; }
        /// <summary>
        /// Start longitude, used the same way as device_current_lat.
        /// </summary>
        public double device_current_lng { get; set; }
        /// <summary>
        /// Stays null until the map-ready callback assigns it; FnSetUpGoogleMap uses that to skip a
        /// second request, and both marker methods add to it.
        /// </summary>
        private GoogleMap map_car_tu;
        /// <summary>
        /// Name of the provider that the last known location is read from.
        /// </summary>
        private string locationProvider;
        /// <summary>
        /// Set in OnCreate and by OnLocationChanged; it is read only when the map becomes ready, to
        /// centre the first camera position.
        /// </summary>
        private Android.Locations.Location device_current_location;
        /// <summary>
        /// Either handed in by the four-argument constructor or fetched from the system service in
        /// OnCreate.
        /// </summary>
        public LocationManager TUFragmentLocationManager { get; set; }
        /// <summary>
        /// Latest vehicle list from the server, replaced on every completed car request.
        /// </summary>
        private List<TPCCarMarker> _car_Marker_Item;
        /// <summary>
        /// Latest fault list from the server, replaced on every completed fault request.
        /// </summary>
        private List<TUFaultMarker> _myFault_Marker_Item;
        /// <summary>
        /// Province value sent as the form field of both requests.
        /// </summary>
        public string province_init { get; set; }
        /// <summary>
        /// Vehicle markers now on the map, kept so clearCarMarker can remove them before a reload.
        /// </summary>
        public List<Marker> listCar { get; set; }
        /// <summary>
        /// Fault markers now on the map, kept so clearFaultMarker can remove them before a reload.
        /// </summary>
        public List<Marker> listFault { get; set; }
        /// <summary>
        /// Android recreates fragments through the parameterless constructor; the coordinates and
        /// province then come back from the Arguments bundle in OnCreate.
        /// </summary>
        public TPCMapFragment()
        {
            listCar = new List<Marker>();
            listFault = new List<Marker>();
        }

        /// <summary>
        /// Copies the values into Arguments so they survive recreation; the LocationManager cannot
        /// go into a bundle, so OnCreate fetches it again when it is missing.
        /// </summary>
        public TPCMapFragment(double lat, double lng, LocationManager TuLocationManager, string prv)
        {
            device_current_lat = lat;
            device_current_lng = lng;
            TUFragmentLocationManager = TuLocationManager;
            province_init = prv;
            listCar = new List<Marker>();
            listFault = new List<Marker>();
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);
            Arguments.PutString("province_init", prv);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // When Arguments is null the field keeps its value, and when the key is absent
            // GetDouble returns the current field as its default, so either way the constructor's
            // value stays.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
            province_init = Arguments?.GetString("province_init", province_init) ?? province_init;
            // Only asks the activity for the system location service when no manager was supplied.
            TUFragmentLocationManager = TUFragmentLocationManager ?? (LocationManager)Activity.GetSystemService(Context.LocationService);
            try
            {
                //Get current location
                locationProvider = TUFragmentLocationManager.GetBestProvider(new Criteria(), false);
                //Get Accurate Location
                Criteria c = new Criteria();
                // Coarse accuracy with no power limit lets network-based providers qualify, not
                // only GPS.
                c.Accuracy = Accuracy.Coarse;
                c.PowerRequirement = Power.NoRequirement;

                // Passing true limits the choice to enabled providers, so the result is null when
                // none matches.
                locationProvider = TUFragmentLocationManager.GetBestProvider(c, true);
                if (locationProvider == null)
                {
                    // Falls back to the network provider name; GetLastKnownLocation may still
                    // return null, and the map-ready callback handles that by using the stored
                    // coordinates.
                    locationProvider = LocationManager.NetworkProvider;
                }
                device_current_location = TUFragmentLocationManager.GetLastKnownLocation(locationProvider);

            }
            catch (Exception e)
            {
                // A failure here leaves device_current_location null, so the camera falls back to
                // device_current_lat/lng.
                SendErrorException(e);
            }
        }
        /// <summary>
        /// The map is asked for before both loads start, so it is ready when their results are
        /// drawn on the UI thread.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated with attachToRoot false because the framework attaches the
            // returned view itself.
            try
            {
                //set view
                var mView = inflater.Inflate(CyviMex.Resource.Layout.fragment_map_tpc, container, false);
                //Setup google map         
                FnSetUpGoogleMap();
                // Both requests run at once and neither waits for the other, so car and fault
                // markers can arrive in either order.
                load_car_Data(province_init);
                load_fault_Data(province_init);

                return mView;
            }
            catch (Exception e)
            {
                SendErrorException(e);
                // On failure the base implementation's view is returned instead of the inflated
                // layout.
                return base.OnCreateView(inflater, container, savedInstanceState);
            }
        }
        /// <summary>
        /// Removes each marker from the map before clearing the list, because clearing the list
        /// alone would leave the markers drawn.
        /// </summary>
        private void clearCarMarker()
        {
            try
            {
                if (listCar != null)
                {
                    foreach (Marker m in listCar)
                    {
                        m.Remove();
                    }
                    listCar.Clear();
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }
        /// <summary>
        /// Clears the old vehicle markers first, then posts the province and returns at once;
        /// Client_UploadValuesCompleted draws the result later.
        /// </summary>
        public void load_car_Data(string province_param)
        {
            try
            {
                clearCarMarker();
                WebClient webClient = new WebClient();
                // The endpoint name is appended directly to ServicePath, so that value must end
                // with a path separator.
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "team_gps_realtime_now.php");
                NameValueCollection parameters = new NameValueCollection();
                // The car endpoint expects the field name "province", while the fault endpoint
                // uses "prv".
                parameters.Add("province", province_param);
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler(Client_UploadValuesCompleted);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Marshals to the UI thread because markers and toasts must be touched there; if the
        /// fragment is no longer attached, Activity is null and the result is dropped.
        /// </summary>
        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            Activity?.RunOnUiThread(() =>
            {
                try
                {
                    // Reading e.Result throws when the request failed or was cancelled, which
                    // sends control to the catch below.
                    string json1 = System.Text.Encoding.UTF8.GetString(e.Result);
                    // A response body of null yields a null list, and the Count check then throws
                    // into the catch below.
                    _car_Marker_Item = JsonConvert.DeserializeObject<List<TPCCarMarker>>(json1);

                    // An empty list draws nothing and shows a short toast instead.
                    if (_car_Marker_Item.Count != 0)
                    {
                        foreach (TPCCarMarker car in _car_Marker_Item)
                        {
                            FnMarkCarOnMap(car);
                        }
                    }
                    else
                    {
                        Toast.MakeText(this.Activity, "ไม่พบข้อมูลบนแผนที่", ToastLength.Short).Show();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in parsing or drawing shows a different toast and is logged.
                    Toast.MakeText(this.Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    SendErrorException(ex);
                }
            });
        }
        /// <summary>
        /// Same removal pattern as clearCarMarker, applied to fault markers.
        /// </summary>
        private void clearFaultMarker()
        {
            try
            {
                if (listFault != null)
                {
                    foreach (Marker m in listFault)
                    {
                        m.Remove();
                    }
                    listFault.Clear();
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }
        /// <summary>
        /// Clears the old fault markers, then posts the province as "prv";
        /// ClientFault_UploadValuesCompleted draws the result.
        /// </summary>
        public void load_fault_Data(string province_param)
        {
            try
            {
                clearFaultMarker();
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "getFaultTPCMarkerItem.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("prv", province_param);
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler(ClientFault_UploadValuesCompleted);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Parses the fault list on the UI thread and picks one icon per fault from IsFTTx, appoint
        /// and kpi before adding its marker.
        /// </summary>
        private void ClientFault_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            Activity?.RunOnUiThread(() =>
            {
                try
                {
                    string json1 = System.Text.Encoding.UTF8.GetString(e.Result);
                    _myFault_Marker_Item = JsonConvert.DeserializeObject<List<TUFaultMarker>>(json1);

                    if (_myFault_Marker_Item.Count != 0)
                    {
                        int i = 0;
                        foreach (TUFaultMarker fault in _myFault_Marker_Item)
                        {
                            int IconResId = Resource.Drawable.icon_tool_tip_blue_gray;
                            // IsFTTx 0 selects the internetpri icon family and any other value
                            // selects non_internetpri. Inside a family, appoint 0–3 picks a colour
                            // group and kpi 0, 1 or 2 picks the shade; any other kpi takes the kpi
                            // 0 icon, and appoint outside 0–3 uses the same icons as appoint 0.
                            // Example: IsFTTx 1, appoint 2, kpi 1 gives lemon_non_internetpri.
                            if (fault.IsFTTx == 0)
                            {
                                if (fault.appoint == 0)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_orange_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_super_green_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_internetpri;
                                    }
                                }
                                else if (fault.appoint == 1)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_blue_green_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_green_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_limegreen_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_blue_green_internetpri;
                                    }
                                }
                                else if (fault.appoint == 2)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_yellow_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_lemon_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_pink_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_yellow_internetpri;
                                    }
                                }
                                else if (fault.appoint == 3)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_peru_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_pink_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_teal_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_peru_internetpri;
                                    }
                                }
                                else
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_orange_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_super_green_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_internetpri;
                                    }
                                }
                            }
                            else
                            {
                                if (fault.appoint == 0)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_non_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_orange_non_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_super_green_non_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_non_internetpri;
                                    }
                                }
                                else if (fault.appoint == 1)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_blue_green_non_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_green_non_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_limegreen_non_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_blue_green_non_internetpri;
                                    }
                                }
                                else if (fault.appoint == 2)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_yellow_non_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_lemon_non_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_pink_non_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_yellow_non_internetpri;
                                    }
                                }
                                else if (fault.appoint == 3)
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_peru_non_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_pink_non_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_teal_non_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_light_peru_non_internetpri;
                                    }
                                }
                                else
                                {
                                    if (fault.kpi == 0)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_non_internetpri;
                                    }
                                    else if (fault.kpi == 1)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_orange_non_internetpri;
                                    }
                                    else if (fault.kpi == 2)
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_super_green_non_internetpri;
                                    }
                                    else
                                    {
                                        IconResId = Resource.Drawable.icon_tool_tip_red_non_internetpri;
                                    }
                                }
                            }
                            i++;
                            // The "Ticket" tag in the title is what GetInfoContents and
                            // Map_tpc_MarkerClick test for; the snippet is a fixed label, a pipe
                            // and the team code.
                            FnMarkFaultOnMap("Ticket|" + fault.TicketNo, new LatLng(fault.Latitude, fault.Longitude), IconResId, "กองงาน|" + fault.TeamCode);
                        }
                    }
                    else
                    {
                        Toast.MakeText(this.Activity, "ไม่พบข้อมูลบนแผนที่", ToastLength.Short).Show();
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this.Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    SendErrorException(ex);
                }
            });
        }
        /// <summary>
        /// Scales the chosen icon to 75×75 pixels and adds the marker. It relies on map_car_tu
        /// having been set by the map-ready callback: while it is null, AddMarker throws and the
        /// catch logs it.
        /// </summary>
        private void FnMarkFaultOnMap(string title, LatLng pos, int resourceId, string paramSnippet)
        {
            try
            {
                Bitmap smallMarker = resizeMapIcons(75, 75, resourceId);
                var marker = new MarkerOptions();
                marker.SetTitle(title);
                marker.SetPosition(pos);
                marker.SetIcon(BitmapDescriptorFactory.FromBitmap(smallMarker));
                marker.Visible(true);
                marker.SetSnippet(paramSnippet);

                Marker mPointerMarker = map_car_tu.AddMarker(marker);
                // Recording the marker is what lets clearFaultMarker remove it on the next load.
                listFault.Add(mPointerMarker);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Chooses the icon and status text from the trimmed, lower-cased activity: drive, idle,
        /// park or engine off, engine on, or error. Any other value keeps IconResId 0 and an empty
        /// status.
        /// </summary>
        private void FnMarkCarOnMap(TPCCarMarker car)
        {
            try
            {
                int IconResId = 0;
                string strStatus = "";
                if (car.activity.Trim().ToLower().Equals("drive"))
                {
                    IconResId = Resource.Drawable.car_move_truck;
                    strStatus = "กำลังเคลื่อนที่";
                }
                else if (car.activity.Trim().ToLower().Equals("idle"))
                {
                    IconResId = Resource.Drawable.car_idle_truck;
                    strStatus = "จอดติดเครื่องยนต์";
                }
                else if (car.activity.Trim().ToLower().Equals("park") || car.activity.Trim().ToLower().Equals("engine off"))
                {
                    if (car.chkstatus.Trim().ToLower().Equals("park"))
                    {
                        IconResId = Resource.Drawable.car_parking_truck;
                        strStatus = "จอดตรงจุดจอดหลัก";
                    }
                    else if (car.chkstatus.Trim().ToLower().Equals("park2"))
                    {
                        IconResId = Resource.Drawable.car_parking_truck;
                        strStatus = "จอดตรงจุดจอดพิเศษ1";
                    }
                    else if (car.chkstatus.Trim().ToLower().Equals("park3"))
                    {
                        IconResId = Resource.Drawable.car_parking_truck;
                        strStatus = "จอดตรงจุดจอดพิเศษ2";
                    }
                    else if (car.chkstatus.Trim().ToLower().Equals("nopark"))
                    {
                        IconResId = Resource.Drawable.car_park_noplace_truck;
                        strStatus = "จอดไม่ตรงจุดจอด";
                    }
                }
                else if (car.activity.Trim().ToLower().Equals("engine on".Trim()))
                {
                    IconResId = Resource.Drawable.car_engine_on_truck;
                    strStatus = "จอดติดเครื่องยนต์";
                }
                else if (car.activity.Trim().ToLower().Equals("error".Trim()))
                {
                    IconResId = Resource.Drawable.car_error_truck;
                    strStatus = "GPS Box Error";
                }

                // Vehicle icons are scaled to 35×70 pixels, narrower than tall, unlike the square
                // fault icons.
                Bitmap smallMarker = resizeMapIcons(35, 70, IconResId);
                var marker = new MarkerOptions();
                // The "TU" tag marks vehicle markers for GetInfoContents and OnInfoWindowClick.
                marker.SetTitle("TU|" + car.TeamCode);
                marker.SetPosition(new LatLng(car.latitude, car.longitude));
                marker.SetIcon(BitmapDescriptorFactory.FromBitmap(smallMarker));
                // The five fields are read back by position: GetCarInfo uses indexes 0–4 and
                // OnInfoWindowClick uses 0 and 1, so a value that itself contains '|' shifts every
                // later index.
                marker.SetSnippet(car.LicensePlate + "|" + car.WorkType + "|" + car.name + "|" + strStatus + "|" + car.countWork);
                // A flat marker anchored at its centre turns about that centre by car.rotation
                // degrees and rotates together with the map.
                marker.Flat(true);
                marker.Anchor(0.5f, 0.5f);

                marker.SetRotation(car.rotation);
                marker.Visible(true);

                Marker mPointerMarker = map_car_tu.AddMarker(marker);
                listCar.Add(mPointerMarker);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Renders a drawable at its intrinsic size into an ARGB_8888 bitmap through a Canvas, so
        /// it handles drawable types that BitmapFactory cannot decode, such as vector drawables.
        /// </summary>
        public BitmapDescriptor getBitmapfronVector(Context context, int drawableId, Color tintColor)
        {
            Drawable drawable = ContextCompat.GetDrawable(context, drawableId);
            drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            Bitmap bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);
            // The tint must be set before Draw, because drawing copies the pixels as they are at
            // that moment.
            DrawableCompat.SetTint(drawable, tintColor);
            drawable.Draw(canvas);
            return BitmapDescriptorFactory.FromBitmap(bitmap);
        }
        /// <summary>
        /// Returns false when the map is already set and otherwise true, including when the catch
        /// ran. The map fragment is looked up by id through the activity's platform FragmentManager
        /// and cast to MapFragment.
        /// </summary>
        private bool FnSetUpGoogleMap()
        {
            try
            {
                if (map_car_tu != null)
                    return false;
                MapFragment mapFrag = (MapFragment)this.Activity.FragmentManager.FindFragmentById(Resource.Id.map);

                OnMapReadyClass mapCallBack = new OnMapReadyClass();// initialize map callback class
                // Runs once the map is available: stores it, centres the camera on the last known
                // location or on the stored coordinates at zoom 12, facing north with no tilt,
                // turns on the my-location layer and gestures, and registers this fragment for
                // info windows.
                mapCallBack.MapReadyAction += (googleMap) =>
                {
                    map_car_tu = googleMap;
                    if (map_car_tu != null)
                        map_car_tu.MapType = GoogleMap.MapTypeNormal;
                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                    LatLng loc = new LatLng(device_current_lat, device_current_lng);
                    if (device_current_location != null)
                        builder.Target(new LatLng(device_current_location.Latitude, device_current_location.Longitude));
                    else
                        builder.Target(loc);
                    builder.Zoom(12);
                    builder.Bearing(0);
                    builder.Tilt(0);
                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(builder.Build());
                    map_car_tu.MoveCamera(cameraUpdate);

                    // The Maps SDK throws a SecurityException on this line when no location
                    // permission has been granted, and the outer catch does not cover code inside
                    // the callback.
                    map_car_tu.MyLocationEnabled = true;
                    map_car_tu.UiSettings.TiltGesturesEnabled = true;
                    map_car_tu.UiSettings.RotateGesturesEnabled = true;
                    map_car_tu.UiSettings.ScrollGesturesEnabled = true;

                    // Registering the adapter and listener here means info windows only use this
                    // class's layouts after the map is ready.
                    map_car_tu.SetInfoWindowAdapter(this);
                    map_car_tu.SetOnInfoWindowClickListener(this);

                };

                // The callback runs later on the main thread, so map_car_tu is still null when
                // this method returns.
                mapFrag.GetMapAsync(mapCallBack);
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
            return true;
        }
        private void Map_car_tu_MapLongClick(object sender, GoogleMap.MapLongClickEventArgs e)
        {
        }
        /// <summary>
        /// Splits the marker title into tag and value; a "Ticket" tag opens the fault detail dialog
        /// for that ticket number, and any other tag does nothing.
        /// </summary>
        private void Map_tpc_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            try
            {
                string[] strTIdArr = e.Marker.Title.Split("|");
                string operation = strTIdArr[0];
                string param = null;
                // A title without '|' leaves param null, which is then passed to the dialog
                // unchanged.
                if (strTIdArr.Count() > 1)
                    param = strTIdArr[1];

                if (operation.Equals("Ticket"))
                {
                    CreateFaultDetailDialog faultInfoDialogFragement = new CreateFaultDetailDialog(param);
                    Android.App.FragmentTransaction transaction = this.Activity.FragmentManager.BeginTransaction();
                    faultInfoDialogFragement.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.FaultAppointIconDarkDialog);
                    faultInfoDialogFragement.Show(transaction, "Fault Info");
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Sends the exception to SendMobileDeviceErrorLog with a fixed title and the line number
        /// of the trace's first frame, which is 0 when no debug symbols are available. Its own
        /// failures are swallowed, so logging never throws back into the caller.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string errTitle = "M107-2";
                var trace = new StackTrace(ex, true);
                int buildVersion = Convert.ToInt32(trace.GetFrame(0).GetFileLineNumber());

                new SendMobileDeviceErrorLog(this.Activity, errTitle, ex, buildVersion).Execute();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only the map-ready callback reads this field, so later updates change the stored value
        /// but not the camera.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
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
        /// Decodes the resource through the application context and scales it to exactly
        /// width×height without filtering, ignoring the aspect ratio; e.g. a 70×70 source becomes
        /// 35×70 for vehicles.
        /// </summary>
        public Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            return Bitmap.CreateScaledBitmap(BitmapFactory.DecodeResource(Application.Context.Resources, ic_id), width, height, false);
        }
        /// <summary>
        /// The map calls this because GetInfoWindow returns null. A "Ticket" marker opens the
        /// detail dialog and returns null, so the map uses its default content. A "TU" marker with
        /// a non-empty value gets the GetCarInfo layout. Any other tag gets a bold, centred title
        /// taken from the part after '|', and a title with no '|' throws at that index, so the
        /// catch returns null.
        /// </summary>
        public View GetInfoContents(Marker marker)
        {
            try
            {
                string[] strDataArr = marker.Title.Split("|");
                string tag = strDataArr[0];
                string param = null;
                if (strDataArr.Count() > 1)
                    param = strDataArr[1];
                if (tag.Equals("Ticket"))
                {
                    CreateFaultDetailDialog faultInfoDialogFragement = new CreateFaultDetailDialog(param);
                    Android.App.FragmentTransaction transaction = this.Activity.FragmentManager.BeginTransaction();
                    faultInfoDialogFragement.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.FaultAppointIconDarkDialog);
                    faultInfoDialogFragement.Show(transaction, "Fault Info");
                    return null;
                }
                else if (tag.Equals("TU"))
                {
                    // A title of exactly "TU|" gives an empty value, and no custom content is
                    // built for it.
                    if (param != "")
                    {
                        return GetCarInfo(param, marker.Snippet.ToString(), marker.Position);
                    }
                    else
                        return null;
                }

                Context context = this.Context;
                LinearLayout info = new LinearLayout(context);
                info.Orientation = Android.Widget.Orientation.Vertical;
                TextView title = new TextView(context);
                title.SetTextColor(Color.Black);
                title.Gravity = GravityFlags.Center;
                title.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                title.Text = strDataArr[1].ToString();
                TextView snippet = new TextView(context);
                snippet.SetTextColor(Color.Gray);
                snippet.Text = marker.Snippet.ToString();

                // Only the title view is added to the layout; the snippet TextView above is filled
                // but not shown.
                info.AddView(title);

                return info;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return null;
            }
        }
        /// <summary>
        /// Inflates marker_item_tpc and fills five text views from the snippet: the detail line is
        /// the team code plus the name in brackets, then plate, work type, status and count.
        /// Example: team "T9" with snippet "P1|W1|N1|S1|3" shows "T9 (N1)". A snippet with two to
        /// four parts throws on a missing index, and the catch returns null.
        /// </summary>
        public View GetCarInfo(string paramTeamCode, string paramcarData, LatLng paramPosition)
        {
            try
            {
                // Inflated with no parent, because the map draws the returned view into its own
                // info window frame.
                var view = LayoutInflater.Inflate(CyviMex.Resource.Layout.marker_item_tpc, null);
                if (paramcarData != null && !paramcarData.Equals(""))
                {
                    string[] carData = paramcarData.Split("|");
                    if (carData.Count() > 1)
                    {
                        view.FindViewById<TextView>(CyviMex.Resource.Id.txt_detail).Text = paramTeamCode.Trim() + " (" + carData[2].Trim() + ")";
                        view.FindViewById<TextView>(CyviMex.Resource.Id.txt_plate).Text = carData[0].Trim();
                        view.FindViewById<TextView>(CyviMex.Resource.Id.txt_WorkType).Text = carData[1].Trim();
                        view.FindViewById<TextView>(CyviMex.Resource.Id.txt_status).Text = carData[3].Trim();
                        view.FindViewById<TextView>(CyviMex.Resource.Id.txt_alert_count).Text = carData[4].Trim();
                    }
                }
                return view;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return null;
            }
        }
        /// <summary>
        /// Returning null keeps the map's default window frame and makes it call GetInfoContents
        /// for the inner content.
        /// </summary>
        public View GetInfoWindow(Marker marker)
        {
            return null;
        }
        /// <summary>
        /// Only vehicle markers react: it opens TPCFaultList with the team code, work type and
        /// licence plate taken from the title and snippet, plus the marker's coordinates as
        /// strings.
        /// </summary>
        public void OnInfoWindowClick(Marker marker)
        {
            try
            {
                string[] strDataArr = marker.Title.Split("|");
                string tag = strDataArr[0];
                string param = null;
                if (strDataArr.Count() > 1)
                    param = strDataArr[1];

                if (tag.Equals("TU"))
                {
                    if (param != "")
                    {
                        string[] subArr = marker.Snippet.Split("|");
                        // At least two snippet parts are needed, because work type is index 1 and
                        // the plate is index 0.
                        if (subArr.Count() > 1)
                        {
                            Intent intent = new Intent(Context, typeof(TPCFaultList));
                            intent.PutExtra("teamCode", param.Trim());
                            intent.PutExtra("workType", subArr[1].Trim());
                            intent.PutExtra("LicensePlate", subArr[0].Trim());
                            // A coordinate of exactly 0 counts as missing and is replaced by the
                            // stored device coordinate; double.ToString uses the current culture's
                            // number format.
                            intent.PutExtra("lat", marker.Position.Latitude == 0 ? device_current_lat.ToString() : marker.Position.Latitude.ToString());
                            intent.PutExtra("lng", marker.Position.Longitude == 0 ? device_current_lng.ToString() : marker.Position.Longitude.ToString());
                            StartActivity(intent);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
    }
}
