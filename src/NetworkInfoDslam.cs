/*
 * Loads and shows one network site's details from two web service endpoints. It uses the passVal
 * and passCon extras from the launching intent, shows a progress dialog for each request and fills
 * the views on the UI thread when the response arrives. Pull-to-refresh runs both loaders again.
 * Returning from any child screen opened with request code 102 reloads only the list. Taps on the
 * list labels, groups and children open detail screens, and the map button opens a route chooser.
 * Every handler sends its exceptions to SendErrorException rather than letting them escape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using Xamarin.Essentials;
using Android.Content.Res;
using Newtonsoft.Json.Linq;
using AndroidX.AppCompat.App;
using static Android.Gms.Maps.GoogleMap;
using static Android.Widget.AdapterView;
namespace CyviMex
{
    /// <summary>
    /// Orientation, keyboard and screen-size changes are handled by the activity itself, so
    /// rotating does not recreate it and does not send both requests again from OnCreate.
    /// </summary>
    [Activity(Label = "รายละเอียดชุมสาย", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class NetworkInfoDslam : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Its Refresh event runs both loaders again, and Work_RunWorkerCompleted turns its spinner
        /// off.
        /// </summary>
        public SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Screen code sent with every error report from SendErrorException.
        /// </summary>
        String pageCode = "M206-2";
        private Dictionary<string, List<string>> dicMyMap = new Dictionary<string, List<string>>();
        newMyloading my_progressDialogMainTitle = new newMyloading();
        /// <summary>
        /// Loading dialog used only by SetData, so the list dialog can be hidden without touching
        /// the title dialog.
        /// </summary>
        newMyloading my_progressDialogMainData = new newMyloading();
        private InboxNonReadItemCount nonreadItemCount;
        private RecyclerView _recyclerView;
        private InboxRecyclerViewAdapter _adapter;
        ExpandableListView expandableListView;
        ExpandableListViewAdapterNetworkInfo mAdapter;
        TextView location;
        TextView gps;
        TextView ron;
        TextView area;
        TextView address;
        TextView dpList;
        TextView gponList;
        /// <summary>
        /// Set from the title response and passed as the location extra to every child screen. It
        /// stays null until SetDataTitle's response arrives, so an earlier tap sends a null
        /// location.
        /// </summary>
        String mlocation;
        String mgpon;
        String misFttx;
        String mdslam;
        ImageButton mapNavi;
        /// <summary>
        /// Extras from the launching intent; a missing extra becomes an empty string. passVal goes
        /// to both endpoints, while passCon goes only to the list endpoint.
        /// </summary>
        String passVal;
        String passCon;
        Geocoder geocoder;
        /// <summary>
        /// Obtained from newMyloading.getInstance rather than constructed like the SetData dialog;
        /// SetDataTitle shows and hides it.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        private LatLng find_location_LatLng = null;
        /// <summary>
        /// When not null, MapNavi_Click uses it as the route start; otherwise the route has only a
        /// destination.
        /// </summary>
        private Android.Locations.Location device_current_location = null;
        private LocationManager myLocationManager;
        Android.Views.View layout_main;
        String locationProvider;
        /// <summary>
        /// Rows from the latest list response that returned at least one row.
        /// </summary>
        List<NetworkDslam> lsData;
        /// <summary>
        /// Title record; MapNavi_Click reads its coordinates, and that handler is attached only
        /// after this field is set.
        /// </summary>
        NetworkDslam itemTitle;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Xamarin.Essentials must be initialised with this activity before any of its APIs
                // are used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.RONetworkInfoDetail);

                {
                    var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                    SetSupportActionBar(toolbar);
                    SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back_white_24dp);
                    SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                }


                // The null-coalescing step makes parameters.Add send an empty value instead of
                // null when the extra is missing.
                passCon = Intent.GetStringExtra("passCon") ?? string.Empty;
                passVal = Intent.GetStringExtra("passVal") ?? string.Empty;

                expandableListView = FindViewById<ExpandableListView>(Resource.Id.expandableListView);
                location = FindViewById<TextView>(Resource.Id.location);
                ron = FindViewById<TextView>(Resource.Id.ron);
                area = FindViewById<TextView>(Resource.Id.area);
                address = FindViewById<TextView>(Resource.Id.address);
                mapNavi = FindViewById<ImageButton>(Resource.Id.mapNavi);

                // Swipe Refresh
                #region SwipeRefresh
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;
                #endregion

                dpList = FindViewById<TextView>(Resource.Id.dpList);
                gponList = FindViewById<TextView>(Resource.Id.gponList);
                // dpList opens the DSP screen with isFTTX "0", and gponList opens the GPON screen
                // with isFTTX "1". Both send empty dslam and gpon values.
                dpList.Click += dpListClick;
                gponList.Click += gponListClick;


                layout_main = FindViewById<CoordinatorLayout>(Resource.Id.NetworkInfo);

                // The two requests run independently, so their responses can arrive in either
                // order; a list tap before the title response sends a null location.
                SetDataTitle();
                SetData();

                MainMenu.ThedeiceTracker.FunctionUsedName = "NetworkInfoDslam";
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }


        }


        private void dpListClick(object sender, EventArgs e)
        {

            try
            {
                // Only the location is filled in, which opens the DSP screen with no DSLAM or GPON
                // chosen. Request code 102 makes OnActivityResult reload the list when the user
                // returns.
                var intent = new Intent(this, typeof(NetworkInfoDSP));
                intent.PutExtra("location", mlocation);
                intent.PutExtra("dslam", "");
                intent.PutExtra("isFTTX", "0");
                intent.PutExtra("gpon", "");
                StartActivityForResult(intent, 102);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }
        private void gponListClick(object sender, EventArgs e)
        {
            try
            {
                // Same as dpListClick but opens the GPON screen with isFTTX "1".
                var intent = new Intent(this, typeof(NetworkInfoGPON));
                intent.PutExtra("location", mlocation);
                intent.PutExtra("dslam", "");
                intent.PutExtra("isFTTX", "1");
                intent.PutExtra("gpon", "");
                StartActivityForResult(intent, 102);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {


                // A new worker is created for each refresh. Its DoWork only posts both loaders to
                // the UI thread and then returns, so the completed event can clear the spinner
                // before either response arrives.
                BackgroundWorker myworker = new BackgroundWorker();
                myworker.DoWork += Work_DoWork;
                myworker.RunWorkerCompleted += Work_RunWorkerCompleted;
                myworker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }


        }


        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // BackgroundWorker raises this event on the context that started it, which is the UI
            // thread for a Refresh event, so the view can be touched directly.
            refreshLayout.Refreshing = false;

        }

        /// <summary>
        /// Both loaders are handed to the UI thread, where they show their dialogs and start
        /// asynchronous requests, so this work item ends quickly.
        /// </summary>
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {

            RunOnUiThread(() => SetDataTitle());
            RunOnUiThread(() => SetData());
        }
        private void SetData()
        {
            try
            {
                // A new WebClient is created for each call, so each request gets its own
                // completion handler.
                WebClient webClient = new WebClient();
                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + "getNetworkInfoDslam.php");
                // Shown before the request starts and hidden in the completion handler on both the
                // success and failure paths.
                my_progressDialogMainData.showProgress(this, "Loading List...",false);

                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("passCon", passCon);
                parameters.Add("passVal", passVal);
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += delegate (object sender, UploadValuesCompletedEventArgs e)
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws when the request failed or was cancelled. The catch
                            // below then handles it, and the dialog is still hidden afterwards.
                            var result = System.Text.Encoding.UTF8.GetString(e.Result);

                            // A JSON array becomes a list. A "null" body gives a null list, and
                            // the Count check then throws into the catch.
                            lsData = JsonConvert.DeserializeObject<List<NetworkDslam>>(result);

                            // An empty list leaves the previous adapter in place. For example, a
                            // refresh that returns "[]" keeps the old rows on screen.
                            if (lsData.Count > 0)
                            {
                                mAdapter = new ExpandableListViewAdapterNetworkInfo(this, lsData);
                                expandableListView.SetAdapter(mAdapter);
                                // Each handler is removed before it is added, so repeated loads
                                // from refresh or from returning with code 102 keep only one
                                // handler. Removing a handler that was never attached does
                                // nothing.
                                expandableListView.ChildClick -= ExpandableListView_ChildClick;
                                expandableListView.ChildClick += ExpandableListView_ChildClick;
                                expandableListView.GroupClick -= ExpandableListView_GroupClick;
                                expandableListView.GroupClick += ExpandableListView_GroupClick;
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                        // Placed after the try/catch so the dialog also closes when parsing fails.
                        my_progressDialogMainData.hideProgress();


                    });
                };

            }
            catch (Exception ex)
            {
                // Reached only when setting up the request throws at once; failures in the
                // completion handler leave mAdapter as it was.
                mAdapter = null;
                SendErrorException(ex);
            }
        }

        private void SetDataTitle()
        {
            try
            {
                WebClient webClient = new WebClient();
                // The title endpoint receives only passVal.
                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + "getNetworkInfoDslamTitle.php");

                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                my_progressDialogMain.showProgress(this, "Loading Data...",false);
                parameters.Add("passVal", passVal);
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += delegate (object sender, UploadValuesCompletedEventArgs e)
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            var result = System.Text.Encoding.UTF8.GetString(e.Result);

                            // Hidden before the result is checked; the else branch hides it a
                            // second time.
                            my_progressDialogMain.hideProgress();

                            // An empty body or "[]" means no record and shows an alert that closes
                            // the screen. Any other body must be a single JSON object; an array
                            // with items fails to deserialize and goes to the catch, which also
                            // closes the screen.
                            if (result != "" && result != "[]")
                            {
                                itemTitle = JsonConvert.DeserializeObject<NetworkDslam>(result);


                                location.Text = itemTitle.Location;
                                ron.Text = itemTitle.RON;
                                area.Text = itemTitle.Area;
                                // For example, an Amphur of "A" and a Province of "B" give "A B".
                                address.Text = itemTitle.Amphur + " " + itemTitle.Province;
                                mlocation = itemTitle.Location;
                                // Removed before adding so a refresh does not stack map handlers.
                                mapNavi.Click -= MapNavi_Click;
                                mapNavi.Click += MapNavi_Click;

                             
                            }
                            else
                            {
                                my_progressDialogMain.hideProgress();
                                // No-data alert whose close button finishes the activity, because
                                // the screen has nothing to show without a title.
                                var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    Finish();
                                });

                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }

                        }
                        catch (Exception ex)
                        {
                            // A network error raised by e.Result or a parse error is reported
                            // first, then a connection-failure alert closes the activity.
                            SendErrorException(ex);
                            var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("การเชื่อมต่อบริการล้มเหลว ไม่สามารถดึงข้อมูลได้");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                Finish();
                            });

                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }



                    });
                };

            }
            catch (Exception ex)
            {
                // Catches only exceptions from setting up the request; failures in the response go
                // through the handler's own catch.
                SendErrorException(ex);
            }
        }

        private void MapNavi_Click(object sender, EventArgs e)
        {
            // Destination in "lat,lng" form; for example, Latitude 13.75 and Longitude 100.5 give
            // "13.75,100.5".
            var destination = itemTitle.Latitude.ToString() + "," + itemTitle.Longitude.ToString();
            // With a known device location the link carries both saddr and daddr, which gives a
            // route; otherwise it carries only daddr.
            var mapUri = device_current_location != null
                ? Android.Net.Uri.Parse("http://maps.google.com/maps?saddr=" + device_current_location.Latitude.ToString() + "," + device_current_location.Longitude.ToString() + "&daddr=" + destination)
                : Android.Net.Uri.Parse("http://maps.google.com/maps?daddr=" + destination);
            var intent = new Intent(Intent.ActionView, mapUri);
            // The chooser lets the user pick which installed app handles the maps link.
            this.StartActivity(Intent.CreateChooser(intent, "Launch Maps"));
        }

        private void ExpandableListView_ChildClick(object sender, ExpandableListView.ChildClickEventArgs ev)
        {
            // Sends the group's DSLAM and FTTX flag together with the GPON value of the tapped
            // child.
            var intent = new Intent(this, typeof(NetworkInfoDSP));
            intent.PutExtra("location", mlocation);
            intent.PutExtra("dslam", mAdapter.GetDSLAM(ev.GroupPosition));
            intent.PutExtra("isFTTX", mAdapter.GetIsFTTX(ev.GroupPosition));
            intent.PutExtra("gpon", mAdapter.GetGPON(ev.GroupPosition, ev.ChildPosition));
            StartActivityForResult(intent, 102);

        }
        private void ExpandableListView_GroupClick(object sender, ExpandableListView.GroupClickEventArgs ev)
        {
            // Groups with isFTTX "0" open the DSP screen with the group's DSLAM and an empty GPON.
            // A tap on any other group opens no screen from here.
            if (mAdapter.GetIsFTTX(ev.GroupPosition) == "0")
            {
                var intent = new Intent(this, typeof(NetworkInfoDSP));
                intent.PutExtra("location", mlocation);
                intent.PutExtra("dslam", mAdapter.GetDSLAM(ev.GroupPosition));
                intent.PutExtra("isFTTX", mAdapter.GetIsFTTX(ev.GroupPosition));
                intent.PutExtra("gpon", "");
                StartActivityForResult(intent, 102);
                return;
            }
            else
            {
                View v = mAdapter.GetGroupView(ev.GroupPosition, true, null, null);

            }



        }
        /// <summary>
        /// The toolbar's up arrow finishes this activity rather than moving to a parent activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    // finish this activity
                    Finish();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }

        }

        /// <summary>
        /// Finishes directly without calling the base method.
        /// </summary>
        public override void OnBackPressed()
        {

            Finish();
        }

        /// <summary>
        /// Sends the screen code, the exception and the line number of the top stack frame to the
        /// device error log. The line is 0 when no debug symbols are available. Failures while
        /// reporting are swallowed, so reporting never throws back into the catch block that called
        /// it.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                var clsPush = new SendMobileDeviceErrorLog(this, pageCode, ex, line);
                clsPush.Execute();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Request code 102 is used by every child screen this activity opens.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            try
            {
                // The result code is not checked: returning with code 102 always reloads the list,
                // and the title is left as it was.
                if (requestCode == 102)
                {
                    SetData();
                }


            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

    }
}
