/*
 * Shows the details of one request, identified by the "RequestNo" intent extra. OnCreate binds the
 * TextViews first and then calls loadData. loadData posts RequestNo and the user's region as form
 * values to getOCSMyOrderDetail.php and shows the shared progress indicator. On completion it
 * deserializes the JSON reply into a ModelOCSMyOrder and copies its fields one-to-one into the
 * views on the UI thread. Back and Home both finish at once, without the confirmation the list
 * screen uses.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;

namespace CyviMex
{
    /// <summary>
    /// ConfigurationChanges lists orientation and screen size, so a rotation or size change neither
    /// recreates the activity nor repeats the request. The screen is also pinned to portrait.
    /// </summary>
    [Activity(Label = "รายละเอียด", Name = "CyviMex.OCSMyOrderDetail", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OCSMyOrderDetail : AndroidX.AppCompat.App.AppCompatActivity
    {
        private string pageCode = "M208-3";
        /// <summary>
        /// Single shared instance from getInstance; loadData shows it before the request and hides
        /// it once the reply has been handled.
        /// </summary>
        readonly newMyloading my_progressDialogMain = newMyloading.getInstance();
        private TextView txtRequestNo;
        private TextView txtAccountNo;
        private TextView txtCustomerName;
        private TextView txtAddress;
        private TextView txtPackage;
        private TextView txtPromotion;
        private TextView txtDslam;
        private TextView txtSlotPort;
        private TextView txtDP;
        private TextView txtSP;
        private TextView txtPaidDate;
        private TextView txtAppointment;
        private TextView txtProvinceSource, txtProvinceDestination;
        private TextView txtStatusOCS;
        private TextView txtStatusRO3;
        private TextView txtRemarkBCS;
        private TextView txtRemarkOCS;
        private TextView txtRemarkRO3;

        /// <summary>
        /// Key sent to the server; never null, since a missing extra becomes an empty string.
        /// </summary>
        private string RequestNo;
        /// <summary>
        /// Holds the deserialized reply once a load completes.
        /// </summary>
        private ModelOCSMyOrder _Item_Detail;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Create your application here
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();
                SetContentView(Resource.Layout.my_order_2);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                RequestNo = Intent.GetStringExtra("RequestNo") ?? string.Empty;
                txtRequestNo = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_RequestNo);
                txtAccountNo = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_AccountNo);
                txtCustomerName = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_CustomerName);
                txtAddress = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_Address);
                txtPackage = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_Package);
                txtPromotion = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_Promotion);
                txtDslam = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_DSLAM);
                txtSlotPort = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_SlotPort);
                txtDP = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_DP);
                txtSP = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_SP);
                txtPaidDate = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_PaidDate);

                txtRequestNo = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_RequestNo);
                txtAppointment = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_Appointment);
                txtProvinceSource = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_ProvinceSource);
                txtProvinceDestination = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_ProvinceDestination);
                txtStatusOCS = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_WorkStatusOCS);
                txtStatusRO3 = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_WorkStatusRO3);
                txtRemarkBCS = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_RemarkBCS);
                txtRemarkOCS = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_RemarkOCS);
                txtRemarkRO3 = FindViewById<TextView>(Resource.Id.txtOCSMyOrderDetail_RemarkRO3);
                // Called only after every view has been found, because the completion handler
                // writes into those fields.
                loadData();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Sends one asynchronous form POST and returns at once; the views are filled later by the
        /// UploadValuesCompleted handler. Errors while setting up the request are reported through
        /// SendErrorException, while errors in reading or showing the reply only produce a toast.
        /// </summary>
        private void loadData()
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getOCSMyOrderDetail.php");
                NameValueCollection parameters = new NameValueCollection();
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                // The server receives two form fields: RequestNo, and the region taken from
                // GlobalVariable.UserRegion as text.
                parameters.Add("RequestNo", RequestNo);
                parameters.Add("region", GlobalVariable.UserRegion.ToString());
                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (o, e) =>
                {
                    // Views may be changed only on the UI thread, so all reply handling is posted
                    // there.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled. A
                            // network error therefore ends in the catch below and shows the toast
                            // instead of filling the views.
                            string result = Encoding.UTF8.GetString(e.Result);
                            _Item_Detail = JsonConvert.DeserializeObject<ModelOCSMyOrder>(result);
                            // Fields are copied only when the reply's RequestNo is not an empty
                            // string; with an empty one, every view keeps its layout text. A null
                            // reply object throws and also reaches the toast.
                            if (_Item_Detail.RequestNo != "")
                            {
                                txtRequestNo.Text = _Item_Detail.RequestNo;
                                txtAccountNo.Text = _Item_Detail.AccountNo;
                                txtCustomerName.Text = _Item_Detail.CustomerName;
                                txtAddress.Text = _Item_Detail.Address;
                                txtPackage.Text = _Item_Detail.Package;
                                txtPromotion.Text = _Item_Detail.Promotion;
                                txtDslam.Text = _Item_Detail.DSLAM;
                                txtSlotPort.Text = _Item_Detail.SlotPort;
                                txtDP.Text = _Item_Detail.DP;
                                txtSP.Text = _Item_Detail.SP;
                                txtPaidDate.Text = _Item_Detail.PaidDate;

                                txtAppointment.Text = _Item_Detail.Appointment;
                                txtProvinceSource.Text = _Item_Detail.ProvinceSource;
                                txtProvinceDestination.Text = _Item_Detail.ProvinceDestination;
                                txtStatusOCS.Text = _Item_Detail.WorkStatusOCS;
                                txtStatusRO3.Text = _Item_Detail.WorkStatusRO3;
                                txtRemarkBCS.Text = _Item_Detail.RemarkBCS;
                                txtRemarkOCS.Text = _Item_Detail.RemarkOCS;
                                txtRemarkRO3.Text = _Item_Detail.RemarkRO3;
                            }

                        }
                        catch (Exception)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Placed outside the try so the progress indicator is hidden after success
                        // and failure alike.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Home finishes immediately and returns true; other items go to the base class, and an
        /// error still counts as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    Finish();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return true;
            }
        }

        /// <summary>
        /// Back closes the screen without calling the base method.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                Finish();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Uses the same reporting as the list screen. The line number of the throwing frame (0
        /// without debug symbols) is sent with this screen's page code, and any failure while
        /// reporting is swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var trace = new StackTrace(ex, true);
                var linenumber = trace.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, linenumber).Execute();
            }
            catch (Exception) { }
        }
    }
}
