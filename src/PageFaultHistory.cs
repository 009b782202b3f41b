/*
 * Shows one account's fault history, downloaded from a web service, as a searchable list. LoadData
 * posts the account to the service and, back on the UI thread, hands the raw JSON to
 * SetUpViewPager. That method builds a fresh FaultRecyclerViewAdapter and re-applies whatever
 * query the search view holds. The adapter's nested filter searches ticket numbers and details.
 * The first filter call keeps a snapshot of the full list, so every later query is matched against
 * all rows rather than the previous result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Java.Lang;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using Xamarin.Essentials;
using System.Collections.Specialized;

namespace CyviMex
{
    [Activity(Label = "ประวัติการแจ้งเสีย", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Name = "CyviMex.PageFaultHistory")]
    public class PageFaultHistory : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Sent as the only POST field; stays empty when the launching intent carries no "account"
        /// extra.
        /// </summary>
        string account = string.Empty;
        List<FaultHistoryList> lstData;

        FaultRecyclerViewAdapter _adapter;
        AndroidX.RecyclerView.Widget.LinearLayoutManager _LayoutManager;
        public SwipeRefreshLayout refreshLayout;
        RecyclerView recyclerView;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Raw text of the last response, kept so SetUpViewPager can give it to the adapter, which
        /// parses it again on its own.
        /// </summary>
        string jsonString;

        /// <summary>
        /// Comes from a getInstance accessor; LoadData shows it and the response handler or
        /// SetUpViewPager hides it.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        string pageCode = "M302";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // portrait orientation
                RequestedOrientation = ScreenOrientation.Portrait;

                // Xamarin.Essentials needs this activity and bundle before any of its APIs are
                // used here.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.activity_history);

                var toolBar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                this.SetSupportActionBar(toolBar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.action_home_as_up);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                //share data
                account = Intent.GetStringExtra("account") ?? string.Empty;

                recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.minRefreshLayout);
                refreshLayout.SetColorSchemeColors((int)Color.Red, (int)Color.Green, (int)Color.Blue, (int)Color.Yellow);
                // Subscribed before the first load, so a pull-to-refresh gesture can start another
                // download while the first is still running.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                // Starts the download; the list stays empty until the asynchronous response has
                // been handled on the UI thread.
                LoadData(recyclerView);

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }


        }

        /// <summary>
        /// Starts a new download, then runs a worker with no work just to get a completion
        /// callback. The swipe spinner is cleared when that worker finishes, not when the response
        /// arrives; the loading dialog covers the wait for data.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {

            try
            {
                BackgroundWorker backgroundWork = new BackgroundWorker();
                LoadData(recyclerView);

                backgroundWork.DoWork += Work_DoWork;
                backgroundWork.RunWorkerCompleted += Work_RunWorkerCompleted;
                backgroundWork.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            //Nothing
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised back on the thread that started the worker, so touching
            // the view here is done from the UI thread.
            refreshLayout.Refreshing = false;

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            try
            {
                // The search view is looked up in the activity layout, not in the menu.
                // OnCreateOptionsMenu runs after OnCreate, so _adapter may still be null when the
                // first query event fires; such a query filters nothing.
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.action_search);
                // Done makes the keyboard's action key finish entry, and QueryTextSubmit below
                // receives the final text.
                _searchView.ImeOptions = (int)ImeAction.Done;
                var searchManager = (SearchManager)GetSystemService(SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                // Each keystroke re-filters. A cleared box passes an empty string, which matches
                // every row and so brings back the full list.
                _searchView.QueryTextChange += (s, e) => {
                    if (e.NewText.Length > 0)
                    {
                        _adapter?.Filter.InvokeFilter(e.NewText);
                    }
                    else
                    {
                        _adapter?.Filter.InvokeFilter("");
                    }
                };
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    if (e.Query.Length > 0)
                    {
                        _adapter?.Filter.InvokeFilter(e.Query);
                    }
                    else
                    {
                        _adapter?.Filter.InvokeFilter("");
                    }

                    // Marking the submit as handled keeps the search view from also starting the
                    // default search action.
                    e.Handled = true;
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Runs on each successful load. Replacing the adapter discards the earlier filter
        /// snapshot, so searches always cover the newest data.
        /// </summary>
        void SetUpViewPager(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new FaultRecyclerViewAdapter(this, jsonString, base.Resources, recyclerView);
                _LayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);
                recyclerView.SetItemClickListener((rv, position, view) =>
                {

                });



                if (_adapter != null)
                {
                    // Relies on OnCreateOptionsMenu having set _searchView. If the catch below
                    // runs instead, the progress dialog is still hidden after it.
                    if (_searchView.Query != "")
                    {
                        _adapter.Filter.InvokeFilter(_searchView.Query);
                    }
                    else
                    {
                        _adapter.Filter.InvokeFilter("");
                        // With no query, the search view is also collapsed to its icon.
                        _searchView.OnActionViewCollapsed();
                    }
                }

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            my_progressDialogMain.hideProgress();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Both the toolbar up arrow and the back key close this activity rather than
                // navigating elsewhere.
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            this.Finish();
        }

        private void LoadData(RecyclerView recyclerView)
        {

            try
            {
                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                // Sends the account as form-encoded POST data to getFaultHistory.php under the
                // configured service path.
                WebClient wc = new WebClient();
                Uri ServiceUri = new Uri(GlobalVariable.ServicePath.ToString() + "getFaultHistory.php");

                NameValueCollection postData = new NameValueCollection
                {
                { "account", account }
                };

                wc.UploadValuesAsync(ServiceUri, postData);

                wc.UploadValuesCompleted += (o, e) =>
                {
                    // The completion event may arrive off the UI thread, so all view work and the
                    // toasts are posted back to it.
                    RunOnUiThread(() =>
                {
                    try
                    {
                        // Reading Result rethrows any network error. That error, invalid JSON, or
                        // a JSON null (lstData is then null at the Count check) all land in the
                        // catch and show the failure toast.
                        jsonString = Encoding.UTF8.GetString(e.Result);
                        lstData = JsonConvert.DeserializeObject<List<FaultHistoryList>>(jsonString);

                        // An empty array shows the empty-result toast and keeps the current
                        // adapter, so the rows already on screen stay visible.
                        if (lstData.Count != 0)
                        {
                            //New Adapter
                            SetUpViewPager(recyclerView);

                        }
                        else
                        {
                            //display error message
                            Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                        }
                    }
                    catch (System.Exception)
                    {
                        Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }

                    // Runs on every path, including after SetUpViewPager has already hidden the
                    // dialog.
                    my_progressDialogMain.hideProgress();
                });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Reads the line number of the exception's top stack frame. Any failure while doing so is
        /// swallowed, so error handling never throws.
        /// </summary>
        private void SendErrorException(System.Exception ex)
        {
            try
            {
                int linenum = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
            }
            catch (System.Exception)
            {
            }
        }

        #region clazz adapter
        /// <summary>
        /// Holds two lists. _items is what the RecyclerView shows. _originalData is the full list,
        /// captured the first time the filter runs.
        /// </summary>
        public class FaultRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
        {
            int mBackground;
            Android.Content.Res.Resources mResource;
            readonly TypedValue mTypedValue = new TypedValue();
            Context ctx;
            List<FaultHistoryList> _originalData;
            public Filter Filter { get; private set; }
            List<FaultHistoryList> _items;
            RecyclerView recyclerView;

            public FaultRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {
                // Resolves the theme's selectable background once, so every row created later
                // reuses the same resource id.
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<FaultHistoryList>>(items);
                mResource = res;
                ctx = context;
                Filter = new FaultHistoryFilter(this);
                this.recyclerView = recyclerView;
            }

            public override int ItemCount => _items.Count;
            public override long GetItemId(int position)
            {
                // Ids are simply positions, so after a filter the same id can stand for a
                // different ticket.
                return position;
            }

            public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
            {
                DataViewHolder vh = holder as DataViewHolder;

                // Only empty strings are replaced, not nulls. The dash is written into the item
                // itself, so it persists and later binds see "-" already.
                if (_items[position].ReceiveBy == "")
                {
                    _items[position].ReceiveBy = "-";
                }

                if (_items[position].WorkGroup == "")
                {
                    _items[position].WorkGroup = "-";
                }
                vh.ticketNum.Text = _items[position].TicketNum;
                vh.createDate.Text = _items[position].CreateDate;
                vh.ticketDetail.Text = _items[position].TicketDetail;
                vh.invest.Text = _items[position].Invest;
                vh.workGroup.Text = _items[position].WorkGroup;
                vh.receiveBy.Text = _items[position].ReceiveBy;
            }

            public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Inflates with attachToRoot false, because the RecyclerView attaches the row
                // itself.
                var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_history, parent, false);
                v.SetBackgroundResource(mBackground);
                return new DataViewHolder(v);
            }

            //Best practice : view caching for optimize the adapter
            public class DataViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView contactNo, contactYear, ticketNo, ticketNum, createDate, ticketDetail, invest, workGroup, receiveBy;

                public DataViewHolder(View view) : base(view)
                {
                    mView = view;
                    ticketNum = view.FindViewById<TextView>(Resource.Id.ticketNum);
                    createDate = view.FindViewById<TextView>(Resource.Id.createDate);
                    ticketDetail = view.FindViewById<TextView>(Resource.Id.ticketDetail);
                    invest = view.FindViewById<TextView>(Resource.Id.invest);
                    workGroup = view.FindViewById<TextView>(Resource.Id.workGroup);
                    receiveBy = view.FindViewById<TextView>(Resource.Id.receiveBy);
                }
            }

            /// <summary>
            /// Android runs PerformFiltering on a worker thread and PublishResults on the UI
            /// thread. Results therefore cross between them as Java objects.
            /// </summary>
            class FaultHistoryFilter : Filter
            {
                readonly FaultRecyclerViewAdapter _adapter;

                public FaultHistoryFilter(FaultRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }
                protected override FilterResults PerformFiltering(ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var results = new List<FaultHistoryList>();

                    // Snapshot taken on the first call only. Example: 10 items, query "ab" leaves
                    // 3 in _items, and the next query "x" is still matched against all 10.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no values set.
                    if (constraint == null) return returnObj;

                    // Matching is a lowercase substring test on TicketNum or TicketDetail, with
                    // null fields treated as empty. Query "Ab" matches ticket "XAB-7". An empty
                    // query matches every item.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Compare constraint to all names lowercased. 
                        // It they are contained they are added to results.
                        results.AddRange(
                            _adapter._originalData.Where(
                                item => (item.TicketNum ?? "").ToLower().Contains(constraint.ToString().ToLower())
                                || (item.TicketDetail ?? "").ToLower().Contains(constraint.ToString().ToLower())
                                ));
                    }

                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                    // The count mirrors the number of matches put into Values.
                    returnObj.Count = results.Count;

                    constraint.Dispose();

                    return returnObj;
                }

                protected override void PublishResults(ICharSequence constraint, FilterResults results)
                {
                    // Rebuilds _items as .NET objects unwrapped from the Java values. The using
                    // block releases the Java list once the copy is made.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<FaultHistoryList>()).ToList();

                    // A full data-set notification, so every visible row is rebound against the
                    // new _items.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();


                }
            }

        }

        #endregion clazz adapter
    }
}
