/*
 * Lists fire extinguisher check records from a web service and lets the user search them and open
 * one. The activity posts its "dataType" extra to getFireExtinguisherCheckList.php and keeps the
 * raw JSON reply. It hands that string to the adapter, which deserializes its own list and binds
 * each record to a card. Typing in the search view runs the adapter's filter, which narrows the
 * visible list and keeps the full one. Tapping a card's info button opens the detail screen with
 * request code 102, and returning from it reloads the list; a shared global flag blocks a second
 * detail screen until then.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using static Android.Widget.SearchView;

namespace CyviMex
{
    [Activity(Label = "ประวัติการตรวจ", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SafetyFireExtinguisherHistory : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Value of the "dataType" extra, sent to the service as the "code" form field; it is an
        /// empty string when the extra is missing.
        /// </summary>
        string dataType;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        AndroidX.RecyclerView.Widget.RecyclerView _recyclerView;
        public AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Null until the first non-empty load, so the search handler calls it through a
        /// null-conditional.
        /// </summary>
        private SafetyFireExtinguisherHistoryRecyclerViewAdapter _adapter;
        AndroidX.RecyclerView.Widget.LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Parsed reply, used only to decide whether anything came back; the adapter parses
        /// jsonString again on its own.
        /// </summary>
        List<Models.ParamFireExtinguisherHistory> lstData;
        /// <summary>
        /// Page identifier attached to every error log sent from this screen.
        /// </summary>
        private string pageCode = "M307-3";
        /// <summary>
        /// Last raw JSON reply. SetUpRecyclerView builds the adapter from it, so LoadData must
        /// store it before that call.
        /// </summary>
        string jsonString;
        CyviMex.Helpers.newMyloading progressDialog = CyviMex.Helpers.newMyloading.getInstance();
        Android.App.ProgressDialog progressDialogLoading;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.Safety_FireExtinguisher_History);

                //กำหนดให้ CurrentFunction เป็นชื่อหน้านี้ เพื่อเอาไปบันทึก
                MainMenu.ThedeiceTracker.FunctionUsedName = "ตรวจถังดับเพลิง";

                //My Toolbar
                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_left);// เปลี่ยน icon ของ back
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                dataType = Intent.GetStringExtra("dataType") ?? string.Empty;

                // Clears the shared flag that the adapter's click handler sets, so a card tap can
                // open the detail screen.
                GlobalVariable.IntentIEventOnRecycleView = false;
                _recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerView1);
                refreshLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh; //Refresh
                _LayoutManager = new LinearLayoutManager(this);
                //Add this Layout for creating the view
                _recyclerView.SetLayoutManager(_LayoutManager);

                LoadData(_recyclerView);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // 102 is the request code the adapter's info button uses, so only a return from
                // that detail screen reloads the list; other results just reach the base call.
                if (requestCode == 102)
                {
                    // Reset the flag before reloading so the cards accept a tap again.
                    GlobalVariable.IntentIEventOnRecycleView = false;
                    LoadData(_recyclerView);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }
        /// <summary>
        /// Shows the loading dialog, posts the form field "code" with dataType, and handles the
        /// reply inside RunOnUiThread because the handler touches views and shows toasts.
        /// </summary>
        void LoadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);

                string Url = GlobalVariable.ServicePath + "getFireExtinguisherCheckList.php";
                WebClient client = new WebClient();
                Uri uri = new Uri(Url);
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("code", dataType);

                // UploadValuesAsync sends the form as a POST and returns before the reply arrives;
                // the result comes through UploadValuesCompleted.
                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result rethrows the error of a failed or cancelled
                            // request, so network failures reach the catch below along with
                            // malformed JSON. A body of "null" gives a null list and also ends
                            // there.
                            jsonString = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<Models.ParamFireExtinguisherHistory>>(jsonString);

                            // On an empty list only a toast is shown; any adapter set by an
                            // earlier load stays in place.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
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
                        // Runs after success, an empty result or an error, so the loading dialog
                        // is closed on every path through this callback.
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
        /// Builds a new adapter from jsonString on each load, so a reload also drops any active
        /// filter. The dialog is hidden on both the success and the error path.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // Passes this activity as the context; the adapter casts it to Activity to find
                // the refresh layout and to AppCompatActivity to start the detail screen.
                _adapter = new SafetyFireExtinguisherHistoryRecyclerViewAdapter(this, jsonString, this.Resources, recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }

            progressDialog.hideProgress();
        }

        void HandleBackstackChanged(object sender, EventArgs e)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
        }

        void RefreshLayout_Refresh_CloseIntent()
        {

        }
        /// <summary>
        /// Swipe-to-refresh reloads the data, then starts a BackgroundWorker whose DoWork is empty.
        /// Its completion handler clears the refresh spinner without waiting for the reply.
        /// </summary>
        void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Create background worker
            BackgroundWorker Work = new BackgroundWorker();
            LoadData(_recyclerView);

            Work.DoWork += Work_DoWork;
            Work.RunWorkerCompleted += Work_RunWorkerCompleted;
            Work.RunWorkerAsync();
        }

        // Completed Background worker
        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hide the progress bar..
            refreshLayout.Refreshing = false;
        }
        // To do background work
        void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        //Catch Error to Web//
        private void SendErrorException(Exception ex)
        {
            // Any failure while building or sending the log is swallowed, so reporting cannot
            // throw out of the catch blocks that call it.
            try
            {
                // Line number of the exception's top stack frame; it is 0 when no line information
                // is available.
                int linenum = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, linenum).Execute();
            }
            catch (Exception)
            {
            }

        }

        //SearchView
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            try
            {
                // The search view comes from the activity layout, not from the menu; nothing is
                // inflated into menu.
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.sv_safety_vehicles_fireExtinguisher);
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Search;
                var searchManager = (SearchManager)GetSystemService(SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                // Each change of text filters the adapter. An empty text is contained in every
                // field, so clearing the box brings back the full list.
                _searchView.QueryTextChange += (s, e) => { _adapter?.Filter.InvokeFilter(e.NewText); };

                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    // Marking the submit as handled keeps the search view from running its own
                    // submit action; only a toast echoing the query appears.
                    e.Handled = true;
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        //Toolbar
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {

            switch (item.ItemId)
            {
                // The toolbar's up arrow records the menu name and closes this screen.
                case Android.Resource.Id.Home:
                    MainMenu.ThedeiceTracker.FunctionUsedName = "safety menu";
                    this.Finish();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public override void OnBackPressed()
        {
            // base.OnBackPressed already finishes the activity; the tracker name is updated after
            // it.
            base.OnBackPressed();
            MainMenu.ThedeiceTracker.FunctionUsedName = "safety menu";
            this.Finish();
        }
    }

    /// <summary>
    /// Binds check records to cards and filters them by search text; _originalData holds the full
    /// list and _items holds the list currently shown.
    /// </summary>
    public class SafetyFireExtinguisherHistoryRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
    {
        int mBackground;
        private List<Models.ParamFireExtinguisherHistory> _originalData;
        List<Models.ParamFireExtinguisherHistory> _items;
        Android.Content.Res.Resources mResource;
        Android.Content.Context ctx;
        string vwhitelabel;
        string vmonth;
        RecyclerView recyclerView;
        SwipeRefreshLayout swrl;
        Android.App.ProgressDialog progressDialogLoading;

        private readonly TypedValue mTypedValue = new TypedValue();

        // Create an adapter for a specific set of product data items.
        public SafetyFireExtinguisherHistoryRecyclerViewAdapter(Android.Content.Context context, string items, Android.Content.Res.Resources res
            , RecyclerView recyclerView)
        {
            // Specify the item backgrounds to use during touch events. From the Android system's current theme
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            // Ripple background resource id, applied to every card in OnCreateViewHolder.
            mBackground = mTypedValue.ResourceId;
            _items = JsonConvert.DeserializeObject<List<Models.ParamFireExtinguisherHistory>>(items);
            // At first both fields refer to the same list. Filtering gives _items a new list, so
            // _originalData keeps every record.
            _originalData = _items;
            mResource = res;
            ctx = context;
            Filter = new FireHistoryFilter(this);
            // Requires context to be an Activity whose layout contains refreshLayout.
            swrl = (SwipeRefreshLayout)((Activity)context).FindViewById(Resource.Id.refreshLayout);
            this.recyclerView = recyclerView;
        }

        // Return the number of items in the data set
        public override int ItemCount
        {
            get
            {
                // Counts the shown list, so after a search only the matches are laid out.
                return _items.Count;
            }
        }

        // Replace the contents of a view (called by the layout manager):
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            DataViewHolder DataHolder = holder as DataViewHolder;

            DataHolder.DateCheck.Text = _items[position].DateCheck;
            DataHolder.UserCheck.Text = _items[position].UserCheck;
            DataHolder.ID.Text = _items[position].ID;
            DataHolder.Code.Text = _items[position].Code;

            // The handler reads ID and Code from the holder's text views at click time, so it
            // sends the record the holder shows when tapped.
            DataHolder.btnInfo.Click += delegate
            {
                try
                {
                    // The shared flag lets only the first tap start the detail screen. It stays
                    // set until the activity clears it in OnCreate or OnActivityResult.
                    if (!GlobalVariable.IntentIEventOnRecycleView)
                    {
                        GlobalVariable.IntentIEventOnRecycleView = true;
                        // Opened for a result with request code 102, which the activity matches to
                        // reload the list on return.
                        Intent intent = new Intent(ctx, typeof(SafetyFireExtinguisherDetail));
                        intent.PutExtra("id", DataHolder.ID.Text);
                        intent.PutExtra("tankCode", DataHolder.Code.Text);
                        ((AndroidX.AppCompat.App.AppCompatActivity)ctx).StartActivityForResult(intent, 102);
                    }
                }
                catch
                {
                    Toast.MakeText(ctx, "ไม่สามารถดึงข้อมุลได้ !!!", ToastLength.Short).Show();
                }
            };

        }

        // Create a new View for each item in the data set
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the view itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Safety_VehicleHistory_card_view, parent, false);

            itemView.SetBackgroundResource(mBackground);
            return new DataViewHolder(itemView);
        }
        /// <summary>
        /// Created in the constructor; the activity's search view calls InvokeFilter on it.
        /// </summary>
        public Filter Filter { get; private set; }

        //จัดการระบบ Search
        private class FireHistoryFilter : Filter
        {
            readonly SafetyFireExtinguisherHistoryRecyclerViewAdapter _adapter;

            public FireHistoryFilter(SafetyFireExtinguisherHistoryRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            /// <summary>
            /// Runs on a worker thread. Matches the constraint as a case-insensitive substring of
            /// Code, Place, TankType, TankSize or TankPosition, so "co2" matches a TankType of "CO2
            /// 5kg". A null field is compared as empty text.
            /// </summary>
            protected override Filter.FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new Filter.FilterResults();
                var FireList = new List<Models.ParamFireExtinguisherHistory>();

                // If no full list is held yet, the current list becomes the baseline for matching.
                if (_adapter._originalData == null)
                {
                    _adapter._originalData = _adapter._items;
                }

                // A null constraint returns the new FilterResults as they are, with Values and
                // Count unset.
                if (constraint == null)
                {
                    return returnObj;
                }

                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    try
                    {
                        // Both sides are lower-cased before Contains. For example, "ext" matches a
                        // Place of "Exterior"; an exception thrown while matching is swallowed.
                        FireList.AddRange(_adapter._originalData.Where(FireItems => (FireItems.Code ?? "").ToLower().Contains(constraint.ToString().ToLower())
                        || (FireItems.Place ?? "").ToLower().Contains(constraint.ToString().ToLower())
                        || (FireItems.TankType ?? "").ToLower().Contains(constraint.ToString().ToLower())
                        || (FireItems.TankSize ?? "").ToLower().Contains(constraint.ToString().ToLower())
                        || (FireItems.TankPosition ?? "").ToLower().Contains(constraint.ToString().ToLower())
                        ));
                    }
                    catch { }
                }

                // FilterResults crosses into Java, so each record is wrapped as a Java object;
                // PublishResults unwraps them with ToNetObject.
                returnObj.Values = FromArray(FireList.Select(r => r.ToJavaObject<Models.ParamFireExtinguisherHistory>()).ToArray());
                returnObj.Count = FireList.Count;

                // Releases the Java constraint wrapper once matching is done.
                constraint.Dispose();

                return returnObj;
            }

            /// <summary>
            /// Android calls this on the UI thread after PerformFiltering; it replaces the shown
            /// list with the matches and redraws every row.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, Filter.FilterResults results)
            {
                // The using block disposes the Java array once its records are copied into a .NET
                // list.
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<Models.ParamFireExtinguisherHistory>()).ToList();

                _adapter.NotifyDataSetChanged();

                // Dispose of the Java side bits
                constraint.Dispose();
                results.Dispose();

            }
        }
    }

    /// <summary>
    /// Holds the card's child views, looked up once per inflated card, so binding does not search
    /// the view tree again.
    /// </summary>
    public class DataViewHolder : RecyclerView.ViewHolder
    {
        public string mBoundString;
        public readonly View mView;

        public readonly TextView DateCheck;
        public readonly TextView UserCheck;
        public readonly TextView ID;
        public readonly TextView Code;
        public readonly ImageButton btnInfo;
        public readonly ImageButton btnDelete;

        public DataViewHolder(View view) : base(view)
        {
            mView = view;
            DateCheck = view.FindViewById<TextView>(Resource.Id.DateCheck);
            ID = view.FindViewById<TextView>(Resource.Id.ID);
            UserCheck = view.FindViewById<TextView>(Resource.Id.UserCheck);
            Code = view.FindViewById<TextView>(Resource.Id.Code);
            btnInfo = view.FindViewById<ImageButton>(Resource.Id.btnFireHistroy);
        }

    }
}
