/*
 * Shows line-performance readings for one FTTx customer line. The fragment is built with an
 * account value and a ModelCustomer, and both are kept in its Arguments bundle so OnCreate can
 * restore them when Android recreates it through the empty constructor. OnCreateView binds the
 * labels, then either posts the customer's port details to linePerformanceCheck.php or, when a
 * parsed reply is already held, fills the labels straight away. The reply is read on the UI
 * thread, parsed into FaultLinePerformenceFTTxItems and copied field by field into the labels by
 * setData. Failures while setting up the request are reported through SendErrorException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using AndroidX.Fragment.App;

namespace CyviMex.Fragments
{
    public class CustomerInfoLinePerformanceFTTxFragment : Fragment
    {

        /// <summary>
        /// Parsed reply from the service. It is null until the first successful request and kept
        /// afterwards, so a rebuilt view can be filled without another request.
        /// </summary>
        FaultLinePerformenceFTTxItems itemData;
        ModelCustomer itemDataPass;
        /// <summary>
        /// Raw reply text. Together with itemData it decides in OnCreateView whether a new request
        /// is needed.
        /// </summary>
        String json;

        TextView vwNodeUpState;
        TextView vwNodeUpDesc;

        TextView vwPortPosState;
        TextView vwPortPosDesc;

        TextView vwPortProfileState;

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

        TextView vwDisconnectCount;
        TextView vwDisconnectDate;
        TextView vwLastScan;


        /// <summary>
        /// Page code sent with every error report from this fragment.
        /// </summary>
        string pageCode = "M203-5";
        /// <summary>
        /// Account value posted to the service as the account form field.
        /// </summary>
        string passVal = "";
        /// <summary>
        /// Loading dialog shown while the request runs. Every path of the completion callback hides
        /// it.
        /// </summary>
        newMyloading my_progressDialogMain = new newMyloading();

        /// <summary>
        /// Android uses this constructor to recreate the fragment; the values then come only from
        /// Arguments in OnCreate.
        /// </summary>
        public CustomerInfoLinePerformanceFTTxFragment()
        {
        }

        /// <summary>
        /// Keeps the values in fields and also in Arguments, with the customer serialised to JSON,
        /// because after a recreation only the bundle survives.
        /// </summary>
        public CustomerInfoLinePerformanceFTTxFragment(string qtVal1, ModelCustomer itemVal): base()
        {
            passVal = qtVal1;
            itemDataPass = itemVal;
            Arguments = new Bundle();
            Arguments.PutString("passVal", qtVal1);
            Arguments.PutString("itemDataPass", JsonConvert.SerializeObject(itemVal));
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Reads the account back from Arguments, falling back to the current field when the
            // bundle or the key is missing.
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
            // Deserialises the customer only when the field is empty, which is the case after a
            // recreation through the empty constructor.
            itemDataPass = itemDataPass ?? JsonConvert.DeserializeObject<ModelCustomer>(Arguments.GetString("itemDataPass"));
        }

       

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {            

            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates without attaching, because the fragment manager adds the returned view to
            // the container itself.
            var view = inflater.Inflate(Resource.Layout.FragmentNetworkPerformanceFTTxContent, container, false);
            vwNodeUpState = view.FindViewById<TextView>(Resource.Id.lblNodeUpState);
            vwNodeUpDesc = view.FindViewById<TextView>(Resource.Id.lblNodeUpDesc);
            vwPortPosState = view.FindViewById<TextView>(Resource.Id.lblPortPosState);
            vwPortPosDesc = view.FindViewById<TextView>(Resource.Id.lblPortPosDesc);
            vwPortProfileState = view.FindViewById<TextView>(Resource.Id.lblPortProfileState);
            vwLineVendorDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineVendorDesc1);
            vwLineVendorDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineVendorDesc2);
            vwLineModuleDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineModuleDesc1);
            vwLineModuleDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineModuleDesc2);
            vwLineSubTypeDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineSubTypeDesc1);
            vwLineSubTypeDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineSubTypeDesc2);
            vwLineTxPowerState = view.FindViewById<TextView>(Resource.Id.vwLineTxPowerState);
            vwLineTxPowerDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineTxPowerDesc1);
            vwLineTxPowerDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineTxPowerDesc2);
            vwLineRxPowerState = view.FindViewById<TextView>(Resource.Id.vwLineRxPowerState);
            vwLineRxPowerDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineRxPowerDesc1);
            vwLineRxPowerDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineRxPowerDesc2);
            vwLineLaserState = view.FindViewById<TextView>(Resource.Id.vwLineLaserState);
            vwLineLaserDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineLaserDesc1);
            vwLineLaserDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineLaserDesc2);
            vwLineTempState = view.FindViewById<TextView>(Resource.Id.vwLineTempState);
            vwLineTempDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineTempDesc1);
            vwLineTempDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineTempDesc2);
            vwLineVolState = view.FindViewById<TextView>(Resource.Id.vwLineVolState);
            vwLineVolDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineVolDesc1);
            vwLineVolDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineVolDesc2);
            vwLineOLTRxState = view.FindViewById<TextView>(Resource.Id.vwLineOLTRxState);
            vwLineOLTRxDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineOLTRxDesc1);
            vwLineOLTRxDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineOLTRxDesc2);
            vwLineOLTTxState = view.FindViewById<TextView>(Resource.Id.vwLineOLTTxState);
            vwLineOLTTxDesc1 = view.FindViewById<TextView>(Resource.Id.vwLineOLTTxDesc1);
            vwLineOLTTxDesc2 = view.FindViewById<TextView>(Resource.Id.vwLineOLTTxDesc2);
            vwDisconnectCount = view.FindViewById<TextView>(Resource.Id.vwDisconnectCount);
            vwDisconnectDate = view.FindViewById<TextView>(Resource.Id.vwDisconnectDate);
            vwLastScan = view.FindViewById<TextView>(Resource.Id.vwLastScan);

            // A fresh instance, or one whose reply was never parsed, requests the data. When the
            // instance is kept while its view is rebuilt, the cached itemData is shown again
            // without a network call.
            if (json == "" || json == null || itemData == null)
            {
                loadData();
            }
            else
            {
                setData();
            }
            return view;
        }

        //*** GET Data For List
        private void loadData()
        {
            // Posts the customer's port, profile, traffic and account fields as a form and returns
            // at once; the labels are filled later in the completion callback.
            try
            {
                var client = new WebClient();
                // Builds the endpoint by appending the script name directly to
                // GlobalVariable.ServicePath.
                Uri uri = new Uri((GlobalVariable.ServicePath).ToString() + "linePerformanceCheck.php");

                var postData = new NameValueCollection();

                // The dialog opens before the request starts, so it covers the whole wait for the
                // reply.
                my_progressDialogMain.showProgress(this.Activity, "Loading Data...", false);/*สร้าง Loading*/

                postData.Add("account", passVal);
                postData.Add("IP", itemDataPass.IP);
                postData.Add("SubRack", itemDataPass.SubRack);
                postData.Add("Slot", itemDataPass.Slot);
                postData.Add("Port", itemDataPass.Port);
                postData.Add("Profile", itemDataPass.ADSLProfile);
                postData.Add("Traffic", itemDataPass.TrafficTable);
                postData.Add("UserName", itemDataPass.UserName);
                postData.Add("isFTTX", itemDataPass.IsFTTX);

                client.UploadValuesAsync(uri, postData);

                // The handler moves to the UI thread through the Activity before touching any
                // view. If the fragment has been detached, Activity is null and nothing inside
                // runs.
                client.UploadValuesCompleted += (o, e) =>
                {
                    this.Activity?.RunOnUiThread(() => {
                        try
                        {
                            // Reading e.Result throws when the request failed, which sends control
                            // to the catch below; that catch only hides the dialog.
                            json = Encoding.UTF8.GetString(e.Result);
                            my_progressDialogMain.hideProgress();
                            // The service reports a failed backend connection with the literal
                            // text error connect. That reply is not parsed, and the labels keep
                            // their previous text.
                            if (json != "error connect")
                            {
                                // Any other text is parsed as the readings object; malformed JSON
                                // also ends in the catch.
                                itemData = JsonConvert.DeserializeObject<FaultLinePerformenceFTTxItems>(json);
                                setData();
                            }
                            else
                            {
                                my_progressDialogMain.hideProgress();
                            }
                        }
                        catch (Exception ex)
                        {
                            my_progressDialogMain.hideProgress();
                        }
                    });
                };
            }
            catch (Exception ex)/* หากการทำงาน catch ข้อผิดพลาดของโปรแกมไว้ได้ จะทำการ record ข้อผิดพลาด และ ส่ง log error*/
            {
                // Only errors raised while building or starting the request land here; errors in
                // the callback are handled inside it.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Copies the parsed readings into the labels one to one. It is called only after the
        /// labels are bound and itemData has been parsed.
        /// </summary>
        private void setData()
        {
            vwNodeUpState.Text = itemData.NodeUp3;
            vwNodeUpDesc.Text = itemData.NodeUp5;
            vwPortPosState.Text = itemData.Port3;
            vwPortPosDesc.Text = itemData.Port5;
            vwPortProfileState.Text = itemData.Profile3;
            vwLineVendorDesc1.Text = itemData.Vendorname5;
            vwLineVendorDesc2.Text = itemData.Vendorname7;
            vwLineModuleDesc1.Text = itemData.Moduletype5;
            vwLineModuleDesc2.Text = itemData.Moduletype7;
            vwLineSubTypeDesc1.Text = itemData.Modulesubtype5;
            vwLineSubTypeDesc2.Text = itemData.Modulesubtype7;
            vwLineTxPowerState.Text = itemData.Txstreampower3;
            vwLineTxPowerDesc1.Text = itemData.Txstreampower5;
            vwLineTxPowerDesc2.Text = itemData.Txstreampower7;
            vwLineRxPowerState.Text = itemData.Rxstreampower3;
            vwLineRxPowerDesc1.Text = itemData.Rxstreampower5;
            vwLineRxPowerDesc2.Text = itemData.Rxstreampower7;
            vwLineLaserState.Text = itemData.Laserbias3;
            vwLineLaserDesc1.Text = itemData.Laserbias5;
            vwLineLaserDesc2.Text = itemData.Laserbias7;
            vwLineTempState.Text = itemData.Temperature3;
            vwLineTempDesc1.Text = itemData.Temperature5;
            vwLineTempDesc2.Text = itemData.Temperature7;
            vwLineVolState.Text = itemData.Voltage3;
            vwLineVolDesc1.Text = itemData.Voltage5;
            vwLineVolDesc2.Text = itemData.Voltage7;
            vwLineOLTRxState.Text = itemData.OLTpowerRx3;
            vwLineOLTRxDesc1.Text = itemData.OLTpowerRx5;
            vwLineOLTRxDesc2.Text = itemData.OLTpowerRx7;
            vwLineOLTTxState.Text = itemData.OLTpowerTx3;
            vwLineOLTTxDesc1.Text = itemData.OLTpowerTx5;
            vwLineOLTTxDesc2.Text = itemData.OLTpowerTx7;
            vwDisconnectCount.Text = itemData.RadiusTimeOut5;
            vwDisconnectDate.Text = itemData.RadiusTimeOut6;
            vwLastScan.Text = itemData.Quality4;
        }

        /// <summary>
        /// Reports an exception together with the page code and the source line of the frame where
        /// it was thrown.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                // Passing true asks for file and line information. Frame 0 is the innermost frame,
                // and GetFileLineNumber yields 0 when no debug symbols are available.
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();
                // Any failure while reporting is caught and dropped, so reporting cannot raise a
                // second exception to the caller.
                new SendMobileDeviceErrorLog(this.Activity, this.pageCode, ex, line).Execute();
            }
            catch (Exception SendEx)
            {

            }
        }

    }
}
