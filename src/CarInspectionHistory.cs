/*
 * Shows a searchable, paged list of inspection history rows for the white label passed in the
 * intent. loadData posts a row range and the white label to getCarInspectionHistory.php. When the
 * reply holds rows, a new adapter is built from the raw JSON. When the last row is fully visible,
 * the scroll listener calls loadMore, which adds a null footer row, waits two seconds, fetches the
 * next ten rows and appends them. Paging needs isLoading false, stoponScrollListener false and an
 * empty search box. The adapter's filter swaps its shown list for a matching subset, while
 * _originalData keeps every row loaded.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Java.Lang;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using SearchView = AndroidX.AppCompat.Widget.SearchView;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Exception = System.Exception;

namespace CyviMex
{
    /// <summary>
    /// Name gives the Android class a fixed name. CarInspectionMenu starts this activity with a
    /// "whiteLabel" extra.
    /// </summary>
    [Activity(Label = "ประวัติการตรวจ",
     Name = "CyviMex.CarInspectionHistory"
   )]

    public class CarInspectionHistory : AppCompatActivity
    {
        /// <summary>
        /// Sent with every error report from SendErrorException to identify this screen.
        /// </summary>
        string pageCode = "M106-2";
        private SearchView _searchView;
        string whiteLabel;
        string dataType;

        /// <summary>
        /// Shown while loadData waits and hidden once its reply has been handled.
        /// </summary>
        newMyloading progressDialog = newMyloading.getInstance();
        /// <summary>
        /// Stays null until the first page returns at least one row, so the refresh and query
        /// handlers check it before use.
        /// </summary>
        CarInspectionHistoryRecyclerViewAdapter _adapter;
        RecyclerView _recyclerView;

        public SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Sets up the toolbar, reads the white label, wires pull-to-refresh and loads the first
        /// page. Any exception here is only reported, so the screen may stay partly set up.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Create your application here
                SetContentView(Resource.Layout.carinspection_history);
                var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                this.SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_back_arrow);
                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // The same global flag is reset again in OnActivityResult for request code 102.
                GlobalVariable.IntentIEventOnRecycleView = false;

                // get pageName
                MainMenu.ThedeiceTracker.FunctionUsedName = "ประวัติการตรวจ";
                // A missing extra becomes an empty string, so the title ends in " : " and the
                // request sends an empty whitelabel.
                whiteLabel = Intent.GetStringExtra("whiteLabel") ?? string.Empty;
                // Appends the white label to the activity label set in the attribute.
                SupportActionBar.Title = SupportActionBar.Title + " : " + whiteLabel;

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.inspection_history_recycler_view);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer_inspection_history);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;

                // Must run after _recyclerView has been found, because both loadData and
                // initScrollListener use it.
                pageInitial();

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// On pull-to-refresh, loadData requests the first page again and then replaces the
        /// adapter. The worker's DoWork is empty, so its completion stops the spinner almost at
        /// once, whether or not the reply has arrived. The progress dialog covers the wait.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, System.EventArgs e)
        {
            try
            {

                var Work = new System.ComponentModel.BackgroundWorker();

                loadData(_recyclerView);

                Work.DoWork += Work_DoWork;
                Work.RunWorkerCompleted += Work_RunWorkerCompleted;
                Work.RunWorkerAsync();

                if (_adapter != null)
                {
                    // This filter runs on the adapter shown now. When loadData's reply arrives, it
                    // swaps in a new adapter with no filter.
                    _adapter.Filter.InvokeFilter("");
                    // Collapsing the search view clears the query, and the scroll listener needs
                    // an empty query before it will page.
                    _searchView.OnActionViewCollapsed();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Stops the swipe spinner once the empty background job finishes.
        /// </summary>
        private void Work_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Loads the first page, then sets the layout manager and scroll listener. The adapter
        /// itself arrives later, in the reply handler.
        /// </summary>
        private void pageInitial()
        {
            loadData(_recyclerView);
            initScrollListener();
        }




        /// <summary>
        /// Always asks for rows 1 to 10. In the reply, it keeps the JSON in jsonString and the
        /// parsed list in lstData. A non-empty list gets a new adapter and clears
        /// stoponScrollListener, so paging resumes after a refresh. An empty list shows a short
        /// toast instead.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                // Each call makes its own WebClient and handler, so a refresh never reuses an
                // earlier request.
                WebClient client = new WebClient();

                Uri path = new Uri(GlobalVariable.ServicePath + "getCarInspectionHistory.php");

                // Row numbers are one-based and inclusive, the same numbering loadMore continues
                // from: 1 to 10 here, then 11 to 20.
                var col = new NameValueCollection
                {
                    { "st", "1"},
                    { "en", "10"},
                    { "whitelabel", whiteLabel}
                };

                client.UploadValuesAsync(path, col);
                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // Moves the handling onto the UI thread, because it changes views and the
                    // adapter.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws if the request failed or was cancelled, which lands
                            // in the catch and shows the error toast.
                            jsonString = Encoding.UTF8.GetString(e.Result);
                            // A reply of JSON null gives a null list, so the Count check throws
                            // and the same error toast is shown.
                            lstData = JsonConvert.DeserializeObject<List<ModelCarInspectionHistory>>(jsonString);
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);

                                if (stoponScrollListener == true)
                                {
                                    stoponScrollListener = false;
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }

                        // Runs after the rows, the empty toast or the error toast, so the dialog
                        // is hidden in every case.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }


        /// <summary>
        /// Hands the raw first-page JSON to a new adapter, which parses it again. Replacing the
        /// adapter drops any pages loaded earlier and any active filter.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new CarInspectionHistoryRecyclerViewAdapter(this, jsonString, Resources, recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }
            // Hides the dialog whether or not the adapter was set; on failure it is hidden once
            // more in the catch.
            progressDialog.hideProgress();
        }
        void HandleBackstackChanged(object sender, EventArgs e) =>
    ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);

        /// <summary>
        /// Takes the line number from the top frame of the exception's stack trace, which is 0 when
        /// no symbols are present. It sends that with pageCode and the exception. Any failure while
        /// reporting is swallowed, so the error handlers that call this do not throw from here.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = (new StackTrace(ex, true)).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog
               (this, pageCode, ex, line)
                  .Execute();
            }
            catch (Exception)
            { }
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                // The SearchView comes from the activity layout, not from the menu passed in.
                _searchView = FindViewById<SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = (int)ImeAction.Search;

                SearchManager searchManager = (SearchManager)this.GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                
                // Filters on every keystroke. Text typed before the first page arrives is ignored,
                // because there is no adapter yet.
                _searchView.QueryTextChange += (s, e) => {
                    if (_adapter != null)
                    {
                        _adapter.Filter.InvokeFilter(e.NewText);
                    }
                };
                _searchView.QueryTextSubmit += (s, e) => {
                    // Marks submit as handled, so pressing the search key just keeps the live
                    // filter already applied.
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
        /// Only request code 102 resets the global flag and calls
        /// RefreshLayout_Refresh_CloseIntent. Every code is then passed on to the base method.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 102)
                {
                    GlobalVariable.IntentIEventOnRecycleView = false;
                    RefreshLayout_Refresh_CloseIntent();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            base.OnActivityResult(requestCode, resultCode, data);


        }
        public void RefreshLayout_Refresh_CloseIntent()
        {
        }
        #region Pagination

        /// <summary>
        /// Created in initScrollListener. The load-more check reads the last completely visible
        /// position from it.
        /// </summary>
        LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Set just before loadMore and cleared once the reply is handled or sending fails, so page
        /// requests never overlap.
        /// </summary>
        bool isLoading = false;
        /// <summary>
        /// Becomes true when a page comes back empty and stops further paging. loadData clears it
        /// when the first page has rows.
        /// </summary>
        bool stoponScrollListener = false;

        /// <summary>
        /// Holds the first page parsed by loadData; only its Count is checked.
        /// </summary>
        List<ModelCarInspectionHistory> lstData;

        /// <summary>
        /// The layout manager must be set before the adapter arrives. LoadMoreEvent then decides
        /// whether to fetch the next page.
        /// </summary>
        private void initScrollListener()
        {
            try
            {
                //LayoutManager
                _LayoutManager = new LinearLayoutManager(this);
                _recyclerView.SetLayoutManager(_LayoutManager);

                //Setup Scroll Listener
                var scrollListener = new OnScrollListener(_LayoutManager);
                scrollListener.LoadMoreEvent += (sender, e) =>
                {
                    try
                    {
                        // Example: with 10 rows, the last completely visible position 9 equals 10
                        // − 1, so the end has been reached.
                        if (isLoading == false && _LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1)
                        {
                            // Paging is skipped while a search query is typed, so rows are not
                            // appended to a filtered view.
                            if ((stoponScrollListener == false) && _searchView.Query.Trim() == "")
                            {
                                isLoading = true;
                                loadMore();
                            }
                        }
                    }
                    catch
                    {
                        // Any exception during the checks or the start of loadMore shows the fetch
                        // error toast.
                        Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }
                };
                _recyclerView.AddOnScrollListener(scrollListener);
            }
            catch
            { }
        }


        /// <summary>
        /// LoadMore
        /// </summary>
        private void loadMore()
        {
            List<ModelCarInspectionHistory> moreInboxItem;
            try
            {
                // A null row is how the adapter marks the loading footer; GetItemViewType returns
                // VIEW_TYPE_LOADING for it.
                _adapter.addItem(null);

                //Notify when add footer
                _adapter.NotifyItemInserted(_adapter.getItemCount() - 1);

                // The Handler posts to the current (UI) thread's looper, and the request goes out
                // only after the 2000 ms delay set below.
                var handler = new Handler();
                var _Action = new Action(() =>
                {
                    try
                    {
                        // The count less the footer just added: with 10 rows, st=11 and en=20.
                        int itemsize = _adapter.getItemCount() - 1;
                        int en = itemsize + 10;

                        WebClient client = new WebClient();

                        var col = new NameValueCollection
                            {
                                { "st", (itemsize + 1).ToString()},
                                { "en", en.ToString()},
                                { "whitelabel", whiteLabel}
                            };

                        Uri path = new Uri(GlobalVariable.ServicePath + "getCarInspectionHistory.php");

                        client.UploadValuesAsync(path, col);
                        // The footer is removed first, then the new rows are appended, so the
                        // footer never ends up between pages.
                        client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                        {
                            RunOnUiThread(() =>
                            {

                                //remove null item
                                _adapter.removeItem(_adapter.getItemCount() - 1);
                                // After the removal, the count equals the footer's old index.
                                // Example: 11 items with the footer, remove at 10, count 10,
                                // notify 10.
                                _adapter.NotifyItemRemoved(_adapter.getItemCount());

                                //Load more item
                                try
                                {
                                    var str = Encoding.UTF8.GetString(e.Result);
                                    // This parse only checks for an empty page; addItem parses the
                                    // same string again to add the rows.
                                    moreInboxItem = JsonConvert.DeserializeObject<List<ModelCarInspectionHistory>>(str);

                                    //add repeat items
                                    if (moreInboxItem != null && moreInboxItem.Count != 0)
                                    {
                                        _adapter.addItem(str);
                                    }
                                    else
                                    {
                                        // An empty or null page means no more rows, so the scroll
                                        // listener stops asking.
                                        stoponScrollListener = true;
                                    }
                                }
                                catch
                                {
                                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                }
                                // Redraws everything, covering both the removed footer and the
                                // appended rows.
                                _adapter.NotifyDataSetChanged();
                                // Cleared even after a parse failure, so the next scroll to the
                                // end can try again.
                                isLoading = false;
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                        // Cleared here when the request could not be sent, otherwise when the
                        // reply has been handled.
                        isLoading = false;
                    }
                });
                handler.PostDelayed(_Action, 2000);
            }
            catch
            { }
        }

        /// <summary>
        /// Raw JSON of the first page, kept for the adapter constructor.
        /// </summary>
        string jsonString;

        #endregion
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow closes this screen.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Back closes the screen without calling the base method.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
    }


    /// <summary>
    /// Binds inspection rows, and null footer rows, to a RecyclerView. It also exposes a Filter
    /// that replaces the shown list with matching rows.
    /// </summary>
    public class CarInspectionHistoryRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
    {
        /// <summary>
        /// Resource id of the theme's selectableItemBackground, resolved in the constructor and set
        /// on each row view.
        /// </summary>
        int mBackground;
        TypedValue mTypedValue = new TypedValue();

        /// <summary>
        /// VIEW_TYPE_ITEM is never assigned, so it keeps the int default 0. The two values differ,
        /// which is all OnCreateViewHolder needs.
        /// </summary>
        private int VIEW_TYPE_LOADING = 1;

        //This two variables for Filter
        private List<ModelCarInspectionHistory> _originalData;
        /// <summary>
        /// The list the RecyclerView shows. It is the same list object as _originalData until the
        /// filter first publishes results.
        /// </summary>
        private List<ModelCarInspectionHistory> _items;

        public Filter Filter { get; private set; }

        private Android.Content.Res.Resources mResource;
        private readonly Activity ctx;
        RecyclerView recyclerView;

        int VIEW_TYPE_ITEM;

        SwipeRefreshLayout swrl;

        ProgressDialog progressDialogLoading;

        /// <summary>
        /// items is a JSON array string, parsed here. _originalData is given the same list
        /// reference, so an add to one is an add to the other until PublishResults assigns _items a
        /// new list.
        /// </summary>
        public CarInspectionHistoryRecyclerViewAdapter(Activity context, string items,
            Android.Content.Res.Resources res, RecyclerView recyclerView)
        {
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;

            _items = JsonConvert.DeserializeObject<List<ModelCarInspectionHistory>>(items);

            _originalData = _items;

            mResource = res;
            ctx = context;
            Filter = new CarInspectionHistoryFilter(this);

            swrl = context.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer_inspection_history);
            this.recyclerView = recyclerView;
        }


        /// <summary>
        /// Counts the footer row too, while one is present.
        /// </summary>
        public override int ItemCount
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Same count as ItemCount, but returns 0 instead of throwing when _items is null.
        /// </summary>
        public int getItemCount()
        {
            if (_items != null)
            {
                return _items.Count;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// null appends a footer placeholder to _items. Otherwise the JSON rows are appended to
        /// _originalData, and to _items too once a filter has made it a list of its own; an empty
        /// array adds nothing.
        /// </summary>
        public void addItem(string items)
        {
            if (items == null)
            {
                _items.Add(null);
                return;
            }
            List<ModelCarInspectionHistory> moreInboxItem = JsonConvert.DeserializeObject<List<ModelCarInspectionHistory>>(items);

            // An empty page adds nothing to either list.
            if (moreInboxItem.Count != 0)
            {
                //Update output
                _originalData.AddRange(moreInboxItem);
                // The reference check stops rows being added twice when both fields name one list.
                // Example: before any filter, AddRange runs once on the shared list; after a
                // search is cleared, _items is a separate copy, so the rows go to both.
                if (_items != _originalData) _items.AddRange(moreInboxItem);
            }
        }

        /// <summary>
        /// Removes from _items only, which also removes from _originalData while they are the same
        /// list.
        /// </summary>
        public void removeItem(int pos)
        {
            _items.RemoveAt(pos);
        }
        /// <summary>
        /// Picks the binder by holder type. Any exception while binding is swallowed, leaving the
        /// row as it was.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as CarInspectionHistoryViewHolder;
            try
            {
                if (item != null)
                {
                    itemItemRows((CarInspectionHistoryViewHolder)holder, position);
                }
                else if (holder is LoadingViewHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Row ids are just positions, so they change when rows are inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public int getItemOriginaCount()
        {
            if (_originalData != null)
            {
                return _originalData.Count;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Example: after loadMore appends the footer to 10 rows, position 10 holds null and gets
        /// type 1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM; //item
            }
            else
            {
                return VIEW_TYPE_LOADING; //loading
            }

        }

        /// <summary>
        /// Applies the same rule as GetItemViewType, under a lower-case name.
        /// </summary>
        public int getItemViewType(int position)
        {
            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM; //item
            }
            else
            {
                return VIEW_TYPE_LOADING; //loading
            }

        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);

        }

        /// <summary>
        /// Copies the row's five text fields into the holder's TextViews.
        /// </summary>
        private void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = viewHolder as CarInspectionHistoryViewHolder;
            holder.DateCheck.Text = _items[position].DateCheck;
            holder.NameChek.Text = _items[position].NameCheck;
            holder.Status1.Text = _items[position].Status1;
            holder.Status2.Text = _items[position].Status2;
            holder.Status3.Text = _items[position].Status3;
        }

        public class CarInspectionHistoryViewHolder : RecyclerView.ViewHolder
        {
            public string mBoundString;

            public readonly View mView;

            public readonly TextView DateCheck;
            public readonly TextView NameChek;
            public readonly TextView Status1;
            public readonly TextView Status2;
            public readonly TextView Status3;

            /// <summary>
            /// If a lookup throws, the exception is swallowed and the remaining fields stay null.
            /// </summary>
            public CarInspectionHistoryViewHolder(View view) : base(view)
            {
                try
                {
                    mView = view;

                    DateCheck = view.FindViewById<TextView>(Resource.Id.date_time_check_inspection);
                    NameChek = view.FindViewById<TextView>(Resource.Id.name_check_inspection);
                    Status1 = view.FindViewById<TextView>(Resource.Id.title_one_inspection);
                    Status2 = view.FindViewById<TextView>(Resource.Id.title_two_inspection);
                    Status3 = view.FindViewById<TextView>(Resource.Id.title_three_inspection);

                }
                catch
                {
                }
            }
        }

        void Item_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Reads a save reply. The exact text "unsuccess" opens a dialog whose retry button only
        /// closes it. Any other text opens a dialog that cannot be cancelled, whose button finishes
        /// the activity. Exceptions are swallowed.
        /// </summary>
        private void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ctx.RunOnUiThread(() =>
            {
                try
                {
                    var result = Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();
                    if (result != ("unsuccess"))
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(ctx);
                        builder.SetMessage("การบันทึกเสร็จสิ้น");
                        builder.SetCancelable(false);
                        builder.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            ctx.Finish();
                        });
                        builder.Create().Show();
                    }
                    else
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(ctx);
                        builder.SetMessage("การบันทึกไม่สำเร็จ");
                        builder.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });
                        builder.Create().Show();
                    }
                }
                catch (Exception)
                {
                }
            });

        }


        private void showLoadingView(LoadingViewHolder viewHolder, int position)
        {

        }

        /// <summary>
        /// Type 0 inflates a data row with the touch background; any other type inflates the loader
        /// layout. If inflation throws, it falls back to a data row.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM) //item
                {
                    View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.carinspection_history_row_items, parent, false);
                    itemView.SetBackgroundResource(mBackground);

                    return new CarInspectionHistoryViewHolder(itemView);
                }
                else     //loading
                {
                    return new LoadingViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.loader_layout, parent, false));
                }
            }
            catch
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.carinspection_history_row_items, parent, false);
                itemView.SetBackgroundResource(mBackground);

                return new CarInspectionHistoryViewHolder(itemView);
            }
        }


        /// <summary>
        /// Wraps the loader layout used for the null footer row.
        /// </summary>
        private class LoadingViewHolder : RecyclerView.ViewHolder
        {
            ProgressBar progressBar;

            public LoadingViewHolder(View itemView) : base(itemView)
            {
                try
                {
                    progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                }
                catch
                {

                }
            }

        }


        /// <summary>
        /// Matches rows against the search text and publishes them back into the adapter's _items.
        /// </summary>
        private class CarInspectionHistoryFilter : Filter
        {
            private readonly CarInspectionHistoryRecyclerViewAdapter _adapter;
            public CarInspectionHistoryFilter(CarInspectionHistoryRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            /// <summary>
            /// Filtering starts from _originalData so each query searches every loaded row, not
            /// just the previous result. A null constraint returns an empty result object.
            /// </summary>
            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var filteredData = new List<ModelCarInspectionHistory>();

                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;

                if (constraint == null) return returnObj;

                // When there is no data, filteredData stays empty and an empty list is published.
                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Compare constraint to all names lowercased. 
                    // It they are contained they are added to results.
                    try
                    {
                        // Case-insensitive substring match on date, name and the three status
                        // fields. An empty query matches every row, since Contains("") is true. A
                        // null field does not match, and the loading footer (a null row) is left
                        // out.
                        filteredData.AddRange(
                        _adapter._originalData.Where(
                            item => item != null && ((item.DateCheck?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) ||
                            (item.NameCheck?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) ||
                            (item.Status1?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) ||
                            (item.Status2?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) ||
                            (item.Status3?.ToLower().Contains(constraint.ToString().ToLower()) ?? false))
                            ));
                    }
                    catch
                    {

                    }

                }

                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(filteredData.Select(r => r.ToJavaObject()).ToArray());
                // A search that matches nothing publishes an empty list and shows no rows.
                returnObj.Count = filteredData.Count;
                // Releases the Java peer of the constraint once the search text has been read.
                constraint.Dispose();

                return returnObj;
            }

            /// <summary>
            /// Copies the Java wrappers back into a new .NET list. From here _items is separate
            /// from _originalData, and addItem appends its rows to both.
            /// </summary>
            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<ModelCarInspectionHistory>()).ToList();

                // Rebinds the RecyclerView to the list just assigned.
                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint.Dispose();
                // Releases the results wrapper once its values are copied out.
                results.Dispose();
            }
        }
    }
}
