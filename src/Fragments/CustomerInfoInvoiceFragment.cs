/*
 * Shows the invoices of one account in a list. The fragment posts the account number to an invoice
 * web service, keeps the raw JSON reply, and passes it to the adapter. The adapter parses its own
 * copy and inflates one row per invoice, and the view holder caches each row's five text views so
 * binding only copies strings. A progress dialog covers the request. Errors in starting the
 * request or building the list go to SendErrorException with this screen's page code.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using static Android.Views.View;
using CyviMex.Helpers;
using CyviMex.Models;
using Android.Util;

namespace CyviMex.Fragments
{
    public class CustomerInfoInvoiceFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Raw JSON of the last reply, which SetUpRecyclerView needs to build the adapter.
        /// </summary>
        string jsonData;
        string passVal;
        /// <summary>
        /// Null until a reply is parsed. Once it is set, OnCreateView rebuilds the list from
        /// jsonData instead of sending the request again.
        /// </summary>
        List<ModelCustomerInfoInvoice> lstData;
        string jsonString;
        string pageCode = "M203-7";
        newMyloading my_progressDialogMain = new newMyloading();
       
        public CustomerInfoInvoiceFragment()
        {
        }

        /// <summary>
        /// Puts the account number in Arguments too, since a recreated fragment is built with the
        /// parameterless constructor and gets back only its Arguments.
        /// </summary>
        public CustomerInfoInvoiceFragment(string qtVal1)
        {
            passVal = qtVal1;
            Arguments = new Bundle();
            Arguments.PutString("passVal", qtVal1);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the value stored in Arguments and keeps the constructor's field when none is
            // stored.
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
        }
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The root of this layout must be a RecyclerView, otherwise the as cast gives null.
            var view = inflater.Inflate(Resource.Layout.rc_customerinfo_invoice_list, container, false) as RecyclerView;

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
                // The dialog is hidden again only inside the completion callback.
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);

                WebClient webClient = new WebClient();

                var uri = new Uri(GlobalVariable.ServicePath + "getCustomerInfoInvoice.php");

                var parameters = new NameValueCollection();
                parameters.Add("AccountNo", passVal);

                webClient.UploadValuesAsync(uri, parameters);

                webClient.UploadValuesCompleted += (o, e) =>
                {

                    // Views may only be changed on the UI thread. Activity is null once the
                    // fragment is detached, and then the whole block does not run, including
                    // hiding the dialog.
                    Activity?.RunOnUiThread(() =>
                    {

                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled,
                            // which skips straight to the empty catch.
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelCustomerInfoInvoice>>(jsonData);

                            // With zero invoices no adapter is set, and the list stays blank.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // Runs after the try so the dialog also closes on a parse failure.
                        my_progressDialogMain.hideProgress();

                    });

                };

                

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

        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                // Hands over the raw JSON rather than lstData. Activity must still be attached so
                // its Resources can be read.
                recyclerView.SetAdapter(new CustomerInfoInvoiceRecyclerViewAdapter(recyclerView.Context, jsonData, Activity.Resources));
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
    }

    /// <summary>
    /// Adapter over a JSON array of invoices, which is parsed once in the constructor.
    /// </summary>
    public class CustomerInfoInvoiceRecyclerViewAdapter : RecyclerView.Adapter
    {
        private int mBackground;
        private List<ModelCustomerInfoInvoice> mValues;
        Android.Content.Res.Resources mResource;
        private readonly TypedValue mTypedValue = new TypedValue();

        public CustomerInfoInvoiceRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res)
        {
            // Resolves the theme's selectable item background to a resource id. OnCreateViewHolder
            // applies it to each row for touch feedback.
            context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);

            mBackground = mTypedValue.ResourceId;

            mValues = JsonConvert.DeserializeObject<List<ModelCustomerInfoInvoice>>(items);

            mResource = res;


        }

        public override int ItemCount
        {
            get { return mValues.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders are only made by OnCreateViewHolder, so the cast cannot give null.
            var holderPass = holder as CustomerInfoInvoiceListViewHolder;

            // The cycle view shows MonthYear, and the remain view further down shows BillTotal.
            holderPass.txtCycle.Text = mValues[position].MonthYear;
            holderPass.txtInvoiceNo.Text = mValues[position].Invoice;
            holderPass.txtBillValue.Text = mValues[position].BillValue;
            holderPass.txtPaid.Text = mValues[position].BillPaid;
            holderPass.txtRemain.Text = mValues[position].BillTotal;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rc_customerinfo_invoice_listitem, parent, false);
            view.SetBackgroundResource(mBackground);
            return new CustomerInfoInvoiceListViewHolder(view);
        }
    }

    /// <summary>
    /// Holds one invoice row and its five text views, which are looked up once when the row is
    /// created.
    /// </summary>
    public class CustomerInfoInvoiceListViewHolder : RecyclerView.ViewHolder
    {
        public string mBoundString;

        public readonly View mView;
        public readonly TextView txtCycle;
        public readonly TextView txtInvoiceNo;
        public readonly TextView txtBillValue;
        public readonly TextView txtPaid;
        public readonly TextView txtRemain;

        public CustomerInfoInvoiceListViewHolder(View view) : base(view)
        {
            mView = view;
            txtCycle = view.FindViewById<TextView>(Resource.Id.txtCycle);
            txtInvoiceNo = view.FindViewById<TextView>(Resource.Id.txtInvoiceNo);
            txtBillValue = view.FindViewById<TextView>(Resource.Id.txtBillValue);
            txtPaid = view.FindViewById<TextView>(Resource.Id.txtPaid);
            txtRemain = view.FindViewById<TextView>(Resource.Id.txtRemain);
        }

    }
}
