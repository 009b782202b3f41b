using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Contacts tab: the account's contact persons from getCustomerInfoContact.php; a row's call
    /// button opens the dialer.
    /// </summary>
    public class CustomerInfoContactFragment : AndroidX.Fragment.App.Fragment
    {
        string jsonData;
        string passVal;
        List<ModelCustomerInfoContact> lstData;
        string pageCode = "M203-11";
        newMyloading my_progressDialogMain = new newMyloading();

        public CustomerInfoContactFragment()
        {
        }

        public CustomerInfoContactFragment(string qtVal1)
        {
            passVal = qtVal1;
            Arguments = new Bundle();
            Arguments.PutString("passVal", qtVal1);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.rc_customerinfo_debtfollow_list, container, false) as RecyclerView;
            if (lstData == null)
            {
                loadData(view);
            }
            else
            {
                SetUpRecyclerView(view);
            }
            return view;
        }

        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);
                WebClient webClient = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getCustomerInfoContact.php");
                var parameters = new NameValueCollection();
                parameters.Add("AccountNo", passVal);
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += (o, e) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelCustomerInfoContact>>(jsonData);
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(new CustomerInfoContactRecyclerViewAdapter(Activity, lstData));
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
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

    public class CustomerInfoContactRecyclerViewAdapter : RecyclerView.Adapter
    {
        private List<ModelCustomerInfoContact> mValues;
        private readonly Android.App.Activity mcontext;

        internal CustomerInfoContactRecyclerViewAdapter(Android.App.Activity context, List<ModelCustomerInfoContact> items)
        {
            mcontext = context;
            mValues = items;
        }

        public override int ItemCount
        {
            get { return mValues.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var holderPass = holder as CustomerInfoContactListViewHolder;
            holderPass.txtName.Text = mValues[position].ContactName;
            holderPass.txtPhoneNo.Text = mValues[position].ContactTel;
            holderPass.txtEmail.Text = mValues[position].ContactEmail;
            holderPass.txtDetail.Text = mValues[position].ContactType;
            holderPass.btnCall.Tag = position;
            holderPass.btnCall.Click -= BtnCall_Click;
            holderPass.btnCall.Click += BtnCall_Click;
        }

        private void BtnCall_Click(object sender, EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + mValues[position].ContactTel));
            mcontext.StartActivity(intent);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemCustomerInfoContact, parent, false);
            return new CustomerInfoContactListViewHolder(view);
        }
    }

    public class CustomerInfoContactListViewHolder : RecyclerView.ViewHolder
    {
        public readonly TextView txtName;
        public readonly TextView txtPhoneNo;
        public readonly TextView txtEmail;
        public readonly TextView txtDetail;
        public readonly Button btnCall;

        public CustomerInfoContactListViewHolder(View view) : base(view)
        {
            txtName = view.FindViewById<TextView>(Resource.Id.txtName);
            txtPhoneNo = view.FindViewById<TextView>(Resource.Id.txtPhoneNo);
            txtEmail = view.FindViewById<TextView>(Resource.Id.txtEmail);
            txtDetail = view.FindViewById<TextView>(Resource.Id.txtDetail);
            btnCall = view.FindViewById<Button>(Resource.Id.btnContactPersonCall);
        }
    }
}
