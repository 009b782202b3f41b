/*
 * Shows a list of network equipment rows for a location passed in by the launching Intent, with a
 * header of location details above it. OnCreate copies the Intent extras into fields, wires up the
 * toolbar, the swipe-to-refresh layout and the header TextViews, then pageInitial starts two
 * independent WebClient POSTs. One fills the header from a single NetworkDslam object. The other
 * fetches a JSON array of NetworkEQ and, when its first element's StatusCode is "200", passes the
 * raw JSON to the nested RecyclerView adapter. The SearchView text drives the adapter's filter,
 * which matches rows on Primary or Dslam, and tapping a row that has customers opens
 * NetworkInfoDSP for that row.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.Core.Content.Resources;
using Newtonsoft.Json;
using CyviMex.Helpers;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using SearchView = AndroidX.AppCompat.Widget.SearchView;
using static Android.Graphics.Color;
using Xamarin.Essentials;

namespace CyviMex
{
        /// <summary>
        /// Portrait is forced, and orientation and screen-size changes are declared as handled, so
        /// Android does not restart the activity for them and the loaded list and header survive.
        /// </summary>
        [Activity(Label = "รายการ GPON", Name = "CyviMex.NetworkInfoGPON", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
        public class NetworkInfoGPON : AndroidX.AppCompat.App.AppCompatActivity
        {
                /// <summary>
                /// Sent with every error report from SendErrorException so reports can be told
                /// apart by screen.
                /// </summary>
                private string pageCode = "M206-3";
                private SearchView _searchView;
                /// <summary>
                /// The spinner this layout shows is cleared in Work_RunWorkerCompleted after a
                /// pull-to-refresh.
                /// </summary>
                public SwipeRefreshLayout refreshLayout;
                private RecyclerView _recyclerView;
                private NetworkInfoGPONRecyclerViewAdapter _adapter;
                private LinearLayoutManager _LayoutManager;
                private TextView location, gps, ron, area, address, dslam, detail, gpon,gponTitle;
                /// <summary>
                /// Query keys copied from the Intent extras in OnCreate; each falls back to an
                /// empty string, so none is null when added to the POST data.
                /// </summary>
                public string mlocation;
                private string mdslam, mgpon,misFTTX;
                /// <summary>
                /// Raw response of the list request, kept in a field because SetUpRecyclerView
                /// hands this string to the adapter, which parses it again.
                /// </summary>
                private string jsonData;
                /// <summary>
                /// Parsed copy of the list response, used only to check its count and the status
                /// carried by its first element.
                /// </summary>
                private List<NetworkEQ> lstData;
                private NetworkDslam itemTitle;

                /// <summary>
                /// Each request has its own loading dialog, so the header and list requests can
                /// each hide theirs without affecting the other.
                /// </summary>
                newMyloading my_progressDialogMain = new newMyloading();
                newMyloading my_progressDialogMainTitle = new newMyloading();

                /// <summary>
                /// Layout and header views are set up before pageInitial runs, because both request
                /// callbacks write into views and fields assigned here.
                /// </summary>
                protected override void OnCreate(Bundle savedInstanceState)
                {
                        base.OnCreate(savedInstanceState);
                        try
                        {
                                RequestedOrientation = ScreenOrientation.Portrait;
                                // Xamarin.Essentials needs this init with the activity before its
                                // APIs are used; OnRequestPermissionsResult forwards results back
                                // to it.
                                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                                SetContentView(Resource.Layout.network_info);

                                // The extras must be read before pageInitial, because both
                                // requests post these values.
                                mlocation = Intent.GetStringExtra("location") ?? string.Empty;
                                mdslam = Intent.GetStringExtra("dslam") ?? string.Empty;
                                mgpon = Intent.GetStringExtra("gpon") ?? string.Empty;
                                misFTTX = Intent.GetStringExtra("isFTTX") ?? string.Empty;


                                var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
                                // Attach Toolbar instance to Activity
                                SetSupportActionBar(toolbar);
                                //To back button
                                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_material);
                                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                                // Records the name of this screen in FunctionUsedName on the
                                // tracker held by MainMenu.
                                MainMenu.ThedeiceTracker.FunctionUsedName = "NetworkInfoGPON";
                                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);

                                // Setup refresh listener which triggers new data loading
                                refreshLayout.SetColorSchemeColors(Red, Green, Blue, Yellow);
                                // A pull-to-refresh reloads both the header and the list through
                                // RefreshLayout_Refresh.
                                refreshLayout.Refresh += RefreshLayout_Refresh;

                                // These header views must exist before SetDataTitle's callback
                                // runs, since it writes their Text.
                                this.location = FindViewById<TextView>(Resource.Id.location);
                                this.ron = FindViewById<TextView>(Resource.Id.ron);
                                this.dslam = FindViewById<TextView>(Resource.Id.dslam);
                                this.area = FindViewById<TextView>(Resource.Id.area);
                                this.address = FindViewById<TextView>(Resource.Id.address);
                                this.detail = FindViewById<TextView>(Resource.Id.detail);

                                // Starts loading only after every view and extra above is in
                                // place.
                                pageInitial();
                        }
                        catch (Exception ex)
                        {
                                // A setup failure is reported but the activity stays open.
                                SendErrorException(ex);

                        }

                }

                /// <summary>
                /// Starts the header and list requests back to back. They run at the same time and
                /// their responses can arrive in either order. The refresh path calls this again.
                /// </summary>
                private void pageInitial()
                {
                        SetDataTitle();
                        loadData(_recyclerView);

                }

                /// <summary>
                /// Posts only the location, with empty dslam and gpon and isFTTX fixed at "1", so
                /// the header depends on mlocation alone and not on the other extras. The result
                /// comes back in the UploadValuesCompleted handler.
                /// </summary>
                private void SetDataTitle()
                {
                        try
                        {
                                WebClient wc = new WebClient();
                                Uri pathUri = new Uri(GlobalVariable.ServicePath + "getNetworkInfoDSPTitle.php");
                                var postData = new NameValueCollection();
                                // Shown before the request starts; hidden in both the success and
                                // the failure branch of the completion handler.
                                my_progressDialogMainTitle.showProgress(this, "Loading Data...", false);
                                postData.Add("location", mlocation);
                                postData.Add("dslam", "");
                                postData.Add("gpon", "");
                                postData.Add("isFTTX", "1");
                                // UploadValuesAsync returns at once; the response arrives later
                                // through the UploadValuesCompleted event.
                                wc.UploadValuesAsync(pathUri, postData);
                                wc.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                                {
                                        // The completion handler may run off the UI thread, so all
                                        // view updates go through RunOnUiThread.
                                        RunOnUiThread(() =>
                                        {
                                                try
                                                {
                                                        // Reading e.Result throws when the request failed,
                                                        // so network errors end in the catch below and show
                                                        // a short toast.
                                                        var jsonData = Encoding.UTF8.GetString(e.Result);
                                                        itemTitle = JsonConvert.DeserializeObject<NetworkDslam>(jsonData);
                                                        my_progressDialogMainTitle.hideProgress();

                                                        // An empty Location means no record was found, and
                                                        // the header keeps whatever text it already had.
                                                        // Otherwise Amphur and Province are joined with one
                                                        // space, for example "A" and "B" become "A B".
                                                        if (itemTitle.Location != "")
                                                        {
                                                                this.location.Text = itemTitle.Location;
                                                                this.ron.Text = itemTitle.RON;
                                                                this.area.Text = itemTitle.Area;
                                                                this.address.Text = itemTitle.Amphur + " " + itemTitle.Province;
                                                                this.detail.Text = itemTitle.Detail;

                                                                
                                                        }
                                                }
                                                catch (Exception ex)
                                                {
                                                        // On a failed request or bad JSON, the header dialog
                                                        // is closed and only a short toast is shown; the
                                                        // activity stays open.
                                                        my_progressDialogMainTitle.hideProgress();
                                                        Android.Widget.Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                                }





                                        });
                                };


                        }
                        catch (Exception ex)
                        {

                                SendErrorException(ex);

                        }

                }

                /// <summary>
                /// Posts all four Intent values and expects a JSON array of NetworkEQ. There are
                /// three outcomes: a list with status "200" is shown, another status shows its
                /// detail in a dialog, and an empty array or any failure shows a dialog whose
                /// button closes the activity.
                /// </summary>
                private void loadData(RecyclerView recyclerView)
                {

                        try
                        {

                                // Hidden once at the end of the UI-thread callback, whatever the
                                // outcome.
                                my_progressDialogMain.showProgress(this, "Loading Data...", false);




                                WebClient wc = new WebClient();
                                Uri pathUri = new Uri(GlobalVariable.ServicePath + "getNetworkInfoGPON.php");
                                var postData = new NameValueCollection();

                                postData.Add("location", mlocation);
                                postData.Add("dslam", mdslam);
                                postData.Add("gpon", mgpon);
                                postData.Add("isFTTX", misFTTX);

                                wc.UploadValuesAsync(pathUri, postData);
                                wc.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                                {
                                        RunOnUiThread(() =>
                                        {
                                                try
                                                {
                                                        // Stored in the field because SetUpRecyclerView
                                                        // passes this same string to the adapter.
                                                        jsonData = Encoding.UTF8.GetString(e.Result);
                                                        lstData = JsonConvert.DeserializeObject<List<NetworkEQ>>(jsonData);

                                                        // An empty array falls to the else branch, which
                                                        // shows a "not found" dialog and finishes the
                                                        // activity when it is closed.
                                                        if (lstData.Count != 0)
                                                        {
                                                                // Status comes only from the first element. For
                                                                // example, a first element with StatusCode "404"
                                                                // shows its StatusDetail and builds no adapter.
                                                                if (lstData[0].StatusCode == "200")
                                                                {
                                                                        SetUpRecyclerView(recyclerView);
                                                                }
                                                                else
                                                                {
                                                                        // This status dialog's button does nothing, so the
                                                                        // activity stays open with whatever list it already
                                                                        // had.
                                                                        Android.App.AlertDialog alertDiag;
                                                                        alertDiag = new Android.App.AlertDialog.Builder(this).Create();
                                                                        alertDiag.SetMessage(lstData[0].StatusDetail);
                                                                        alertDiag.SetButton("ตกลง", (c, ev) =>
                                                                        {
                                                                        });
                                                                        alertDiag.Show();
                                                                        
                                                                }
                                                              
                                                               
                                                        }
                                                        else
                                                        {
                                                                // Closing this dialog finishes the activity, so an
                                                                // empty result returns the user to the previous
                                                                // screen.
                                                                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                                                alert.SetTitle("แจ้งเตือน");
                                                                alert.SetMessage("ไม่พบข้อมูล");
                                                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                                                {
                                                                        Finish();
                                                                });
                                                                Dialog dialog = alert.Create();
                                                                dialog.Show();
                                                                
                                                        }




                                                }
                                                catch (Exception ex)
                                                {
                                                        // Reached when e.Result throws or the JSON does not
                                                        // parse; closing the dialog finishes the activity.
                                                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                                        alert.SetTitle("แจ้งเตือน");
                                                        alert.SetMessage("ไม่สามารถดึงข้อมูลได้");
                                                        alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                                        {
                                                                Finish();
                                                        });
                                                        Dialog dialog = alert.Create();
                                                        dialog.Show();

                                                 
                                                }

                                                // Placed after the try/catch, so the loading dialog
                                                // is hidden on every path through the callback.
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
                /// Builds a new adapter on each successful load, replacing the previous adapter and
                /// any filter state it held.
                /// </summary>
                private void SetUpRecyclerView(RecyclerView recyclerView)
                {
                        try
                        {
                                // The adapter gets the raw JSON rather than lstData and parses its
                                // own list from it.
                                _adapter = new NetworkInfoGPONRecyclerViewAdapter(this, jsonData, Resources,recyclerView);

                                _LayoutManager = new LinearLayoutManager(this);
                                recyclerView.SetLayoutManager(_LayoutManager);
                                recyclerView.SetAdapter(_adapter);

                                // Row taps are handled by the adapter's Item_Click, which is
                                // attached to each row view in OnBindViewHolder.
                                recyclerView.SetItemClickListener((rv, position, view) =>
                                {
                                });




                        }
                        catch (Exception ex)
                        {
                                SendErrorException(ex);
                        }
                }

                /// <summary>
                /// Clears the current filter and collapses the search box, then reloads through a
                /// BackgroundWorker.
                /// </summary>
                private void RefreshLayout_Refresh(object sender, EventArgs e)
                {
                        try
                        {
                                //Refresh the list with more data
                                BackgroundWorker Work = new BackgroundWorker();
                                if (_adapter != null)
                                {
                                        // An empty constraint matches every row, because any
                                        // string Contains "", so all unfiltered rows are published
                                        // again.
                                        _adapter.Filter.InvokeFilter("");
                                        _searchView.OnActionViewCollapsed();
                                }
                                Work.DoWork += Work_DoWork;
                                Work.RunWorkerCompleted += Work_RunWorkerCompleted;
                                // The worker only posts pageInitial to the UI thread, so the
                                // refresh spinner clears as soon as that post is queued; the
                                // loading dialogs show the progress of the requests themselves.
                                Work.RunWorkerAsync();

                        }
                        catch (Exception ex)
                        {
                                SendErrorException(ex);

                        }

                }

                void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
                {
                        // Runs when the worker finishes and stops the pull-to-refresh spinner.
                        refreshLayout.Refreshing = false;
                }

                void Work_DoWork(object sender, DoWorkEventArgs e)
                {
                        // The reload is posted to the UI thread because pageInitial shows dialogs
                        // and touches views.
                        RunOnUiThread(() => pageInitial());
                }



                public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
                {
                        // Permission results go to Xamarin.Essentials first so that its pending
                        // permission requests can complete, then to the base class.
                        Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

                        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                }

                #region
                private void HandleBackstackChanged(object sender, EventArgs e)
                {
                        // Shows the up arrow only while the fragment back stack has at least one
                        // entry.
                        ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
                }
                #endregion
                #region SearchView
                /// <summary>
                /// Inflates the search menu and connects its SearchView to the adapter's filter.
                /// </summary>
                public override bool OnCreateOptionsMenu(IMenu menu)
                {
                        try
                        {
                                MenuInflater.Inflate(Resource.Menu.top_nav_search_menu, menu);
                                _searchView = menu.FindItem(Resource.Id.action_searchNetWorkInfoList).ActionView.JavaCast<SearchView>();
                                // The keyboard action key shows Done.
                                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;
                                SearchManager searchManager = (SearchManager)GetSystemService(Context.SearchService);
                                // Links the SearchView to this activity's searchable configuration
                                // through the SearchManager.
                                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                                _searchView.QueryTextChange += (s, e) =>
                                {
                                        // Every text change filters again. The null check covers
                                        // typing before the list response has created an adapter.
                                        _adapter?.Filter.InvokeFilter(e.NewText);

                                };

                                // Shows the submitted query in a toast and marks the event
                                // handled, so the SearchView skips its default submit handling.
                                _searchView.QueryTextSubmit += (s, e) =>
                                {
                                        Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                                        e.Handled = true;
                                };

                        }
                        catch (Exception ex)
                        {

                                SendErrorException(ex);

                        }
                        // The base result decides whether the menu is displayed, and it is
                        // returned even when setup above failed.
                        return base.OnCreateOptionsMenu(menu);

                }
                #endregion


                /// <summary>
                /// To back button
                /// </summary>
                public override bool OnOptionsItemSelected(IMenuItem item)
                {
                        // The toolbar's home (up) item closes this activity; every other item goes
                        // to the base handler.
                        try
                        {
                                if (item.ItemId == Android.Resource.Id.Home)
                                {
                                        Finish();
                                        return true;
                                }
                                else
                                {
                                        return base.OnOptionsItemSelected(item);
                                }
                        }
                        catch (Exception ex)
                        {
                                SendErrorException(ex);
                                return base.OnOptionsItemSelected(item);
                        }
                }

                #region Send ERROR
                /// <summary>
                /// Finds the line number of the frame where the exception was thrown and sends it
                /// with pageCode and the exception through SendMobileDeviceErrorLog.
                /// </summary>
                private void SendErrorException(Exception ex)
                {
                        try
                        {
                                System.Diagnostics.StackTrace st = new StackTrace(ex, true);
                                // Frame 0 of a trace built from an exception is the method that
                                // threw it; GetFileLineNumber gives 0 when no debug info is
                                // available.
                                StackFrame frame = st.GetFrame(0);
                                int line = frame.GetFileLineNumber();

                                // Any failure while reporting is swallowed, so reporting never
                                // throws back into the caller's catch block.
                                new SendMobileDeviceErrorLog(this,pageCode, ex, line).Execute();
                        }
                        catch (Exception)
                        {
                        }
                }
                #endregion

                public override void OnBackPressed()
                {
                        // Back closes the activity directly.
                        Finish();
                }





                /// <summary>
                /// Shows NetworkEQ rows and filters them in place. _items is the list on screen;
                /// _originalData keeps the unfiltered list once the first filter pass has run.
                /// </summary>
                public class NetworkInfoGPONRecyclerViewAdapter : RecyclerView.Adapter, Android.Widget.IFilterable
                {
                        /// <summary>
                        /// Resource id of the theme's selectable item background, applied to each
                        /// row so taps give visible feedback.
                        /// </summary>
                        int mBackground;
                        /// <summary>
                        /// Null until the first PerformFiltering call, which points it at the
                        /// unfiltered _items so later searches always run against the full list.
                        /// </summary>
                        List<NetworkEQ> _originalData;
                        private List<NetworkEQ> _items;
                        Android.Content.Res.Resources mResource;
                        private readonly Activity mcontext;
                        RecyclerView recyclerView;
                        private string channel_id;


                        /// <summary>
                        /// Set once in the constructor; the activity's SearchView and refresh code
                        /// call it to filter this adapter.
                        /// </summary>
                        public Android.Widget.Filter Filter { get; private set; }

                        private readonly TypedValue mTypedValue = new TypedValue();

                        /// <summary>
                        /// Resolves the row background from the theme, parses the JSON passed in
                        /// into _items, and creates the filter bound to this adapter.
                        /// </summary>
                        public NetworkInfoGPONRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
                        {

                                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                                mBackground = mTypedValue.ResourceId;
                                _items = JsonConvert.DeserializeObject<List<NetworkEQ>>(items);
                                mResource = res;
                                mcontext = context;
                                Filter = new NetworkInfoGPONFilter(this);

                                this.recyclerView = recyclerView;
                        }

                        public override int ItemCount
                        {
                                get
                                {
                                        // Counts only the rows currently shown, so after filtering
                                        // it is the number of matches.
                                        return _items.Count;
                                }
                        }

                        public override long GetItemId(int position)
                        {
                                // Ids equal positions, so they change whenever filtering reorders
                                // or removes rows.
                                return position;
                        }

                        /// <summary>
                        /// Fills the count, GPON and Dslam fields; for example a CountCustomer of
                        /// 12 is shown as "12 SP". The click handler is removed before being added
                        /// so that a recycled holder never ends up with two handlers.
                        /// </summary>
                        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
                        {
                                var TimeSaleHolder = holder as NetworkInfoGPONViewHolder;
                                (holder as NetworkInfoGPONViewHolder).mTxtSP.Text = _items[position].CountCustomer + " SP";
                                TimeSaleHolder.mTxtGPON.Text = _items[position].Primary;
                                TimeSaleHolder.mTxtDslam.Text = _items[position].Dslam;
                                // You can decorate the text here, such as font, icons and so on ...
                                Typeface face = ResourcesCompat.GetFont(mcontext, Resource.Font.Sarabun);



                                //ใส่  event เวลาสัมผัส Item
                                ((NetworkInfoGPONViewHolder)holder).mView.Click -= Item_Click;
                                ((NetworkInfoGPONViewHolder)holder).mView.Click += Item_Click;
                        }


                        /// <summary>
                        /// Maps the tapped view back to its adapter position and reads that row
                        /// from _items, which is the filtered list, so the row opened is the one on
                        /// screen.
                        /// </summary>
                        void Item_Click(object sender, EventArgs e)
                        {
                                int currentPosition = recyclerView.GetChildAdapterPosition((View)sender);
                                var vh = recyclerView.FindViewHolderForAdapterPosition(currentPosition);
                                var item = _items[currentPosition];

                                // Rows with zero customers only show a "not found" toast. Other
                                // rows open NetworkInfoDSP with the row's Location, Dslam and
                                // Primary (as gpon), with isFTTX fixed at "1" and request code
                                // 102.
                                if (item.CountCustomer != 0)
                                {
                                        var key = new Intent(mcontext, typeof(NetworkInfoDSP));

                                        key.PutExtra("location", item.Location);
                                        key.PutExtra("dslam", item.Dslam);
                                        key.PutExtra("isFTTX", "1");
                                        key.PutExtra("gpon", item.Primary);

                                        ((AppCompatActivity)mcontext).StartActivityForResult(key, 102);


                                }
                                else
                                {
                                        Toast.MakeText(mcontext, "ไม่พบข้อมูล", ToastLength.Short).Show();
                                }

                        }

                        /// <summary>
                        /// The row is inflated with attachToRoot false because RecyclerView
                        /// attaches the view itself.
                        /// </summary>
                        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
                        {

                                View itemView = LayoutInflater.From(parent.Context).
                                       Inflate(Resource.Layout.network_info_gpon_listitem, parent, false);


                                // Gives every new row the theme's selectable background resolved
                                // in the constructor.
                                itemView.SetBackgroundResource(mBackground);

                                return new NetworkInfoGPONViewHolder(itemView);
                        }




                        /// <summary>
                        /// Caches the row view and its three TextViews, so binding does not call
                        /// FindViewById each time.
                        /// </summary>
                        public class NetworkInfoGPONViewHolder : RecyclerView.ViewHolder
                        {
                                public string mBoundString;
                                public readonly View mView;
                                public readonly TextView mTxtSP;
                                public readonly TextView mTxtDslam;
                                public readonly TextView mTxtGPON;


                                public NetworkInfoGPONViewHolder(View view)
                                        : base(view)
                                {
                                        mView = view;

                                        mTxtSP = view.FindViewById<TextView>(Resource.Id.txtSP);
                                        mTxtDslam = view.FindViewById<TextView>(Resource.Id.dslam);
                                        mTxtGPON = view.FindViewById<TextView>(Resource.Id.txtGPON);
                                        
                                }
                        }

                        /// <summary>
                        /// Android runs PerformFiltering on a worker thread and PublishResults on
                        /// the UI thread, and this filter swaps the adapter's _items in the second
                        /// step.
                        /// </summary>
                        private class NetworkInfoGPONFilter : Android.Widget.Filter
                        {
                                private readonly NetworkInfoGPONRecyclerViewAdapter _adapter;
                                public NetworkInfoGPONFilter(NetworkInfoGPONRecyclerViewAdapter adapter)
                                {
                                        _adapter = adapter;
                                }

                                /// <summary>
                                /// Matches case-insensitively against Primary or Dslam. For
                                /// example, the constraint "ab" keeps a row whose Primary is "XAB1"
                                /// even when its Dslam does not match.
                                /// </summary>
                                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                                {
                                        var returnObj = new Android.Widget.Filter.FilterResults();
                                        var filteredUsers = new List<NetworkEQ>();

                                        // On the first call the current list becomes the
                                        // unfiltered source, so narrowing the text again later
                                        // still searches all rows.
                                        if (_adapter._originalData == null)
                                                _adapter._originalData = _adapter._items;

                                        if (constraint == null) return returnObj;

                                        if (_adapter._originalData != null && _adapter._originalData.Any())
                                        {
                                                // Compare constraint to all names lowercased. 
                                                // It they are contained they are added to results.
                                                filteredUsers.AddRange(
                                                        _adapter._originalData.Where(
                                                                NetworkEQ => NetworkEQ.Primary.ToLower().Contains(constraint.ToString().ToLower()) || NetworkEQ.Dslam.ToLower().Contains(constraint.ToString().ToLower())
                                                                ));
                                        }

                                        // Nasty piece of .NET to Java wrapping, be careful with this!
                                        returnObj.Values = Java.Lang.Object.FromArray(filteredUsers.Select(r => r.ToJavaObject()).ToArray());
                                        // FilterResults is a Java object, so the matches are
                                        // wrapped into a Java array and unwrapped again in
                                        // PublishResults.
                                        returnObj.Count = filteredUsers.Count;

                                        // Disposing the constraint releases its Java-side
                                        // reference when filtering is done.
                                        constraint.Dispose();

                                        return returnObj;
                                }

                                /// <summary>
                                /// Replaces the shown rows with the unwrapped matches and redraws
                                /// the whole list.
                                /// </summary>
                                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                                {
                                        using (var values = results.Values)
                                                _adapter._items = values.ToArray<Java.Lang.Object>()
                                                        .Select(r => r.ToNetObject<NetworkEQ>()).ToList();

                                        // The whole data set is reported as changed, because any
                                        // number of rows may have been added or removed.
                                        _adapter.NotifyDataSetChanged();

                                        // Don't do this and see GREF counts rising
                                        constraint.Dispose();
                                        // Disposing the results and the constraint releases their
                                        // Java global references after each search.
                                        results.Dispose();
                                }
                        }
                }
        }
}
