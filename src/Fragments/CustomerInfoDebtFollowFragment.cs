/*
 * Shows the debt follow-up records of one account in a list. The fragment posts the account number
 * to a web service, keeps the raw JSON reply and its parsed list, and hands the raw JSON to the
 * adapter, which parses it again into its own list. The adapter inflates one row per record, and
 * the view holder caches that row's four text views so binding only copies strings. Errors in
 * starting the request or setting up the list go to SendErrorException, which reports them under
 * this screen's page code.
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
    public class CustomerInfoDebtFollowFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Raw JSON of the last reply. SetUpRecyclerView passes it to the adapter, so it must be
        /// set before that call.
        /// </summary>
        string jsonData;
        string passVal;
        /// <summary>
        /// Parsed reply, null until a reply has been parsed. OnCreateView uses it to choose between
        /// sending the request and rebuilding the list from jsonData.
        /// </summary>
        List<ModelCustomerInfoDebtFollow> lstData;
        string jsonString;
        /// <summary>
        /// Page code sent with every error report from this fragment.
        /// </summary>
        string pageCode = "M203-9";
        newMyloading my_progressDialogMain = new newMyloading();
       
        public CustomerInfoDebtFollowFragment()
        {
        }

        /// <summary>
        /// Stores the account number in Arguments as well as the field, because Android recreates
        /// fragments through the parameterless constructor and gives back only their Arguments.
        /// </summary>
        public CustomerInfoDebtFollowFragment(string qtVal1)
        {
            passVal = qtVal1;
            Arguments = new Bundle();
            Arguments.PutString("passVal", qtVal1);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Reads the account number back from Arguments. If Arguments is missing or lacks the
            // key, the value set by the constructor is kept.
            passVal = Arguments?.GetString("passVal", passVal) ?? passVal;
        }
        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The root view of this layout must be a RecyclerView, because the as cast gives null
            // for any other type.
            var view = inflater.Inflate(Resource.Layout.rc_customerinfo_debtfollow_list, container, false) as RecyclerView;

            // When the fragment instance survives but its view is recreated, lstData is already
            // filled and the list is rebuilt from the cached JSON without a new request.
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
                var activity = Activity;
                // The dialog is shown before the request and hidden only in the completion
                // callback, so it covers the whole round trip.
                my_progressDialogMain.showProgress(activity, "Loading Data...", false);

                WebClient webClient = new WebClient();

                var uri = new Uri(GlobalVariable.ServicePath + "getCustomerInfoDebtFollow.php");

                // The service receives the account number as a form field named AccountNo.
                var parameters = new NameValueCollection();
                parameters.Add("AccountNo", passVal);

                webClient.UploadValuesAsync(uri, parameters);

                webClient.UploadValuesCompleted += (o, e) =>
                {

                    // The callback can run off the UI thread, and views may only be touched on the
                    // UI thread. The activity captured when the request started is used, since
                    // Activity is null once the fragment is detached.
                    activity.RunOnUiThread(() =>
                    {

                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled. A
                            // network error therefore lands in the empty catch below, and the list
                            // stays unset.
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelCustomerInfoDebtFollow>>(jsonData);

                            // An empty list leaves the RecyclerView without an adapter, so nothing
                            // is shown. A JSON null gives a null list, and the Count check then
                            // throws into the catch.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // Placed after the try so the dialog closes whether parsing succeeded or
                        // not.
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
                // Takes the line number of the frame where the exception was thrown, which is 0
                // when no debug symbols are present. Any failure while reporting is ignored, so
                // error logging cannot throw back into the caller.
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
                // Each call creates a new layout manager and adapter, so calling this again
                // replaces the old list.
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                // The adapter gets the raw JSON rather than lstData and parses it itself. Activity
                // must still be attached here for its Resources.
                recyclerView.SetAdapter(new CustomerInfoDebtFollowRecyclerViewAdapter(recyclerView.Context, jsonData, Activity.Resources));
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
    }

    /// <summary>
    /// Turns a JSON array of debt follow-up records into list rows, one row per array element.
    /// </summary>
    public class CustomerInfoDebtFollowRecyclerViewAdapter : RecyclerView.Adapter
    {
        private int mBackground;
        private List<ModelCustomerInfoDebtFollow> mValues;
        Android.Content.Res.Resources mResource;
        private readonly TypedValue mTypedValue = new TypedValue();

        public CustomerInfoDebtFollowRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res)
        {
            // Resolves the theme's selectable item background to a resource id, following
            // references. Each row gets this as its background, which gives the platform touch
            // highlight.
            context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);

            mBackground = mTypedValue.ResourceId;

            // The JSON is parsed once here. ItemCount and OnBindViewHolder read this list, so it
            // must not be null.
            mValues = JsonConvert.DeserializeObject<List<ModelCustomerInfoDebtFollow>>(items);

            mResource = res;


        }

        public override int ItemCount
        {
            get { return mValues.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Every holder comes from OnCreateViewHolder below, so the cast always succeeds.
            var holderPass = holder as CustomerInfoDebtFollowListViewHolder;

            holderPass.txtMethod.Text = mValues[position].Method;
            holderPass.txtOperator.Text = mValues[position].Operator;
            holderPass.txtRemark.Text = mValues[position].Remark;
            holderPass.txtDateFollow.Text = mValues[position].DateFollow;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rc_customerinfo_debtfollow_listitem, parent, false);
            view.SetBackgroundResource(mBackground);
            return new CustomerInfoDebtFollowListViewHolder(view);
        }
    }

    /// <summary>
    /// Finds the four text views of a row once, when the row is created, so binding does not search
    /// the view tree again.
    /// </summary>
    public class CustomerInfoDebtFollowListViewHolder : RecyclerView.ViewHolder
    {
        public string mBoundString;

        public readonly View mView;
        public readonly TextView txtMethod;
        public readonly TextView txtOperator;
        public readonly TextView txtRemark;
        public readonly TextView txtDateFollow;

        public CustomerInfoDebtFollowListViewHolder(View view) : base(view)
        {
            mView = view;
            txtMethod = view.FindViewById<TextView>(Resource.Id.txtMethod);
            txtOperator = view.FindViewById<TextView>(Resource.Id.txtOperator);
            txtRemark = view.FindViewById<TextView>(Resource.Id.txtRemark);
            txtDateFollow = view.FindViewById<TextView>(Resource.Id.txtDateFollow);
        }

    }
}
