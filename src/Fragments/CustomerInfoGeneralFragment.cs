/*
 * Fills a detail screen with the fields of one customer record that the caller already loaded, and
 * makes no request of its own. The record travels in Arguments as JSON so a recreated fragment can
 * rebuild it. OnCreateView looks up all the text views and then calls loadData. loadData copies
 * each field into its view only when the record's status code is "200", and otherwise shows a
 * short toast. Any exception during that copy is reported through SendErrorException under this
 * screen's page code.
 */
using System;
using System.Diagnostics;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using CyviMex.Models;
using static Android.Views.View;

namespace CyviMex.Fragments
{
    public class CustomerInfoGeneralFragment : AndroidX.Fragment.App.Fragment
    {

        /// <summary>
        /// Customer record shown on this screen. It is set by the constructor or rebuilt from
        /// Arguments in OnCreate.
        /// </summary>
        ModelCustomer itemData;
        TextView txt3BBMemberApp;
        TextView txtNoBill;
        TextView txtMonomax;
        TextView txtIsFTTX;
        TextView txtAccountNo;
        TextView txtCustomerRef;
        TextView txtCustomerType;
        TextView txtPackage;
        TextView txtPromotion;
        TextView txtPackageAmount;
        TextView txtDebt;
        TextView txtCycle;
        TextView txtPaymentMethod;
        TextView txtInsurance;
        TextView txtMobile;
        TextView txtTel;
        TextView txtPISDate;
        TextView txtMemberPeriod;
        TextView txtAdvanced;
        string pageCode = "M203-8";
        string passVal = "";

        public CustomerInfoGeneralFragment()
        {
        }

        /// <summary>
        /// Serializes the record into Arguments, because Android recreates fragments with the
        /// parameterless constructor and gives back only their Arguments.
        /// </summary>
        public CustomerInfoGeneralFragment(string qtVal1, ModelCustomer itemVal)
        {
            passVal = qtVal1;
            itemData = itemVal;
            Arguments = new Bundle();
            Arguments.PutString("passVal", qtVal1);
            Arguments.PutString("itemData", JsonConvert.SerializeObject(itemVal));
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Falls back to the field value when Arguments is missing or lacks the key.
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
            // Keeps the constructor's object when present. After recreation the field is null, so
            // the record is deserialized from Arguments, which must then exist and hold the
            // itemData key.
            itemData = itemData ?? JsonConvert.DeserializeObject<ModelCustomer>(Arguments.GetString("itemData"));
        }
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.detail_customerinfo_fragment_details, container, false);

            txt3BBMemberApp = view.FindViewById<TextView>(Resource.Id.txt3BBMemberApp);
            txtNoBill = view.FindViewById<TextView>(Resource.Id.txtNoBill);
            txtMonomax = view.FindViewById<TextView>(Resource.Id.txtMonomax);
            txtIsFTTX = view.FindViewById<TextView>(Resource.Id.txtIsFTTX);
            txtAccountNo = view.FindViewById<TextView>(Resource.Id.txtAccountNo);
            txtCustomerRef = view.FindViewById<TextView>(Resource.Id.txtCustomerRef);
            txtCustomerType = view.FindViewById<TextView>(Resource.Id.txtCustomerType);
            txtPackage = view.FindViewById<TextView>(Resource.Id.txtPackage);
            txtPromotion = view.FindViewById<TextView>(Resource.Id.txtPromotion);
            txtPackageAmount = view.FindViewById<TextView>(Resource.Id.txtPackageAmount);
            txtDebt = view.FindViewById<TextView>(Resource.Id.txtDebt);
            txtCycle = view.FindViewById<TextView>(Resource.Id.txtCycle);
            txtPaymentMethod = view.FindViewById<TextView>(Resource.Id.txtPaymentMethod);
            txtInsurance = view.FindViewById<TextView>(Resource.Id.txtInsurance);
            txtMobile = view.FindViewById<TextView>(Resource.Id.txtMobile);
            txtTel = view.FindViewById<TextView>(Resource.Id.txtTel);
            txtPISDate = view.FindViewById<TextView>(Resource.Id.txtPISDate);
            txtMemberPeriod = view.FindViewById<TextView>(Resource.Id.txtMemberPeriod);
            txtAdvanced = view.FindViewById<TextView>(Resource.Id.txtAdvanced);


            // Must run after every FindViewById above, because loadData writes into these views.
            loadData();
            
            return view;
        }
        private void loadData()
        {
            try
            {
                // The status code is compared as a string, so only the exact text "200" fills the
                // views. Any other value leaves the views unchanged and shows a toast instead.
                if (itemData.StatusCode == "200")
                {
                    txt3BBMemberApp.Text = itemData.BBMemberApp;
                    txtNoBill.Text = itemData.NoBill;
                    txtMonomax.Text = itemData.Monomax;
                    txtIsFTTX.Text = itemData.IsFTTXText;
                    txtAccountNo.Text = itemData.AccountNo;
                    txtCustomerRef.Text = itemData.CustomerRef;
                    txtCustomerType.Text = itemData.CustomerType;
                    txtPackage.Text = itemData.Package;
                    txtPromotion.Text = itemData.Promotion;
                    txtPackageAmount.Text = itemData.PackageAmount;
                    txtDebt.Text = itemData.Debt;
                    txtCycle.Text = itemData.Cycle;
                    txtPaymentMethod.Text = itemData.PaymentMethod;
                    txtInsurance.Text = itemData.Insurance;
                    txtMobile.Text = itemData.Mobile;
                    txtTel.Text = itemData.Tel;
                    txtPISDate.Text = itemData.PISDate;
                    txtMemberPeriod.Text = itemData.MemberPeriod;
                    // The view for advanced payment shows the record's PrePayment field.
                    txtAdvanced.Text = itemData.PrePayment;
                }
                else
                {
                    Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                }
            }
            catch (Exception ex)
            {
                // A null itemData or a missing view ends here as a NullReferenceException. Views
                // set before the failure keep their new text.
                SendErrorException(ex);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                // Reports the line number of the first stack frame, which is 0 without debug
                // symbols, and swallows any failure in reporting.
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                (new SendMobileDeviceErrorLog(Activity, pageCode, ex, line)).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
