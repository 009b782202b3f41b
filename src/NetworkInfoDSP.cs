/*
 * Shows one network location's header details and a searchable list of its distribution points,
 * loaded from two web service calls. OnCreate reads the location, dslam, gpon and isFTTX values
 * from the launching intent. pageInitial then sends all four values to a title service and a list
 * service at the same time, and each completion handler switches to the UI thread before it
 * touches any view. The list response is kept as raw JSON and handed to
 * NetworkInfoDSPRecyclerViewAdapter, which parses it again, filters it by DSP text from the
 * toolbar SearchView, and opens a maps chooser or a customer screen for each row. Pull-to-refresh
 * clears the filter and repeats both calls.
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
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content.Resources;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Java.Lang;
using Newtonsoft.Json;
using Square.Picasso;
using CyviMex.Helpers;
using CyviMex.Models;
using ObjectExtensions = CyviMex.Helpers.ObjectExtensions;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace CyviMex
{
    [Activity(Label = "รายการ SP/DP", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, Name = "CyviMex.NetworkInfoDSP")]
    public class NetworkInfoDSP : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Set in OnCreateOptionsMenu, so it stays null until the toolbar menu has been inflated.
        /// </summary>
        private SearchView _searchView;
        private string pageCode = "M206-4";
        /// <summary>
        /// The title request and the list request run at the same time, so each one has its own
        /// loading dialog to show and hide independently.
        /// </summary>
        private newMyloading my_progressDialogMainTitle = new newMyloading();
        private newMyloading my_progressDialogMain = new newMyloading();
        public SwipeRefreshLayout refreshLayout;
        private RecyclerView _recyclerView;
        private NetworkInfoDSPRecyclerViewAdapter _adapter;
        private LinearLayoutManager _LayoutManager;
        private TextView location, gps, ron, area, address, dslam, detail, gpon, gponTitle;
        public string mlocation;
        string mdslam, mgpon, misFTTX;
        /// <summary>
        /// The raw list JSON is kept because SetUpRecyclerView passes the string, not the parsed
        /// list, to the adapter.
        /// </summary>
        private string jsonData;
        /// <summary>
        /// The list parsed from jsonData; only its count and its first element's status fields are
        /// read here.
        /// </summary>
        private List<NetworkEQ> lstData;
        /// <summary>
        /// The parsed header record from the title service; its Location being empty means the
        /// service found nothing.
        /// </summary>
        NetworkDslam itemTitle;

        /// <summary>
        /// Reads the intent extras, wires up the toolbar, the refresh layout and the header views,
        /// and then starts both loads. Any exception is routed to SendErrorException, so the
        /// activity stays open with whatever views were set up.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
                // Xamarin.Essentials needs this init so that the permission results forwarded in
                // OnRequestPermissionsResult can be handled.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.network_info_dsp);
                // Missing extras become empty strings, so the comparison with "" below and the
                // POST parameters never see null.
                mlocation = Intent.GetStringExtra("location") ?? string.Empty;
                mdslam = Intent.GetStringExtra("dslam") ?? string.Empty;
                mgpon = Intent.GetStringExtra("gpon") ?? string.Empty;
                misFTTX = Intent.GetStringExtra("isFTTX") ?? string.Empty;
                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.icon_back_action);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                MainMenu.ThedeiceTracker.FunctionUsedName = "NetworkInfoDSP";
                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refresh_layout);
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;

                ron = FindViewById<TextView>(Resource.Id.ron);
                location = FindViewById<TextView>(Resource.Id.location);
                dslam = FindViewById<TextView>(Resource.Id.dslam);
                area = FindViewById<TextView>(Resource.Id.area);
                address = FindViewById<TextView>(Resource.Id.address);
                detail = FindViewById<TextView>(Resource.Id.detail);
                gpon = FindViewById<TextView>(Resource.Id.gpon);
                gponTitle = FindViewById<TextView>(Resource.Id.gponTitle);

                // With no gpon value, both the value and its label are removed from the layout
                // (Gone frees their space) rather than shown blank.
                if (mgpon == "")
                {
                    gpon.Visibility = ViewStates.Gone;
                    gponTitle.Visibility = ViewStates.Gone;
                }
                else
                {
                    gpon.Text = mgpon;
                }
                // Called last so that every TextView and the RecyclerView are already found before
                // the responses try to fill them.
                pageInitial();

            }
            catch (System.Exception e)
            {
                SendErrorException(e);
            }
        }

        #region loadData

        /// <summary>
        /// Starts the header request and the list request; neither waits for the other, and their
        /// completion order is not fixed.
        /// </summary>
        private void pageInitial()
        {
            SetDataTitle();
            loadData(_recyclerView);
        }

        /// <summary>
        /// POSTs the four identifiers as form values to the title service and fills the header
        /// TextViews from the single JSON object it returns.
        /// </summary>
        private void SetDataTitle()
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "getNetworkInfoDSPTitle.php");
                NameValueCollection parameters = new NameValueCollection();
                this.my_progressDialogMainTitle.showProgress(this, "Loading Data...", false);
                parameters.Add("location", mlocation);
                parameters.Add("dslam", mdslam);
                parameters.Add("gpon", mgpon);
                parameters.Add("isFTTX", misFTTX);
                // UploadValuesAsync returns at once, and the completion event is raised later; the
                // result is handled in the handler below.
                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // The completion event is not raised on the UI thread, so the view updates and
                    // dialogs are marshalled back with RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws if the request failed, which sends control to the
                            // catch below and its "cannot load" alert.
                            string json = System.Text.Encoding.UTF8.GetString(e.Result);
                            itemTitle = JsonConvert.DeserializeObject<NetworkDslam>(json);
                            my_progressDialogMainTitle.hideProgress();
                            // An empty Location is the service's no-data answer; in that case an
                            // alert is shown whose only button closes the activity.
                            if (itemTitle.Location != "")
                            {
                                location.Text = itemTitle.Location;
                                ron.Text = itemTitle.RON;
                                area.Text = itemTitle.Area;
                                // Amphur and Province are joined with one space, for example "A"
                                // and "B" give "A B".
                                address.Text = itemTitle.Amphur + " " + itemTitle.Province;
                                dslam.Text = itemTitle.Dslam;
                                detail.Text = itemTitle.Detail;
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder alert1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert1.SetTitle("แจ้งเตือน");
                                alert1.SetMessage("ไม่พบข้อมูล");
                                alert1.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    Finish();
                                });
                                Dialog d1 = alert1.Create();
                                d1.Show();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Any parse or request failure shows an alert whose close button ends
                            // the activity, because the screen has nothing to show without its
                            // header.
                            AndroidX.AppCompat.App.AlertDialog.Builder alert1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert1.SetTitle("แจ้งเตือน");
                            alert1.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert1.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                Finish();
                            });
                            Dialog d1 = alert1.Create();
                            d1.Show();
                        }
                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// POSTs the same four values to the list service and builds the RecyclerView only when the
        /// first record reports status "200".
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                // Shown before the request starts and hidden after the completion handler has run.
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "getNetworkInfoDSP.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("location", mlocation);
                parameters.Add("dslam", mdslam);
                parameters.Add("gpon", mgpon);
                parameters.Add("isFTTX", misFTTX);
                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<NetworkEQ>>(jsonData);
                            // An empty array means no distribution points; the alert's close
                            // button then finishes the activity.
                            if (lstData.Count != 0)
                            {
                                // The status is carried on the first record of the array, not on a
                                // wrapper object, so only element 0 is checked.
                                if (lstData[0].StatusCode == "200")
                                {
                                    SetUpRecyclerView(recyclerView);
                                }
                                else
                                {
                                    // A non-200 status shows the service's own StatusDetail text;
                                    // its OK button only dismisses the dialog and the activity
                                    // stays open.
                                    Android.App.AlertDialog alert = new Android.App.AlertDialog.Builder(this).Create();
                                    alert.SetMessage(lstData[0].StatusDetail);
                                    alert.SetButton("ตกลง", (c, ev) => { });
                                    alert.Show();
                                }
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder alert1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert1.SetTitle("แจ้งเตือน");
                                alert1.SetMessage("ไม่พบข้อมูล");
                                alert1.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    Finish();
                                });
                                Dialog d1 = alert1.Create();
                                d1.Show();
                            }

                        }
                        catch (System.Exception ex)
                        {
                            // Reached when e.Result throws or the JSON does not parse as a list;
                            // the alert's button closes the activity.
                            AndroidX.AppCompat.App.AlertDialog.Builder alert1 = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert1.SetTitle("แจ้งเตือน");
                            alert1.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert1.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                Finish();
                            });
                            Dialog d1 = alert1.Create();
                            d1.Show();
                        }
                        // Placed after the try/catch, so the dialog is hidden on success, on no
                        // data and on failure alike.
                        my_progressDialogMain.hideProgress();
                    });

                };


            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }
        #endregion

        #region setUpRecyclerView
        /// <summary>
        /// Creates a fresh adapter from the stored JSON on each successful load, so every refresh
        /// also starts a new filter with no saved original list.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new NetworkInfoDSPRecyclerViewAdapter(this, jsonData, Resources, recyclerView);
                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);
                // The list-level click handler does nothing; row clicks are handled by the
                // adapter's own Item_Click.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                });
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }
        #endregion

        #region OnRefresh
        /// <summary>
        /// Pull-to-refresh handler: clears any active filter and search box, then reloads both the
        /// header and the list.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker work = new BackgroundWorker();
                // Only once a list has loaded is there an adapter; _searchView is used here
                // together with it.
                if (_adapter != null)
                {
                    // An empty constraint matches every DSP, so this restores the full list before
                    // the reload replaces it.
                    _adapter.Filter.InvokeFilter("");
                    _searchView.OnActionViewCollapsed();
                }

                // The worker only posts pageInitial back to the UI thread, because the WebClient
                // calls and view updates must start from there.
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;
                work.RunWorkerAsync();

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Stops the refresh spinner once DoWork returns, which happens right after the reload is
        /// posted; the loading dialogs then show progress.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            RunOnUiThread(() => pageInitial());
        }
        #endregion
        /// <summary>
        /// Forwards permission results to Xamarin.Essentials first and then to the base activity.
        /// </summary>
        public override void
          OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Shows the up arrow only while the fragment back stack has at least one entry.
        /// </summary>
        private void HandleBackstackChanged(object sender, EventArgs e)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
        }

        // toobar menu
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.menu_search_common, menu);
                //search box
                _searchView = menu.FindItem(Resource.Id.searchView).ActionView.JavaCast<SearchView>();
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;
                // Links the SearchView to this activity's searchable configuration through the
                // system SearchManager.
                var searchManager = (SearchManager)GetSystemService(SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                // Filters live on each keystroke; the null-conditional call skips filtering while
                // the list has not loaded and no adapter exists yet.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
                // Submitting only shows a toast with the query; the list is already filtered by
                // QueryTextChange.
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    // Marking the submit as handled tells the SearchView the query was consumed,
                    // so it does not launch its default search action.
                    e.Handled = true;
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }


        // action toolbar menu item click
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // The home arrow closes the screen at once, while action_back first asks for
                // confirmation.
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        {
                            Finish();
                            return true;
                        }
                    case Resource.Id.action_back:
                        {
                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("คำเตือน");
                            alert.SetMessage("คุณต้องการกลับไปหน้าค้นหา");
                            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                            {
                                var intent = new Intent(this, typeof(NetworkInfo));
                                // ClearTop makes Android remove the activities stacked above an
                                // existing NetworkInfo instance instead of adding another copy on
                                // top.
                                StartActivity(intent.SetFlags(ActivityFlags.ClearTop));
                            });
                            alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                            {
                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();
                            return true;
                        }
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }
        }

        //SendErrorException
        private void SendErrorException(System.Exception ex)
        {
            try
            {
                // Builds a stack trace with file information and reads the line number of its
                // first frame. The inner catch keeps this helper from throwing while it is called
                // from other catch blocks.
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
            }
            catch (System.Exception ex_in)
            {
            }
        }

        /// <summary>
        /// Back simply closes this screen, the same as the home arrow.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Binds NetworkEQ records to transbox_items rows and also acts as the IFilterable source
        /// for the toolbar search. _items is what is displayed, and _originalData is the full list,
        /// captured by the filter on first use.
        /// </summary>
        public class NetworkInfoDSPRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
        {
            public Filter Filter { get; private set; }
            private int mBackground;
            private readonly Android.Util.TypedValue mTypedValue = new Android.Util.TypedValue();
            private List<NetworkEQ> _originalData;
            private List<NetworkEQ> _items;
            private Android.Content.Res.Resources mResource;
            private readonly Activity mcontext;
            private RecyclerView recyclerView;
            private string channel_id;
            /// <summary>
            /// Takes the list as a JSON string and parses it here, so this adapter owns a list
            /// separate from the activity's lstData.
            /// </summary>
            public NetworkInfoDSPRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {
                // Resolves the theme's selectable-item background to a resource id (resolveRefs
                // true), which each new row uses for touch feedback.
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<NetworkEQ>>(items);
                mResource = res;
                mcontext = context;
                // The filter keeps a reference back to this adapter so that it can read and
                // replace _items and _originalData.
                Filter = new NetworkInfoDSPFilter(this);
                this.recyclerView = recyclerView;
            }

            /// <summary>
            /// Counts the currently displayed (possibly filtered) items, not the full list.
            /// </summary>
            public override int ItemCount => _items.Count;

            /// <summary>
            /// Item ids are simply positions, so they change whenever filtering reorders or removes
            /// rows.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Turns a string of 4-digit hex groups into characters; for example "00410042" gives
            /// "AB" (0x41 and 0x42). The length must be a multiple of 4, or Substring throws.
            /// </summary>
            string ParseUnicodeHex(string hex)
            {
                System.Text.StringBuilder outputString = new System.Text.StringBuilder();
                for (int i = 0; i < hex.Length; i += 4)
                {
                    char ch = (char)Convert.ToInt16(hex.Substring(i, 4), 16);
                    outputString.Append(ch);
                }
                return outputString.ToString();
            }

            /// <summary>
            /// Fills one row from _items and rewires its click handlers. Any exception is
            /// swallowed, so a bad record leaves the row partly filled instead of stopping the
            /// list.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewHolder = holder as NetworkInfoDSPViewHolder;
                try
                {
                    // SP_MAIN "N" hides the main-SP icon with Invisible, which keeps its space so
                    // the row layout does not shift; any other value shows it.
                    if (_items[position].SP_MAIN.ToString() == "N")
                    {
                        viewHolder.mSPMain.Visibility = ViewStates.Invisible;

                    }
                    else
                    {
                        viewHolder.mSPMain.Visibility = ViewStates.Visible;
                    }
                    viewHolder.mTxtDSP.Text = _items[position].DSP.ToString();
                    viewHolder.mTxtInservice.Text = _items[position].PinInService.ToString();
                    viewHolder.mTxtToTal.Text = _items[position].PinAll.ToString();
                    // The bar is set to the item's customer count with no animation, so recycled
                    // rows do not animate while scrolling.
                    viewHolder.mProgressBar.SetProgress(_items[position].CountCustomer, false);
                    ResourcesCompat.GetFont(mcontext, Resource.Font.sarabun);
                    // The position is stored on the button itself, because ImgNavi_Click receives
                    // only the view as its sender.
                    viewHolder.mImgNavi.Tag = position;
                    // Rows are recycled, so the handler is removed before it is added again;
                    // without that, one tap would fire once for each time the row was bound.
                    viewHolder.mImgNavi.Click -= ImgNavi_Click;
                    viewHolder.mImgNavi.Click += ImgNavi_Click;

                    // The same remove-then-add step keeps the row click from stacking handlers on
                    // recycled views.
                    viewHolder.mView.Click -= Item_Click;
                    viewHolder.mView.Click += Item_Click; ;

                }
                catch
                {
                }
            }

            /// <summary>
            /// Opens a directions request from the saved start coordinates in GlobalVariable to the
            /// tapped DSP's latitude and longitude, letting the user pick a maps app.
            /// </summary>
            private void ImgNavi_Click(object sender, EventArgs e)
            {
                try
                {
                    // Reads back the position stored in the Tag during binding; if it does not
                    // match _items, the silent catch ignores the tap.
                    int position = (int)((View)sender).Tag;
                    // Builds a Google Maps directions URL with the start in saddr and the
                    // destination in daddr, each given as "lat,lng".
                    var geoUri = Android.Net.Uri.Parse("http://maps.google.com/maps?saddr="+GlobalVariable.firstLatitude.ToString()+","+GlobalVariable.firstLongitude.ToString()+"&daddr="+_items[position].dspLat.ToString()+","+_items[position].dspLng.ToString());
                    var mapIntent = new Intent(Intent.ActionView, geoUri);
                    ((AppCompatActivity)mcontext).StartActivity(Intent.CreateChooser(mapIntent, "Launch Maps"));
                }
                catch
                {
                }
            }

            /// <summary>
            /// Opens the customer list for the tapped distribution point, or shows a toast when it
            /// has no in-service pins.
            /// </summary>
            private void Item_Click(object sender, EventArgs e)
            {
                try
                {
                    // Finds the position from the row view's current place in the RecyclerView, so
                    // it is taken at tap time and not from the Tag.
                    int position = recyclerView.GetChildAdapterPosition((View)sender);
                    RecyclerView rv = recyclerView;
                    var viewHolder_in = rv.FindViewHolderForAdapterPosition(position);
                    var dataIndex = _items[position];
                    // Zero in-service pins means no customers to show, so the customer screen is
                    // not opened.
                    if (dataIndex.PinInService != 0)
                    {
                        Intent intent = new Intent(mcontext, typeof(NetworkInfoCustomer));
                        intent.PutExtra("location", dataIndex.Location);
                        intent.PutExtra("dslam", dataIndex.Dslam);
                        intent.PutExtra("isFTTX", dataIndex.IsFTTX.ToString());
                        intent.PutExtra("dsp", dataIndex.DSP);
                        // The customer screen receives the item's Primary value under the "gpon"
                        // key, along with the location, dslam, isFTTX and dsp values it shares
                        // with this screen.
                        intent.PutExtra("gpon", dataIndex.Primary);
                        intent.PutExtra("detail", "Detail");
                        ((AppCompatActivity)mcontext).StartActivityForResult(intent, 102);
                    }
                    else
                    {
                        Toast.MakeText(mcontext, "ไม่พบข้อมูลลูกค้า", ToastLength.Short).Show();
                    }
                }
                catch
                {

                }
            }

            /// <summary>
            /// Inflates one transbox_items row; attachToRoot is false because RecyclerView attaches
            /// rows itself.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemRow = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.transbox_items, parent, false);
                itemRow.SetBackgroundResource(mBackground);
                return new NetworkInfoDSPViewHolder(itemRow);
            }

            /// <summary>
            /// Caches one row's child views so that binding does not look them up again on every
            /// scroll.
            /// </summary>
            public class NetworkInfoDSPViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView mTxtDSP, mTxtCustomer, mTxtToTal, mTxtInservice;
                public readonly ProgressBar mProgressBar;
                public readonly ImageButton mSPMain, mImgNavi;
                public NetworkInfoDSPViewHolder(View view) : base(view)
                {
                    mView = view;
                    mProgressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
                    mTxtDSP = view.FindViewById<TextView>(Resource.Id.txtDSP);
                    mTxtToTal = view.FindViewById<TextView>(Resource.Id.txtToTal);
                    mTxtInservice = view.FindViewById<TextView>(Resource.Id.txtInservice);
                    mSPMain = view.FindViewById<ImageButton>(Resource.Id.imgSPMain);
                    mImgNavi = view.FindViewById<ImageButton>(Resource.Id.imgNavigation);
                }
            }

            /// <summary>
            /// Filters the list by a case-insensitive substring of DSP. It works on the full list
            /// saved on first use, so narrowing and then widening a search still finds items that
            /// an earlier query had hidden.
            /// </summary>
            private class NetworkInfoDSPFilter : Filter
            {
                private readonly NetworkInfoDSPRecyclerViewAdapter _adapter;

                public NetworkInfoDSPFilter(NetworkInfoDSPRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// Runs on a filter worker thread; it builds the matching list and returns it as
                /// Java objects, because FilterResults can only carry Java values.
                /// </summary>
                protected override FilterResults PerformFiltering(ICharSequence constraint)
                {
                    var results = new FilterResults();
                    var filterResults = new List<NetworkEQ>();
                    // Search is not case sensitive
                    if (_adapter._originalData == null)
                    {
                        // On the first filter run the unfiltered _items becomes the saved full
                        // list; later runs reuse it while _items holds the filtered view.
                        _adapter._originalData = _adapter._items;
                    }

                    // A null constraint returns empty results without touching the lists.
                    if (constraint == null) return results;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Both sides are lower-cased, so for example "ab" matches a DSP of
                        // "XAB-01"; an empty constraint matches every item.
                        filterResults.AddRange(_adapter._originalData.Where(NetworkEQ => NetworkEQ.DSP.ToLower().Contains(constraint.ToString().ToLower())));
                    }

                    // Each NetworkEQ is wrapped with the helper ToJavaObject, and PublishResults
                    // unwraps it with ToNetObject.
                    results.Values = FromArray(filterResults.Select(r => r.ToJavaObject<NetworkEQ>()).ToArray());

                    // Set the count accordingly
                    results.Count = filterResults.Count;

                    // The constraint's Java peer is released once filtering no longer needs it.
                    constraint.Dispose();

                    return results;

                }

                /// <summary>
                /// Runs on the UI thread; it replaces the displayed list with the unwrapped matches
                /// and redraws all rows.
                /// </summary>
                protected override void PublishResults(ICharSequence constraint, FilterResults results)
                {
                    // The using block disposes the Java values array once it has been turned back
                    // into a .NET list.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<NetworkEQ>())
                            .ToList();

                    // Notify that data has changed
                    _adapter.NotifyDataSetChanged();

                    // Both Java-backed arguments are released after the adapter has taken its own
                    // copy of the results.
                    constraint.Dispose();
                    results.Dispose();


                }
            }

        }
    }
}
