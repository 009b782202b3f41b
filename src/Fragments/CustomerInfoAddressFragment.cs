using System;
using System.Diagnostics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Address tab: shows the addresses already held in the customer record; no request of its own.
    /// </summary>
    public class CustomerInfoAddressFragment : AndroidX.Fragment.App.Fragment
    {
        ModelCustomer itemData;
        string passVal = "";
        string pageCode = "M203-10";

        public CustomerInfoAddressFragment()
        {
        }

        public CustomerInfoAddressFragment(string qtVal1, ModelCustomer itemVal)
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
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
            itemData = itemData ?? JsonConvert.DeserializeObject<ModelCustomer>(Arguments.GetString("itemData"));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragCustomerInfoAddress, container, false);
            try
            {
                if (itemData.StatusCode == "200")
                {
                    view.FindViewById<TextView>(Resource.Id.txtAddressContact).Text = itemData.AddressContact;
                    view.FindViewById<TextView>(Resource.Id.txtAddressBill).Text = itemData.AddressBill;
                    view.FindViewById<TextView>(Resource.Id.txtAddressInstall).Text = itemData.AddressInstall;
                    view.FindViewById<TextView>(Resource.Id.txtAddressTaxInvoice).Text = itemData.AddressTaxInvoice;
                    view.FindViewById<TextView>(Resource.Id.txtAddressIDCard).Text = itemData.AddressIDCard;
                }
                else
                {
                    Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return view;
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                (new SendMobileDeviceErrorLog(Activity, pageCode, ex, line)).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
