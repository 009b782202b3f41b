/*
 * Lists a user's RADIUS session records in a RecyclerView. The fragment keeps the user name in
 * Arguments, posts it to radiusCheck.php, and on reply stores both the raw JSON and a parsed list.
 * When the list is not empty, SetUpRecyclerView attaches a linear layout and an adapter built from
 * the raw JSON, which the adapter parses again into ModelRadius records. The view holder binds
 * each row's labels once, the adapter fills them per position, and session time is converted from
 * a seconds count by mySyncFunctionClass.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Collections.Generic;

using Newtonsoft.Json;

using CyviMex.Models;
using CyviMex.Helpers;

using Square.Picasso;
using Android.OS;
using AndroidX.Fragment.App;

namespace CyviMex.Fragments
{
    public class CustomerInfoRadiusFragment : Fragment
    {
        /// <summary>
        /// Raw reply text. The adapter is built from this string, not from lstData.
        /// </summary>
        String jsonData;
        string passVal;
        /// <summary>
        /// Parsed reply. It decides whether anything is shown and, once non-null, lets a rebuilt
        /// view skip a new request.
        /// </summary>
        List<ModelRadius> lstData;
        String jsonString;

        string pageCode = "M203-3";
        newMyloading my_progressDialogMain = new newMyloading();

        public CustomerInfoRadiusFragment()
        {
        }

        /// <summary>
        /// Keeps the user name in Arguments so OnCreate can restore it when the fragment is
        /// recreated through the empty constructor.
        /// </summary>
        public CustomerInfoRadiusFragment(string qtVal1) : base()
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
            AndroidX.RecyclerView.Widget.RecyclerView recyclerView = null;
            // The layout root itself must be a RecyclerView; otherwise the as cast yields null.
            recyclerView = inflater.Inflate(Resource.Layout.FragmentRadius, container, false) as AndroidX.RecyclerView.Widget.RecyclerView;


            // The first view requests data; a retained instance that already has a list rebuilds
            // the adapter from the stored JSON.
            if (lstData == null)
            {
                loadData(recyclerView);
            }
            else
            {
                SetUpRecyclerView(recyclerView);
            }

            return recyclerView;

        }


        private void loadData(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                // The completion handler hides this dialog on both success and failure.
                my_progressDialogMain.showProgress(this.Activity, "Loading Data...", false);/*สร้าง Loading*/

                var client = new WebClient();
                Uri uri = new Uri((GlobalVariable.ServicePath).ToString() + "radiusCheck.php");
                var postData = new NameValueCollection();

                // Only the user name is posted, as the form field UserName.
                postData.Add("UserName", passVal);

                client.UploadValuesAsync(uri, postData);

                client.UploadValuesCompleted += (o, e) =>
                {
                    this.Activity?.RunOnUiThread(() => {
                        try
                        {
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelRadius>>(jsonData);
                            // An empty list leaves the view without an adapter, so no rows are
                            // drawn. A reply of null gives a null list, which throws here and ends
                            // in the catch.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // Placed after the try, so the dialog closes whether parsing succeeded or
                        // not.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }catch(Exception ex)/* หากการทำงาน catch ข้อผิดพลาดของโปรแกมไว้ได้ จะทำการ record ข้อผิดพลาด และ ส่ง log error*/
            {
                SendErrorException(ex);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                // The line of the innermost frame, or 0 without debug symbols, is sent in the
                // report along with the page code.
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this.Activity, this.pageCode, ex, line).Execute();
            }
            catch (Exception SendEx)
            {

            }
        }

        /// <summary>
        /// Needs jsonData to be set and the fragment to be attached, since it reads the Activity's
        /// resources for the adapter.
        /// </summary>
        void SetUpRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(new CustomerInfoRadiusRecyclerViewAdapter(recyclerView.Context, jsonData, this.Activity.Resources));
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
    }


    /// <summary>
    /// Adapter over a list parsed from the JSON text it receives; every row uses the same layout.
    /// </summary>
    public class CustomerInfoRadiusRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        int mBackground;
        List<ModelRadius> mValues;
        Resources mResource;

        readonly TypedValue mTypedValue = new TypedValue();

        public CustomerInfoRadiusRecyclerViewAdapter(Context context, string items, Resources res)
        {
            // Resolves the theme's selectable item background so each row gets the touch feedback
            // drawable. Passing true follows references down to the final resource id.
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;
            mValues = JsonConvert.DeserializeObject<List<ModelRadius>>(items);
            mResource = res;
        }

        public override int ItemCount
        {
            get
            {
                return mValues.Count;
            }
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Holders are created only in OnCreateViewHolder below, so the cast yields this holder
            // type.
            var vhItem = holder as CustomerInfoRadiusListViewHolder;


            vhItem.txtStart.Text = mValues[position].Starttime;
            vhItem.txtEnd.Text = mValues[position].Endtime;
            vhItem.txtFrameIP.Text = mValues[position].FramIp;
            vhItem.txtIPv6.Text = mValues[position].Ipv6;
            vhItem.txtCause.Text = mValues[position].Auth;
            vhItem.txtCallStation.Text = mValues[position].CallingStationID;
            vhItem.txtMac.Text = mValues[position].MacAddr;
            int sessionTime = 0;
            // Session time arrives as text holding seconds. Null or empty text counts as 0, while
            // non-numeric text makes int.Parse throw. For example, the text 3725 becomes the
            // integer 3725 and is passed to the formatter.
            if (mValues[position].Sessiontime != null && mValues[position].Sessiontime != "")
            {
                sessionTime = int.Parse(mValues[position].Sessiontime);
            }

            vhItem.txtUsage.Text = mySyncFunctionClass.second_TO_TimeString(sessionTime); ;
            vhItem.txtUpload.Text = mValues[position].Upload;
            vhItem.txtDownload.Text = mValues[position].Download;
            vhItem.txtUploadV6.Text = mValues[position].Uploadv6;
            vhItem.txtDownloadV6.Text = mValues[position].Downloadv6;
            vhItem.txtTerminateCause.Text = mValues[position].TerminateCause;
            vhItem.txtStatus.Text = mValues[position].Status;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.FragmentRadiusListContent, parent, false);
            // Applies the background resolved in the constructor to every new row.
            view.SetBackgroundResource(mBackground);

            return new CustomerInfoRadiusListViewHolder(view);
        }
    }
    /// <summary>
    /// Looks up each row label once, when the row view is created, so binding only has to set text.
    /// </summary>
    public class CustomerInfoRadiusListViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {

        public string mBoundString;

        public readonly View mView;
        public readonly TextView txtStart;
        public readonly TextView txtEnd;
        public readonly TextView txtFrameIP;
        public readonly TextView txtIPv6;
        public readonly TextView txtCause;
        public readonly TextView txtCallStation;
        public readonly TextView txtMac;

        public readonly TextView txtUsage;
        public readonly TextView txtUpload;
        public readonly TextView txtDownload;
        public readonly TextView txtUploadV6;
        public readonly TextView txtDownloadV6;
        public readonly TextView txtTerminateCause;
        public readonly TextView txtStatus;



        /// <summary>
        /// Every id must exist in FragmentRadiusListContent; otherwise the matching field is null
        /// and binding that label fails.
        /// </summary>
        public CustomerInfoRadiusListViewHolder(View view) : base(view)
        {
            mView = view;
            txtStart = view.FindViewById<TextView>(Resource.Id.txtStart);
            txtEnd = view.FindViewById<TextView>(Resource.Id.txtEnd);
            txtFrameIP = view.FindViewById<TextView>(Resource.Id.txtFrameIP);
            txtIPv6 = view.FindViewById<TextView>(Resource.Id.txtIPv6);
            txtCause = view.FindViewById<TextView>(Resource.Id.txtCause);
            txtCallStation = view.FindViewById<TextView>(Resource.Id.txtCallStation);
            txtMac = view.FindViewById<TextView>(Resource.Id.txtMac);
            txtUsage = view.FindViewById<TextView>(Resource.Id.txtUsage);
            txtUpload = view.FindViewById<TextView>(Resource.Id.txtUpload);
            txtDownload = view.FindViewById<TextView>(Resource.Id.txtDownload);
            txtUploadV6 = view.FindViewById<TextView>(Resource.Id.txtUploadV6);
            txtDownloadV6 = view.FindViewById<TextView>(Resource.Id.txtDownloadV6);
            txtTerminateCause = view.FindViewById<TextView>(Resource.Id.txtTerminateCause);
            txtStatus = view.FindViewById<TextView>(Resource.Id.txtStatus);
        }
    }


}
