/*
 * Shows the user's main-menu items in a searchable list and lets them mark up to four as
 * favorites, saving the chosen set to a web service. The activity posts the region and employee
 * number to a PHP endpoint and deserializes the JSON reply. It hands the raw JSON to the nested
 * adapter, which builds its own list from it. The search view drives the adapter's filter, which
 * captures the full list on first use and swaps in the matching items. Favorite toggles move the
 * item next to the current favorites and then post every favorite SystemID.
 */
namespace CyviMex
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Text;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using AndroidX.AppCompat.App;
    using AndroidX.AppCompat.Widget;
    using AndroidX.Core.Content.Resources;
    using AndroidX.RecyclerView.Widget;
    using AndroidX.SwipeRefreshLayout.Widget;
    using Newtonsoft.Json;
    using CyviMex.Helpers;
    using CyviMex.Models;
    using Xamarin.Essentials;
    using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
    using BackgroundWorker = System.ComponentModel.BackgroundWorker;
    using Color = Android.Graphics.Color;
    using Platform = Xamarin.Essentials.Platform;
    using SearchView = AndroidX.AppCompat.Widget.SearchView;
    
    /// <summary>
    /// The fixed portrait orientation is also set again in OnCreate; the listed configuration
    /// changes are delivered to the running activity instead of recreating it, so a loaded list
    /// survives them.
    /// </summary>
    [Activity(Label = "Favorites menu", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, Name = "CyviMex.FavoriteTool", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FavoriteTool : AppCompatActivity
    {
        private SearchView _searchView;
        public SwipeRefreshLayout refreshLayout;
        private RecyclerView _recyclerView;
        private FavoriteToolRecyclerViewAdapter _adapter;
        private LinearLayoutManager _LayoutManager;
        public string mlocation;
        /// <summary>
        /// Raw JSON of the last response; the adapter deserializes its own list from this string,
        /// so it is kept apart from lstData.
        /// </summary>
        string jsonData;
        /// <summary>
        /// Used only to test whether the response held any items before building the adapter.
        /// </summary>
        List<MainMenuItems> lstData;
        /// <summary>
        /// Page identifier sent with every error log from SendErrorException.
        /// </summary>
        string pageCode = "M209";
        /// <summary>
        /// Shown when a load starts and hidden inside the upload completion callback.
        /// </summary>
        newMyloading my_progressDialogMain = new newMyloading();
        newMyloading my_progressDialogMainTitle = new newMyloading();

        /// <inheritdoc />
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                RequestedOrientation = ScreenOrientation.Portrait;
                // Xamarin.Essentials must be initialised with this activity before its features
                // are used; permission results are forwarded to it in OnRequestPermissionsResult.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.activity_main_favorite_tools);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // Records this screen's name on the shared device tracker held by MainMenu.
                MainMenu.ThedeiceTracker.FunctionUsedName = "FavoriteTool";
                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewMain);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                // A pull-to-refresh gesture goes to RefreshLayout_Refresh, which reloads and
                // resets the search.
                refreshLayout.Refresh += RefreshLayout_Refresh;
                // Only starts the asynchronous load; the list stays empty until the response
                // arrives.
                pageInitial();
            }
            catch (Exception ex)
            {
                // A failure during setup is logged and the activity stays open with whatever was
                // set up.
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Single entry point for loading, used by OnCreate, the refresh handler and the background
        /// worker.
        /// </summary>
        void pageInitial()
        {
            loadData(_recyclerView);
        }

        /// <summary>
        /// Posts RegionID and emp as form values to the menu endpoint and returns at once; the
        /// reply is handled in the completion callback. The progress dialog stays up until that
        /// callback has run.
        /// </summary>
        void loadData(RecyclerView recyclerView)
        {
            try
            {
              my_progressDialogMain.showProgress(this,"Loading Data...", false);
                WebClient _Mywebclient = new WebClient();
                Uri _Myuri = new Uri(GlobalVariable.ServicePath + "getMainMenuItemsAllGroup.php");
                NameValueCollection _myNVC = new NameValueCollection();
                _myNVC.Add("RegionID", GlobalVariable.UserRegion.ToString());
                _myNVC.Add("emp", GlobalVariable.UserEmployeeNo.ToString());
                _Mywebclient.UploadValuesAsync(_Myuri, _myNVC);

                // The completion event arrives off the UI thread, so the handler is marshalled
                // onto it before creating views or dialogs.
                _Mywebclient.UploadValuesCompleted += (o,e)=> {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled,
                            // which lands in the catch below and shows the failure alert.
                            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<MainMenuItems>>(jsonData);

                            // An empty JSON array gives zero items and the empty-data alert; a
                            // literal null reply gives a null list, so Count throws into the
                            // catch.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                // With no items there is nothing to show, so the alert's only
                                // button closes the activity.
                                var alert = new AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    this.Finish();
                                });
                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure reading or parsing the reply shows an alert whose button
                            // also closes the activity.
                            var alert = new AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                this.Finish();
                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }
                        // Runs on both paths, after any alert has been shown.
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
        /// Creates a new adapter from jsonData on every load, so each reload discards the previous
        /// adapter's filter state and favorite count. Row clicks are handled inside the adapter
        /// through each row's Click event; the listener set here has an empty body.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new FavoriteToolRecyclerViewAdapter(this, jsonData, Resources,recyclerView);
                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager( _LayoutManager);
                recyclerView.SetAdapter(_adapter);
                recyclerView.SetItemClickListener(
                    (rv, position, view) =>
                    {
                    });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// When an adapter exists, it reloads, clears the filter and collapses the search view. It
        /// then starts a BackgroundWorker whose DoWork calls pageInitial again and whose completion
        /// clears the refreshing indicator.
        /// </summary>
        void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker work = new BackgroundWorker();
                if (_adapter != null)
                {
                    pageInitial();
                    // The empty string is contained in every title, so this matches the whole
                    // captured list.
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
        /// Runs on the UI thread once DoWork has returned, and stops the pull-to-refresh spinner.
        /// </summary>
        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        /// <summary>
        /// BackgroundWorker runs this on a thread-pool thread; pageInitial here only starts another
        /// upload.
        /// </summary>
        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            pageInitial();
        }

        /// <inheritdoc />
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
            [GeneratedEnum] Permission[] grantResults)
        {
            // Lets Xamarin.Essentials complete permission requests it started, before the base
            // handling runs.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private void HandleBackstackChanged(object sender, EventArgs e)
        {
            // The Up arrow is shown only while at least one fragment entry is on the back stack.
            this.ActionBar.SetDisplayHomeAsUpEnabled(this.SupportFragmentManager.BackStackEntryCount > 0);
        }

        /// <inheritdoc />
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflates the search menu and wires its SearchView. Each text change refilters the
            // adapter; the null-conditional skips filtering while the first load has not yet
            // created an adapter. Submitting only shows a toast with the query, and Handled = true
            // stops the default submit handling.
            try
            {
                //Set the menu layout on Search Action Item
               MenuInflater.Inflate(Resource.Menu.menu_search, menu);
                _searchView = menu.FindItem(Resource.Id.msearch).ActionView.JavaCast<SearchView>();
                // The keyboard action key shows Done.
                _searchView.ImeOptions = (int) ImeAction.Done;
                var manager = (SearchManager) GetSystemService(SearchService);
                // Links the view to the searchable configuration registered for this activity's
                // component.
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));
                _searchView.QueryTextChange += (s,e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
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
            // The base result decides whether the menu is displayed.
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // The toolbar Up arrow closes the activity; returning true marks the selection as
                // consumed.
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    this.Finish();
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
        /// Logs an exception with the line number of the top frame of its stack trace.
        /// GetFileLineNumber gives 0 when file information is not available. Any failure while
        /// building or sending the log is swallowed, so reporting never throws back into the
        /// caller's catch block.
        /// </summary>
        void SendErrorException(Exception ex)
        {
            try
            {

                var st = new System.Diagnostics.StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute(Array.Empty<string>());
            }
            catch (Exception)
            {
            }
        }
        /// <inheritdoc />
        public override void OnBackPressed()
        {
            // Back always closes the activity directly.
            Finish();
        }


        /// <summary>
        /// Holds the list being shown, the full list a search filters, and a running count of
        /// favorites used to enforce the four-item limit.
        /// </summary>
        public class FavoriteToolRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
        {
            /// <summary>
            /// Resolved once in the constructor; mBackground keeps the theme's selectable-item
            /// background resource id applied to every new row.
            /// </summary>
            private readonly TypedValue mTypedValue = new TypedValue();
            private int mBackground;
            public Android.Widget.Filter Filter { get; private set; }
            /// <summary>
            /// Null until the first filter runs; after that, the unfiltered list that every search
            /// is matched against.
            /// </summary>
            private List<MainMenuItems> _originalData;
            /// <summary>
            /// The list currently shown; each filter result replaces it.
            /// </summary>
            private List<MainMenuItems> _items;
            Android.Content.Res.Resources mResource;
            readonly Activity mcontext;
            RecyclerView recyclerView;
            int countFavorite;
            newMyloading my_progressDialogMainUpload = new newMyloading();
            /// <summary>
            /// Deserializes its own list from the JSON string and counts the favorites before any
            /// row is bound.
            /// </summary>
            public FavoriteToolRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res,RecyclerView recyclerView)
            {
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<MainMenuItems>>(items);
                // Item_Click relies on the server list already putting all IsFavorite == 1 items
                // in the first countFavorite positions.
                countFavorite = _items.Count(x => x.IsFavorite == 1);
                mResource = res;
                mcontext = context;
                Filter = new FavoriteToolFilter(this);
                this.recyclerView = recyclerView;
            }

            /// <summary>
            /// Reflects the shown list, so it shrinks while a search is active.
            /// </summary>
            public override int ItemCount => _items.Count;

            public override long GetItemId(int position)
            {
                // The id is the position, so ids change whenever items move.
                return position;
            }

            /// <summary>
            /// Fills the row's text from the item. It looks up the icon by name among the drawable
            /// resources at run time; GetIdentifier gives 0 when no drawable has that name. The
            /// star image and row background depend on IsFavorite == 1.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
              
                var itemHolder = holder as FavoriteToolViewHolder;
                itemHolder.mTxtButtonTitleEN.Text = _items[position].ButtonTitleEN.ToString();
                itemHolder.mTxtSystemDescription.Text = _items[position].SystemDescription.ToString();
                itemHolder.mTxtIsFavorite.Text = _items[position].IsFavorite.ToString();
                itemHolder.mTxtIsSort.Text = _items[position].IsSort.ToString();

                string image = "Resource.Drawable." + _items[position].IconResId.ToString();
                int image_background = mcontext.Resources.GetIdentifier("drawable/" + _items[position].IconResId.ToString(),
                    null, mcontext.PackageName);
                itemHolder.mImIcon.SetImageResource(image_background);
                if (_items[position].IsFavorite == 1)
                {
                    itemHolder.mImStar.Visibility = ViewStates.Visible;
                    itemHolder.mImStar.SetImageResource(Resource.Drawable.Star);
                    itemHolder.itemMain.SetBackgroundResource(Resource.Drawable.backgroundFavoriteToolSelected);
                }
                else
                {
                    itemHolder.mImStar.SetImageResource(Resource.Drawable.EmptyStar);
                    itemHolder.mImStar.Visibility = ViewStates.Visible;
                    itemHolder.itemMain.SetBackgroundResource(Resource.Drawable.backgroundFavoriteTool);
                }

                ResourcesCompat.GetFont(mcontext, Resource.Font.SukhumvitSet_Medium);
                // A holder is bound many times as rows recycle; removing the handler before adding
                // keeps exactly one Item_Click per view.
                itemHolder.mView.Click -= Item_Click;
                itemHolder.mView.Click += Item_Click;

            }

            /// <summary>
            /// Toggles the clicked item by replacing it with a copy. Unfavoriting gives IsFavorite
            /// 0 and IsSort 999. Favoriting is refused once countFavorite reaches 4; otherwise the
            /// copy gets IsFavorite 1 and IsSort equal to the current count. Example: with two
            /// favorites, a third gets IsSort 2 and the count becomes 3. Both paths then post the
            /// full favorite set.
            /// </summary>
            void Item_Click(object sender, EventArgs e)
            {
               
                
                // Maps the clicked row view back to its position in the adapter's current list.
                var position = recyclerView.GetChildAdapterPosition((View)sender);
                var itemHolder = recyclerView.FindViewHolderForAdapterPosition(position) as FavoriteToolViewHolder;
              
              
                if (_items[position].IsFavorite == 1)
                {
                    itemHolder.mImStar.SetImageResource(Resource.Drawable.EmptyStar);
                    // Decremented before Replace; Replace counts favorites itself, so the order
                    // does not change where the copy goes.
                    countFavorite -= 1;
                    var temp = new MainMenuItems {
                        SystemDescription = _items[position].SystemDescription,
                        ButtonTitleEN = _items[position].ButtonTitleEN,
                        IsFavorite = 0,
                        IsSort = 999,
                        IconResId = _items[position].IconResId,
                        SystemID = _items[position].SystemID
                    };
                    Toast.MakeText(mcontext, "Remove Menu " + _items[position].ButtonTitleEN, ToastLength.Short).Show();
                    // Example: with favorites at 0, 1 and 2, unfavoriting index 1 removes it,
                    // counts two remaining favorites and inserts the copy at index 2, the first
                    // non-favorite slot.
                    Replace(temp);

                    System.Console.WriteLine(_items);

                    setFavoriteTool();
                }
                else
                {
                    // Uses the running count, not the list, so the limit also holds while a search
                    // hides some favorites.
                    if (countFavorite >= 4)
                    {
                        Toast.MakeText(mcontext, "Limit reached ( 4 items max )", ToastLength.Short).Show();
                        return;
                    }
                    itemHolder.mImStar.SetImageResource(Resource.Drawable.Star);
                    Toast.MakeText(mcontext, "Favorite Menu " + _items[position].ButtonTitleEN, ToastLength.Short).Show();
                    var temp = new MainMenuItems
                    {
                        SystemDescription = _items[position].SystemDescription,
                        ButtonTitleEN = _items[position].ButtonTitleEN,
                        IsFavorite = 1,
                        IsSort = countFavorite,
                        IconResId = _items[position].IconResId,
                        SystemID = _items[position].SystemID
                    };
                    // The original is removed before counting, so the copy lands right after the
                    // existing favorites. Example: with favorites at 0 and 1, it goes to index 2.
                    Replace(temp);
                    countFavorite += 1;

                    System.Console.WriteLine(_items);
                    setFavoriteTool();
                }       

            }
            /// <summary>
            /// Puts the toggled copy after the favourites, in the shown list and, during a search,
            /// in the full list the search filters.
            /// </summary>
            void Replace(MainMenuItems temp)
            {
                // Distinct compares list references, so when no search has run, or the captured
                // list is the shown list, it is updated once. FindIndex gives -1 if the SystemID
                // is missing from a list, and RemoveAt then throws.
                foreach (var list in new[] { _items, _originalData ?? _items }.Distinct())
                {
                    list.RemoveAt(list.FindIndex(x => x.SystemID == temp.SystemID));
                    list.Insert(list.Count(x => x.IsFavorite == 1), temp);
                }
                // Rebinds every row, so stars and backgrounds follow the new order.
                NotifyDataSetChanged();
            }
            /// <summary>
            /// Posts EmployeeID and one indexed SystemID field per favorite. The reply body must be
            /// exactly "200"; any other body or a failed request shows an alert whose button only
            /// closes it. The local lists already hold the toggle and are left as they are.
            /// </summary>
            void setFavoriteTool()
            {
                try {

                    WebClient _Mywebclient = new WebClient();
                    Uri _Myuri = new Uri(GlobalVariable.ServicePath + "setFavoriteTool.php");
                    NameValueCollection _myNVC = new NameValueCollection();

                    _myNVC.Add("EmployeeID", GlobalVariable.UserEmployeeNo.ToString());
                    // Takes favorites from the full list when a search is active, so hidden
                    // favorites are still sent.
                    var data = (_originalData ?? _items).Where(x => x.IsFavorite == 1);
                    var countr = 0;
                    foreach (var item in data)
                    {
                        // Fields are named SystemID[0], SystemID[1] and so on; for example,
                        // favorites with SystemIDs 5 and 9 post SystemID[0]=5 and SystemID[1]=9.
                        _myNVC.Add("SystemID[" + countr + "]", item.SystemID.ToString());
                        countr++;
                    }
                    _Mywebclient.UploadValuesAsync(_Myuri,"POST", _myNVC);
                    _Mywebclient.UploadValuesCompleted += (o, e) => {
                        mcontext.RunOnUiThread(() => {
                            try {

                                var _ResponseUploadTry = System.Text.Encoding.UTF8.GetString(e.Result);
                                // Only the exact body "200" counts as success; surrounding
                                // whitespace or any other text shows the alert.
                                if (_ResponseUploadTry != "200") {
                                    var alert = new AlertDialog.Builder(mcontext);
                                    alert.SetTitle("แจ้งเตือน");
                                    alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่");
                                    alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                    {
                                    });
                                    Dialog dialog = alert.Create();
                                    dialog.Show();
                                    return;
                                }
                                return;
                            }
                            catch (Exception) {
                                var alert = new AlertDialog.Builder(mcontext);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                });
                                Dialog dialog = alert.Create();
                                dialog.Show();
                                return;
                            }

                        });
                    };
                }
                catch (Exception)
                {
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Inflated without attaching to the parent, as RecyclerView attaches rows itself.
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_item2_main_tools, parent, false);

                //Setting the background of the CardView Items
                itemView.SetBackgroundResource(mBackground);
                return new FavoriteToolViewHolder(itemView);
            }

            /// <summary>
            /// Looks up every child view once per row, so binding only assigns values.
            /// </summary>
            public class FavoriteToolViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView mTxtSystemDescription;
                public readonly TextView mTxtButtonTitleEN;
                public readonly ImageView mImIcon;
                public readonly ImageView mImStar;
                public readonly TextView mTxtIsFavorite;
                public readonly TextView mTxtIsSort;
                public readonly RelativeLayout itemMain;
                public FavoriteToolViewHolder(View view) : base(view)
                {
                    mView = view;
                    mTxtSystemDescription = view.FindViewById<TextView>(Resource.Id.txtSystemDescription);
                    mTxtButtonTitleEN = view.FindViewById<TextView>(Resource.Id.txtButtonTitleEN);
                    mImIcon = view.FindViewById<ImageView>(Resource.Id.ImIcon);
                    mImStar = view.FindViewById<ImageView>(Resource.Id.ImStar);
                    mTxtIsFavorite = view.FindViewById<TextView>(Resource.Id.txtIsFavorite);
                    mTxtIsSort = view.FindViewById<TextView>(Resource.Id.txtIsSort);
                    itemMain = view.FindViewById<RelativeLayout>(Resource.Id.itemMain);
                }
            }
            /// <summary>
            /// Matches the query, ignoring case, as a substring of SystemDescription or
            /// ButtonTitleEN against the full list. Android's Filter runs PerformFiltering on a
            /// worker thread and PublishResults on the UI thread.
            /// </summary>
            private class FavoriteToolFilter : Android.Widget.Filter
            {
                readonly FavoriteToolRecyclerViewAdapter _adapter;

                public FavoriteToolFilter(FavoriteToolRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var resultList = new List<MainMenuItems>();

                    // The first call captures the current list as the full source; later calls all
                    // filter that captured list.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no values and a count of zero.
                    if (constraint == null) return returnObj;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                        // Compare constraint to all names lowercased. 
                        // It they are contained they are added to results.
                        resultList.AddRange(
                            _adapter._originalData.Where(
                                MainMenuItems=> MainMenuItems.SystemDescription.ToLower().Contains(
                                    constraint.ToString().ToLower()) || MainMenuItems.ButtonTitleEN.ToLower().Contains(
                                    constraint.ToString().ToLower())
                                ));

                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(resultList.Select(r => r.ToJavaObject()).ToArray());
                    // Count is the number of matches; an empty query matches every item.
                    returnObj.Count = resultList.Count;

                    // Disposing releases the Java reference held by the managed wrapper.
                    constraint.Dispose();

                    return returnObj;
                }

                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    // Replaces _items with the filtered list. Favourite toggles made while
                    // filtered change this list, the captured source list and countFavorite.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<MainMenuItems>()).ToList();

                    // Rebinds all rows against the newly assigned list.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    // Releases the Java-side results object once its values have been copied into
                    // managed items.
                    results.Dispose();
                }
            }
        }
    }
}
