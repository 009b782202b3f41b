/*
 * Shows a searchable, refreshable list of customers fetched from a web service. On creation,
 * loadData posts the intent's passCon and passVal to getCustomerList.php. The JSON reply is parsed
 * once to check the status carried on its first element, then handed to a new
 * CustomerInfoListRecyclerViewAdapter, which parses it again for display. The search view feeds
 * typed text into the adapter's filter, and swipe-to-refresh clears that filter and reloads.
 * Tapping a row opens CustomerInfo, and exceptions are reported through SendErrorException tagged
 * with pageCode.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content.Resources;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using Square.Picasso;
using CyviMex.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using ToolbarX = AndroidX.AppCompat.Widget.Toolbar;
using AppCompatCheckBox = AndroidX.AppCompat.Widget.AppCompatCheckBox;
using System.Collections.Specialized;
using System.Text;
using Android.Views;
using Xamarin.Essentials;
using Android.Graphics;
using System.Diagnostics;
using Android.Widget;
using Filter = Android.Widget.Filter;

namespace CyviMex
{
    /// <summary>
    /// The activity is locked to portrait, and because ScreenSize and Orientation changes are
    /// declared as handled, the activity is not recreated on those changes.
    /// </summary>
    [Activity(Label = "รายการลูกค้า", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation,
        Name = "CyviMex.CustomerInfoList", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CustomerInfoList : AppCompatActivity
    {
        AndroidX.AppCompat.Widget.SearchView _searchView;

        /// <summary>
        /// This page code is attached to every error log sent by SendErrorException.
        /// </summary>
        string pageCode = "M203-1";

        /// <summary>
        /// Shown at the start of loadData and hidden once the response has been handled or the list
        /// has been set up.
        /// </summary>
        private newMyloading my_progressDialogMain = newMyloading.getInstance();

        public SwipeRefreshLayout refreshLayout;

        private RecyclerView _recyclerView;
        private CustomerInfoListRecyclerViewAdapter _adapter;
        private LinearLayoutManager _LayoutManager;

        /// <summary>
        /// Both come from the starting intent and are posted as form fields; passCon is also
        /// forwarded to the adapter, which passes it on to CustomerInfo as TypePage.
        /// </summary>
        string passCon, passVal;

        /// <summary>
        /// The raw response is kept so that SetUpRecyclerView can give the same JSON text to the
        /// adapter.
        /// </summary>
        string jsonData;

        /// <summary>
        /// Used only to test for an empty reply and to read the status fields on the first element.
        /// </summary>
        List<ModelCustomer> lstData;

        NetworkDslam itemTitle;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                RequestedOrientation = ScreenOrientation.Portrait;
                // Xamarin.Essentials must be initialised before its APIs are used;
                // OnRequestPermissionsResult forwards permission results to it for the same
                // reason.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.customer_info_list);

                // Missing extras become empty strings, so the form fields below are never null.
                passCon = Intent.GetStringExtra("passCon") ?? string.Empty;
                passVal = Intent.GetStringExtra("passVal") ?? string.Empty;

                ToolbarX toolbar = FindViewById<ToolbarX>(Resource.Id.fup_new_customer_list_toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_left_arrow);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();  //Record when page created

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);

                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.customer_list_refresh_layout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                // The refresh handler is attached before the first load, so a pull can start while
                // the initial request is still pending.
                refreshLayout.Refresh += RefreshLayout_Refresh;
                pageInitial();

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// This is the single entry point for loading, shared by OnCreate and the refresh worker.
        /// </summary>
        void pageInitial()
        {
            loadData(_recyclerView);
        }

        /// <summary>
        /// There are four outcomes once the reply arrives: an empty JSON array shows a "no data"
        /// toast; a first element whose StatusCode is not "200" shows its StatusDetail in an alert;
        /// otherwise the list is built; and any exception while reading or parsing shows a failure
        /// toast.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                WebClient client = new WebClient();
                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + "getCustomerList.php");
                NameValueCollection parameters = new NameValueCollection();

                parameters.Add("passCon", passCon);
                parameters.Add("passVal", passVal);

                // UploadValuesAsync returns at once and sends the request as a form POST; the
                // reply comes back through UploadValuesCompleted.
                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
                {
                    // Views, dialogs and toasts are only touched inside RunOnUiThread.
                    this.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled, so
                            // a network error ends in the catch below and shows the failure toast.
                            jsonData = Encoding.UTF8.GetString(e.Result);

                            // A body of literal null deserialises to null, and the Count check
                            // then throws into the same catch.
                            lstData = JsonConvert.DeserializeObject<List<ModelCustomer>>(jsonData);

                            if (lstData.Count != 0)
                            {
                                // The status is read only from the first element. For example,
                                // [{"StatusCode":"200",...}] builds the list, while
                                // [{"StatusCode":"404","StatusDetail":"x"}] shows an alert reading
                                // "x".
                                if (lstData[0].StatusCode == "200")
                                {
                                    SetUpRecyclerView(recyclerView);
                                }
                                else
                                {
                                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                                    var confirmSendDialog = alert.Create();
                                    confirmSendDialog.SetMessage(lstData[0].StatusDetail);
                                    // The button handler is empty; pressing it only dismisses the
                                    // dialog.
                                    confirmSendDialog.SetButton("ตกลง", (c, ev) =>
                                    {
                                    });
                                    confirmSendDialog.Show();
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, @"ไม่พบข้อมูล", ToastLength.Short).Show();
                            }

                        }
                        catch (Exception)
                        {
                            Toast.MakeText(this, @"ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }

                        // This runs on every path through the handler, including after the catch,
                        // so the progress indicator never stays on.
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
        /// Each load builds a fresh adapter and layout manager, replacing any earlier ones, so the
        /// previous filter and its saved original list are discarded.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new CustomerInfoListRecyclerViewAdapter(this, jsonData, Resources, recyclerView, passCon);

                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);
                // This listener does nothing; row taps are handled by the adapter's Item_Click,
                // which is attached in OnBindViewHolder.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            // This runs even if building the adapter threw, so the progress indicator is still
            // hidden.
            my_progressDialogMain.hideProgress();
        }

        /// <summary>
        /// Before reloading, any active search is cleared and the search view is collapsed. The
        /// reload then runs through a BackgroundWorker whose completion stops the refresh spinner.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker work = new BackgroundWorker();
                if (_adapter != null)
                {
                    // An empty constraint matches every row, because Contains("") is true for any
                    // string, so the full list is shown again.
                    _adapter.Filter.InvokeFilter("");
                    _searchView.OnActionViewCollapsed();
                }
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;
                work.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// DoWork returns as soon as the request has been started, so the spinner is stopped before
        /// the reply arrives; the progress indicator covers the rest of the wait.
        /// </summary>
        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            pageInitial();
        }

        /// <summary>
        /// Permission results are forwarded to Xamarin.Essentials first, then to the base class.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        void HandleBackstackChanged(object sender, EventArgs e)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.top_search_menu, menu);

                // The menu item's ActionView is a Java view, so JavaCast is needed to reach the
                // AppCompat SearchView API.
                _searchView = menu.FindItem(Resource.Id.snapshot_searchview).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();
                // The keyboard action key is shown as Done rather than Search.
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;

                SearchManager manager = (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));

                // Every keystroke re-filters the list. The null check ignores typing before the
                // first successful load has created an adapter.
                _searchView.QueryTextChange += (s, e) =>
                {
                    if (_adapter != null)
                        _adapter.Filter.InvokeFilter(e.NewText);
                };
                // Filtering already happens as the text changes, so submitting only shows a toast
                // with the query. Setting Handled tells the SearchView the event was consumed, so
                // it takes no default submit action.
                _searchView.QueryTextSubmit += (s, e) =>
                {

                    Toast.MakeText(this, @"คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();

                    e.Handled = true;
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // The toolbar's up arrow closes this screen, returning to whatever started it.
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    Finish();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);

                return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// The line number is read from the first frame of the exception's stack trace, using file
        /// information. Any failure while finding it or sending the log is swallowed, so reporting
        /// never raises a second exception.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                var SendMobileDeviceErrorLog = new SendMobileDeviceErrorLog(this, pageCode, ex, lineNumber);
                SendMobileDeviceErrorLog.Execute();
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// The back button simply finishes the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// _items holds the rows currently shown. _originalData is set to the full parsed list the
        /// first time a filter runs and is never replaced by filtering, so every search runs
        /// against the complete list.
        /// </summary>
        public class CustomerInfoListRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
        {
            public override int ItemCount => _items.Count;

            /// <summary>
            /// Item ids are the row positions, so they change whenever the filter reorders or
            /// removes rows.
            /// </summary>
            public override long GetItemId(int position) => position;

            public Filter Filter { get; private set; }

            int mBackground;

            List<ModelCustomer> _originalData;
            List<ModelCustomer> _items;
            Resources mResource;

            private readonly TypedValue mTypedValue = new TypedValue();

            private readonly Android.App.Activity mcontext;

            RecyclerView recyclerView;

            string typePage;

            public CustomerInfoListRecyclerViewAdapter(Activity context, string items, Resources res, RecyclerView recyclerView, string typePagePass)
            {
                // Resolves the theme's selectable-item background; its resource id is applied to
                // each row in OnCreateViewHolder to give touch feedback.
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                // The adapter parses the JSON itself instead of reusing the activity's list.
                _items = JsonConvert.DeserializeObject<List<ModelCustomer>>(items);

                mResource = res;
                mcontext = context;
                typePage = typePagePass;

                Filter = new CustomerInfoListFilter(this);
                this.recyclerView = recyclerView;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {

                var viewHolder = holder as CustomerInfoListViewHolder;

                // These four fields fill the row's text views; Dummy is shown in the view with id
                // dslam.
                viewHolder.mTxtAccountNo.Text = (_items[position].AccountNo).ToString();
                viewHolder.mTxtAccountName.Text = (_items[position].AccountName).ToString();
                viewHolder.mTxtProvince.Text = (_items[position].Province).ToString();
                viewHolder.mTxtDummy.Text = (_items[position].Dummy).ToString();

                ResourcesCompat.GetFont(mcontext, Resource.Font.DMSansRegular);

                // Removing the handler before adding it keeps a recycled row view from collecting
                // one handler per bind.
                viewHolder.mView.Click -= Item_Click;
                viewHolder.mView.Click += Item_Click;
            }

            /// <summary>
            /// One handler serves every row, so the tapped row is found from the sender view's
            /// current adapter position rather than from a captured index. This keeps it correct
            /// after filtering, because the position indexes the filtered _items.
            /// </summary>
            void Item_Click(object sender, EventArgs e)
            {
                var viewItem = (View)sender;
                int position = recyclerView.GetChildAdapterPosition(viewItem);
                RecyclerView.ViewHolder item = recyclerView.FindViewHolderForAdapterPosition(position);

                var Data = _items[position];

                // Opens CustomerInfo for the tapped customer with request code 102, passing the
                // account number, account name, TypePage and an origin marker.
                Intent intent = new Intent(mcontext, typeof(CustomerInfo));
                intent.PutExtra("AccountNo", Data.AccountNo);
                intent.PutExtra("AccountName", Data.AccountName);

                intent.PutExtra("TypePage", typePage);
                intent.PutExtra("from", "CustomerSearch");

                ((AppCompatActivity)mcontext).StartActivityForResult(intent, 102);

            }

            /// <summary>
            /// The row is inflated with attachToRoot false because RecyclerView attaches the view
            /// itself.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).
                            Inflate(Resource.Layout.select_new_customer_recycleview_row, parent, false);
                itemView.SetBackgroundResource(mBackground);

                CustomerInfoListViewHolder vh = new CustomerInfoListViewHolder(itemView);
                return vh;
            }

            public class CustomerInfoListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView mTxtAccountNo;
                public readonly TextView mTxtAccountName;
                public readonly TextView mTxtProvince;
                public readonly TextView mTxtDummy;
                public readonly TextView mTxtRequestNo;
                public readonly TextView mTxtPort;
                public readonly TextView mTxtPin;

                /// <summary>
                /// Only the account number, name, province and dslam text views are looked up here.
                /// </summary>
                public CustomerInfoListViewHolder(View view) : base(view)
                {
                    mView = view;
                    mTxtAccountNo = view.FindViewById<TextView>(Resource.Id.account_no);
                    mTxtAccountName = view.FindViewById<TextView>(Resource.Id.m_name);
                    mTxtProvince = view.FindViewById<TextView>(Resource.Id.province);
                    mTxtDummy = view.FindViewById<TextView>(Resource.Id.dslam);

                }


            }
            /// <summary>
            /// Filtering runs in two steps: PerformFiltering on the Filter's worker thread builds a
            /// match list, and PublishResults on the UI thread swaps it into the adapter.
            /// </summary>
            private class CustomerInfoListFilter : Android.Widget.Filter
            {
                private readonly CustomerInfoListRecyclerViewAdapter _adapter;

                public CustomerInfoListFilter(CustomerInfoListRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;

                }

                /// <summary>
                /// On first use it captures the unfiltered list as _originalData. A null constraint
                /// returns an empty results object. Otherwise, rows whose AccountNo, AccountName,
                /// Province or Dummy contains the lowercased text are kept; for example, "ban"
                /// matches a Province of "Bangkok".
                /// </summary>
                protected override Android.Widget.Filter.FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new Android.Widget.Filter.FilterResults();
                    var results = new List<ModelCustomer>();
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;


                    if (constraint == null)
                        return returnObj;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        var search = constraint.ToString().ToLower();
                        // Compare constraint to all names lowercased. 
                        // It they are contained they are added to results.
                        results.AddRange(
                            _adapter._originalData.Where(
                                ModelCustomer => ModelCustomer.AccountNo.ToLower().Contains(search) ||
                                ModelCustomer.AccountName.ToLower().Contains(search) ||
                                ModelCustomer.Province.ToLower().Contains(search) ||
                                ModelCustomer.Dummy.ToLower().Contains(search)
                                ));
                    }
                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                    // The count is set to the number of matches, even when it is zero.
                    returnObj.Count = results.Count;

                    // Disposing the constraint releases the managed wrapper's hold on the Java
                    // string.
                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// The Java array is unwrapped back into ModelCustomer objects and replaces _items
                /// only, leaving _originalData untouched for later searches.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, Android.Widget.Filter.FilterResults results)
                {
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelCustomer>()).ToList();

                    // The whole list is redrawn, because the filtered set can differ at any
                    // position.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    // Releasing the results wrapper as well as the constraint stops Java global
                    // references from building up over repeated searches.
                    results.Dispose();
                }
            }

        }
    }
}
