/*
 * Shows a searchable, swipe-to-refresh list of cars fetched from the getCarList.php service for
 * the user's region, and opens CarInspectionMenu for the tapped car. The activity posts the region
 * with WebClient and decodes the UTF-8 JSON reply on the UI thread. It then builds a new
 * CarInspectionRecyclerViewAdapter from that same JSON string, so each full load replaces the
 * adapter. The adapter keeps two lists: _originalData is the full set and _items is what is shown,
 * and CarInspectionFilter rebuilds _items from _originalData for each query typed in the search
 * view. A null entry in _items stands for a loading row, used by loadMore when it requests further
 * ranges with st and en parameters; errors are mostly caught locally and either shown as a toast
 * or sent through SendErrorException with the page code.
 */
using Android.App;
using AndroidX.AppCompat.App;
using Android.Content;
using Newtonsoft.Json;
using Java.Lang;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using System;
using Exception = System.Exception;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using CyviMex.Models;
using CyviMex.Helpers;
using System.Linq;
using Android.Graphics;
using Java.Interop;
using Android.Runtime;
using Object = Java.Lang.Object;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    [Activity(Label = "รายการรถยนต์", Name = "CyviMex.CarInspection")]
    public class CarInspection : AppCompatActivity
    {
        /// <summary>
        /// Looked up in OnCreateOptionsMenu from the activity layout, so it is null until that
        /// runs; the refresh and paging code read it.
        /// </summary>
        private AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Page code sent with every error log from SendErrorException.
        /// </summary>
        string pageCode = "M106";
        /// <summary>
        /// Loading dialog shown at the start of loadData and hidden when its request completes.
        /// </summary>
        newMyloading progressDialog = newMyloading.getInstance();
        private string dataType;
        private CarInspectionRecyclerViewAdapter _adapter;
        private RecyclerView _recyclerView;
        public SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Set by loadMore when lstData is empty after a page reply, and cleared by the next
        /// non-empty full load; while it is set, reaching the bottom does not mark a page load.
        /// </summary>
        private bool stoponScrollListener = false;
        LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Guards paging: set by the scroll listener at the bottom of the list, and cleared in
        /// loadMore once its delayed request has been started.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// List parsed from the last full load; its count decides whether the adapter is rebuilt
        /// and, in loadMore, whether paging stops.
        /// </summary>
        List<ModelCarList> lstData;
        /// <summary>
        /// Raw JSON of the last full load, handed to the adapter constructor, which parses it
        /// again.
        /// </summary>
        string jsonString;

        /// <summary>
        /// Sets up the toolbar, the swipe-refresh layout and the list, then starts the first load;
        /// any setup exception goes to SendErrorException.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.CarInspectionActivity);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>
                    (Resource.Id.toolbarid);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back1);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Clears the shared flag that OnActivityResult also resets for request code 102.
                GlobalVariable.IntentIEventOnRecycleView = false;
                // Records this screen in the shared device tracker; both leave dialogs set another
                // name when the user exits.
                MainMenu.ThedeiceTracker.FunctionUsedName = "รายการรถยนต์";

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewCar);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayoutCar);
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                // Pull-to-refresh runs RefreshLayout_Refresh, which reloads the list and clears
                // any search.
                refreshLayout.Refresh += RefreshLayout_Refresh;
                // Starts the first load and attaches the layout manager and the paging listener.
                pageInitial();
            }
            catch (System.Exception e)
            {
                SendErrorException(e);
            }
        }

        private void RefreshLayout_Refresh(object sender, System.EventArgs e)
        {
            try
            {
                // The worker's DoWork is empty, so its completion, which stops the spinner,
                // follows right after it starts and does not wait for the request loadData begins.
                var bw = new BackgroundWorker();
                loadData(_recyclerView);
                bw.DoWork += Work_DoWork;
                bw.RunWorkerCompleted += Work_RunWorkerCompleted;
                bw.RunWorkerAsync();

                // An empty query is contained in every compared string, so filtering with ""
                // brings back the full list; the search view is collapsed to match.
                if (_adapter != null)
                {
                    _adapter.Filter.InvokeFilter("");
                    _searchView.OnActionViewCollapsed();
                }
             
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the pull-to-refresh spinner.
            refreshLayout.Refreshing = false;
        }
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
           
        }

        private void pageInitial()
        {
            loadData(_recyclerView);
            initScrollListener();
        }
        /// <summary>
        /// Fetches the full car list for GlobalVariable.UserRegion and, when it is non-empty,
        /// installs a fresh adapter on the RecyclerView. The progress dialog is shown first and
        /// hidden in the completion callback whatever the outcome of the request.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);

                WebClient client = new WebClient();
                var url = new System.Uri(GlobalVariable.ServicePath + "getCarList.php");
                var param = new NameValueCollection();
                param.Add("region", GlobalVariable.UserRegion.ToString());
                client.UploadValuesAsync(url, param);
                client.UploadValuesCompleted += (o, e) =>
                {
                    // View and adapter work from the completion event is marshalled onto the UI
                    // thread.
                    this.RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws when the request failed, so network errors land in
                            // the catch below and show the failure toast.
                            jsonString = Encoding.UTF8.GetString(e.Result);
                            // A reply of JSON null gives a null list, and the Count check then
                            // throws into the same catch.
                            lstData = JsonConvert.DeserializeObject<List<ModelCarList>>(jsonString);

                            // Only a non-empty list replaces the adapter; an empty one keeps
                            // whatever is shown and only shows a toast.
                            if(lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                                if (stoponScrollListener == true)
                                {
                                    // A fresh full list re-enables paging that an earlier page
                                    // reply had stopped.
                                    stoponScrollListener = false;

                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                           
                           

                        }
                        catch (System.Exception)
                        {
                           Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Runs after success and failure alike, so the dialog from showProgress
                        // closes once a reply arrives.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Creates a new adapter from jsonString, so the previous adapter's filter state and loaded
        /// pages are dropped, then binds it to _recyclerView; the argument is passed on to the
        /// adapter for click lookups.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new CarInspectionRecyclerViewAdapter(this, jsonString, Resources, recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }
            progressDialog.hideProgress();
           
        }
        /// <summary>
        /// Shows the up indicator only while the fragment back stack has entries.
        /// </summary>
        private void HandleBackstackChanged(object sender, EventArgs e)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount >
                                                0);
        }

        /// <summary>
        /// Reports an exception with the page code and the line number from the top frame of its
        /// stack trace.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            // Any failure while reporting is swallowed, so this never throws out of the catch
            // blocks that call it.
            try
            {
                // Line numbers need debug symbols; without them GetFileLineNumber returns 0.
                int lineNumber = new System.Diagnostics.StackTrace(ex, true)
                              .GetFrame(0)
                              .GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, lineNumber).Execute();
            }
            catch (System.Exception) { }


        }
        // ----------------- Search bar AndroidX -----------------
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                // The search view is part of the activity layout, not an inflated menu, so this
                // method only wires it up, and the base call decides the return value.
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.AndroidXsearchCar);
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Search;

                // Links the view to this activity's search configuration through ComponentName.
                SearchManager searchManager = (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));

                _searchView.QueryTextChange += (s, e) => {

                    // Each text change re-filters from the full list; before the first load there
                    // is no adapter and typing has no effect.
                    if (_adapter != null)
                        _adapter.Filter.InvokeFilter(e.NewText);
                };
                _searchView.QueryTextSubmit += (s, e) => {
                    // Marking submit as handled keeps the search view from running its own search;
                    // filtering has already happened on text change.
                    e.Handled = true;

                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {

                // Request code 102 clears the recycler intent flag and then calls
                // RefreshLayout_Refresh_CloseIntent.
                if (requestCode == 102)
                {

                    GlobalVariable.IntentIEventOnRecycleView = false;
                    RefreshLayout_Refresh_CloseIntent();
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }
        public void RefreshLayout_Refresh_CloseIntent()
        {

        }

        /// <summary>
        /// Sets the linear layout manager and a paging listener. The listener sets isLoading only
        /// when the last item is completely visible, paging has not been stopped and the search
        /// query is blank.
        /// </summary>
        private void initScrollListener()
        {
            try
            {
                _LayoutManager = new LinearLayoutManager(this);
                _recyclerView.SetLayoutManager(_LayoutManager);
                var scrollListener = new OnScrollListener(_LayoutManager);

                scrollListener.LoadMoreEvent += (sender, e) =>
                {
                    try
                    {

                        if (!isLoading)
                        {
                            // For example, with 20 rows the bottom check passes when position 19
                            // is fully visible. If no adapter exists yet, getItemCount throws and
                            // the catch shows the failure toast.
                            if (_LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1)
                            {
                                //bottom of list!
                                if (!stoponScrollListener)
                                {
                                    // Paging is skipped while a search query is entered.
                                    if (_searchView.Query.Trim() == "")
                                    {
                                        isLoading = true;
                                    }
                                    
                                }

                            }
                        }

                    }
                    catch
                    {
                        Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }

                };
                _recyclerView.AddOnScrollListener(scrollListener);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Appends the next page: adds a null placeholder so a loading row appears, then after 2
        /// seconds posts a range request and replaces the placeholder with the received items.
        /// </summary>
        private void loadMore()
      

        {
            List<ModelCarList> moreInboxItem;

            try
            {
                // A null item renders as a loading row through GetItemViewType.
                _adapter.addItem(null);
                _adapter.NotifyItemInserted(_adapter.getItemCount() - 1);

                new Handler().PostDelayed(() =>
                {
                    try
                    {
                        // This count includes the placeholder added above.
                        int itemCount = _adapter.getItemCount();

                        // Example: 20 rows plus the placeholder give itemCount 21, so st is 22 and
                        // en is 31.
                        int en = itemCount + 10;
                        WebClient client = new WebClient();
                        var param = new NameValueCollection();
                        param.Add("st", (itemCount + 1).ToString());
                        param.Add("en", en.ToString());
                        param.Add("region", GlobalVariable.UserRegion.ToString());
                        var url = new System.Uri(GlobalVariable.ServicePath + "getCarList.php");
                        client.UploadValuesAsync(url, param);
                        client.UploadValuesCompleted += (o, e) =>
                        {
                            this.RunOnUiThread(() =>
                            {
                                // Removes the last entry, taken to be the placeholder, then
                                // reports the removal at the new count, which is that entry's old
                                // index.
                                _adapter.removeItem(_adapter.getItemCount() - 1);
                                _adapter.NotifyItemRemoved(_adapter.getItemCount());
                                try
                                {
                                    string json = Encoding.UTF8.GetString(e.Result);
                                    moreInboxItem = JsonConvert.DeserializeObject<List<ModelCarList>>(json);

                                    // The branch reads lstData, the list from the last full load;
                                    // addItem adds nothing when the received page is empty.
                                    if (lstData.Count != 0)
                                    {
                                        _adapter.addItem(json);
                                    }
                                    else
                                    {
                                        // Stops further paging until a full load brings a
                                        // non-empty list.
                                        stoponScrollListener = true;
                                    }

                                }
                                catch
                                {
                                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                }
                                // Rebinds all rows, covering both the removal and any appended
                                // items.
                                _adapter.NotifyDataSetChanged();
                            });
                        };



                    }
                    catch (System.Exception ex)
                    {
                        SendErrorException(ex);
                    }

                    // Cleared right after the request is started, not when its reply arrives.
                    isLoading = false;

                  
                }, 2000);
            }
            catch
            {

            }
        }

        //================================== method ปุ่มย้อนกลับ ========================================
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            // Only this item id shows the leave confirmation; any other id goes to the base
            // handler.
            switch (item.ItemId)
            {
                case 16908332:

                    AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                    alertDialog.SetTitle("กลับ");
                    alertDialog.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
                    // Confirming restores the tracker's function name before closing the activity.
                    alertDialog.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {

                        MainMenu.ThedeiceTracker.FunctionUsedName = "safety menu";
                        Finish();

                    });

                    // The negative button has no action; the dialog closes and the activity stays.
                    alertDialog.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                    });

                    Dialog dialog = alertDialog.Create();
                    dialog.Show();

                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Overrides back without calling the base, so back leaves only through the same
        /// confirmation dialog as the toolbar item.
        /// </summary>
        public override void OnBackPressed()
        {


            AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
            alertDialog.SetTitle("กลับ");
            alertDialog.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
            alertDialog.SetPositiveButton("ใช่", (senderAlert, args) =>
            {

                MainMenu.ThedeiceTracker.FunctionUsedName = "safety menu";
                Finish();

            });

            alertDialog.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });

            Dialog dialog = alertDialog.Create();
            dialog.Show();

        }
    }


    /*-----------------------------------------------------------
    * 
    * class CarInspectionRecyclerViewAdapter
    * 
    *-----------------------------------------------------------*/
    public class CarInspectionRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
    {
        /// <summary>
        /// Resource id of the theme's selectableItemBackground, applied to each item row for touch
        /// feedback.
        /// </summary>
        int mBackground;
        private readonly TypedValue mTypedValue = new TypedValue();
        /// <summary>
        /// _originalData holds every loaded item and is the source for filtering; _items is what is
        /// bound and counted, and may hold null loading placeholders.
        /// </summary>
        private List<ModelCarList> _originalData;
        private List<ModelCarList> _items;
        private Android.Content.Res.Resources mResource;
        private readonly Activity ctx;
        private RecyclerView recyclerView;
        private const int VIEW_TYPE_LOADING = 1;
        /// <summary>
        /// Never assigned, so normal rows use the default 0, distinct from the loading type 1.
        /// </summary>
        readonly int VIEW_TYPE_ITEM;
        /// <summary>
        /// Set in the constructor to a CarInspectionFilter, which reads and replaces this adapter's
        /// private lists.
        /// </summary>
        public Filter Filter { get; private set; }
        SwipeRefreshLayout swrl;
        ProgressDialog progressDialogLoading;


        /// <summary>
        /// Parses the JSON array passed as items into the shown list and resolves the row
        /// background from the context's theme.
        /// </summary>
        public CarInspectionRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
        {

            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;


            // loadData has already parsed this JSON into a non-empty list before any adapter is
            // built from it.
            _items = JsonConvert.DeserializeObject<List<ModelCarList>>(items);



            // This makes _originalData and _items the same list, so AddRange in addItem grows the
            // shown list too, until PublishResults replaces _items with a new list. After any
            // search, the two are separate and addItem appends to both.
            _originalData = _items;

            mResource = res;
            ctx = context;
            Filter = new CarInspectionFilter(this);
            swrl = context.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayoutCar);
            this.recyclerView = recyclerView;
        }
        /// <summary>
        /// Counts the shown list, loading placeholders included.
        /// </summary>
        public override int ItemCount
        {
            get { return _items.Count == 0 ? 0 : _items.Count; }
        }
        /// <summary>
        /// Ids are plain positions, so they change when rows are inserted or filtered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Count used by the activity's paging code; gives 0 when _items is null.
        /// </summary>
        public int getItemCount()
        {
            if (_items == null)
            {
                return 0;
            }
            else
            {
                return _items.Count;
            }


        }

        /// <summary>
        /// A null argument adds a loading placeholder to _items. A JSON array adds its entries to
        /// _originalData (and to _items once a filter has made it a list of its own), and an empty
        /// or null array adds nothing.
        /// </summary>
        public void addItem(string items)
        {
            if (items != null)
            {
                var moreItems = JsonConvert.DeserializeObject<List<ModelCarList>>(items);
                if (moreItems.Count != 0)
                {
                    _originalData.AddRange(moreItems);
                    if (_items != _originalData) _items.AddRange(moreItems);
                    return;
                }
            }
            else
            {
                // The null entry makes GetItemViewType report VIEW_TYPE_LOADING for the last
                // position.
                _items.Add(null);
            }
        }
        /// <summary>
        /// Removes by index from the shown list only; loadMore uses it to drop the trailing
        /// placeholder.
        /// </summary>
        public void removeItem(int pos)
        {
            _items.RemoveAt(pos);
        }
        /// <summary>
        /// Dispatches on holder type; a binding exception is swallowed, leaving that row as it was.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            var item = holder as CarAccidentViewHolder;

            try
            {
                if (item != null)
                {
                    itemItemRows((CarAccidentViewHolder)holder, position);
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
        /// Size of the full, unfiltered list, 0 when it is null.
        /// </summary>
        public int getItemOriginaCount()
        {
            if (_originalData == null)
            {
                return 0;
            }
            else
            {
                return _originalData.Count;
            }
        }
        /// <summary>
        /// A null entry is a loading placeholder; any other entry is a normal row.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (_items[position] != null)
                return VIEW_TYPE_ITEM;
            else
                return VIEW_TYPE_LOADING;
        }
        /// <summary>
        /// Same rule as GetItemViewType, callable by name.
        /// </summary>
        public int getItemViewType(int position)
        {
            if (_items[position] != null)
                return VIEW_TYPE_ITEM;
            else
                return VIEW_TYPE_LOADING;
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {

            base.OnAttachedToRecyclerView(recyclerView);
        }
        /// <summary>
        /// Copies the model's text fields into the row; the click handler is removed before it is
        /// added, so a recycled view keeps exactly one handler.
        /// </summary>
        private void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {
            var item = viewHolder as CarAccidentViewHolder;
            item.Province.Text = _items[position].Province;
            item.Whitelabel.Text = _items[position].Whitelabel;
            item.Company.Text = _items[position].Company;
            item.Name1.Text = _items[position].Name1;
            item.Name2.Text = _items[position].Name2;

            //Find OnClick
            ((CarAccidentViewHolder)viewHolder).mView.Click -= Item_Click;
            ((CarAccidentViewHolder)viewHolder).mView.Click += Item_Click;
        }
        /// <summary>
        /// Finds the clicked row's adapter position and opens CarInspectionMenu with that car's
        /// Whitelabel as the whiteLabel extra. The position indexes _items, so after filtering it
        /// refers to the filtered row on screen.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            int pos = recyclerView.GetChildAdapterPosition((View)sender);
            recyclerView.FindViewHolderForAdapterPosition(pos);
            ModelCarList model = _items[pos];

            var nextActivity = new Intent(ctx, typeof(CarInspectionMenu));
            nextActivity.PutExtra("whiteLabel", model.Whitelabel);
            ctx.StartActivity(nextActivity);
        }
        /// <summary>
        /// Handles a save reply on the UI thread. Any reply other than the text unsuccess shows a
        /// non-cancelable dialog whose button finishes the activity; unsuccess shows a dialog whose
        /// button only closes it. Exceptions, such as a failed request surfacing in e.Result, are
        /// swallowed.
        /// </summary>
        private void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ((AppCompatActivity)ctx).RunOnUiThread(() =>
            {
                try
                {
                    string result = Encoding.UTF8.GetString(e.Result);

                    progressDialogLoading.Dismiss();
                    // Compared as exact text, so any other body, an empty one included, takes the
                    // first branch.
                    if (result != "unsuccess")
                    {
                        AlertDialog.Builder alertDialog = new AlertDialog.Builder(ctx);
                        alertDialog.SetMessage("การบันทึกเสร็จสิ้น");
                        alertDialog.SetCancelable(false);
                        alertDialog.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            ((AppCompatActivity)ctx).Finish();
                        });
                        Dialog dialog = alertDialog.Create();
                        dialog.Show();
                    }
                    else
                    {
                        AlertDialog.Builder alertDialog = new AlertDialog.Builder(ctx);
                        alertDialog.SetMessage("การบันทึกไม่สำเร็จ");
                        alertDialog.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                            return;
                        });
                        Dialog dialog = alertDialog.Create();
                        dialog.Show();
                    }
                }
                catch (Exception) { }
            });

        }

        /// <summary>
        /// Binds nothing; the loading row is drawn entirely by its inflated layout.
        /// </summary>
        private void showLoadingView(LoadingViewHolder viewHolder, int position)
        {
        }
        /// <summary>
        /// Normal rows inflate CarInspectionListRows with the resolved background, and any other
        /// view type gets the loading layout. If inflation throws, a normal row holder is built
        /// instead.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM)
                {
                    View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CarInspectionListRows,
                                 parent, false);

                    itemView.SetBackgroundResource(mBackground);


                    return new CarAccidentViewHolder(itemView);

                }
                else
                {
                    return new LoadingViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.loading, parent, false));
                }
            }
            catch
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CarInspectionListRows,
                             parent, false);

                itemView.SetBackgroundResource(mBackground);


                return new CarAccidentViewHolder(itemView);
            }
        }



        //==================================== class viewHolder ========================================
        public class CarAccidentViewHolder : RecyclerView.ViewHolder
        {
            public string mBoundString;
            public readonly View mView;
            public readonly TextView Province;
            public readonly TextView Whitelabel;
            public readonly TextView Company;
            public readonly TextView Name1;
            public readonly TextView Code1;
            public readonly TextView Name2;
            public readonly TextView Code2;



            /// <summary>
            /// Looks up the row's text views; Name1 and Name2 come from the pilot fields of the
            /// layout. A lookup exception is swallowed, leaving the remaining fields null.
            /// </summary>
            public CarAccidentViewHolder(View view) : base(view)
            {

                try
                {
                    mView = view;
                    Province = view.FindViewById<TextView>(Resource.Id.Provincecarlist);
                    Whitelabel = view.FindViewById<TextView>(Resource.Id.Whitelabelcarlist);
                    Company = view.FindViewById<TextView>(Resource.Id.Companycarlist);
                    Name1 = view.FindViewById<TextView>(Resource.Id.Pilot1carlist);
                    Name2 = view.FindViewById<TextView>(Resource.Id.Pilot2carlist);
                }
                catch
                {

                }
            }



        }
        // ProgressBar as a item
        private class LoadingViewHolder : RecyclerView.ViewHolder
        {
            private ProgressBar progressBar;
            /// <summary>
            /// Holds the loading layout's progress bar; nothing is bound to it.
            /// </summary>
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
        //==================================== class filter ========================================
        private class CarInspectionFilter : Filter
        {
            private readonly CarInspectionRecyclerViewAdapter _adapter;
            public CarInspectionFilter(CarInspectionRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            /// <summary>
            /// Runs off the UI thread, as Android's Filter does, and keeps each item of
            /// _originalData whose Province, Whitelabel, InsuranceCompany or Name1 contains the
            /// query, ignoring case. For example, the query ab matches a Whitelabel of XAB-12. An
            /// empty query matches every item, and any exception, such as one from a null field or
            /// placeholder, is swallowed before the results are packed.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var filteredResults = new List<ModelCarList>();

                // Re-links the full list to the shown one if it was never set.
                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;

                // A null constraint returns results with no values and a zero count.
                if (constraint == null) return returnObj;

                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Compare constraint to all names lowercased. 
                    // It they are contained they are added to results.

                    try
                    {
                        filteredResults.AddRange(
                            _adapter._originalData.Where(
                                item => item.Province.ToLower().Contains(constraint.ToString().ToLower()) ||
                                item.Whitelabel.ToLower().Contains(constraint.ToString().ToLower()) ||
                                item.InsuranceCompany.ToLower().Contains(constraint.ToString().ToLower()) ||
                                item.Name1.ToLower().Contains(constraint.ToString().ToLower())));
                    }
                    catch { }
                }

                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(
                    filteredResults.Select(r => r.ToJavaObject()).ToArray());

                // The count matches the length of the packed array.
                returnObj.Count = filteredResults.Count;

                constraint.Dispose();

                return returnObj;
            }

            /// <summary>
            /// Runs on the UI thread: unpacks the Java array into a fresh ModelCarList list for
            /// _items and rebinds every row, then disposes the Java wrappers.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Object>()
                        .Select(r => r.ToNetObject<ModelCarList>()).ToList();

                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint.Dispose();
                results.Dispose();
            }
        }
    }
}
