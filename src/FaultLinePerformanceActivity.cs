/*
 * Shows performance and session details for one subscriber line on an Android screen. It reads the
 * line's identifiers from the launching intent, posts them as a form to a remote service, and
 * writes fields of the JSON reply into a fixed set of text views. Control passes from OnCreate,
 * which binds every view before anything is requested, to load_FaultLinePerformance_data, which
 * sends the request and returns at once. The reply then reaches
 * clientNetworkEQ_UploadValuesCompleted, which updates the views on the UI thread and hides the
 * progress bar. Every catch block hands the exception to SendErrorException, which reports it
 * together with pageCode.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Newtonsoft.Json;
using CyviMex.Models;

namespace CyviMex
{
    /// <summary>
    /// The screen is locked to portrait, and declaring Orientation and ScreenSize in
    /// ConfigurationChanges tells Android not to recreate the activity for those changes, so the
    /// bound views and any pending request survive them.
    /// </summary>
    [Activity(Label = "Line Performance XDSL", ScreenOrientation = ScreenOrientation.Portrait, Name = "CyviMex.FaultLinePerformanceActivity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class FaultLinePerformanceActivity : AppCompatActivity
    {
        //find control
        //OLT UP STATE
        TextView vwNodeUpState;
        /// <summary>
        /// Each section pairs a State view with one or more description views; the reply handler
        /// fills them in the same grouping, so a new row needs a field here, a FindViewById in
        /// OnCreate and an assignment in the handler.
        /// </summary>
        TextView vwNodeUpDesc;

        //PORT POSITION
        TextView vwPortPosState;
        TextView vwPortPosDesc;

        //PORT STANDARD 
        TextView vwPortStdState;
        TextView vwPortStdDesc;

        //PORT ADMIN
        TextView vwPortAdminState;
        TextView vwPortAdminDesc;

        //PORT OPERATION
        TextView vwPortOprState;
        TextView vwPortOprDesc;

        // PORT PROFILE
        TextView vwPortProfileState;
        TextView vwPortProfileDesc;

        //LINE DOWN RATE
        TextView vwLineDownRateState;
        /// <summary>
        /// Line rows carry two description views where port rows carry one, matching the extra
        /// field with suffix 7 that the reply provides for each line measurement.
        /// </summary>
        TextView vwLineDownRateDesc1;
        TextView vwLineDownRateDesc2;

        // LINE DOWN MAX RATE
        TextView vwLineDownMaxRateState;
        TextView vwLineDownMaxRateDesc1;
        TextView vwLineDownMaxRateDesc2;

        // LINE DOWN ATTEN
        TextView vwLineDownAttenState;
        TextView vwLineDownAttenDesc1;
        TextView vwLineDownAttenDesc2;

        // LINE DOWN SNR
        TextView vwLineDownSNRState;
        TextView vwLineDownSNRDesc1;
        TextView vwLineDownSNRDesc2;

        // LINE DOWN POWER
        TextView vwLineDownPowerState;
        TextView vwLineDownPowerDesc1;
        TextView vwLineDownPowerDesc2;

        // LINE UP RATE
        TextView vwLineUpRateState;
        TextView vwLineUpRateDesc1;
        TextView vwLineUpRateDesc2;

        // LINE UP MAX RATE
        TextView vwLineUpMaxRateState;
        TextView vwLineUpMaxRateDesc1;
        TextView vwLineUpMaxRateDesc2;

        // LINE UP ATTEN
        TextView vwLineUpAttenState;
        TextView vwLineUpAttenDesc1;
        TextView vwLineUpAttenDesc2;

        //LINE UP SNR
        TextView vwLineUpSNRState;
        TextView vwLineUpSNRDesc1;
        TextView vwLineUpSNRDesc2;

        //LINE UP POWER
        TextView vwLineUpPowerState;
        TextView vwLineUpPowerDesc1;
        TextView vwLineUpPowerDesc2;

        //DISCONNECT
        TextView vwDisconnectCount;
        /// <summary>
        /// Unlike the other groups, these three views are filled from reply fields whose names do
        /// not follow the State/description suffix pattern, so check the handler before reordering
        /// them.
        /// </summary>
        TextView vwDisconnectDate;
        TextView vwLastScan;

        //DSL
        TextView vwDSLStart;
        TextView vwDSLEnd;
        TextView vwDSLFrameIP;
        TextView vwDSLIPv6;
        TextView vwDSLCause;
        TextView vwDSLCallStation;
        TextView vwDSLMac;
        TextView vwDSLUsage;
        TextView vwDSLUpload;
        TextView vwDSLDownload;
        TextView vwDSLUploadV6;
        TextView vwDSLDownloadV6;
        TextView vwDSLTerminateCause;

        //public variable
        public string flp_ip = "";
        public string flp_account = "";
        public string flp_slot = "";
        public string flp_subrack = "";
        public string flp_portID = "";
        public string flp_adsl = "";
        public string flp_traffic = "";
        public string flp_isFttx = "";

        //Progerss XDSL
        ProgressBar progressXDSL;

        /// <summary>
        /// Holds the last deserialized reply; it stays null until a reply other than the "error
        /// connect" sentinel has been parsed.
        /// </summary>
        FaultLinePerformenceItems myPerformenceItems;

        /// <summary>
        /// Identifier of this screen that SendErrorException attaches to every error report.
        /// </summary>
        string pageCode = "M205";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base call sits outside the try block, so a failure there is not swallowed by the
            // local error reporting.
            base.OnCreate(savedInstanceState);
            try
            {
                // set the layout file for this activity
                SetContentView(Resource.Layout.fault_line_performance);

                //รับตัวแปรจากหน้าก่อน
                flp_ip = Intent.GetStringExtra("ip") ?? string.Empty;
                flp_account = Intent.GetStringExtra("account") ?? string.Empty;
                flp_slot = Intent.GetStringExtra("SLOT") ?? string.Empty;
                flp_subrack = Intent.GetStringExtra("SUB_RACK") ?? string.Empty;
                flp_portID = Intent.GetStringExtra("PORT_ID") ?? string.Empty;
                flp_adsl = Intent.GetStringExtra("ADSL") ?? string.Empty;
                flp_traffic = Intent.GetStringExtra("TRAFFIC") ?? string.Empty;
                flp_isFttx = Intent.GetStringExtra("IsFTTx") ?? string.Empty;

                //หา control ID
                progressXDSL = FindViewById<ProgressBar>(Resource.Id.progressXDSLFaultLinePerformance);

                //OLT UP STATE
                vwNodeUpState = FindViewById<TextView>(Resource.Id.txtNodeUpStateFT);
                vwNodeUpDesc = FindViewById<TextView>(Resource.Id.txtNodeUpDescriptionFT);

                //PORT POSITION
                vwPortPosState = FindViewById<TextView>(Resource.Id.txtPortPositionStateFT);
                vwPortPosDesc = FindViewById<TextView>(Resource.Id.txtPortPositionDescriptionFT);

                //PORT STANDARD 
                vwPortStdState = FindViewById<TextView>(Resource.Id.txtPortStandardStateFT);
                vwPortStdDesc = FindViewById<TextView>(Resource.Id.txtPortStandardDescriptionFT);

                //PORT ADMIN
                vwPortAdminState = FindViewById<TextView>(Resource.Id.txtAdminStateFT);
                vwPortAdminDesc = FindViewById<TextView>(Resource.Id.txtAdminDescriptionFT);

                //PORT OPERATION
                vwPortOprState = FindViewById<TextView>(Resource.Id.txtOprationStateFT);
                vwPortOprDesc = FindViewById<TextView>(Resource.Id.txtOprationDescriptionFT);

                // PORT PROFILE
                vwPortProfileState = FindViewById<TextView>(Resource.Id.txtProfileStateFT);
                vwPortProfileDesc = FindViewById<TextView>(Resource.Id.txtProfileDescriptionFT);

                //LINE DOWN RATE
                vwLineDownRateState = FindViewById<TextView>(Resource.Id.txtLineDownRateStateFT);
                vwLineDownRateDesc1 = FindViewById<TextView>(Resource.Id.txtLineDownRateDescription1FT);
                vwLineDownRateDesc2 = FindViewById<TextView>(Resource.Id.txtLineDownRateDescription2FT);

                //LINE DOWN MAX RATE
                vwLineDownMaxRateState = FindViewById<TextView>(Resource.Id.txtLineDownMaxRateStateFT);
                vwLineDownMaxRateDesc1 = FindViewById<TextView>(Resource.Id.txtLineDownMaxRateDescription1FT);
                vwLineDownMaxRateDesc2 = FindViewById<TextView>(Resource.Id.txtLineDownMaxRateDescription2FT);

                // LINE DOWN ATTEN
                vwLineDownAttenState = FindViewById<TextView>(Resource.Id.txtLineDownAttenStateFT);
                vwLineDownAttenDesc1 = FindViewById<TextView>(Resource.Id.txtLineDownAttenDescription1FT);
                vwLineDownAttenDesc2 = FindViewById<TextView>(Resource.Id.txtLineDownAttenDescription2FT);

                // LINE DOWN SNR
                vwLineDownSNRState = FindViewById<TextView>(Resource.Id.txtLineDownSNRStateFT);
                vwLineDownSNRDesc1 = FindViewById<TextView>(Resource.Id.txtLineDownSNRDescription1FT);
                vwLineDownSNRDesc2 = FindViewById<TextView>(Resource.Id.txtLineDownSNRDescription2FT);

                // LINE DOWN POWER
                vwLineDownPowerState = FindViewById<TextView>(Resource.Id.txtLineDownPowerStateFT);
                vwLineDownPowerDesc1 = FindViewById<TextView>(Resource.Id.txtLineDownPowerDescription1FT);
                vwLineDownPowerDesc2 = FindViewById<TextView>(Resource.Id.txtLineDownPowerDescription2FT);

                // LINE UP RATE
                vwLineUpRateState = FindViewById<TextView>(Resource.Id.txtLineUpRateStateFT);
                vwLineUpRateDesc1 = FindViewById<TextView>(Resource.Id.txtLineUpRateDescription1FT);
                vwLineUpRateDesc2 = FindViewById<TextView>(Resource.Id.txtLineUpRateDescription2FT);

                //LINE UP MAX RATE
                vwLineUpMaxRateState = FindViewById<TextView>(Resource.Id.txtLineUpMaxRateStateFT);
                vwLineUpMaxRateDesc1 = FindViewById<TextView>(Resource.Id.txtLineUpMaxRateDescription1FT);
                vwLineUpMaxRateDesc2 = FindViewById<TextView>(Resource.Id.txtLineUpMaxRateDescription2FT);

                // LINE UP ATTEN
                vwLineUpAttenState = FindViewById<TextView>(Resource.Id.txtLineUpAttenStateFT);
                vwLineUpAttenDesc1 = FindViewById<TextView>(Resource.Id.txtLineUpAttenDescription1FT);
                vwLineUpAttenDesc2 = FindViewById<TextView>(Resource.Id.txtLineUpAttenDescription2FT);

                //LINE UP SNR
                vwLineUpSNRState = FindViewById<TextView>(Resource.Id.txtLineUpSNRStateFT);
                vwLineUpSNRDesc1 = FindViewById<TextView>(Resource.Id.txtLineUpSNRDescription1FT);
                vwLineUpSNRDesc2 = FindViewById<TextView>(Resource.Id.txtLineUpSNRDescription2FT);

                //LINE UP POWER
                vwLineUpPowerState = FindViewById<TextView>(Resource.Id.txtLineUpPowerStateFT);
                vwLineUpPowerDesc1 = FindViewById<TextView>(Resource.Id.txtLineUpPowerDescription1FT);
                vwLineUpPowerDesc2 = FindViewById<TextView>(Resource.Id.txtLineUpPowerDescription2FT);

                //DISCONNECT
                vwDisconnectCount = FindViewById<TextView>(Resource.Id.txtDisconnectCount);
                vwDisconnectDate = FindViewById<TextView>(Resource.Id.txtDisconnectDate);
                vwLastScan = FindViewById<TextView>(Resource.Id.txtLastScan);

                //DSL
                vwDSLStart = FindViewById<TextView>(Resource.Id.txtStart);
                vwDSLEnd = FindViewById<TextView>(Resource.Id.txtEnd);
                vwDSLFrameIP = FindViewById<TextView>(Resource.Id.txtFrameIP);
                vwDSLIPv6 = FindViewById<TextView>(Resource.Id.txtIPv6);
                vwDSLCause = FindViewById<TextView>(Resource.Id.txtCause);
                vwDSLCallStation = FindViewById<TextView>(Resource.Id.txtCallStation);
                vwDSLMac = FindViewById<TextView>(Resource.Id.txtMac);
                vwDSLUsage = FindViewById<TextView>(Resource.Id.txtUsage);
                vwDSLUpload = FindViewById<TextView>(Resource.Id.txtUpload);
                vwDSLDownload = FindViewById<TextView>(Resource.Id.txtDownload);
                vwDSLUploadV6 = FindViewById<TextView>(Resource.Id.txtUploadV6);
                vwDSLDownloadV6 = FindViewById<TextView>(Resource.Id.txtDownloadV6);
                vwDSLTerminateCause = FindViewById<TextView>(Resource.Id.txtTerminateCause);

                // Only the account is checked; the other parameters may be empty and are still
                // posted. With no account, a short toast is shown and no request is made.
                if (flp_account != string.Empty)
                {
                    load_FaultLinePerformance_data();
                }
                else
                {
                    Toast.MakeText(this, "ไม่พบข้อมูลกรุณาลองใหม่อีกครั้ง", ToastLength.Short).Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure while binding views or reading extras is reported instead of
                // crashing the screen, which may leave some view fields null.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Builds an eight-field form from the intent values and starts an asynchronous POST; the
        /// method returns before any reply arrives, and the reply is handled solely by the
        /// UploadValuesCompleted event.
        /// </summary>
        private void load_FaultLinePerformance_data()
        {
            try
            {
                // Get data
                WebClient netclient = new WebClient();
                // The file name is appended directly to GlobalVariable.ServicePath, so that value
                // must already end with a path separator for the URI to be correct.
                Uri MyURI = new Uri(GlobalVariable.ServicePath.ToString() + "linePerformance.php");


                NameValueCollection PostValue = new NameValueCollection();

                // Form keys differ from the intent keys: ADSL is sent as profile and IsFTTx as
                // isfttx, while SLOT, SUB_RACK and PORT_ID become slot, subrack and port.
                PostValue.Add("ip", flp_ip);
                PostValue.Add("slot", flp_slot);
                PostValue.Add("subrack", flp_subrack);
                PostValue.Add("port", flp_portID);
                PostValue.Add("account", flp_account);
                PostValue.Add("isfttx", flp_isFttx);
                PostValue.Add("profile", flp_adsl);
                PostValue.Add("traffic", flp_traffic);

                // UploadValuesAsync sends the collection as an application/x-www-form-urlencoded
                // POST body and delivers the raw response bytes through the completion event.
                netclient.UploadValuesAsync(MyURI, PostValue);
                netclient.UploadValuesCompleted += clientNetworkEQ_UploadValuesCompleted;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Receives the service reply and writes it into the views; the whole body runs inside
        /// RunOnUiThread, so every view update happens on the UI thread no matter which thread
        /// raised the event.
        /// </summary>
        private void clientNetworkEQ_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    // Reading e.Result throws when the request failed or was cancelled; the catch
                    // below turns that into a toast and an error report.
                    string result = Encoding.UTF8.GetString(e.Result);

                    // The exact text "error connect" is treated as a service-side failure: the
                    // views keep their old text, no toast appears and the progress bar keeps
                    // spinning.
                    if (result != "error connect")
                    {
                        // Json.NET matches JSON keys to the model's property names without regard
                        // to case; keys missing from the reply leave the matching properties at
                        // their defaults, and those values are assigned to the views below as they
                        // are.
                        myPerformenceItems = JsonConvert.DeserializeObject<FaultLinePerformenceItems>(result);

                        //OLT UP STATE
                        vwNodeUpState.Text = myPerformenceItems.NodeUp3;
                        vwNodeUpDesc.Text = myPerformenceItems.NodeUp5;

                        //PORT POSITION
                        vwPortPosState.Text = myPerformenceItems.Port3;
                        vwPortPosDesc.Text = myPerformenceItems.Port5;

                        //PORT STANDARD 
                        vwPortStdState.Text = myPerformenceItems.Standardport3;
                        vwPortStdDesc.Text = myPerformenceItems.Standardport5;

                        //PORT ADMIN
                        vwPortAdminState.Text = myPerformenceItems.Adminstatus3;
                        vwPortAdminDesc.Text = myPerformenceItems.Adminstatus5;

                        //PORT OPERATION
                        vwPortOprState.Text = myPerformenceItems.Operationstatus3;
                        vwPortOprDesc.Text = myPerformenceItems.Operationstatus5;

                        // PORT PROFILE
                        vwPortProfileState.Text = myPerformenceItems.Profile3;
                        vwPortProfileDesc.Text = myPerformenceItems.Profile5;

                        //LINE DOWN RATE
                        vwLineDownRateState.Text = myPerformenceItems.Downstreamrate3;
                        vwLineDownRateDesc1.Text = myPerformenceItems.Downstreamrate5;
                        vwLineDownRateDesc2.Text = myPerformenceItems.Downstreamrate7;

                        //LINE DOWN MAX RATE
                        vwLineDownMaxRateState.Text = myPerformenceItems.Downstreammaxrate3;
                        vwLineDownMaxRateDesc1.Text = myPerformenceItems.Downstreammaxrate5;
                        vwLineDownMaxRateDesc2.Text = myPerformenceItems.Downstreammaxrate7;

                        // LINE DOWN ATTEN
                        vwLineDownAttenState.Text = myPerformenceItems.Downstreamatten3;
                        vwLineDownAttenDesc1.Text = myPerformenceItems.Downstreamatten5;
                        vwLineDownAttenDesc2.Text = myPerformenceItems.Downstreamatten7;

                        // LINE DOWN SNR
                        vwLineDownSNRState.Text = myPerformenceItems.DownstreamSNR3;
                        vwLineDownSNRDesc1.Text = myPerformenceItems.DownstreamSNR5;
                        vwLineDownSNRDesc2.Text = myPerformenceItems.DownstreamSNR7;

                        // LINE DOWN POWER
                        vwLineDownPowerState.Text = myPerformenceItems.Downstreampower3;
                        vwLineDownPowerDesc1.Text = myPerformenceItems.Downstreampower5;
                        vwLineDownPowerDesc2.Text = myPerformenceItems.Downstreampower7;

                        // LINE UP RATE
                        vwLineUpRateState.Text = myPerformenceItems.Upstreamrate3;
                        vwLineUpRateDesc1.Text = myPerformenceItems.Upstreamrate5;
                        vwLineUpRateDesc2.Text = myPerformenceItems.Upstreamrate7;

                        //LINE UP MAX RATE
                        vwLineUpMaxRateState.Text = myPerformenceItems.Upstreammaxrate3;
                        vwLineUpMaxRateDesc1.Text = myPerformenceItems.Upstreammaxrate5;
                        vwLineUpMaxRateDesc2.Text = myPerformenceItems.Upstreammaxrate7;

                        // LINE UP ATTEN
                        vwLineUpAttenState.Text = myPerformenceItems.Upstreamatten3;
                        vwLineUpAttenDesc1.Text = myPerformenceItems.Upstreamatten5;
                        vwLineUpAttenDesc2.Text = myPerformenceItems.Upstreamatten7;

                        //LINE UP SNR
                        vwLineUpSNRState.Text = myPerformenceItems.UpstreamSNR3;
                        vwLineUpSNRDesc1.Text = myPerformenceItems.UpstreamSNR5;
                        vwLineUpSNRDesc2.Text = myPerformenceItems.UpstreamSNR7;

                        //LINE UP POWER
                        vwLineUpPowerState.Text = myPerformenceItems.Upstreampower3;
                        vwLineUpPowerDesc1.Text = myPerformenceItems.Upstreampower5;
                        vwLineUpPowerDesc2.Text = myPerformenceItems.Upstreampower7;

                        //DISCONNECT
                        vwDisconnectCount.Text = myPerformenceItems.RadiusTimeOut5;
                        vwDisconnectDate.Text = myPerformenceItems.RadiusTimeOut6;
                        vwLastScan.Text = myPerformenceItems.Quality4;

                        //DSL
                        vwDSLStart.Text = myPerformenceItems.Starttime;
                        vwDSLEnd.Text = myPerformenceItems.Endtime;
                        vwDSLFrameIP.Text = myPerformenceItems.FramIp;
                        vwDSLIPv6.Text = myPerformenceItems.Ipv6;
                        vwDSLCause.Text = myPerformenceItems.Auth;
                        vwDSLCallStation.Text = myPerformenceItems.CallingStationID;
                        vwDSLMac.Text = myPerformenceItems.MacAddr;

                        // A null or empty Sessiontime counts as 0 seconds. A value such as "3725"
                        // is parsed to 3725 and passed on. Text that is not an integer, or that
                        // lies outside the int range, throws. The views above then keep their new
                        // values, while Usage and everything after it keep their old ones.
                        int sessiontime = 0;

                        if (myPerformenceItems.Sessiontime != null && myPerformenceItems.Sessiontime != "")
                        {
                            sessiontime = int.Parse(myPerformenceItems.Sessiontime);
                        }

                        // The number of seconds is handed to
                        // mySyncFunctionClass.second_TO_TimeString, and its returned string is
                        // shown unchanged.
                        vwDSLUsage.Text = mySyncFunctionClass.second_TO_TimeString(sessiontime);
                        vwDSLUpload.Text = myPerformenceItems.Upload;
                        vwDSLDownload.Text = myPerformenceItems.Download;
                        vwDSLUploadV6.Text = myPerformenceItems.Uploadv6;
                        vwDSLDownloadV6.Text = myPerformenceItems.Downloadv6;
                        vwDSLTerminateCause.Text = myPerformenceItems.TerminateCause;

                        //ปิด Loading
                        progressXDSL.Visibility = Android.Views.ViewStates.Gone;
                    }

                }
                catch (Exception ex)
                {
                    // A short toast tells the user the data could not be loaded, and the exception
                    // is then reported like every other failure on this screen.
                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Reports an exception using the file line number from frame 0 of its stack trace, the
        /// point where it was thrown. Without debug symbols that number is 0. If the trace has no
        /// frames, the null frame throws and nothing is sent. The empty catch ensures that
        /// reporting never throws back into the catch blocks that call it.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                // Metadata
                StackTrace st = new StackTrace(ex, true);
                // Get the top stack frame
                StackFrame frame = st.GetFrame(0);
                // Get the line number from the stack frame
                int line = frame.GetFileLineNumber();

                // The report carries this activity, pageCode, the exception itself and the line
                // number found above.
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute(new string[] { });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The action bar's Home (up) button closes this screen with Finish; every other menu item
        /// falls through to the base implementation.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    this.Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

    }
}
