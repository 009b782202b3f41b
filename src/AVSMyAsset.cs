/*
 * Shows the asset list for the employee number held in GlobalVariable, for one verification round,
 * with a searchable, expandable card per asset and a row of summary counts. OnCreate reads the
 * round year and term from the Intent and calls reloadData, which sends two independent POSTs: one
 * returns the item list as JSON, the other the four summary counts. Each reply is handled on the
 * UI thread. The item JSON is kept in jsonData and given to a new AVSFilterRecyclerViewAdapter,
 * whose nested filter narrows rows by the search text. After every reload the last search text is
 * applied again, so the user's query survives a pull-to-refresh or a return with request code 102.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using CyviMex.Helpers;
using CyviMex.Models;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;
using Path = System.IO.Path;
using Stream = System.IO.Stream;
using StreamReader = System.IO.StreamReader;
using Task = System.Threading.Tasks.Task;
using Uri = Android.Net.Uri;

namespace CyviMex
{
    /// <summary>
    /// หน้าจอแสดงทรัพย์สิน
    /// </summary>
    [Activity(Label = "ทรัพย์สินของฉัน")]
    public class AVSMyAsset : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Page identifier passed with every error report sent by SendErrorException.
        /// </summary>
        private string pageCode = "M201-5";
        private AndroidX.AppCompat.Widget.SearchView _searchView;
        public SwipeRefreshLayout refreshLayout;
        private RecyclerView _recyclerView;
        private AVSFilterRecyclerViewAdapter _adapter;
        private LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Deserialized only to test whether the reply has any rows; the adapter parses jsonData
        /// again on its own.
        /// </summary>
        List<ModelTagAll> lstData;
        private AVSFilterSum AssetSum;
        /// <summary>
        /// Raw JSON of the last item reply. SetUpRecyclerView builds the adapter from it, so it
        /// must be assigned before that call.
        /// </summary>
        string jsonData = "";

        TextView sumAll;
        TextView sumFound;
        TextView sumNotFound;
        TextView sumNull;
        LinearLayout lineSum;

        private string TermsNo;

        private string RoundYear; 
        /// <summary>
        /// Last text typed in the search box. It is reapplied after each reload so the new adapter
        /// shows the same filtered rows.
        /// </summary>
        private string NewTextSearch = "";
        /// <summary>
        /// Shared progress dialog. It is shown in loadData and hidden both in SetUpRecyclerView and
        /// after the item reply is handled.
        /// </summary>
        private newMyloading my_progressDialogMain = newMyloading.getInstance();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // Initializes Xamarin.Essentials for this activity before any of its APIs are
                // used.
                Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                
                // Records this activity's class name in the shared device tracker.
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();
                SetContentView(Resource.Layout.aam_asset);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back_black_24dp);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Missing extras become empty strings, so the "year" and "round" form values are
                // never null.
                TermsNo = Intent.GetStringExtra("TermsNo") ?? string.Empty;
                RoundYear = Intent.GetStringExtra("RoundYear") ?? string.Empty;

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;

                sumAll = FindViewById<TextView>(Resource.Id.txtSumAll);
                sumFound = FindViewById<TextView>(Resource.Id.txtSumFound);
                sumNotFound = FindViewById<TextView>(Resource.Id.txtSumNotFound);
                sumNull = FindViewById<TextView>(Resource.Id.txtSumNull);
                lineSum = FindViewById<LinearLayout>(Resource.Id.lineSum);
                // The summary row stays hidden until the summary reply arrives. loadAssetSummary
                // makes it visible on success and on failure.
                lineSum.Visibility = ViewStates.Gone;

                // Starts both requests. Neither waits for the other, and their replies can arrive
                // in either order.
                reloadData();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                // The SearchView comes from the activity layout, not from the menu. No menu items
                // are inflated; the base result is returned.
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = (int)ImeAction.Done;

                SearchManager searchManager =
                (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(
                    searchManager.GetSearchableInfo(ComponentName));


                // Each keystroke filters the adapter, if one exists yet, and stores the text.
                // Before the first reply the adapter is null, but the stored text is still applied
                // once data arrives.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText); NewTextSearch = e.NewText;
                };
                // Marks submit as handled so the SearchView skips its default submit action.
                // Filtering already happens on every text change.
                _searchView.QueryTextSubmit += (s, e) =>
                {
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
        /// Refetches both the item list and the summary with the current round and term.
        /// </summary>
        void reloadData()
        {
            loadData(_recyclerView);
            loadAssetSummary();
        }

        /// <summary>
        /// Hides the soft keyboard from whichever view has focus. It does nothing when no view is
        /// focused.
        /// </summary>
        private void DismissKeyboard()
        {
            try
            {
                var currentFocuse = CurrentFocus;
                if (currentFocuse != null)
                {
                    (GetSystemService(InputMethodService) as InputMethodManager)
                        .HideSoftInputFromWindow(currentFocuse.WindowToken, 0);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Starts both requests, then runs a BackgroundWorker with an empty DoWork. Its completion
        /// clears the refresh spinner almost at once, without waiting for the HTTP replies. The
        /// progress dialog is what covers the actual load.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            BackgroundWorker work = new BackgroundWorker();

            loadData(_recyclerView);
            loadAssetSummary();

            work.DoWork += Work_DoWork;
            work.RunWorkerCompleted += Work_RunWorkerCompleted;

            // Run Task
            work.RunWorkerAsync();
        }


        void Work_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the pull-to-refresh animation.
            refreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Posts the round filters to the item endpoint. On reply it either rebuilds the list and
        /// restores the search, or shows an alert whose only button closes the screen. Any
        /// exception while handling the reply goes to the connection-failure alert. That includes a
        /// failed request, because reading e.Result rethrows the request's error.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                my_progressDialogMain.showProgress(this, "Loading Data...", false);


                WebClient web = new WebClient();

                System.Uri uri = new System.Uri(GlobalVariable.ServicePath.ToString() + "getAssetVerificationFilterItem.php");

                System.Collections.Specialized.NameValueCollection postData = new System.Collections.Specialized.NameValueCollection();

                // Sends the same form fields as loadAssetSummary, so the list and the counts
                // describe the same selection.
                postData.Add("queryTypeID", "1");
                postData.Add("queryValue", GlobalVariable.UserEmployeeNo.ToString());
                postData.Add("result1", "True");
                postData.Add("result2", "True");
                postData.Add("result3", "True");
                postData.Add("type1", "True");
                postData.Add("type2", "True");
                postData.Add("year", RoundYear);
                postData.Add("round", TermsNo);
                postData.Add("region", GlobalVariable.UserRegion.ToString());

                web.UploadValuesAsync(uri, postData);
                web.UploadValuesCompleted += (o, e) =>
                {
                    // The work is marshalled to the UI thread because it touches views and
                    // dialogs.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);
                            // A body of "[]" gives an empty list and the no-data alert. A body of
                            // "null" gives null, so Count throws and the failure alert is shown
                            // instead.
                            lstData = JsonConvert.DeserializeObject<List<ModelTagAll>>(jsonData);

                            if (lstData.Count != 0)
                            {
                                // Builds a new adapter from jsonData, which also discards the
                                // previous filter snapshot.
                                SetUpRecyclerView(recyclerView);
                                // SetQuery puts the remembered text back and triggers
                                // QueryTextChange. The explicit InvokeFilter below then applies
                                // the same text to the new adapter.
                                _searchView.SetQuery(NewTextSearch, true);

                                _adapter.Filter.InvokeFilter(NewTextSearch);

                                DismissKeyboard();
                            }
                            else
                            {
                                // The adapter is rebuilt even with no rows, so old rows behind the
                                // dialog are replaced by the empty list.
                                SetUpRecyclerView(recyclerView);
                                AndroidX.AppCompat.App.AlertDialog.Builder ExitInspection = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                ExitInspection.SetTitle("แจ้งเตือน");
                                ExitInspection.SetMessage("ไม่พบข้อมูล");
                                ExitInspection.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    // Closing the alert finishes the activity, so the user never
                                    // stays on an empty screen.
                                    Finish();
                                });

                                Dialog dialog = ExitInspection.Create();
                                dialog.Show();
                            }

                        }
                        catch (Exception )
                        {
                            // Same handling as the empty case, with a connection-failure message.
                            SetUpRecyclerView(recyclerView);
                            AndroidX.AppCompat.App.AlertDialog.Builder ExitInspection = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            ExitInspection.SetTitle("แจ้งเตือน");
                            ExitInspection.SetMessage("การเชื่อมต่อบริการล้มเหลว ไม่สามารถดึงข้อมูลได้");
                            ExitInspection.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                Finish();
                            });

                            Dialog dialog = ExitInspection.Create();
                            dialog.Show();
                        }

                        // Hides the progress dialog whichever branch ran.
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
        /// Posts the same filters to the summary endpoint and fills the four counters. No progress
        /// dialog is shown for this request. If the reply fails, a toast appears and each counter
        /// shows a dash.
        /// </summary>
        private void loadAssetSummary()
        {
            try
            {

                WebClient web = new WebClient();

                System.Uri uri = new System.Uri(GlobalVariable.ServicePath.ToString() + "getAssetVerificationFilterSum.php");

                System.Collections.Specialized.NameValueCollection postData = new System.Collections.Specialized.NameValueCollection();

                postData.Add("queryTypeID", "1");
                postData.Add("queryValue", GlobalVariable.UserEmployeeNo.ToString());
                postData.Add("result1", "True");
                postData.Add("result2", "True");
                postData.Add("result3", "True");
                postData.Add("type1", "True");
                postData.Add("type2", "True");
                postData.Add("year", RoundYear);
                postData.Add("round", TermsNo);
                postData.Add("region", GlobalVariable.UserRegion.ToString());

                web.UploadValuesAsync(uri, postData);
                web.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        // Shown before parsing so that the dash placeholders are also visible
                        // after a failure.
                        lineSum.Visibility = ViewStates.Visible;
                        try
                        {
                            string summaryJson = System.Text.Encoding.UTF8.GetString(e.Result);
                            AssetSum = JsonConvert.DeserializeObject<CyviMex.Models.AVSFilterSum>(summaryJson);

                            // The counts are shown as the strings the model holds, with no numeric
                            // parsing.
                            sumAll.Text = AssetSum.SumAll;
                            sumFound.Text = AssetSum.SumFound;
                            sumNotFound.Text = AssetSum.SumNotFound;
                            sumNull.Text = AssetSum.SumNull;
                        }
                        catch (Exception)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลสรุปผลได้", ToastLength.Short).Show();
                            sumAll.Text = "- ";
                            sumFound.Text = "- ";
                            sumNotFound.Text = "- ";
                            sumNull.Text = "- ";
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
        /// Only request code 102 causes a reload. Every code is still passed to the base
        /// implementation.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 102)
                {
                    // Resets the shared flag before reloading the list.
                    GlobalVariable.IntentIEventOnRecycleView = false;

                    reloadData();
                }
                    
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// The toolbar Home button asks for the same confirmation as the back key. Other items go
        /// to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        AndroidX.AppCompat.App.AlertDialog.Builder ExitInspection = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        ExitInspection.SetTitle("คำเตือน");
                        ExitInspection.SetMessage("คุณต้องการออกจากหน้านี้");
                        string messageBoxMessage = ExitInspection.Context.Resources.GetIdentifier("message", "id", "android") + "";
                        ExitInspection.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        ExitInspection.SetNegativeButton("ไม่", (senderAlert, args) => { });

                        Dialog dialog = ExitInspection.Create();
                        dialog.Show();
                        return true;

                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Reports the item as handled even when showing the dialog failed.
                return true;
            }
        }

        /// <summary>
        /// The base method is not called, so the activity closes only through the dialog's positive
        /// button.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder ExitInspection = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                ExitInspection.SetTitle("คำเตือน");
                ExitInspection.SetMessage("คุณต้องการออกจากหน้านี้");
                ExitInspection.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });
                ExitInspection.SetNegativeButton("ไม่", (senderAlert, args) => { });

                Dialog dialog = ExitInspection.Create();
                dialog.Show();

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

                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();

                SendMobileDeviceErrorLog Async = new SendMobileDeviceErrorLog(this, pageCode, ex, line);
                Async.Execute();

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Creates a new adapter and layout manager on every call, so each reload starts from the
        /// fresh JSON with no old filter state. It also hides the progress dialog.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new AVSFilterRecyclerViewAdapter(this, jsonData, this.Resources, recyclerView, TermsNo, RoundYear);
                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);
                // Registers an empty handler. Expanding and collapsing is wired per row in
                // OnBindViewHolder instead.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                });
            }
            catch (Exception ex)
            {

                SendErrorException(ex);
            }

            my_progressDialogMain.hideProgress();
        }


        /// <summary>
        /// Keeps two lists. _items holds the rows currently shown. _originalData holds the full
        /// parsed list, captured the first time the filter runs. The filter always searches
        /// _originalData and replaces _items with the matches.
        /// </summary>
        public class AVSFilterRecyclerViewAdapter : RecyclerView.Adapter, IFilterable, IItemClickListenerner
        {
            /// <summary>
            /// Resource id of the theme's selectable-item background, resolved once in the
            /// constructor and applied to every inflated row.
            /// </summary>
            private int mBackground;

            public Filter Filter { get; private set; }

            private readonly TypedValue mTypedValue = new TypedValue();
            /// <summary>
            /// Null until the first filter pass; after that it holds the full, unfiltered list.
            /// </summary>
            private List<ModelTagAll> _originalData;
            private List<ModelTagAll> _items;
            private Android.Content.Res.Resources mResource;
            private readonly Android.App.Activity mcontext;
            private RecyclerView recyclerView;
            private String locaTermsNo;
            private String localRoundYear;
            bool flag;

            newMyloading my_progressDialogMain = newMyloading.getInstance();



            public AVSFilterRecyclerViewAdapter(Android.App.Activity context, string items, Resources res, RecyclerView recyclerView, 
                string argTermsNo, string argRoundYear)
            {
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                // Parses the JSON itself, separately from the activity's lstData.
                _items = JsonConvert.DeserializeObject<List<ModelTagAll>>(items);
                mResource = res;
                mcontext = context;
               

                Filter = new AVSFilterFilter(this);

                this.recyclerView = recyclerView;

                locaTermsNo = argTermsNo;
                localRoundYear = argRoundYear;
            }

            public override int ItemCount
            {
                get { return _items.Count; }
            }

            /// <summary>
            /// Row ids are simply positions.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Colors the status text by exact string match: the found value is white, the
            /// not-found value is pink, and anything else, including null or empty, is gray. The
            /// holder label joins EmpID and the first name with a space.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var view = holder as AVSFilterListViewHolder;

                if (_items[position].IsFound == "พบ")
                {
                    view.txtViewTagSIsFound.SetTextColor(mResource.GetColor(Resource.Color.white, null));
                }
                else if (_items[position].IsFound == "ไม่พบ") 
                {
                    view.txtViewTagSIsFound.SetTextColor(mResource.GetColor(Resource.Color.pink, null));
                }
                else 
                {
                    view.txtViewTagSIsFound.SetTextColor(mResource.GetColor(Resource.Color.app_gray, null));
                }
                
                view.txtViewTagSSerial.Text = _items[position].Serial;
                view.txtViewTagSModel.Text = _items[position].Model;
                view.txtViewTagSTag.Text = _items[position].Tag;
                view.txtViewTagSBrand.Text = _items[position].Brand;
                view.txtViewTagSCategory.Text = _items[position].Category;
                view.txtViewTagSLocationCode.Text = _items[position].LocationCode;
                view.txtViewTagSLocationName.Text = _items[position].LocationName;
                view.txtViewTagSIsFound.Text = _items[position].IsFound;
                view.txtViewTagSName.Text = _items[position].EmpID + " " + _items[position].EmpFirstname;

                // The edit and OK buttons are hidden in this screen.
                view.btnEdit.Visibility = ViewStates.Gone;
                view.btnOK.Visibility = ViewStates.Gone;


                // Every bind collapses the panel because holders are recycled. The click handler
                // is then removed before it is added, so a recycled holder never carries it twice.
                view.lnExpand.Visibility = ViewStates.Gone;

                ((AVSFilterListViewHolder)holder).mView.Click -= Item_Click;
                ((AVSFilterListViewHolder)holder).mView.Click += Item_Click;
            }

            /// <summary>
            /// Finds the clicked row's position, then its holder, and toggles the expansion panel
            /// and the arrow image.
            /// </summary>
            private void Item_Click(object sender, EventArgs e)
            {
                int itemPosition = recyclerView.GetChildPosition(((View)sender));
                var item = recyclerView.FindViewHolderForAdapterPosition(itemPosition) as AVSFilterListViewHolder;

                // Indexes the filtered _items list, which matches the positions currently on
                // screen.
                ModelTagAll listItem = _items[itemPosition];

                int[] stateSet;
                if (listItem.IsExpanded)
                {
                    item.lnExpand.Visibility = ViewStates.Gone;
                    // A negative attribute in an Android state set means "not in that state". Here
                    // IsExpanded is true, so the arrow gets the unchecked state.
                    stateSet = new int[] { Android.Resource.Attribute.StateChecked * (listItem.IsExpanded ? -1 : 1) };
                    item.imgExpanded.SetImageState(stateSet, true);
                    listItem.expanded = false;
                }
                else
                {
                    item.lnExpand.Visibility = ViewStates.Visible;
                    // Here IsExpanded is false, so the multiplier is 1 and the arrow gets the
                    // checked state.
                    stateSet = new int[] { Android.Resource.Attribute.StateChecked * (listItem.IsExpanded ? -1 : 1) };
                    item.imgExpanded.SetImageState(stateSet, false);
                    listItem.expanded = true;
                }
            }

            /// <summary>
            /// Inflates one asset card and gives it the themed touch-feedback background.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.aam_asset_item, parent, false);
                view.SetBackgroundResource(mBackground);
                return new AVSFilterListViewHolder(view);
            }

            /// <summary>
            /// Caches the card's sub-views once per holder, so binding does not repeat
            /// FindViewById.
            /// </summary>
            public class AVSFilterListViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
            {
                public string mBoundString;
                public readonly View mView;

                public TextView txtViewTagSSerial;
                public TextView txtViewTagSStatus;
                public TextView txtViewTagSLocationCode;
                public TextView txtViewTagSLocationName;
                public TextView txtViewTagSEmpID;
                public TextView txtViewTagSEmpName;
                public TextView txtViewTagSWarranty;
                public TextView txtViewTagSCategory;
                public TextView txtViewTagSBrand;
                public TextView txtViewTagSTag;
                public TextView txtViewTagSIsFound;
                public TextView txtViewTagSName;
                public TextView txtViewTagSModel;
                public ImageButton btnEdit;
                public ImageButton btnOK;

                public LinearLayout lnStateExpand;
                public ImageView imgExpanded;
                public LinearLayout lnExpand;

                IItemClickListenerner itemClickListenerner;


                public AVSFilterListViewHolder(View view) : base(view)
                {
                    mView = view;

                    txtViewTagSSerial = view.FindViewById<TextView>(Resource.Id.tv_AssetSerial);
                    txtViewTagSModel = view.FindViewById<TextView>(Resource.Id.tv_Model);
                    txtViewTagSLocationCode = view.FindViewById<TextView>(Resource.Id.tv_LocationCode);
                    txtViewTagSLocationName = view.FindViewById<TextView>(Resource.Id.tv_LocationName);
                    txtViewTagSCategory = view.FindViewById<TextView>(Resource.Id.tv_Category);
                    txtViewTagSBrand = view.FindViewById<TextView>(Resource.Id.tv_Brand);
                    txtViewTagSTag = view.FindViewById<TextView>(Resource.Id.tv_Tag);
                    txtViewTagSIsFound = view.FindViewById<TextView>(Resource.Id.tv_IsFound);
                    txtViewTagSName = view.FindViewById<TextView>(Resource.Id.tv_AssetHolder);
                    btnEdit = view.FindViewById<ImageButton>(Resource.Id.btn_Edit);
                    btnOK = view.FindViewById<ImageButton>(Resource.Id.btn_OK);


                    imgExpanded = view.FindViewById<ImageView>(Resource.Id.imgExpanded);
                    lnExpand    = view.FindViewById<LinearLayout>(Resource.Id.id_lnExpand);
                    lnStateExpand = view.FindViewById<LinearLayout>(Resource.Id.id_lnStateExpand);
                }

                public void SetItemClickListener(IItemClickListenerner itemCLickListener)
                {
                    itemClickListenerner = itemCLickListener;
                }

                /// <summary>
                /// Forwards a click with the holder's current adapter position as a short click. If
                /// no listener was set, the exception is swallowed.
                /// </summary>
                public void OnClick(View v)
                {
                    try
                    {
                        itemClickListenerner.OnClick(v, AdapterPosition, false);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            /// <summary>
            /// Shows a toast that tells a long click from a short one.
            /// </summary>
            public void OnClick(View intemView, int position, bool isLongClick)
            {
                try
                {
                    if (isLongClick)
                    {
                        Android.Widget.Toast.MakeText(mcontext, "long", ToastLength.Short).Show();
                    }
                    else
                    {
                        Android.Widget.Toast.MakeText(mcontext, "Short", ToastLength.Short).Show();
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Android runs PerformFiltering on a worker thread and PublishResults on the UI
            /// thread. Results are therefore carried across as Java objects and converted back.
            /// </summary>
            private class AVSFilterFilter : Filter
            {
                private readonly AVSFilterRecyclerViewAdapter _adapter;
                public AVSFilterFilter(AVSFilterRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var results = new List<ModelTagAll>();

                    // Takes the snapshot on the first pass, before _items is ever replaced by a
                    // filtered subset.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // With a null constraint, the results are returned with no values and no
                    // count.
                    if (constraint == null)
                        return returnObj;

                    // The match is case-insensitive and looks for a substring in ten fields, with
                    // null fields treated as empty. For example, "ab" matches Tag "LAB-01". An
                    // empty query matches every row, because Contains("") is true.
                    string searchText = constraint.ToString().ToLower();

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                        results.AddRange(_adapter._originalData.Where(item => (item.Tag ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.Category ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.Brand ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.Model ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.EmpID ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.EmpFirstname ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.EmpLastname ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.LocationCode ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.LocationName ?? string.Empty).ToLower().Contains(searchText)
                                             || (item.Serial ?? string.Empty).ToLower().Contains(searchText))
                                      );

                    // Each match is wrapped as a Java object so it fits in FilterResults.
                    returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                    returnObj.Count = results.Count;

                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// Converts the Java objects back to ModelTagAll, replaces the displayed list and
                /// redraws it. The constraint and results are disposed once they are consumed.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelTagAll>()).ToList();

                    _adapter.NotifyDataSetChanged();

                    constraint.Dispose();
                    results.Dispose();
                }
            }

        }

    }
}
