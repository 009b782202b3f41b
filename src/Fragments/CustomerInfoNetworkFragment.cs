/*
 * Shows a customer's network connection details and router information. The account value and the
 * ModelCustomer are kept in the Arguments bundle so OnCreate can restore them after Android
 * recreates the fragment. OnCreateView fills the connection labels and a status icon from the
 * passed customer right away. It then either posts the customer's port details to
 * getCustomerInfoRouter.php or reuses a router reply already parsed. The reply is handled on the
 * UI thread: when its status code is 200, setData copies the router and firmware fields into their
 * labels; otherwise a short toast is shown.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using AndroidX.Fragment.App;

using Android.Views;

namespace CyviMex.Fragments
{
    public class CustomerInfoNetworkFragment : Fragment
    {

        /// <summary>
        /// Router reply parsed into a second ModelCustomer. It is null until the first request
        /// completes and is reused when only the view is rebuilt.
        /// </summary>
        ModelCustomer itemData;
        /// <summary>
        /// Customer passed in by the caller. Its connection fields fill the upper labels, and its
        /// port fields form the router request.
        /// </summary>
        ModelCustomer itemDataPass;

        TextView txtLocationCode;
        TextView txtDSLAM;
        TextView txtModel;
        TextView txtModule;
        TextView txtIPAddress;
        TextView txtSubRack;
        TextView txtPort;
        TextView txtDPSP;
        TextView txtPin;
        TextView txtDW;
        TextView txtDummy;
        TextView txtUserName;
        TextView txtADSLProfile;
        TextView txtTrafficTable;

        TextView txtRouterBrand;
        TextView txtRouterSN;
        TextView txtRouterModel;
        TextView txtRouterSoftwareVer;
        TextView txtRouterMAC;
        TextView txtRouterEthernetPort;
        TextView txtRouterVoicePort;
        TextView txtNewFirmwareV;
        TextView txtNewFirmwareV5;
        TextView txtFirmwareGPON;

        TextView txtNewFirmwareVLabel;
        TextView txtNewFirmwareV5Label;
        TextView txtFirmwareGPONLabel;

        /// <summary>
        /// Status icon whose picture depends on itemDataPass.Status.
        /// </summary>
        ImageView imagStatus;

        string pageCode = "M203-4";
        string passVal = "";
        newMyloading my_progressDialogMain = new newMyloading();

        public CustomerInfoNetworkFragment()
        {
        }

        /// <summary>
        /// Stores the values both in fields and in Arguments, with the customer as JSON, since only
        /// the bundle survives a recreation through the empty constructor.
        /// </summary>
        public CustomerInfoNetworkFragment(string qtVal1, ModelCustomer itemVal) : base()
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
            // Falls back to the current field when the bundle or the key is absent.
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
            // The bundle copy is used only when the field was not already set by the two-argument
            // constructor.
            itemDataPass = itemDataPass ?? JsonConvert.DeserializeObject<ModelCustomer>(Arguments.GetString("itemDataPass"));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.FragmentNetworkContent, container, false);
            txtLocationCode = view.FindViewById<TextView>(Resource.Id.txtLocationCode);
            txtDSLAM = view.FindViewById<TextView>(Resource.Id.txtDSLAM);
            txtModel = view.FindViewById<TextView>(Resource.Id.txtModel);
            txtModule = view.FindViewById<TextView>(Resource.Id.txtModule);
            txtIPAddress = view.FindViewById<TextView>(Resource.Id.txtIPAddress);
            txtSubRack = view.FindViewById<TextView>(Resource.Id.txtSubRack);
            txtPort = view.FindViewById<TextView>(Resource.Id.txtPort);
            txtDPSP = view.FindViewById<TextView>(Resource.Id.txtDPSP);
            txtPin = view.FindViewById<TextView>(Resource.Id.txtPin);
            txtDW = view.FindViewById<TextView>(Resource.Id.txtDW);
            txtDummy = view.FindViewById<TextView>(Resource.Id.txtDummy);
            txtUserName = view.FindViewById<TextView>(Resource.Id.txtUserName);
            txtADSLProfile = view.FindViewById<TextView>(Resource.Id.txtADSLProfile);
            txtTrafficTable = view.FindViewById<TextView>(Resource.Id.txtTrafficTable);

            txtRouterBrand = view.FindViewById<TextView>(Resource.Id.txtRouterBrand);
            txtRouterSN = view.FindViewById<TextView>(Resource.Id.txtRouterSN);
            txtRouterModel = view.FindViewById<TextView>(Resource.Id.txtRouterModel);
            txtRouterSoftwareVer = view.FindViewById<TextView>(Resource.Id.txtRouterSoftwareVer);
            txtRouterMAC = view.FindViewById<TextView>(Resource.Id.txtRouterMAC);
            txtRouterEthernetPort = view.FindViewById<TextView>(Resource.Id.txtRouterEthernetPort);
            txtRouterVoicePort = view.FindViewById<TextView>(Resource.Id.txtRouterVoicePort);

            txtNewFirmwareV = view.FindViewById<TextView>(Resource.Id.txtNewFirmwareV);
            txtNewFirmwareV5 = view.FindViewById<TextView>(Resource.Id.txtNewFirmwareV5);
            
            txtFirmwareGPON = view.FindViewById<TextView>(Resource.Id.txtFirmwareGPON);
            txtNewFirmwareVLabel = view.FindViewById<TextView>(Resource.Id.txtNewFirmwareVLabel);
            txtNewFirmwareV5Label = view.FindViewById<TextView>(Resource.Id.txtNewFirmwareV5Label);
            txtFirmwareGPONLabel = view.FindViewById<TextView>(Resource.Id.txtFirmwareGPONLabel);

            imagStatus = view.FindViewById<ImageView>(Resource.Id.imageService4);

            // The connection labels are filled only when the passed customer carries status code
            // 200. For any other code they keep the layout's default text, while the router
            // request below still runs.
            if(itemDataPass.StatusCode == "200")
            {
                txtLocationCode.Text = itemDataPass.Location;
                txtDSLAM.Text = itemDataPass.Dslam;
                txtModel.Text = itemDataPass.Model;
                txtModule.Text = itemDataPass.Module;
                txtIPAddress.Text = itemDataPass.IP;
                // Sub-rack and slot share one label; for example, SubRack 1 and Slot 3 show as
                // 1/3.
                txtSubRack.Text = itemDataPass.SubRack + "/" + itemDataPass.Slot;
                txtPort.Text = itemDataPass.Port;
                txtDPSP.Text = itemDataPass.DSP;
                txtPin.Text = itemDataPass.Pin;
                txtDW.Text = itemDataPass.DW;
                txtDummy.Text = itemDataPass.Dummy;
                txtUserName.Text = itemDataPass.UserName;
                txtADSLProfile.Text = itemDataPass.ADSLProfile;
                txtTrafficTable.Text = itemDataPass.TrafficTable;

                // Comparisons are exact and case-sensitive. UP and Down pick the two icons, and
                // any other value, including null, hides the icon while keeping its space in the
                // layout.
                if(itemDataPass.Status == "UP")
                {
                    imagStatus.SetImageResource(Resource.Drawable.UtilizationNormal);
                }
                else if (itemDataPass.Status == "Down")
                {
                    imagStatus.SetImageResource(Resource.Drawable.UtilizationOver);
                }
                else
                {
                    imagStatus.Visibility = ViewStates.Invisible;
                }
            }
           

            // The router request runs for the first view only; a retained instance shows its
            // cached reply instead.
            if (itemData == null)
            {
                loadData();
            }else
            {
                setData();
            }
            return view;
        }

        private void loadData()
        {
            try
            {
                // Posts the account and port fields as a form and returns immediately; the result
                // arrives in the completion handler.
                var client = new WebClient();
                Uri uri = new Uri((GlobalVariable.ServicePath).ToString() + "getCustomerInfoRouter.php");
                var postData = new NameValueCollection();

                postData.Add("AccountNo", passVal);
                postData.Add("IP", itemDataPass.IP);
                postData.Add("SubRack", itemDataPass.SubRack);
                postData.Add("Slot", itemDataPass.Slot);
                postData.Add("Port", itemDataPass.Port);
                postData.Add("UserName", itemDataPass.UserName);
                postData.Add("isFTTX", itemDataPass.IsFTTX);

                client.UploadValuesAsync(uri, postData);


                client.UploadValuesCompleted += (o, e) =>
                {
                    this.Activity?.RunOnUiThread(() => {
                        // Checks again because the fragment may detach between scheduling and
                        // running the action, and the toasts below need a live Activity.
                        if (this.Activity == null) return;

                        try
                        {
                            // e.Result throws if the request failed, and a bad body fails in
                            // DeserializeObject; both cases end in the catch toast.
                            String json = Encoding.UTF8.GetString(e.Result);
                            itemData = JsonConvert.DeserializeObject<ModelCustomer>(json);
                            // Only a reply with status code 200 is shown. Any other code leaves
                            // the router labels untouched and shows a toast.
                            if (itemData.StatusCode == "200")
                            {
                                setData();
                            }
                            else
                            {
                                Toast.MakeText(this.Activity, "ไม่พบข้อมูล Router", ToastLength.Short).Show();
                            }
                            
                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(this.Activity, "ไม่สามารถดึงข้อมูล Router ได้", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (Exception ex)/* หากการทำงาน catch ข้อผิดพลาดของโปรแกมไว้ได้ จะทำการ record ข้อผิดพลาด และ ส่ง log error*/
            {
                // Reached only for errors raised while preparing or starting the request.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Copies the router and firmware fields from the reply, including the firmware label
        /// texts, so those captions also come from the service.
        /// </summary>
        private void setData()
        {
            txtRouterBrand.Text = itemData.RouterBrand;
            txtRouterSN.Text = itemData.RouterSN;
            txtRouterModel.Text = itemData.RouterModel;
            txtRouterSoftwareVer.Text = itemData.RouterSoftwareVer;
            txtRouterMAC.Text = itemData.RouterMAC;
            txtRouterEthernetPort.Text = itemData.RouterEthernetPort;
            txtRouterVoicePort.Text = itemData.RouterVoicePort;
            txtNewFirmwareV.Text = itemData.NewFirmwareV;
            txtNewFirmwareV5.Text = itemData.NewFirmwareV5;
            txtFirmwareGPON.Text = itemData.FirmwareGPON;

            txtNewFirmwareVLabel.Text = itemData.NewFirmwareVLabel;
            txtNewFirmwareV5Label.Text = itemData.NewFirmwareV5Label;
            txtFirmwareGPONLabel.Text = itemData.FirmwareGPONLabel;
        }

        /// <summary>
        /// Reports the exception with this page's code and the line of its innermost frame; a
        /// failure while reporting is caught and dropped.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this.Activity, this.pageCode, ex, line).Execute();
            }
            catch (Exception SendEx)
            {

            }
        }
    }
}
