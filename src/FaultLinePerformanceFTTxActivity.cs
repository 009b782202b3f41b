/*
 * Shows line performance details for one FTTx subscriber line, using the port, account and profile
 * values that the starting Intent passes in. OnCreate reads the extras into the flp_ fields, binds
 * every TextView and, when an account is present, starts load_FaultLinePerformance_data. That
 * method posts the fields as a form to the linePerformance.php service. The completion handler
 * turns the JSON reply into a FaultLinePerformenceFTTxItems object, copies its strings into the
 * bound views on the UI thread, and hides the progress bar. Failures at any stage go to
 * SendErrorException, which reports them with the pageCode.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using AndroidX.AppCompat.App;
using System.Net;
using System.Collections.Specialized;
using Newtonsoft.Json;
using System.Text;
using Android.Content;
using Android.Provider;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Plugin.Geolocator;
using Android.Graphics.Drawables;
using ZXing.Mobile;
using Android.Runtime;
using ZXing;
using ZXing.Common;
using CyviMex.Models;

namespace CyviMex
{
    /// <summary>
    /// Because the activity declares ScreenSize and Orientation changes itself, Android does not
    /// recreate it on rotation. OnCreate, and with it the network request, therefore runs once per
    /// launch and not again when the device turns.
    /// </summary>
    [Activity(Label = "Line Performance FTTx ", ConfigurationChanges = (ConfigChanges.ScreenSize | ConfigChanges.Orientation), ScreenOrientation = ScreenOrientation.Portrait, Name = "CyviMex.FaultLinePerformanceFTTxActivity")]
    public class FaultLinePerformanceFTTxActivity : AndroidX.AppCompat.App.AppCompatActivity
    {

        /// <summary>
        /// Identifies this screen in error reports; SendErrorException passes it on to
        /// SendMobileDeviceErrorLog with each exception.
        /// </summary>
        private string pageCode = "M205-1";

        /// <summary>
        /// The flp_ fields start as empty strings and OnCreate overwrites them from the Intent
        /// extras. Every one of them is later posted unchanged as a form field, so an empty value
        /// is sent as an empty field, not left out.
        /// </summary>
        public string flp_ip = "";
        public string flp_account = "";
        public string flp_slot = "";
        public string flp_subrack = "";
        public string flp_portID = "";
        public string flp_adsl = "";
        public string flp_traffic = "";
        public string flp_isFttx = "";


        /// <summary>
        /// Views for the node, port and profile rows. Every TextView field is null until OnCreate
        /// binds it, and only the completion handler gives it text.
        /// </summary>
        TextView vwNodeUpState;
        TextView vwNodeUpDesc;
        TextView vwPortPosState;
        TextView vwPortPosDesc;
        TextView vwPortProfileState;

        /// <summary>
        /// Each measurement row has a State view and up to two Desc views. The completion handler
        /// fills them from the model properties whose names end in 3, 5 and 7.
        /// </summary>
        TextView vwLineVendorDesc1;
        TextView vwLineVendorDesc2;
        TextView vwLineModuleDesc1;
        TextView vwLineModuleDesc2;
        TextView vwLineSubTypeDesc1;
        TextView vwLineSubTypeDesc2;
        TextView vwLineTxPowerState;
        TextView vwLineTxPowerDesc1;
        TextView vwLineTxPowerDesc2;
        TextView vwLineRxPowerState;
        TextView vwLineRxPowerDesc1;
        TextView vwLineRxPowerDesc2;
        TextView vwLineLaserState;
        TextView vwLineLaserDesc1;
        TextView vwLineLaserDesc2;
        TextView vwLineTempState;
        TextView vwLineTempDesc1;
        TextView vwLineTempDesc2;
        TextView vwLineVolState;
        TextView vwLineVolDesc1;
        TextView vwLineVolDesc2;
        TextView vwLineOLTRxState;
        TextView vwLineOLTRxDesc1;
        TextView vwLineOLTRxDesc2;
        TextView vwLineOLTTxState;
        TextView vwLineOLTTxDesc1;
        TextView vwLineOLTTxDesc2;

        /// <summary>
        /// Disconnect count, disconnect date and last scan come from the RadiusTimeOut5,
        /// RadiusTimeOut6 and Quality4 model properties.
        /// </summary>
        TextView vwDisconnectCount;
        TextView vwDisconnectDate;
        TextView vwLastScan;

        /// <summary>
        /// Session fields for the FTTx connection. vwFTTxUsage is the only one that is computed;
        /// the others show the model strings as they arrive.
        /// </summary>
        TextView vwFTTxStart;
        TextView vwFTTxEnd;
        TextView vwFTTxFrameIP;
        TextView vwFTTxIPv6;
        TextView vwFTTxCause;
        TextView vwFTTxCallStation;
        TextView vwFTTxMac;
        TextView vwFTTxUsage;
        TextView vwFTTxUpload;
        TextView vwFTTxDownload;
        TextView vwFTTxUploadV6;
        TextView vwFTTxDownloadV6;
        TextView vwFTTxTerminateCause;

        /// <summary>
        /// Stays visible from launch and is hidden only once a reply has been parsed and every view
        /// has been filled.
        /// </summary>
        ProgressBar progressFTTXLine;

        /// <summary>
        /// Holds the last parsed reply. It is replaced on each successful completion and stays null
        /// if parsing never succeeds.
        /// </summary>
        Models.FaultLinePerformenceFTTxItems myPerformenceItems;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // The layout must be set before FindViewById, or every lookup below returns null
                // and the later Text assignments would fail.
                SetContentView(Resource.Layout.fault_line_performanceFTTx);

                // The ?? string.Empty turns each missing extra into an empty string, so later
                // comparisons and form posts never see null.
                flp_ip = Intent.GetStringExtra("ip") ?? string.Empty;
                flp_account = Intent.GetStringExtra("account") ?? string.Empty;
                flp_slot = Intent.GetStringExtra("SLOT") ?? string.Empty;
                flp_subrack = Intent.GetStringExtra("SUB_RACK") ?? string.Empty;
                flp_portID = Intent.GetStringExtra("PORT_ID") ?? string.Empty;
                flp_adsl = Intent.GetStringExtra("ADSL") ?? string.Empty;
                flp_traffic = Intent.GetStringExtra("TRAFFIC") ?? string.Empty;
                flp_isFttx = Intent.GetStringExtra("IsFTTx") ?? string.Empty;

                progressFTTXLine = FindViewById<ProgressBar>(Resource.Id.progressFTTXLine);

                vwNodeUpState = FindViewById<TextView>(Resource.Id.new_linefttx_ac_up_label1);
                vwNodeUpDesc = FindViewById<TextView>(Resource.Id.new_linefttx_ac_up_desc5);
                vwPortPosState = FindViewById<TextView>(Resource.Id.new_linefttx_port_pos_label1);
                vwPortPosDesc = FindViewById<TextView>(Resource.Id.new_linefttx_port_pos_desc5);
                vwPortProfileState = FindViewById<TextView>(Resource.Id.new_linefttx_port_profile_label1);

                vwLineVendorDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_vendorname_desc5);
                vwLineVendorDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_vendorname_desc7);
                vwLineModuleDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_ateratype_desc5);
                vwLineModuleDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_ateratype_desc7);
                vwLineSubTypeDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_ateratypetype_desc5);
                vwLineSubTypeDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_ateratypetype_desc7);
                vwLineTxPowerState = FindViewById<TextView>(Resource.Id.new_linefttx_txpower_label1);
                vwLineTxPowerDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_txpower_desc5);
                vwLineTxPowerDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_txpower_desc7);
                vwLineRxPowerState = FindViewById<TextView>(Resource.Id.new_linefttx_rxpower_label1);
                vwLineRxPowerDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_rxpower_desc5);
                vwLineRxPowerDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_rxpower_desc7);
                vwLineLaserState = FindViewById<TextView>(Resource.Id.new_linefttx_laserbias_label1);
                vwLineLaserDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_laserbias_desc5);
                vwLineLaserDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_laserbias_desc7);
                vwLineTempState = FindViewById<TextView>(Resource.Id.new_linefttx_temperature_label1);
                vwLineTempDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_temperature_desc5);
                vwLineTempDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_temperature_desc7);
                vwLineVolState = FindViewById<TextView>(Resource.Id.new_linefttx_voltage_label1);
                vwLineVolDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_voltage_desc5);
                vwLineVolDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_voltage_desc7);
                vwLineOLTRxState = FindViewById<TextView>(Resource.Id.new_linefttx_oltpowerrx_label1);
                vwLineOLTRxDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_oltpowerrx_desc5);
                vwLineOLTRxDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_oltpowerrx_desc7);
                vwLineOLTTxState = FindViewById<TextView>(Resource.Id.new_linefttx_oltpowertx_label1);
                vwLineOLTTxDesc1 = FindViewById<TextView>(Resource.Id.new_linefttx_oltpowertx_desc5);
                vwLineOLTTxDesc2 = FindViewById<TextView>(Resource.Id.new_linefttx_oltpowertx_desc7);


                vwDisconnectCount = FindViewById<TextView>(Resource.Id.new_line_ac_disconnect4);
                vwDisconnectDate = FindViewById<TextView>(Resource.Id.new_line_ac_disconnect_date6);
                vwLastScan = FindViewById<TextView>(Resource.Id.new_line_lastscan_desc4);

                vwFTTxStart = FindViewById<TextView>(Resource.Id.new_linefttx_start_desc);
                vwFTTxEnd = FindViewById<TextView>(Resource.Id.new_linefttx_end_desc);
                vwFTTxFrameIP = FindViewById<TextView>(Resource.Id.new_linefttx_frame_ip_desc);
                vwFTTxIPv6 = FindViewById<TextView>(Resource.Id.new_linefttx_ipv6_desc);
                vwFTTxCause = FindViewById<TextView>(Resource.Id.new_linefttx_cause_desc);
                vwFTTxCallStation = FindViewById<TextView>(Resource.Id.new_linefttx_callstation_desc);
                vwFTTxMac = FindViewById<TextView>(Resource.Id.new_linefttx_mac_desc);
                vwFTTxUsage = FindViewById<TextView>(Resource.Id.new_linefttx_usage_desc);
                vwFTTxUpload = FindViewById<TextView>(Resource.Id.new_linefttx_upload_desc);
                vwFTTxDownload = FindViewById<TextView>(Resource.Id.new_linefttx_download_desc);
                vwFTTxUploadV6 = FindViewById<TextView>(Resource.Id.new_linefttx_uploadv6_desc);
                vwFTTxDownloadV6 = FindViewById<TextView>(Resource.Id.new_linefttx_downloadv6_desc);
                vwFTTxTerminateCause = FindViewById<TextView>(Resource.Id.new_linefttx_terminatedcause_desc);

                // Only the account decides whether a request is made. The other extras may be
                // empty and are still sent. With no account the user sees a toast, no request
                // starts, and the progress bar stays visible.
                if (flp_account != string.Empty)
                {
                    load_FaultLinePerformance_data();
                }
                else
                {
                    Toast.MakeText(this, "ไม่พบข้อมูลกรุณาลองใหม่อีกครั้ง", ToastLength.Short).Show();

                }
            }
            catch (Exception ex1)
            {
                // Any failure while binding views or reading extras is reported instead of
                // crashing the activity.
                SendErrorException(ex1);
            }
        }

        private void load_FaultLinePerformance_data()
        {
            try
            {
                // A new WebClient is made for each call. Its UploadValuesCompleted event is the
                // only path by which the response reaches this activity.
                WebClient clientNetworkEQ = new WebClient();

                // The endpoint is linePerformance.php, appended to the shared
                // GlobalVariable.ServicePath base.
                var uri = new Uri(GlobalVariable.ServicePath.ToString() + "linePerformance.php");
                // UploadValuesAsync sends these pairs as a form-encoded POST, one field per flp_
                // value. For example, flp_adsl goes out under the key "profile".
                var postData = new NameValueCollection();
                postData.Add("ip", flp_ip);
                postData.Add("slot", flp_slot);
                postData.Add("subrack", flp_subrack);
                postData.Add("port", flp_portID);
                postData.Add("account", flp_account);
                postData.Add("isfttx", flp_isFttx);
                postData.Add("profile", flp_adsl);
                postData.Add("traffic", flp_traffic);
                // The call returns at once; the reply arrives later through
                // clientNetworkEQ_UploadValuesCompleted.
                clientNetworkEQ.UploadValuesAsync(uri, postData);
                clientNetworkEQ.UploadValuesCompleted += clientNetworkEQ_UploadValuesCompleted;
            }
            catch (Exception ex1)
            {
                // Only exceptions raised while setting up or starting the request are caught here.
                // Transfer failures show up inside the completion handler.
                SendErrorException(ex1);
            }
        }

        /// <summary>
        /// Receives the raw response bytes. Everything runs inside RunOnUiThread because the
        /// TextViews may only be changed on the UI thread.
        /// </summary>
        void clientNetworkEQ_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    // Reading e.Result throws if the request failed or was cancelled, so network
                    // errors land in the catch below, which shows a toast and logs the error.
                    var result = System.Text.Encoding.UTF8.GetString(e.Result);

                    // The service can answer with the literal text "error connect". In that case
                    // nothing is parsed or shown, no toast appears, and the progress bar stays
                    // visible.
                    if (result != "error connect")
                    {
                        // Malformed JSON throws here and goes to the catch. Properties missing
                        // from the JSON stay null, and a null Text simply leaves that view empty.
                        myPerformenceItems = JsonConvert.DeserializeObject<Models.FaultLinePerformenceFTTxItems>(result);
                        vwNodeUpState.Text = myPerformenceItems.NodeUp3;
                        vwNodeUpDesc.Text = myPerformenceItems.NodeUp5;
                        vwPortPosState.Text = myPerformenceItems.Port3;
                        vwPortPosDesc.Text = myPerformenceItems.Port5;
                        vwPortProfileState.Text = myPerformenceItems.Profile3;

                        vwLineVendorDesc1.Text = myPerformenceItems.Vendorname5;
                        vwLineVendorDesc2.Text = myPerformenceItems.Vendorname7;
                        vwLineModuleDesc1.Text = myPerformenceItems.Moduletype5;
                        vwLineModuleDesc2.Text = myPerformenceItems.Moduletype7;
                        vwLineSubTypeDesc1.Text = myPerformenceItems.Modulesubtype5;
                        vwLineSubTypeDesc2.Text = myPerformenceItems.Modulesubtype7;
                        vwLineTxPowerState.Text = myPerformenceItems.Txstreampower3;
                        vwLineTxPowerDesc1.Text = myPerformenceItems.Txstreampower5;
                        vwLineTxPowerDesc2.Text = myPerformenceItems.Txstreampower7;
                        vwLineRxPowerState.Text = myPerformenceItems.Rxstreampower3;
                        vwLineRxPowerDesc1.Text = myPerformenceItems.Rxstreampower5;
                        vwLineRxPowerDesc2.Text = myPerformenceItems.Rxstreampower7;
                        vwLineLaserState.Text = myPerformenceItems.Laserbias3;
                        vwLineLaserDesc1.Text = myPerformenceItems.Laserbias5;
                        vwLineLaserDesc2.Text = myPerformenceItems.Laserbias7;
                        vwLineTempState.Text = myPerformenceItems.Temperature3;
                        vwLineTempDesc1.Text = myPerformenceItems.Temperature5;
                        vwLineTempDesc2.Text = myPerformenceItems.Temperature7;
                        vwLineVolState.Text = myPerformenceItems.Voltage3;
                        vwLineVolDesc1.Text = myPerformenceItems.Voltage5;
                        vwLineVolDesc2.Text = myPerformenceItems.Voltage7;
                        vwLineOLTRxState.Text = myPerformenceItems.OLTpowerRx3;
                        vwLineOLTRxDesc1.Text = myPerformenceItems.OLTpowerRx5;
                        vwLineOLTRxDesc2.Text = myPerformenceItems.OLTpowerRx7;
                        vwLineOLTTxState.Text = myPerformenceItems.OLTpowerTx3;
                        vwLineOLTTxDesc1.Text = myPerformenceItems.OLTpowerTx5;
                        vwLineOLTTxDesc2.Text = myPerformenceItems.OLTpowerTx7;

                        vwDisconnectCount.Text = myPerformenceItems.RadiusTimeOut5;
                        vwDisconnectDate.Text = myPerformenceItems.RadiusTimeOut6;
                        vwLastScan.Text = myPerformenceItems.Quality4;

                        vwFTTxStart.Text = myPerformenceItems.Starttime;
                        vwFTTxEnd.Text = myPerformenceItems.Endtime;
                        vwFTTxFrameIP.Text = myPerformenceItems.FramIp;
                        vwFTTxIPv6.Text = myPerformenceItems.Ipv6;
                        vwFTTxCause.Text = myPerformenceItems.Auth;
                        vwFTTxCallStation.Text = myPerformenceItems.CallingStationID;
                        vwFTTxMac.Text = myPerformenceItems.MacAddr;
                        // Sessiontime arrives as a string count of seconds. Null or empty counts
                        // as 0 seconds, so the usage view still gets a formatted value.
                        int total_session_time = 0;
                        if (myPerformenceItems.Sessiontime != null && myPerformenceItems.Sessiontime != "")
                        {
                            // A non-numeric or out-of-range value makes int.Parse throw. The catch
                            // then runs, the views from usage onward are not filled, and the
                            // progress bar stays visible.
                            total_session_time = int.Parse(myPerformenceItems.Sessiontime);
                        }

                        // mySyncFunctionClass.second_TO_TimeString turns the total seconds into
                        // the text shown for usage; for instance, 0 is passed when no session time
                        // was sent.
                        vwFTTxUsage.Text = mySyncFunctionClass.second_TO_TimeString(total_session_time); //time usage
                        vwFTTxUpload.Text = myPerformenceItems.Upload;
                        vwFTTxDownload.Text = myPerformenceItems.Download;
                        vwFTTxUploadV6.Text = myPerformenceItems.Uploadv6;
                        vwFTTxDownloadV6.Text = myPerformenceItems.Downloadv6;
                        vwFTTxTerminateCause.Text = myPerformenceItems.TerminateCause;

                        // Hiding the bar is the last step, so it disappears only when every
                        // assignment above has succeeded.
                        progressFTTXLine.Visibility = ViewStates.Gone;
                    }

                }
                catch (Exception ex)
                {
                    // One toast covers every failure in this handler: request error, bad JSON or a
                    // bad session time.
                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    SendErrorException(ex);
                }

            });
        }


        /// <summary>
        /// Builds a stack trace from the exception with file information and takes frame 0, the
        /// innermost frame where the exception was thrown. It then hands pageCode, the exception
        /// and that frame's line number to SendMobileDeviceErrorLog.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Handles the action bar's Home (up) item by closing this screen, which returns the user
        /// to the previous activity. Every other menu item goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {

                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

    }

}
