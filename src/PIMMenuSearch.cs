/*
 * Shows, in a searchable list, the records the server returns for a scanned tag. OnCreate reads
 * the "tag" extra, and loadData posts it to getQRAll.php. On completion the JSON body is parsed on
 * the UI thread, and if it has entries, SetUpRecyclerView builds a PIMSearchRecyclerViewAdapter
 * from the same JSON text. The adapter binds each ModelPim to a card, loads its photo with
 * Picasso, and opens PIMMenuSearchEmployee when the employee name is tapped. Typing in the toolbar
 * search view filters rows by employee number or name. Pull-to-refresh posts the request again and
 * clears the filter.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Android.Util;
using Android.Views;
using Java.Lang;
using AndroidX.AppCompat.Widget;
using Android.Net;
using System.Net;
using System.Collections.Specialized;
using System.Text;
using Android.Content.Res;
using System.Collections.Generic;
using Newtonsoft.Json;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Graphics.Drawables;
using AndroidX.CardView.Widget;
using Android.Text;
using AndroidX.Core.Content.Resources;
using CyviMex.Helpers;
using System.Linq;
using AndroidX.Fragment.App;
using ZXing.Mobile;
using ZXing;
using AndroidX.Core.App;
using Android.Content.PM;
using AndroidX.AppCompat.Content.Res;
using Square.Picasso;

namespace CyviMex
{
    /// <summary>
    /// Declaring Orientation and ScreenSize changes means the activity is not recreated on
    /// rotation, so the loaded list and the adapter survive it.
    /// </summary>
    [Activity(Label = "ค้นหารายการวัสดุ", Name = "CyviMex.PIMMenuSearch", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PIMMenuSearch : AndroidX.AppCompat.App.AppCompatActivity
    {
        #region PIMSearchRecyclerView
        /// <summary>
        /// Keeps two lists: _items is what is currently displayed, and _originalData is the full
        /// list, captured the first time a filter runs.
        /// </summary>
        public class PIMSearchRecyclerViewAdapter : RecyclerView.Adapter, Android.Widget.IFilterable
        {
            /// <summary>
            /// Holds the resource id of the theme's selectable-item background, resolved once in
            /// the constructor.
            /// </summary>
            int mBackground;
            readonly TypedValue mTypedValue = new TypedValue();
            List<ModelPim> _items, _originalData;
            Android.Content.Res.Resources mResource;
            private readonly Android.App.Activity mcontext;
            
            RecyclerView recyclerView;
            int countSubscribe;

            newMyloading my_progressDialogMainUpload = new newMyloading();

            public Filter Filter { get; private set; }

            /// <summary>
            /// items is the raw JSON response text, deserialized here into the initial _items; the
            /// full-list snapshot stays null until filtering starts.
            /// </summary>
            public PIMSearchRecyclerViewAdapter(Android.App.Activity context, string items, global::Android.Content.Res.Resources res, RecyclerView recyclerView)
            {
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<ModelPim>>(items);
                mResource = res;
                mcontext = context;

                Filter = new PIMSearchFilter(this);
                this.recyclerView = recyclerView;
            }

            #region LoadData
            /// <summary>
            /// The count follows _items, so after a filter only the matching rows are shown.
            /// </summary>
            public override int ItemCount => _items.Count;
            /// <summary>
            /// Ids are just positions, so a row's id changes whenever a filter changes the list.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                PIMSearchViewHolder DataHolder = holder as PIMSearchViewHolder;

                // ToString is called on every field, so each bound ModelPim field must be non-null
                // or binding throws.
                DataHolder.txtViewTagQRTag.Text = _items[position].itemTag.ToString();
                DataHolder.txtViewTagQRName.Text = _items[position].itemName.ToString();
                DataHolder.txtViewTagQRDesc.Text = _items[position].itemDescription.ToString();
                DataHolder.txtViewTagQRAmount.Text = _items[position].amount.ToString();
                DataHolder.txtViewTagQRCost.Text = _items[position].itemCost.ToString();
                DataHolder.txtViewQREmpID.Text = _items[position].EmployeeNO.ToString();
                DataHolder.txtViewQREmpName.Text = _items[position].EmpName.ToString();
                DataHolder.txtViewQREmail.Text = _items[position].Email.ToString();

                var MyTXTQR = DataHolder.txtViewTagQRTag.Text.ToString().Replace("PIMINV://", "");
                //Show image
                Android.Net.Uri uri = Android.Net.Uri.Parse(@"https://pim.example/pim/showInventoryPhoto.php?itemTag=" + MyTXTQR.ToString());
                // The same drawable is shown while the photo loads and when loading fails, so a
                // row never shows an empty image.
                Picasso.With(mcontext).Load(uri)
                    .Placeholder(Resource.Drawable.noitemiconXML)
                    .Error(Resource.Drawable.noitemiconXML)
                    .Into(DataHolder.imgShowPIM);

                // The underline marks the employee name as the tappable part of the row.
                DataHolder.txtViewQREmpName.Paint.UnderlineText = true;

                var robotoFont = ResourcesCompat.GetFont(mcontext, Resource.Font.robotoregular);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var DataHolder = new PIMSearchViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.pimitemrecyclerview, parent, false));
                // The handler is attached once per holder and reads the employee number bound at
                // the time of the tap.
                DataHolder.txtViewQREmpName.Click += (object txtC1, EventArgs txte1) =>
                {
                    Intent i = new Intent(mcontext, typeof(PIMMenuSearchEmployee));
                    i.PutExtra("tag", "PIMEMP://" + DataHolder.txtViewQREmpID.Text.ToString());
                    this.mcontext.StartActivity(i);
                };
                return DataHolder;
            }

            /// <summary>
            /// Looks up each child view once when the holder is created, so binding only sets
            /// values.
            /// </summary>
            public class PIMSearchViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView txtViewTagQRTag;
                public readonly TextView txtViewTagQRName;
                public readonly TextView txtViewTagQRDesc;
                public readonly TextView txtViewTagQRAmount;
                public readonly TextView txtViewTagQRCost;
                public readonly TextView txtViewQREmpID;
                public readonly TextView txtViewQREmpName;
                public readonly TextView txtViewQREmail;
                public readonly ImageView imgShowPIM;
                public PIMSearchViewHolder(View view) : base(view)
                {
                    mView = view;
                    txtViewTagQRTag = view.FindViewById<TextView>(Resource.Id.txtViewTagQRTag);
                    txtViewTagQRName = view.FindViewById<TextView>(Resource.Id.txtViewTagQRName);
                    txtViewTagQRDesc = view.FindViewById<TextView>(Resource.Id.txtViewTagQRDesc);
                    txtViewTagQRAmount = view.FindViewById<TextView>(Resource.Id.txtViewTagQRAmount);
                    txtViewTagQRCost = view.FindViewById<TextView>(Resource.Id.txtViewTagQRCost);
                    txtViewQREmpID = view.FindViewById<TextView>(Resource.Id.lblEmpID);
                    txtViewQREmpName = view.FindViewById<TextView>(Resource.Id.lblEmpName);
                    txtViewQREmail = view.FindViewById<TextView>(Resource.Id.lblEmpEmail);
                    imgShowPIM = view.FindViewById<ImageView>(Resource.Id.imgShow);

                }
            }

            #endregion

            #region Filter
            /// <summary>
            /// Filters against the full-list snapshot rather than the current _items, so narrowing
            /// and then widening the search works.
            /// </summary>
            private class PIMSearchFilter : Filter
            {
                readonly PIMSearchRecyclerViewAdapter _adapter;
                public PIMSearchFilter(PIMSearchRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// Android runs this method on a worker thread. The first call copies the loaded
                /// list into _originalData, and every later call searches that copy. A null
                /// constraint returns results with no values.
                /// </summary>
                protected override FilterResults PerformFiltering(ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var filteredResults = new List<ModelPim>();
                    if (_adapter._originalData == null)
                    {
                        _adapter._originalData = _adapter._items;
                    }
                    if (constraint == null)
                        return returnObj;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Matching is a case-insensitive substring test on EmployeeNO or EmpName;
                        // "ab" matches the name "Abel". An empty constraint matches every row, so
                        // InvokeFilter("") restores the full list.
                        filteredResults.AddRange(_adapter._originalData.Where(ModelPIMSearch =>
                                ModelPIMSearch.EmployeeNO.ToLower().Contains(constraint.ToString().ToLower())
                                || ModelPIMSearch.EmpName.ToLower().Contains(constraint.ToString().ToLower())));
                    }

                    // The matches are wrapped with ToJavaObject because FilterResults carries Java
                    // objects; PublishResults unwraps them again with ToNetObject.
                    returnObj.Values = FromArray(filteredResults.Select(r =>
                                                       r.ToJavaObject()).ToArray());
                    returnObj.Count = filteredResults.Count;

                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// Android calls this on the UI thread. It replaces the displayed list with the
                /// matches and redraws, while the snapshot in _originalData stays untouched.
                /// </summary>
                protected override void PublishResults(ICharSequence constraint, FilterResults results)
                {
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                                                 .Select(r => r.ToNetObject<ModelPim>()).ToList();

                    _adapter.NotifyDataSetChanged();
                    constraint.Dispose();
                    results.Dispose();
                }
            }
            #endregion
        }

        #endregion

        private RecyclerView _recyclerView;
        private PIMSearchRecyclerViewAdapter _adapter;
        public SwipeRefreshLayout refreshLayout;
        RecyclerView.LayoutManager _LayoutManager;

        //QR
        private string tag, pageCode = "M204-1";
        /// <summary>
        /// Keeps the raw text of the last response, which SetUpRecyclerView passes to the adapter
        /// for it to parse.
        /// </summary>
        string jsonData;
        List<ModelPim> lstData;
        private AndroidX.AppCompat.Widget.SearchView _searchView;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
                SetContentView(Resource.Layout.pimsearchrecyclerview);

                #region ToolbarCode
                var toolbar_ApprovetoolBar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.PIMSearchToolBar);
                SetSupportActionBar(toolbar_ApprovetoolBar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.backmenu);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                MainMenu.ThedeiceTracker.FunctionUsedName = "PIMMenuSearch";

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewPIM);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayoutpim);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;
                #endregion

                // A missing extra becomes an empty string, so the posted "tag" field is never
                // null.
                tag = this.Intent.GetStringExtra("tag") ?? "";
                pageInitial();

            }
            catch (System.Exception)
            {

            }

        }

        private void pageInitial()
        {
            loadData(_recyclerView);
        }

        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                // Posts the tag as a form field to the service path. The completion handler runs
                // on a WebClient thread, so all parsing and UI work is moved onto the UI thread.
                WebClient webClient = new WebClient();
                var uri = new System.Uri(GlobalVariable.ServicePath.ToString() + "getQRAll.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("tag", tag);
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += (object o4, UploadValuesCompletedEventArgs e4) =>
                {
                    //This Code will execute and fetch the value from the database//
                    this.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading Result rethrows the error of a failed request. Network
                            // failures, bad JSON and a JSON null (which leaves lstData null) all
                            // end in the catch below, which shows the "could not fetch" alert.
                            jsonData = Encoding.UTF8.GetString(e4.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelPim>>(jsonData);

                            if (lstData.Count != 0)
                            {
                                // Every successful load builds a new adapter that replaces the old
                                // one, which also drops any filter that was active.
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล");

                                // The button only disposes the builder; the dialog itself closes
                                // on its own when a dialog button is pressed.
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    alert.Dispose();
                                });

                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }
                            

                        }
                        catch (System.Exception)
                        {
                            var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("ไม่สามารถดึงข้อมูลได้");

                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                alert.Dispose();
                            });

                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }
                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // The adapter parses jsonData again rather than reusing lstData, so both come from
                // the same response text.
                _adapter = new PIMSearchRecyclerViewAdapter(this, jsonData, Resources, recyclerView);
                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                _recyclerView.SetAdapter(_adapter);
                recyclerView.SetItemClickListener((rv, position, view) => {
                });
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void SendErrorException(System.Exception ex)
        {
            try
            {
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line)
                .Execute(new string[] { });
            }
            catch (System.Exception exx)
            {
            }
        }

        #region RefreshLayout

        /// <summary>
        /// Pull-to-refresh starts a new server request, then runs a BackgroundWorker whose DoWork
        /// is empty. The worker's completion resets the spinner, so the spinner's reset does not
        /// depend on when the server response arrives.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker work = new BackgroundWorker();

                //execute method
                loadData(_recyclerView);

                //check func
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;

                work.RunWorkerAsync();

                if (_adapter != null)
                {
                    // An empty constraint matches every row, which clears any search on the
                    // adapter that is currently shown.
                    _adapter.Filter.InvokeFilter("");
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }
        #endregion

        #region Search
        public override bool OnCreateOptionsMenu(IMenu menu) //Search
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.location_searchmenu, menu);
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.action_search);

                // Shows a Done action on the keyboard instead of the default search action.
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;
                
                var searchManager = (SearchManager)GetSystemService(Context.SearchService);
                // Links the search view to this activity's searchable configuration through
                // SearchManager.
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(this.ComponentName));

                
                // Each keystroke re-filters the list; the null-conditional makes typing before the
                // first load has built an adapter do nothing.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                    
                };

                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    // Marking the submit as handled stops the search view from acting on it any
                    // further, so a submit only shows the toast.
                    e.Handled = true;
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }
        #endregion

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // The toolbar's up arrow reports the Home id and closes this screen, returning
                    // to whichever screen opened it.
                    case Android.Resource.Id.Home:
                        Finish();
                        return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
                // Returns true so the tap counts as handled even after an error has been reported.
                return true;
            }

        }

        //BackPress
        public override void OnBackPressed()
        {
            try
            {
                // Back simply closes the screen; the list shown here is not kept anywhere else.
                this.Finish();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }
    }
}
