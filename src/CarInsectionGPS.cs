/*
 * Shows the latest GPS status of one vehicle, identified by the whiteLabel intent extra.
 * pageInitial posts that label as "carchk" to gps_realtime_now.php. On completion it deserializes
 * a ModelCarGPS on the UI thread and fills the text views, using "-" for empty values. It also
 * builds a status message from the name, activity and chkstatus fields and reverse-geocodes the
 * coordinates into an address. Pull-to-refresh runs pageInitial again, and the progress dialog
 * shown at the start of each request is hidden after its response is handled.
 */
using System;
using Android.App;
using Android.Widget;
using Android.Locations;
using Android.OS;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using Android.Content.PM;
using Android.Views;
using Android.Graphics;
using System.Collections.Generic;

namespace CyviMex
{
    [Activity(Label = "GPS รถ", Name = "CyviMex.CarInsectionGPS", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class CarInsectionGPS : AppCompatActivity
    {
        /// <summary>
        /// Page identifier passed with every error report from this screen.
        /// </summary>
        private string pageCode = "M106-10";
        public SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Progress dialog obtained from newMyloading.getInstance(); pageInitial shows it and the
        /// response handler hides it.
        /// </summary>
        newMyloading progressDialog = newMyloading.getInstance();

        /// <summary>
        /// Vehicle label read from the intent, used both in the toolbar title and as the request
        /// parameter.
        /// </summary>
        string whiteLabel;
        TextView gpsImeNumber;
        TextView gpsSimNum;
        TextView gpsTime;
        TextView gpsStatus;
        TextView gpsSpeed;
        TextView gpsDriver;
        TextView gpsLat;
        TextView gpsLng;
        TextView gpsAddress;

        /// <summary>
        /// Raw body of the last response; gpsData holds its parsed form and is replaced on each
        /// response.
        /// </summary>
        string jsonString;

        ModelCarGPS gpsData = new ModelCarGPS();

        /// <summary>
        /// Created in OnCreate and used by the response handler to turn coordinates into an
        /// address.
        /// </summary>
        Geocoder geocoder;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Records this activity's class name on the shared MainMenu.ThedeiceTracker.
                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();
                SetContentView(Resource.Layout.Car_GPS);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.fcs_tool);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back_white_36dp);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);



                // A missing extra becomes an empty string, giving the title "GPS : " and an empty
                // carchk value in the request.
                whiteLabel = Intent.GetStringExtra("whiteLabel") ?? string.Empty;

