/*
 * Runs a line performance check for one customer and shows the result as rows of state and
 * description values. The customer record passed in supplies the line location and settings, which
 * loadData posts to the check service together with the account number. The reply is kept as raw
 * JSON in json and parsed into itemData. setData then copies its fields into the text views found
 * in OnCreateView. Because json and itemData live on the fragment instance, a recreated view
 * reuses them instead of checking the line again. A reply of exactly "error connect" counts as no
 * result and leaves the views unchanged.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;

namespace CyviMex.Fragments
{
    public class CustomerInfoLinePerformanceFragment : AndroidX.Fragment.App.Fragment
    {

        /// <summary>
        /// Parsed result of the last check. It is null until a check succeeds, and setData requires
        /// it to be set.
        /// </summary>
        FaultLinePerformenceItems itemData;
        /// <summary>
        /// Customer record passed in by the caller. Its line fields become the request parameters.
        /// </summary>
        ModelCustomer itemDataPass;

        /// <summary>
        /// Raw text of the last reply, including an "error connect" reply.
        /// </summary>
        string json;
        /// <summary>
        /// Most checks have a state view and one description view. The rate, max rate, attenuation,
        /// SNR and power rows in both directions have a state view and two description views.
        /// </summary>
        TextView vwNodeUpState;
        TextView vwNodeUpDesc;
        TextView vwPortPosState;
        TextView vwPortPosDesc;
        TextView vwPortStdState;
        TextView vwPortStdDesc;
        TextView vwPortAdminState;
        TextView vwPortAdminDesc;
        TextView vwPortOprState;
        TextView vwPortOprDesc;
        TextView vwPortProfileState;
        TextView vwPortProfileDesc;
        TextView vwLineDownRateState;
        TextView vwLineDownRateDesc1;
        TextView vwLineDownRateDesc2;
        TextView vwLineDownMaxRateState;
        TextView vwLineDownMaxRateDesc1;
        TextView vwLineDownMaxRateDesc2;
        TextView vwLineDownAttenState;
        TextView vwLineDownAttenDesc1;
        TextView vwLineDownAttenDesc2;
        TextView vwLineDownSNRState;
        TextView vwLineDownSNRDesc1;
        TextView vwLineDownSNRDesc2;
        TextView vwLineDownPowerState;
        TextView vwLineDownPowerDesc1;
        TextView vwLineDownPowerDesc2;
        TextView vwLineUpRateState;
        TextView vwLineUpRateDesc1;
        TextView vwLineUpRateDesc2;
        TextView vwLineUpMaxRateState;
        TextView vwLineUpMaxRateDesc1;
        TextView vwLineUpMaxRateDesc2;
        TextView vwLineUpAttenState;
        TextView vwLineUpAttenDesc1;
        TextView vwLineUpAttenDesc2;
        TextView vwLineUpSNRState;
        TextView vwLineUpSNRDesc1;
        TextView vwLineUpSNRDesc2;
        TextView vwLineUpPowerState;
        TextView vwLineUpPowerDesc1;
        TextView vwLineUpPowerDesc2;
        TextView vwDisconnectCount;
        TextView vwDisconnectDate;
        TextView vwLastScan;
        string pageCode = "M203-6";
        string passVal = "";
        newMyloading my_progressDialogMain = new newMyloading();

        public CustomerInfoLinePerformanceFragment()
        {
        }

        /// <summary>
        /// Both values are written to Arguments, the record as JSON, because a recreated fragment
        /// is built with the parameterless constructor and receives only its Arguments.
        /// </summary>
        public CustomerInfoLinePerformanceFragment(string qtVal1, ModelCustomer itemVal)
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
            // Falls back to the constructor's value when Arguments is missing or lacks the key.
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
            // Keeps the constructor's record when present. After recreation the field is null and
            // the record is rebuilt from Arguments, which must then exist and hold the
            // itemDataPass key.
            itemDataPass = itemDataPass ?? JsonConvert.DeserializeObject<ModelCustomer>(Arguments.GetString("itemDataPass"));
        }
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.detail_customerinfo_fragment_lineperformance, container, false);

            // All views must be found before loadData or setData runs, since setData writes into
            // them.
            vwNodeUpState = view.FindViewById<TextView>(Resource.Id.txtNodeUpState);
            vwNodeUpDesc = view.FindViewById<TextView>(Resource.Id.txtNodeUpDesc);
            vwPortPosState = view.FindViewById<TextView>(Resource.Id.txtPortPosState);
            vwPortPosDesc = view.FindViewById<TextView>(Resource.Id.txtPortPosDesc);
            vwPortStdState = view.FindViewById<TextView>(Resource.Id.txtPortStdState);
            vwPortStdDesc = view.FindViewById<TextView>(Resource.Id.txtPortStdDesc);
            vwPortAdminState = view.FindViewById<TextView>(Resource.Id.txtPortAdminState);
            vwPortAdminDesc = view.FindViewById<TextView>(Resource.Id.txtPortAdminDesc);
            vwPortOprState = view.FindViewById<TextView>(Resource.Id.txtPortOprState);
            vwPortOprDesc = view.FindViewById<TextView>(Resource.Id.txtPortOprDesc);
            vwPortProfileState = view.FindViewById<TextView>(Resource.Id.txtPortProfileState);
            vwPortProfileDesc = view.FindViewById<TextView>(Resource.Id.txtPortProfileDesc);
            vwLineDownRateState = view.FindViewById<TextView>(Resource.Id.txtLineDownRateState);
            vwLineDownRateDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineDownRateDesc1);
            vwLineDownRateDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineDownRateDesc2);
            vwLineDownMaxRateState = view.FindViewById<TextView>(Resource.Id.txtLineDownMaxRateState);
            vwLineDownMaxRateDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineDownMaxRateDesc1);
            vwLineDownMaxRateDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineDownMaxRateDesc2);
            vwLineDownAttenState = view.FindViewById<TextView>(Resource.Id.txtLineDownAttenState);
            vwLineDownAttenDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineDownAttenDesc1);
            vwLineDownAttenDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineDownAttenDesc2);
            vwLineDownSNRState = view.FindViewById<TextView>(Resource.Id.txtLineDownSNRState);
            vwLineDownSNRDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineDownSNRDesc1);
            vwLineDownSNRDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineDownSNRDesc2);
            vwLineDownPowerState = view.FindViewById<TextView>(Resource.Id.txtLineDownPowerState);
            vwLineDownPowerDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineDownPowerDesc1);
            vwLineDownPowerDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineDownPowerDesc2);
            vwLineUpRateState = view.FindViewById<TextView>(Resource.Id.txtLineUpRateState);
            vwLineUpRateDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineUpRateDesc1);
            vwLineUpRateDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineUpRateDesc2);
            vwLineUpMaxRateState = view.FindViewById<TextView>(Resource.Id.txtLineUpMaxRateState);
            vwLineUpMaxRateDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineUpMaxRateDesc1);
            vwLineUpMaxRateDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineUpMaxRateDesc2);
            vwLineUpAttenState = view.FindViewById<TextView>(Resource.Id.txtLineUpAttenState);
            vwLineUpAttenDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineUpAttenDesc1);
            vwLineUpAttenDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineUpAttenDesc2);
            vwLineUpSNRState = view.FindViewById<TextView>(Resource.Id.txtLineUpSNRState);
            vwLineUpSNRDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineUpSNRDesc1);
            vwLineUpSNRDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineUpSNRDesc2);
            vwLineUpPowerState = view.FindViewById<TextView>(Resource.Id.txtLineUpPowerState);
            vwLineUpPowerDesc1 = view.FindViewById<TextView>(Resource.Id.txtLineUpPowerDesc1);
            vwLineUpPowerDesc2 = view.FindViewById<TextView>(Resource.Id.txtLineUpPowerDesc2);
            vwDisconnectCount = view.FindViewById<TextView>(Resource.Id.txtDisconnectCount);
            vwDisconnectDate = view.FindViewById<TextView>(Resource.Id.txtDisconnectDate);
            vwLastScan = view.FindViewById<TextView>(Resource.Id.txtLastScan);

            // json caches the last response so a recreated view skips the request. After a failed
            // response itemData is null, so the request is sent again.
            if (json == "" || json == null || itemData == null)
            {
                // The result is shown later, when the reply arrives, so the view is returned
                // without values until then.
                loadData();
            }
            else
            {
                // Reuses the cached result without sending a request.
                setData();
            }
            
            return view;
        }

        private void loadData()
        {
            try
            {
                WebClient webClient = new WebClient();

                var uri = new Uri(GlobalVariable.ServicePath + "linePerformanceCheck.php");

                var parameters = new NameValueCollection();
                // Shown before the parameters are read. It is hidden only in the completion
                // callback.
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);

                // The service expects these exact form field names. Every value after the account
                // number comes from the customer record, so itemDataPass must not be null here.
                parameters.Add("account", passVal);
                parameters.Add("IP", itemDataPass.IP);
                parameters.Add("SubRack", itemDataPass.SubRack);
                parameters.Add("Slot", itemDataPass.Slot);
                parameters.Add("Port", itemDataPass.Port);
                parameters.Add("Profile", itemDataPass.ADSLProfile);
                parameters.Add("Traffic", itemDataPass.TrafficTable);
                parameters.Add("UserName", itemDataPass.UserName);
                parameters.Add("isFTTX", itemDataPass.IsFTTX);

                // Returns at once, and the reply arrives through UploadValuesCompleted.
                webClient.UploadValuesAsync(uri, parameters);

                webClient.UploadValuesCompleted += (o, e) =>
                {

                    // Activity is null once the fragment is detached, and then the reply is
                    // dropped without touching the views or the dialog.
                    Activity?.RunOnUiThread(() =>
                    {

                        try
                        {
                            // Reading e.Result throws when the request failed, which jumps to the
                            // catch below and leaves json and itemData unchanged.
                            json = Encoding.UTF8.GetString(e.Result);
                            // Hidden before the reply is inspected, so the dialog closes for both
                            // a result and an error reply.
                            my_progressDialogMain.hideProgress();

                            // The service signals a failed connection with this exact text instead
                            // of JSON. Any other text is parsed as a result.
                            if (json != "error connect")
                            {
                                // If parsing throws, itemData keeps its previous value and the
                                // catch below closes the dialog. A JSON null sets itemData to
                                // null, so setData throws into the same catch, and the next view
                                // creation sends the request again.
                                itemData = JsonConvert.DeserializeObject<FaultLinePerformenceItems>(json);
                                setData();
                            }
                            else
                            {
                                my_progressDialogMain.hideProgress();
                                
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure in reading, parsing or showing the reply only closes the
                            // dialog, and nothing is reported.
                            my_progressDialogMain.hideProgress();
                        }

                    });

                };


            }
            catch (Exception ex)
            {
                // Errors raised before the request is sent, such as a null customer record, are
                // reported here.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Copies the parsed reply into the views. It requires itemData and all the views to be
        /// set.
        /// </summary>
        private void setData()
        {
            // For each check, the field ending in 3 goes to the state view and the field ending in
            // 5 goes to the first description view.
            vwNodeUpState.Text = itemData.NodeUp3;
            vwNodeUpDesc.Text = itemData.NodeUp5;
            vwPortPosState.Text = itemData.Port3;
            vwPortPosDesc.Text = itemData.Port5;
            vwPortStdState.Text = itemData.Standardport3;
            vwPortStdDesc.Text = itemData.Standardport5;
            vwPortAdminState.Text = itemData.Adminstatus3;
            vwPortAdminDesc.Text = itemData.Adminstatus5;
            vwPortOprState.Text = itemData.Operationstatus3;
            vwPortOprDesc.Text = itemData.Operationstatus5;
            vwPortProfileState.Text = itemData.Profile3;
            vwPortProfileDesc.Text = itemData.Profile5;

            // The rate, max rate, attenuation, SNR and power rows also fill a second description
            // view from the field ending in 7.
            vwLineDownRateState.Text = itemData.Downstreamrate3;
            vwLineDownRateDesc1.Text = itemData.Downstreamrate5;
            vwLineDownRateDesc2.Text = itemData.Downstreamrate7;

            vwLineDownMaxRateState.Text = itemData.Downstreammaxrate3;
            vwLineDownMaxRateDesc1.Text = itemData.Downstreammaxrate5;
            vwLineDownMaxRateDesc2.Text = itemData.Downstreammaxrate7;

            vwLineDownAttenState.Text = itemData.Downstreamatten3;
            vwLineDownAttenDesc1.Text = itemData.Downstreamatten5;
            vwLineDownAttenDesc2.Text = itemData.Downstreamatten7;

            vwLineDownSNRState.Text = itemData.DownstreamSNR3;
            vwLineDownSNRDesc1.Text = itemData.DownstreamSNR5;
            vwLineDownSNRDesc2.Text = itemData.DownstreamSNR7;

            vwLineDownPowerState.Text = itemData.Downstreampower3;
            vwLineDownPowerDesc1.Text = itemData.Downstreampower5;
            vwLineDownPowerDesc2.Text = itemData.Downstreampower7;

            vwLineUpRateState.Text = itemData.Upstreamrate3;
            vwLineUpRateDesc1.Text = itemData.Upstreamrate5;
            vwLineUpRateDesc2.Text = itemData.Upstreamrate7;

            vwLineUpMaxRateState.Text = itemData.Upstreammaxrate3;
            vwLineUpMaxRateDesc1.Text = itemData.Upstreammaxrate5;
            vwLineUpMaxRateDesc2.Text = itemData.Upstreammaxrate7;

            vwLineUpAttenState.Text = itemData.Upstreamatten3;
            vwLineUpAttenDesc1.Text = itemData.Upstreamatten5;
            vwLineUpAttenDesc2.Text = itemData.Upstreamatten7;

            vwLineUpSNRState.Text = itemData.UpstreamSNR3;
            vwLineUpSNRDesc1.Text = itemData.UpstreamSNR5;
            vwLineUpSNRDesc2.Text = itemData.UpstreamSNR7;

            vwLineUpPowerState.Text = itemData.Upstreampower3;
            vwLineUpPowerDesc1.Text = itemData.Upstreampower5;
            vwLineUpPowerDesc2.Text = itemData.Upstreampower7;

            // The disconnect count and date come from the RadiusTimeOut fields ending in 5 and 6,
            // and the last scan comes from Quality4.
            vwDisconnectCount.Text = itemData.RadiusTimeOut5;
            vwDisconnectDate.Text = itemData.RadiusTimeOut6;
            vwLastScan.Text = itemData.Quality4;
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                // Sends the exception with the line number of its first stack frame, which is 0
                // without debug symbols. Any failure while sending is ignored.
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                (new SendMobileDeviceErrorLog(Activity, pageCode, ex, line)).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
