/*
 * Shows a searchable list of records fetched from a web service for a tag taken from the launching
 * intent, above a header with one employee's number, name and photo. OnCreate wires the views and
 * calls pageInitial, which starts two independent POST requests: one returns a JSON list that
 * becomes the adapter's data, the other returns a single object that fills the header. Both
 * responses are handled on the UI thread. Text typed in the search view goes to the adapter's
 * Filter, which matches the employee number or name against an unfiltered snapshot and swaps the
 * displayed list. Pull-to-refresh fetches the list again and clears the filter, and most handlers
 * pass exceptions to SendErrorException, which posts an error log tagged with the page code.
 */
using System;
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using Android.OS;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Widget;
using System.ComponentModel;
using Android.Views;
using System.Text;
using AndroidX.RecyclerView.Widget;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.Specialized;
using Android.Content;
using Square.Picasso;
using Android.Provider;
using System.Linq;
using Xamarin.Essentials;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using Android.Content.Res;
using Android.Util;
using CyviMex.Helpers;
using AndroidX.Core.Content.Resources;

namespace CyviMex
{
    [Activity(Label = "ค้นหารายชื่อพนักงาน", Name = "CyviMex.PIMMenuSearchEmployee", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PIMMenuSearchEmployee : AndroidX.AppCompat.App.AppCompatActivity
    {
        RecyclerView _recyclerView;
        PIMEmpSearchRecyclerViewAdapter _adapter;
        public SwipeRefreshLayout refreshLayout;
        RecyclerView.LayoutManager _LayoutManager;
        string tag;
        /// <summary>
        /// Raw JSON from the last list response; SetUpRecyclerView passes this string rather than
        /// lstData to the adapter, which parses it again.
        /// </summary>
        string jsonData;
        TextView txtEmpID;
        TextView txtEmpName;
        ImageView imageViewProfile;
        /// <summary>
        /// In this code it is used only to check whether the response was empty before the adapter
        /// is built.
        /// </summary>
        List<ModelPim> lstData;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Identifies this screen in every error log sent by SendErrorException.
        /// </summary>
        private string pageCode = "M204-1";
        /// <summary>
        /// Binds ModelPim records to rows. _items is what is displayed, while _originalData is the
        /// full list captured on the first filter pass, so each search runs over all records and
        /// not over the previous result.
        /// </summary>
        public class PIMEmpSearchRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
        {
            private readonly TypedValue mTypedValue = new TypedValue();
            int mBackground;
            /// <summary>
            /// Stays null until the first PerformFiltering, which takes the reference of _items;
            /// PublishResults later replaces _items but not this list.
            /// </summary>
            List<ModelPim> _originalData;
            List<ModelPim> _items = null;
            Resources mResource;
            readonly Android.App.Activity mcontext;
            private newMyloading my_progressDialogMainUpload = new newMyloading();
            RecyclerView recyclerView;
            int countSubscribe;
            public override int ItemCount => _items.Count;
            public Filter Filter { get; private set; }
            /// <summary>
            /// Android's Filter runs PerformFiltering on a worker thread and then calls
            /// PublishResults on the UI thread, so the adapter's list is only replaced on the UI
            /// thread.
            /// </summary>
            private class PIMEmpSearchFilter : Filter
            {
                private readonly PIMEmpSearchRecyclerViewAdapter _adapter;
                public PIMEmpSearchFilter(PIMEmpSearchRecyclerViewAdapter adapter) : base()
                {
                    _adapter = adapter;
                }
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    FilterResults returnObj = new FilterResults();
                    var results = new List<ModelPim>();

                    // On the first call _items still holds the full server list, so it becomes the
                    // snapshot.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns an empty FilterResults without reading the data.
                    if (constraint == null) return returnObj;

                    // Case-insensitive substring match on EmployeeNO or EmpName; e.g. "ab12"
                    // matches EmployeeNO "AB1234". An empty constraint matches every record
                    // because every string contains "", which is how refresh restores the full
                    // list.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        /// Compare constraint to all names lowercased. 
                        /// It they are contained they are added to results.
                        results.AddRange(
                       _adapter._originalData.Where(
                            ModelPIMSearch => (
                            ModelPIMSearch.EmployeeNO).ToLower().Contains(constraint.ToString().ToLower()) || 
                            (ModelPIMSearch.EmpName).ToLower().Contains(constraint.ToString().ToLower()) ));
                    }

                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(results.Select(r => r.ToJavaObject<ModelPim>()).ToArray());
                    // The count comes from the .NET list, so it equals the number of wrapped
                    // objects.
                    returnObj.Count = results.Count;

                    // The constraint has already been read through ToString above, so its wrapper
                    // can be released here.
                    constraint.Dispose();

                    return returnObj;
                }

                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    // Converts each Java object back into a ModelPim and replaces the displayed
                    // list; the using block disposes the Java collection once the conversion is
                    // done.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelPim>()).ToList();

                    // Rebinds every row, because the result may differ in length and order from
                    // the previous list.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();
                }
            }
            /// <summary>
            /// Resolves the theme's borderless selectable background to a resource id, parses the
            /// JSON string into its own item list and creates the Filter bound to this adapter.
            /// </summary>
            public PIMEmpSearchRecyclerViewAdapter(Android.App.Activity context, string items, Resources res, RecyclerView recyclerView)
            {
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackgroundBorderless, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<ModelPim>>(items);
                mResource = res;
                mcontext = context;
                Filter = new PIMEmpSearchFilter(this);
                this.recyclerView = recyclerView;
            }
            /// <summary>
            /// Ids are positions, so an item's id changes when filtering moves it.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var vh = holder as PIMEmpSearchViewHolder;
                vh.txtItemTag.Text = (_items[position].itemTag).ToString();
                vh.txtItemDescription.Text = (_items[position].itemName).ToString();
                vh.txtItemAmount.Text = _items[position].amount.ToString();
                vh.chkCheckPim.Visibility = ViewStates.Gone;
                vh.LiDetailPIM.Visibility = ViewStates.Gone;
                string strItemTag = (_items[position].itemTag).ToString();
                string strItemTagCode = strItemTag.Replace("PIMINV://", "");

                Android.Net.Uri uri = Android.Net.Uri.Parse("https://intranet.example/pim/showInventoryPhoto.php?itemTag=" + (strItemTagCode).ToString());
                Square.Picasso.Picasso.With(mcontext).Load(uri).Placeholder(Resource.Drawable.nonimage).Error(Resource.Drawable.nonimage).Into(vh.imIcon);

                var font = ResourcesCompat.GetFont(mcontext, Resource.Drawable.Itel);
            }
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Passes false so the inflated row is not attached; RecyclerView attaches it
                // itself.
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.PIMRowSearchEmployee, parent, false);
                return new PIMEmpSearchViewHolder(view);
            }
            /// <summary>
            /// Looks up each row's child views once, so binding does not search the layout again.
            /// </summary>
            public class PIMEmpSearchViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView txtItemTag;
                public readonly TextView txtItemDescription;
                public readonly TextView txtItemAmount;
                public readonly ImageView imIcon;
                public readonly ImageView LiDetailPIM;
                public readonly CheckBox chkCheckPim;
                public PIMEmpSearchViewHolder(View view) : base(view)
                {
                    txtItemTag = view.FindViewById<TextView>(Resource.Id.txtItemTag);
                    txtItemDescription = view.FindViewById<TextView>(Resource.Id.textViewPIMDescription);
                    txtItemAmount = view.FindViewById<TextView>(Resource.Id.txtItemAmount);
                    imIcon = view.FindViewById<ImageView>(Resource.Id.imViewIconSearch);
                    LiDetailPIM = view.FindViewById<ImageView>(Resource.Id.LiDetailPIM);
                    chkCheckPim = view.FindViewById<CheckBox>(Resource.Id.chkCheckPim);
                    mView = view;
                }
            }
        }
        /// <summary>
        /// Holds the record from the last header response handled in
        /// ClientDetailUploadValuesCompleted.
        /// </summary>
        ModelPim itemDetail;
        /// <summary>
        /// All setup runs inside one try whose catch ignores any exception, so a failure part way
        /// through leaves the remaining steps undone.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials must be initialised with the activity before its APIs are
                // used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
                SetContentView(Resource.Layout.PIMMenuSearchEmployee);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back_black_24dp);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                txtEmpID = (TextView)FindViewById(Resource.Id.txtEmpID);
                txtEmpName = (TextView)FindViewById(Resource.Id.txtEmpName);
                imageViewProfile = (ImageView)FindViewById(Resource.Id.imageViewemp);

                MainMenu.ThedeiceTracker.FunctionUsedName = "PIMMenuSearchEmployee";
                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerSearchPIM);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue,
                   Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;
                // A missing extra becomes "", so both requests send an empty value instead of
                // null.
                tag = Intent.GetStringExtra("tag") ?? "";
                // Runs last because both requests read tag and the list load uses _recyclerView,
                // which are assigned above.
                pageInitial();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both requests are in flight at once and may finish in either order; they update separate
        /// fields and views.
        /// </summary>
        void pageInitial()
        {
            loadData(_recyclerView);
            loadEmp();
        }

        /// <summary>
        /// POSTs tag as the "tag" form field; the reply is handled by
        /// ClientDetailUploadValuesCompleted.
        /// </summary>
        void loadEmp()
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri($"{GlobalVariable.ServicePath}getQRAllEmp.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("tag", tag);
                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += ClientDetailUploadValuesCompleted;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// WebClient raises this event off the UI thread, so the work is posted with RunOnUiThread.
        /// Reading e.Result throws if the request failed, and the inner catch turns that into the
        /// failure alert.
        /// </summary>
        void ClientDetailUploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        string result = Encoding.UTF8.GetString(e.Result);
                        itemDetail = JsonConvert.DeserializeObject<ModelPim>(result);
                        // Only a non-empty employee number fills the header and shows it in a
                        // toast; otherwise the header keeps its layout defaults.
                        if (itemDetail.EmployeeNO != "")
                        {
                            Toast.MakeText(this, itemDetail.EmployeeNO, ToastLength.Short).Show();
                            txtEmpID.Text = itemDetail.EmployeeNO;
                            txtEmpName.Text = itemDetail.EmpName;
                            Android.Net.Uri uri = Android.Net.Uri.Parse("https://intranet.example/lib/showIntranetPhoto.php?empID=" + (txtEmpID.Text).ToString());
                            Square.Picasso.Picasso.With(this).Load(uri).Placeholder(Resource.Drawable.nonimage).Error(Resource.Drawable.nonimage).Into(imageViewProfile);
                        }
                    }
                    catch (Exception)
                    {
                        // Any read, parse or UI error shows a connection-failed alert whose button
                        // closes the activity.
                        var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetTitle("แจ้งเตือน");
                        alert.SetMessage("การเชื่อมต่อบริการล้มเหลว ไม่สามารถดึงข้อมูลได้");
                        alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        alert.Create().Show();
                    }
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// POSTs tag as the "EmpID" form field and expects a JSON array. A non-empty array builds
        /// the list, an empty one shows a no-data alert, and any error shows a cannot-fetch alert;
        /// both alerts only dismiss.
        /// </summary>
        void loadData(RecyclerView recyclerView)
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri($"{GlobalVariable.ServicePath}getQREmployeeID.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("EmpID", tag);
                client.UploadValuesAsync(uri, parameters);
                // The handler captures the recyclerView argument and later passes it on to
                // SetUpRecyclerView.
                client.UploadValuesCompleted += (object o4, UploadValuesCompletedEventArgs e4) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonData = Encoding.UTF8.GetString(e4.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelPim>>(jsonData);
                            // A body of JSON null deserializes to null, so Count throws and the
                            // cannot-fetch alert below is shown.
                            if (lstData.Count != 0)
                            {
                                // Each successful load builds a new adapter, which drops the
                                // previous filter snapshot and shows the full list.
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {

                                    alert.Dispose();
                                });
                                alert.Create().Show();
                            }
                        }
                        catch (Exception)
                        {
                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {

                                alert.Dispose();
                            });
                            alert.Create().Show();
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
        /// Builds the adapter from jsonData and a new vertical LinearLayoutManager on every call.
        /// Both callers pass _recyclerView, so the layout manager and adapter go to the same view.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new PIMEmpSearchRecyclerViewAdapter(this, jsonData, Resources, recyclerView);
                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                _recyclerView.SetAdapter(_adapter);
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
        /// Takes the line number of the top stack frame, which is 0 when no line information is
        /// available, and sends it with the exception and page code. Its own failures are ignored,
        /// so reporting cannot throw into the caller.
        /// </summary>
        void SendErrorException(Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Starts a new list fetch, runs an empty BackgroundWorker whose completion stops the
        /// spinner, and filters the current adapter with "" to show all of its items. The spinner
        /// stops when the worker ends, whether or not the fetch has finished.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker worker = new BackgroundWorker();
                loadData(_recyclerView);
                worker.DoWork += Work_DoWork;
                worker.RunWorkerCompleted += Work_RunWorkerCompleted;
                worker.RunWorkerAsync();

                // The adapter is null until the first non-empty list arrives, so refreshing
                // earlier only starts the fetch.
                _adapter?.Filter.InvokeFilter("");
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Raised after Work_DoWork returns; clearing Refreshing hides the swipe indicator.
        /// </summary>
        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Inflates the search menu, then looks up the search view by id in the activity's views
        /// and connects it to the search service for this activity.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.searchView, menu);

                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = 6;

                var manager = (Android.App.SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));

                _searchView.QueryTextChange += (s, e) =>
                {
                    // Every text change refilters from the full snapshot; before the adapter
                    // exists, typing has no effect.
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };

                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    // Marks the submit as handled, so beyond the toast nothing else runs.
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
                // The toolbar's up arrow closes this activity.
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    this.Finish();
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
                // After logging, the item is reported as handled.
                return true;
            }

        }
        /// <summary>
        /// Back closes the activity directly instead of using the default handling.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                this.Finish();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
    }
}