                SupportActionBar.Title = "GPS : " + whiteLabel;
                #region Swipe panel
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeGPS);
                // Colours the refresh spinner cycles through.
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);

                refreshLayout.Refresh += RefreshLayout_Refresh;
                #endregion

                gpsImeNumber = FindViewById<TextView>(Resource.Id.txtViewGPSImeNumber);
                gpsSimNum = FindViewById<TextView>(Resource.Id.txtViewGPSSimNum);
                gpsTime = FindViewById<TextView>(Resource.Id.txtViewGPSTime);
                gpsStatus = FindViewById<TextView>(Resource.Id.txtViewGPSStatus);
                gpsSpeed = FindViewById<TextView>(Resource.Id.txtViewGPSSpeed);
                gpsDriver = FindViewById<TextView>(Resource.Id.txtViewGPSDriver);
                gpsLat = FindViewById<TextView>(Resource.Id.txtViewGPSLat);
                gpsLng = FindViewById<TextView>(Resource.Id.txtViewGPSLng);
                gpsAddress = FindViewById<TextView>(Resource.Id.txtViewGPSAddress);


                geocoder = new Geocoder(this);
                // Loads the data once when the screen opens; later loads come from
                // pull-to-refresh.
                pageInitial();
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }
        #region ประกาศ Functions
        /// <summary>
        /// Starts one request and returns; all parsing and display happen in the completion lambda,
        /// which runs on the UI thread.
        /// </summary>
        private void pageInitial()
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                //Send data and load data on list
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "gps_realtime_now.php");
                NameValueCollection param = new NameValueCollection();
                param.Add("carchk", whiteLabel);
                client.UploadValuesAsync(uri, param);
                client.UploadValuesCompleted += (o, e) =>
                {
                    this.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed; that exception is
                            // caught below and shown as a toast.
                            jsonString = System.Text.Encoding.UTF8.GetString(e.Result);

                            gpsData = JsonConvert.DeserializeObject<ModelCarGPS>(jsonString);
                            if (gpsData != null)
                            {
                                // An empty string is shown as "-"; any other value is shown as
                                // received.
                                gpsImeNumber.Text = gpsData.Ime == "" ? "-" : gpsData.Ime;
                                gpsSimNum.Text = gpsData.Sim == "" ? "-" : gpsData.Sim;
                                string status_value = "";
                                if (gpsData.name != "")
                                {
                                    // The name field is read as comma-separated parts. For
                                    // example, "t1, 40, x" shows time "t1" and speed "40". With
                                    // fewer than three parts, both show "-". When name is empty
                                    // these two views are not updated and keep their previous
                                    // text.
                                    string[] st = gpsData.name.Split(',');
                                    if (st.Length >= 3)
                                    {
                                        gpsTime.Text = st[0].Trim() == "" ? "-" : st[0].Trim();
                                        gpsSpeed.Text = st[1].Trim() == "" ? "-" : st[1].Trim();
                                    }
                                    else
                                    {
                                        gpsTime.Text = "-";
                                        gpsSpeed.Text = "-";
                                    }


                                    // Both values are trimmed and lower-cased before comparison;
                                    // an empty value becomes "-", which matches no branch below.
                                    string activity = gpsData.activity == "" ? "-" : gpsData.activity.Trim().ToLower();
                                    string chkstatus = gpsData.chkstatus == "" ? "-" : gpsData.chkstatus.Trim().ToLower();
                                    // This check on the name text runs before any activity check,
                                    // so it overrides every activity value.
                                    if (gpsData.name.Contains("GPS ดับ"))
                                    {
                                        status_value = "ผิดปกติ: GPS ดับ";
                                    }
                                    else if (activity.Equals("drive"))
                                    {
                                        status_value = "ปกติ: กำลังเคลื่อนที่";
                                    }
                                    else if (activity.Equals("idle"))
                                    {
                                        status_value = "ปกติ: จอดติดเครื่องยนต์";
                                    }
                                    else if (activity.Equals("park") || activity.Equals("engine off"))
                                    {
                                        if (chkstatus.Equals("park"))
                                        {
                                            status_value = "ปกติ: จอดตรงจุดจอดหลัก";
                                        }
                                        else if (chkstatus.Equals("park2"))
                                        {
                                            status_value = "ปกติ: จอดตรงจุดจอดพิเศษที่ 1";
                                        }
                                        else if (chkstatus.Equals("park3"))
                                        {
                                            status_value = "ปกติ: จอดตรงจุดจอดพิเศษที่ 2";
                                        }
                                        else if (chkstatus.Equals("nopark"))
                                        {
                                            status_value = "ปกติ: จอดไม่ตรงจุดจอด";
                                        }
                                    }
                                    else if (activity.Equals("engine on"))
                                    {
                                        status_value = "ปกติ: เปิดกุญแจค้างไว้";
                                    }
                                    else if (activity.Equals("error"))
                                    {
                                        status_value = "ผิดปกติ: GPS Box Error";
                                    }
                                    else
                                    {
                                        status_value = "ผิดปกติ: GPS Box Error";
                                    }



                                }
                                else
                                {
                                    // An empty name skips every activity check and shows the error
                                    // message.
                                    status_value = "ผิดปกติ: GPS Box Error";
                                }


                                gpsStatus.Text = status_value;

                                // The driver view shows the package field.
                                gpsDriver.Text = gpsData.package == "" ? "-" : gpsData.package;






                                // A coordinate of exactly 0 is treated as missing and shown as
                                // "-".
                                gpsLat.Text = gpsData.latitude == 0 ? "-" : gpsData.latitude.ToString();
                                gpsLng.Text = gpsData.longitude == 0 ? "-" : gpsData.longitude.ToString();

                                // Geocoding runs only when both coordinates are non-zero;
                                // otherwise the address shows "-".
                                if (gpsData.latitude != 0 && gpsData.longitude != 0)
                                {
                                    IList<Address> nearestLocation;
                                    string addrIn = null;
                                    try
                                    {
                                        // At most one address is requested. Each loop pass reads
                                        // the first address, and its parts are joined with spaces,
                                        // so a null part leaves an extra space. An empty list
                                        // leaves addrIn null, so the address view is set blank.
                                        nearestLocation = this.geocoder.GetFromLocation(gpsData.latitude, gpsData.longitude, 1);
                                        if (nearestLocation != null)
                                        {
                                            for (int a = 0; a < nearestLocation.Count; a++)
                                            {
                                                Address addr = nearestLocation.FirstOrDefault();
                                                addrIn = addr.FeatureName
                                                    + " " + addr.SubThoroughfare
                                                    + " " + addr.Thoroughfare
                                                    + " " + addr.SubLocality
                                                    + " " + addr.Locality
                                                    + " " + addr.SubAdminArea
                                                    + " " + addr.AdminArea;
                                            }
                                            gpsAddress.Text = addrIn;
                                        }
                                        else
                                        {
                                            gpsAddress.Text = "-";
                                        }
                                    }
                                    catch (Exception ee)
                                    {
                                        // On a geocoding failure the other views are already
                                        // updated; only the address keeps its previous text.
                                        SendErrorException(ee);
                                    }
                                }
                                else
                                {
                                    gpsAddress.Text = "-";
                                }

                            }
                            else
                            {
                                // A null parse result, for example from a body of "null", leaves
                                // every view unchanged and only shows a toast.
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other failure while reading or displaying also ends in a toast,
                            // leaving the views partly updated.
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // This runs after both success and failure because it sits outside the
                        // inner try, so the progress dialog is always dismissed once a response
                        // arrives.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Starts a new request through pageInitial, then runs a BackgroundWorker whose DoWork is
        /// empty; its completion clears the refresh spinner. The spinner therefore stops without
        /// waiting for the request's response.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker work = new BackgroundWorker();
                pageInitial();
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;
                work.RunWorkerAsync();

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Turns off the pull-to-refresh indicator.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.refreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Does nothing; the worker's completion event is what clears the indicator.
        /// </summary>
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// The Up button closes the screen without confirmation and returns true; other items go to
        /// the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    this.Finish();
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
                return true;
            }
        }
        /// <summary>
        /// Back always closes the screen directly.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                this.Finish();
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }
        /// <summary>
        /// Gets the line number from the first stack frame of the exception, which is 0 without
        /// file information, and sends it with pageCode through SendMobileDeviceErrorLog.
        /// Exceptions raised while reporting are caught and dropped, so callers' catch blocks never
        /// rethrow.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                System.Diagnostics.StackFrame st = new System.Diagnostics.StackTrace(ex, true).GetFrame(0);
                int lineNumber = st.GetFileLineNumber();
                SendMobileDeviceErrorLog sendLog = new SendMobileDeviceErrorLog(this, this.pageCode, ex, lineNumber);
                sendLog.Execute();
            }
            catch (Exception ss)
            {

            }
        }
        #endregion
    }
}
