/*
 * Shows the customers attached to one network node, which the launching intent identifies through
 * string extras. OnCreate copies those extras into header text and fields, then pageInitial starts
 * two chained form posts. The title request returns a record whose IP and Cluster are stored, and
 * the customer request then sends them with the original extras. The customer response's raw JSON
 * is handed to the nested adapter, which parses it, binds rows, filters them from the toolbar
 * search box and opens CustomerInfo when a row is tapped. Swipe-to-refresh clears the filter and
 * runs the same chain again, and caught exceptions go to SendErrorException.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System.Net;
using Android;
using Android.Content.PM;
using AndroidX.Core.Content;
using Newtonsoft.Json;
using CyviMex.Helpers;
using System.Linq;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Android.Graphics;
using AndroidX.SwipeRefreshLayout.Widget;
using SkiaSharp;
using System.Collections.Specialized;
using Xamarin.Essentials;
using System.Text;
using AlertDialog = Android.App.AlertDialog;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using TextView = Android.Widget.TextView;
using System.Diagnostics;

namespace CyviMex
{
    /// <summary>
    /// The attribute locks the screen to portrait and declares ScreenSize and Orientation changes
    /// as handled by the activity itself, so Android does not recreate it (and restart the
    /// requests) on those changes.
    /// </summary>
    [Activity(Label = "รายการลูกค้า", Name = "CyviMex.NetworkInfoCustomer", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class NetworkInfoCustomer : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Sent with every exception reported through SendErrorException, so logged errors can be
        /// tied to this screen.
        /// </summary>
        string pageCode = "M206-5";
        private AndroidX.AppCompat.Widget.SearchView _searchView;
        public SwipeRefreshLayout refreshLayout;
        private RecyclerView _recyclerView;
        private NetworkInfoCustomerRecyclerViewAdapter _adapter;
        private LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Each of the two requests gets its own loading indicator, so each callback hides only the
        /// one it showed.
        /// </summary>
        CyviMex.Helpers.newMyloading my_progressDialogMainTitle = new CyviMex.Helpers.newMyloading();
        CyviMex.Helpers.newMyloading my_progressDialogMain = new CyviMex.Helpers.newMyloading();
        TextView location, gps, ron, area, address, dslam, detail, dsp, power, gpon, gponTitle;
        /// <summary>
        /// The m-prefixed strings hold the intent extras and are posted unchanged as form fields;
        /// jsonData keeps the last customer response text because the adapter is given the raw
        /// string and parses it again.
        /// </summary>
        string mlocation, mdslam, mgpon, misFTTX, mdsp, mdetail, jsonData;
        /// <summary>
        /// Holds the last parsed title response; only its Detail, IP and Cluster are used
        /// afterwards.
        /// </summary>
        NetworkDslam itemTitle;
        List<ModelCustomer> lstData;
        /// <summary>
        /// Both stay null until a title response with a non-empty Location arrives, and loadData is
        /// only reached after they are assigned.
        /// </summary>
        string ip, cluster;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            try
            {
                // Portrait is requested here as well as in the Activity attribute.
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Xamarin.Essentials needs this initialisation with the activity before its APIs
                // are used; OnRequestPermissionsResult forwards results back to it.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                SetContentView(Resource.Layout.networkinfocustomer);
                // A missing extra becomes an empty string, so the header texts and the posted form
                // values are never null.
                mlocation = Intent.GetStringExtra("location") ?? string.Empty;
                mdslam = Intent.GetStringExtra("dslam") ?? string.Empty;
                mgpon = Intent.GetStringExtra("gpon") ?? string.Empty;
                misFTTX = Intent.GetStringExtra("isFTTX") ?? string.Empty;
                mdsp = Intent.GetStringExtra("dsp") ?? string.Empty;
                mdetail = Intent.GetStringExtra("detail") ?? string.Empty;
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.netcust_toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.baseline_arrow_back_white_24);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // Records this screen's name on the shared tracker held by MainMenu.
                MainMenu.ThedeiceTracker.FunctionUsedName = "NetworkInfoCustomer";

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green,
                    Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                // Pulling down the list reruns the whole load chain through RefreshLayout_Refresh.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                location = FindViewById<TextView>(Resource.Id.txt_location);
                detail = FindViewById<TextView>(Resource.Id.txt_detail);
                gpon = FindViewById<TextView>(Resource.Id.txt_gpon);
                dsp = FindViewById<TextView>(Resource.Id.txt_dsp);
                gponTitle = FindViewById<TextView>(Resource.Id.txt_gpon_title);

                dsp.Text = mdsp;
                gpon.Text = mgpon;
                location.Text = mlocation;
                detail.Text = mdetail;
                // Only the exact value "0" hides the GPON value and its label; an empty or any
                // other isFTTX value leaves them visible.
                if (misFTTX == "0")
                {
                    gpon.Visibility = ViewStates.Gone;
                    gponTitle.Visibility = ViewStates.Gone;
                }
                // The list stays empty until the title response arrives, because the customer
                // request is only started from that callback.
                pageInitial();
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }

        /// <summary>
        /// Single entry point to the load chain, shared by OnCreate and the refresh worker.
        /// </summary>
        private void pageInitial()
        {

            SetDataTitle();
        }

        /// <summary>
        /// First request of the chain: posts the node identifiers, shows the returned Detail in the
        /// header and, on success, starts loadData with the returned IP and Cluster.
        /// </summary>
        private void SetDataTitle()
        {
            try
            {
                // A new WebClient is created on every call, so each run of the chain has its own
                // completion handler.
                WebClient webClient = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getNetworkInfoDSPTitle.php");
                var postData = new System.Collections.Specialized.NameValueCollection();
                my_progressDialogMainTitle.showProgress(this, "Loading Data...", false);
                postData.Add("location", mlocation);
                postData.Add("dslam", mdslam);
                postData.Add("gpon", mgpon);
                postData.Add("isFTTX", misFTTX);
                // The body is sent as form fields; the completion handler marshals its work
                // through RunOnUiThread so the views are only touched on the UI thread.
                webClient.UploadValuesAsync(uri, postData);
                webClient.UploadValuesCompleted += (ex, er) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading er.Result throws when the request failed or was cancelled;
                            // that lands in the catch, which hides the indicator and shows a short
                            // toast instead of loading the list.
                            string response = Encoding.UTF8.GetString(er.Result);
                            itemTitle = JsonConvert.DeserializeObject<NetworkDslam>(response);
                            my_progressDialogMainTitle.hideProgress();
                            // Only an empty-string Location stops the chain here; the indicator is
                            // already hidden and nothing else is shown, so the list just stays as
                            // it was.
                            if (itemTitle.Location != "")
                            {
                                detail.Text = itemTitle.Detail;
                                ip = itemTitle.IP;
                                cluster = itemTitle.Cluster;
                                // Called from inside this callback so that ip and cluster already
                                // hold the title response values when the second request is built.
                                loadData(_recyclerView);
                            }
                        }
                        catch (Exception)
                        {
                            my_progressDialogMainTitle.hideProgress();
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (Exception eee)
            {
                SendErrorException(eee);
            }
        }

        /// <summary>
        /// Second request of the chain: posts the node identifiers plus ip and cluster, and turns
        /// the reply into either the customer list or an alert.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                // Shown before the request and hidden at the end of the callback whatever branch
                // the response takes.
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                WebClient webClient = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getNetworkInfoCustomer.php");
                var postData = new System.Collections.Specialized.NameValueCollection();
                postData.Add("location", mlocation);
                postData.Add("dslam", mdslam);
                postData.Add("gpon", mgpon);
                postData.Add("dsp", mdsp);
                postData.Add("isFTTX", misFTTX);
                // ip and cluster come from the title response stored by SetDataTitle.
                postData.Add("ip", ip);
                postData.Add("cluster", cluster);
                webClient.UploadValuesAsync(uri, postData);
                webClient.UploadValuesCompleted += (ex, er) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Stored in the field because SetUpRecyclerView passes this text, not
                            // lstData, to the adapter.
                            jsonData = Encoding.UTF8.GetString(er.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelCustomer>>(jsonData);
                            // The service status travels in the first element: "200" builds the
                            // list, any other code shows that element's StatusDetail, and an empty
                            // array shows a no-data alert whose button closes the activity.
                            if (lstData.Count != 0)
                            {
                                if (lstData[0].StatusCode == "200")
                                {
                                    SetUpRecyclerView(recyclerView);
                                }
                                else
                                {
                                    // This alert's button only dismisses it, so the activity stays
                                    // open with whatever list it already had.
                                    AlertDialog alert = new AlertDialog.Builder(this).Create();
                                    alert.SetMessage(lstData[0].StatusDetail);
                                    alert.SetButton("ตกลง", (s, ev) =>
                                    {

                                    });
                                    alert.Show();
                                }
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder builder1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                builder1.SetTitle("แจ้งเตือน");
                                builder1.SetMessage("ไม่พบข้อมูล");
                                builder1.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    this.Finish();
                                });

                                builder1.Create().Show();
                            }
                        }
                        catch (Exception)
                        {
                            // Reached on a network failure or unparsable JSON; closing the alert
                            // finishes the activity.
                            AndroidX.AppCompat.App.AlertDialog.Builder builder1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            builder1.SetTitle("แจ้งเตือน");
                            builder1.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            builder1.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                this.Finish();
                            });

                            builder1.Create().Show();
                        }
                        // Placed after the try/catch so the indicator is hidden on every path
                        // through the callback.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception eee)
            {
                SendErrorException(eee);
            }
        }

        /// <summary>
        /// Builds a fresh adapter on each successful load, so a refresh also drops the old
        /// adapter's saved unfiltered list.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new NetworkInfoCustomerRecyclerViewAdapter(this, jsonData, Resources, recyclerView);
                _LayoutManager = new LinearLayoutManager(this);

                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);
                // The listener body is empty; row taps are handled by Item_Click, which the
                // adapter attaches in OnBindViewHolder.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                });
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
            // Runs after the try/catch, so the indicator is hidden even if building the list
            // threw.
            my_progressDialogMain.hideProgress();
        }

        /// <summary>
        /// Clears any search before reloading: an empty constraint matches every item because
        /// Contains("") is true, and the search view is collapsed.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker bw = new BackgroundWorker();

                if (_adapter != null)
                {
                    // Start a new search
                    _adapter.Filter.InvokeFilter("");
                    _searchView.OnActionViewCollapsed();
                }
                // The worker only posts pageInitial back to the UI thread and returns, so
                // RunWorkerCompleted stops the spinner at once while the requests keep running
                // under their own loading indicators.
                bw.DoWork += new DoWorkEventHandler(Work_DoWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Work_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
            catch (Exception err)
            {
                SendErrorException(err);
            }
        }
        /// <summary>
        /// Stops the pull-to-refresh spinner once the background worker has posted the reload.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }
        /// <summary>
        /// Does no network work itself; it only queues pageInitial on the UI thread.
        /// </summary>
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            RunOnUiThread(() => pageInitial());
        }
        /// <summary>
        /// Permission results go to Xamarin.Essentials first so any of its pending permission
        /// requests can complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        /// <summary>
        /// Shows the up arrow only while the fragment back stack has at least one entry.
        /// </summary>
        void HandleBackstackChanged(object sender, EventArgs e)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
        }

        /// <summary>
        /// Inflates the search menu and connects the SearchView to the adapter's filter, storing
        /// the view so a refresh can collapse it.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.menu_filter_search, menu);
                _searchView = menu.FindItem(Resource.Id.action_search).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();
                // The keyboard shows a Done action instead of the default search action.
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;
                var searchManager = (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));

                // Every change in the search text refilters the list; the null-conditional skips
                // typing done before the first successful load creates the adapter.
                _searchView.QueryTextChange += (s, e) =>
                {
                    // Start filtering the list as user types in the search box
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
                // Submitting only shows a toast with the query; setting Handled stops the
                // SearchView's default submit handling.
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    // Handle enter/search button on keyboard here
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    e.Handled = true;
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// The up arrow finishes the activity; menu_home asks for confirmation and on yes starts
        /// NetworkInfo with ClearTop, which removes the activities above an existing NetworkInfo in
        /// the task.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        this.Finish();
                        return true;
                    case Resource.Id.menu_home:
                        AndroidX.AppCompat.App.AlertDialog.Builder builder1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        builder1.SetTitle("คำเตือน");
                        builder1.SetMessage("คุณต้องการกลับไปหน้าค้นหา");
                        builder1.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {

                            StartActivity(new Intent(this, typeof(NetworkInfo)).SetFlags(ActivityFlags.ClearTop));

                        });
                        builder1.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });

                        builder1.Create().Show();
                        return true;

                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception err)
            {
                SendErrorException(err);
                return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Reports an exception with the line number from its top stack frame; GetFileLineNumber
        /// gives 0 when no debug information is available, and any failure while reporting is
        /// swallowed so reporting itself never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame

                var line = frame.GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Back always finishes the activity directly.
        /// </summary>
        public override void OnBackPressed()
        {
            this.Finish();
        }

        /// <summary>
        /// Parses the customer JSON into _items, binds one row per item, opens CustomerInfo for the
        /// tapped row, and exposes a Filter that narrows _items while keeping the full list in
        /// _originalData.
        /// </summary>
        public class NetworkInfoCustomerRecyclerViewAdapter : RecyclerView.Adapter, Android.Widget.IFilterable
        {


            /// <summary>
            /// Resource id of the theme's selectable item background, applied to every row so taps
            /// give visual feedback.
            /// </summary>
            int mBackground;
            readonly TypedValue mTypedValue = new TypedValue();
            private List<ModelCustomer> _originalData;      //Keep original data for search filter
            private List<ModelCustomer> _items;              //This data changes after search filter applied

            private Android.Content.Res.Resources mResource;
            private readonly Activity mcontext;
            public Filter Filter { get; private set; }
            private RecyclerView recyclerView;

            /// <summary>
            /// Resolves the theme attribute with references followed so that mTypedValue.ResourceId
            /// holds the actual drawable id.
            /// </summary>
            public NetworkInfoCustomerRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                this._items = JsonConvert.DeserializeObject<List<ModelCustomer>>(items);
                mResource = res;
                mcontext = context;
                Filter = new NetworkInfoCustomerFilter(this);
                this.recyclerView = recyclerView;
            }
            /// <summary>
            /// Counts the current, possibly filtered, _items, not the original list.
            /// </summary>
            public override int ItemCount
            {
                get { return _items.Count; }
            }
            /// <summary>
            /// Item ids are just positions, so they change when the filter changes the list.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            //Fill in cards with data
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // The name line joins Pin and AccountName with a dot, e.g. Pin 3 and AccountName
                // ABC are shown as 3.ABC.
                NetworkInfoCustomerViewHolder vh = holder as NetworkInfoCustomerViewHolder;
                vh.mTxtAccountNo.Text = $"{_items[position].AccountNo}";
                vh.mTxtAccountName.Text = $"{_items[position].Pin}" + "." + $"{_items[position].AccountName}";
                vh.mTxtDummy.Text = $"{_items[position].Dummy}";
                vh.mTxtPort.Text = $"{_items[position].Port}";
                vh.mTxtPin.Text = $"{_items[position].Pin}";
                vh.mTxtOltPower.Text = $"{_items[position].powerOlt}";
                // Recycled holders may still be red from another item, so non-"Down" values
                // restore the default colors the holder captured when it was created.
                if ($"{_items[position].powerOlt}" == "Down")
                {
                    vh.mTxtOltPower.SetTextColor(Color.Red);
                }
                else
                {
                    vh.mTxtOltPower.SetTextColor(vh.mOltPowerDefaultColors);
                }
                Typeface custom_font1 = AndroidX.Core.Content.Resources.ResourcesCompat.GetFont(mcontext, Resource.Font.montserrat);

                ((NetworkInfoCustomerViewHolder)holder).mView.Click -= Item_Click;
                ((NetworkInfoCustomerViewHolder)holder).mView.Click += Item_Click;
            }

            /// <summary>
            /// Takes the adapter position of the tapped row and indexes _items, the filtered list,
            /// so the position matches what is on screen; the result of CustomerInfo comes back
            /// with request code 102.
            /// </summary>
            private void Item_Click(object sender, EventArgs e)
            {
                int holderPosition = recyclerView.GetChildAdapterPosition((View)sender);
                RecyclerView.ViewHolder viewHolderPosition = recyclerView.FindViewHolderForAdapterPosition(holderPosition);
                var selectedItem = _items[holderPosition];
                var activity2 = new Intent(mcontext, typeof(CustomerInfo));
                activity2.PutExtra("AccountNo", selectedItem.AccountNo);
                activity2.PutExtra("AccountName", selectedItem.AccountName);
                activity2.PutExtra("Dummy", selectedItem.Dummy);
                activity2.PutExtra("RequestNo", selectedItem.RequestNo);
                activity2.PutExtra("TypePage", "byADSL");
                activity2.PutExtra("from", "NetworkInfo");
                ((AppCompatActivity)mcontext).StartActivityForResult(activity2, 102);
            }

            /// <summary>
            /// Rows are inflated without attaching to the parent, because RecyclerView attaches
            /// them itself.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.networkCustomerinfo_row, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new NetworkInfoCustomerViewHolder(itemView);
            }

            /// <summary>
            /// Caches the row's text views and the OLT power view's original colors so
            /// OnBindViewHolder can reset them.
            /// </summary>
            public class NetworkInfoCustomerViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;

                public readonly TextView mTxtAccountNo, mTxtAccountName, mTxtDummy, mTxtRequestNo, mTxtPort, mTxtPin;
                public readonly TextView mTxtOltPower;
                public readonly Android.Content.Res.ColorStateList mOltPowerDefaultColors;

                public NetworkInfoCustomerViewHolder(View view) : base(view)
                {
                    mView = view;

                    mTxtAccountNo = view.FindViewById<TextView>(Resource.Id.txt_account_num);
                    mTxtAccountName = view.FindViewById<TextView>(Resource.Id.txt_pin_acc_name);
                    mTxtDummy = view.FindViewById<TextView>(Resource.Id.txt_location);
                    mTxtPort = view.FindViewById<TextView>(Resource.Id.txt_port);
                    mTxtPin = view.FindViewById<TextView>(Resource.Id.txt_pin);
                    mTxtOltPower = view.FindViewById<TextView>(Resource.Id.txt_txt_olt_power);
                    mOltPowerDefaultColors = mTxtOltPower.TextColors;
                }
            }

            //This is where the Filter stuff happens
            class NetworkInfoCustomerFilter : Android.Widget.Filter
            {
                /// <summary>
                /// The filter reads and replaces the adapter's _items and _originalData lists
                /// directly.
                /// </summary>
                readonly NetworkInfoCustomerRecyclerViewAdapter _adapter;

                public NetworkInfoCustomerFilter(NetworkInfoCustomerRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// Android runs this on a background thread; the first call snapshots _items into
                /// _originalData so every later search starts from the full list rather than from
                /// an earlier result.
                /// </summary>
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();

                    var results = new List<ModelCustomer>();


                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    if (constraint == null)
                        return returnObj;

                    // Case-insensitive substring match on AccountNo, AccountName or Dummy; e.g.
                    // "ab12" matches an AccountNo of "AB123", and an empty constraint keeps every
                    // item.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Compare constraint to all names lowercased. 
                        // It they are contained they are added to results.
                        results.AddRange(
                            _adapter._originalData.Where(
                                ModelCustomer => ModelCustomer.AccountNo.ToLower().Contains(constraint.ToString().ToLower()) ||
                                ModelCustomer.AccountName.ToLower().Contains(constraint.ToString().ToLower()) ||
                                ModelCustomer.Dummy.ToLower().Contains(constraint.ToString().ToLower())));
                    }

                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                    // Count mirrors the number of matches converted into Java objects above.
                    returnObj.Count = results.Count;

                    // The constraint is disposed here to release its Java reference once filtering
                    // is done.
                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// Runs on the UI thread: converts the Java objects back to ModelCustomer, replaces
                /// _items with them and leaves _originalData untouched.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelCustomer>()).ToList();

                    // Rebinds all visible rows, since the whole list may have changed.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    // Disposes the results and constraint wrappers so Java global references are
                    // released after each filter pass.
                    results.Dispose();
                }
            }
        }
    }
}
