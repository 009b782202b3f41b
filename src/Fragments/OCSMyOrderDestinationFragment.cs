/*
 * Lists the user's OCS orders in a RecyclerView and filters them through a search box held in
 * OCSMyOrder._searchView. The fragment posts employee number, region and Case to
 * getOCSMyOrderSale.php and keeps both the raw JSON and the parsed list. It builds an
 * OCSMyOrderDestinationRecyclerViewAdapter from that JSON. Search text changes go to the adapter's
 * SetFilter, which matches against a snapshot of the unfiltered rows and swaps the adapter's items
 * when it publishes results. The search handlers are attached in OnCreate and detached in
 * OnDestroy, and a view rebuilt after lstData is loaded reuses the data instead of loading it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;

using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.OS;
using Android.Widget;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using AndroidX.AppCompat.Widget;

namespace CyviMex.Fragments
{
    public class OCSMyOrderDestinationFragment : Fragment
    {
        /// <summary>
        /// Raw response body; the adapter parses its own list from this string.
        /// </summary>
        string jsonData;
        string passVal;

        /// <summary>
        /// Null until a response is parsed; OnCreateView uses it to choose between loading and
        /// reusing data.
        /// </summary>
        private List<ModelOCSMyOrder> lstData;
        private string jsonString;
        private AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Null until SetUpRecyclerView runs, so text typed before then is ignored through the ?.
        /// in SearchView_QueryTextChange.
        /// </summary>
        private OCSMyOrderDestinationRecyclerViewAdapter _adapter;
        private LinearLayoutManager _LayoutManager;
        string pageCode = "M208-6";
        /// <summary>
        /// Sent as the Case form field; saved in Arguments so it survives recreation.
        /// </summary>
        private string Case;

        newMyloading my_progressDialogMain = new newMyloading();

        public OCSMyOrderDestinationFragment()
        {
        }

        public OCSMyOrderDestinationFragment(string passCon, AndroidX.AppCompat.Widget.SearchView _searchViewPass)
        {
            Case = passCon;
            Arguments = new Bundle();
            // Only Case goes into Arguments, so after recreation it is the one constructor value
            // still available.
            Arguments.PutString("Case", passCon);
        }

        #region Override OnClick
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The same fallback as the position fields: a null bundle or a missing key keeps the
            // current value.
            Case = Arguments?.GetString("Case", Case) ?? Case;

            OCSMyOrder._searchView.Visibility = ViewStates.Visible;
            // The handlers are named methods, so they can be detached again in OnDestroy.
            OCSMyOrder._searchView.QueryTextChange -= SearchView_QueryTextChange;
            // Removing before adding keeps this instance down to a single subscription even if
            // OnCreate runs again.
            OCSMyOrder._searchView.QueryTextChange += SearchView_QueryTextChange;
            OCSMyOrder._searchView.QueryTextSubmit -= SearchView_QueryTextSubmit;
            OCSMyOrder._searchView.QueryTextSubmit += SearchView_QueryTextSubmit;

        }
        public override void OnDestroy()
        {
            OCSMyOrder._searchView.QueryTextChange -= SearchView_QueryTextChange;
            OCSMyOrder._searchView.QueryTextSubmit -= SearchView_QueryTextSubmit;
            base.OnDestroy();
        }
        /// <summary>
        /// Android's Filter runs PerformFiltering on a worker thread and PublishResults on the UI
        /// thread, so typing does not block the view.
        /// </summary>
        private void SearchView_QueryTextChange(object s, AndroidX.AppCompat.Widget.SearchView.QueryTextChangeEventArgs e) => _adapter?.Filter.InvokeFilter(e.NewText);
        /// <summary>
        /// Marking the submit as handled stops the SearchView's default action; filtering already
        /// happens on every text change.
        /// </summary>
        private void SearchView_QueryTextSubmit(object s, AndroidX.AppCompat.Widget.SearchView.QueryTextSubmitEventArgs e) => e.Handled = true;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            RecyclerView _recyclerView;
            View view = inflater.Inflate(Resource.Layout.recyclerview, container, false);
            // The inflated layout's root must itself be a RecyclerView for this cast to yield the
            // list.
            _recyclerView = view as RecyclerView;
            if (lstData == null)
            {
                loadData(_recyclerView);
            }
            else
            {
                // The data is already loaded, for example when the view is rebuilt from the back
                // stack, so a new adapter is built from jsonData without any network call.
                SetUpRecyclerView(_recyclerView);
            }
            return _recyclerView;
        }
        //load Data run Funtion
        private void loadData(RecyclerView recyclerView)
        {
            // Shows the overlay and posts the form without blocking; the completion handler parses
            // the rows on the UI thread and attaches the adapter.
            try
            {
                my_progressDialogMain.showProgress(this.Activity, "Loading Data...", false);
                WebClient webClient = new WebClient();

                Uri uri = new Uri(GlobalVariable.ServicePath + "getOCSMyOrderSale.php");
                // EmployeeNo and Region come from the signed-in user, and Case comes from the
                // constructor.
                NameValueCollection parameters = new NameValueCollection
                {
                    { "EmployeeNo" , GlobalVariable.UserEmployeeNo },
                    { "Region", GlobalVariable.UserRegion },
                    { "Case", Case }
                };
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // The handler moves to the UI thread because it changes the RecyclerView and
                    // the overlay; any failure in the block is caught with no message shown.
                    this.Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelOCSMyOrder>>(jsonData);
                            // An empty list attaches no adapter, but lstData is now non-null, so a
                            // later OnCreateView calls SetUpRecyclerView with the empty JSON.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Runs after both success and failure, inside the UI-thread block.
                        my_progressDialogMain.hideProgress();
                    });
                   

                };
            }
            catch (Exception ex)
            {

                // Error Logs
                SendErrorException(ex);
            }
        }

        private void SendErrorException(Exception ex)
        {
            // Reports the file line number of the exception's top stack frame and swallows any
            // failure in the reporting itself.
            try
            {
                var st = new StackTrace(ex, true);
                var line = st.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {


            }
        }

        #region RecycleView
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // A new adapter is built on each call and replaces _adapter, so search always
                // filters the list currently shown.
                _adapter = new OCSMyOrderDestinationRecyclerViewAdapter(recyclerView.Context, jsonData, Activity.Resources);
                // A LinearLayoutManager with default settings lays the rows out in one vertical
                // list.
                AndroidX.RecyclerView.Widget.LinearLayoutManager linearLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(recyclerView.Context);
                recyclerView.SetLayoutManager(linearLayoutManager);
                recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                // Error Logs
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Holds the rows currently shown in _items; the first filter pass saves the full list in
        /// _originalData, and every later query matches against that saved list.
        /// </summary>
        public class OCSMyOrderDestinationRecyclerViewAdapter : RecyclerView.Adapter
        {
            /// <summary>
            /// Resource id of the theme's selectableItemBackground, set on each row so that taps
            /// show feedback.
            /// </summary>
            private int mBackground;
            private readonly TypedValue mTypedValue = new TypedValue();
            private List<ModelOCSMyOrder> _originalData;
            private List<ModelOCSMyOrder> _items;
            private Resources mResource;
            private RecyclerView recyclerView;
            public Filter Filter { get; private set; }

            public OCSMyOrderDestinationRecyclerViewAdapter(Context context, string items, Resources res)
            {
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                // Parses its own copy of the rows from the JSON string, separate from the
                // fragment's lstData.
                _items = JsonConvert.DeserializeObject<List<ModelOCSMyOrder>>(items);
                mResource = res;
                Filter = new SetFilter(this);
                recyclerView = recyclerView;
            }

            public override int ItemCount => _items.Count;

            /// <summary>
            /// Uses the row position as the item id.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var simpleDataObjectHolder = holder as OCSMyOrderDestinationListViewHolder;

                // Copies eight text fields of the row at this position into the holder's views.
                simpleDataObjectHolder.txtStatusOCS.Text = _items[position].WorkStatusOCS;
                simpleDataObjectHolder.txtPending.Text = _items[position].CountPending;
                simpleDataObjectHolder.txtRequestNo.Text = _items[position].RequestNo;
                simpleDataObjectHolder.txtAccountNo.Text = _items[position].AccountNo;
                simpleDataObjectHolder.txtCustomerName.Text = _items[position].CustomerName;
                simpleDataObjectHolder.txtPaidDate.Text = _items[position].PaidDate;
                simpleDataObjectHolder.txtProvinceSource.Text = _items[position].ProvinceSource;
                simpleDataObjectHolder.txtProvinceDestination.Text = _items[position].ProvinceDestination;
            }

            // Create new views (invoked by the layout manager) 
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            { 
                // Inflates with attachToRoot false because the RecyclerView attaches each row
                // itself.
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.OCSMyOrderDestinationRowLayout, parent, false);
                view.SetBackgroundResource(mBackground);
                return new OCSMyOrderDestinationListViewHolder(view);
            }

            public class OCSMyOrderDestinationListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView txtStatusOCS;
                public readonly TextView txtPending;
                public readonly TextView txtRequestNo;
                public readonly TextView txtAccountNo;
                public readonly TextView txtCustomerName;
                public readonly TextView txtProvinceSource;
                public readonly TextView txtProvinceDestination;
                public readonly TextView txtPaidDate;
                /// <summary>
                /// Looks up each row's text views once, when the holder is created, so binding does
                /// no further lookups.
                /// </summary>
                public OCSMyOrderDestinationListViewHolder(View view) : base(view)
                {
                    mView = view;
                    txtStatusOCS = view.FindViewById<TextView>(Resource.Id.txtStatusOCS);
                    txtPending = view.FindViewById<TextView>(Resource.Id.txtPending);
                    txtRequestNo = view.FindViewById<TextView>(Resource.Id.txtRequestNo);
                    txtAccountNo = view.FindViewById<TextView>(Resource.Id.txtAccountNo);
                    txtCustomerName = view.FindViewById<TextView>(Resource.Id.txtCustomerName);
                    txtProvinceSource = view.FindViewById<TextView>(Resource.Id.ProvinceSource);
                    txtProvinceDestination = view.FindViewById<TextView>(Resource.Id.ProvinceDestination);
                    txtPaidDate = view.FindViewById<TextView>(Resource.Id.txtPaidDate);
                }
            }
            /// <summary>
            /// Moves rows across the Java boundary: PerformFiltering wraps matches with
            /// ToJavaObject, and PublishResults unwraps them with ToNetObject.
            /// </summary>
            class SetFilter : Filter
            {
                readonly OCSMyOrderDestinationRecyclerViewAdapter _adapter;

                public SetFilter(OCSMyOrderDestinationRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var results = new FilterResults();
                    List<ModelOCSMyOrder> backingData = new List<ModelOCSMyOrder>();

                    // Because PublishResults assigns a new list to _items, this snapshot keeps the
                    // full unfiltered rows for every later query.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no values and a count of 0.
                    if (constraint == null)
                        return results;
                    // Matching is a case-insensitive substring test on five fields; a null field
                    // is treated as empty. An empty constraint matches every row.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // For example, the query "Ab" matches a CustomerName of "cAbin", because
                        // both sides are lowercased before the Contains test.
                        backingData.AddRange(_adapter._originalData.Where(ModelOCSMyOrder =>
                            (ModelOCSMyOrder.RequestNo ?? string.Empty).ToLower().Contains(constraint.ToString().ToLower()) ||
                            (ModelOCSMyOrder.AccountNo ?? string.Empty).ToLower().Contains(constraint.ToString().ToLower()) ||
                            (ModelOCSMyOrder.CustomerName ?? string.Empty).ToLower().Contains(constraint.ToString().ToLower()) ||
                            (ModelOCSMyOrder.ProvinceDestination ?? string.Empty).ToLower().Contains(constraint.ToString().ToLower()) ||
                            (ModelOCSMyOrder.ProvinceSource ?? string.Empty).ToLower().Contains(constraint.ToString().ToLower())
                            ));

                    }

                    // Matches are packed into a Java object array so that FilterResults can carry
                    // them; Count mirrors the number of matches.
                    results.Values = Java.Lang.Object.FromArray(backingData.Select(r => r.ToJavaObject()).ToArray());
                    results.Count = backingData.Count;

                    // Disposed after use to release the managed handle on the Java constraint.
                    constraint.Dispose();

                    return results;
                }

                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    // The using block disposes the Java array after it is converted back to a new
                    // list of ModelOCSMyOrder.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelOCSMyOrder>()).ToList();

                    // Tells the RecyclerView to rebind the whole list, since rows can be added and
                    // removed at once.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();
                }
            }

        }

        #endregion RecycleView

        #endregion Override OnClick

    }
}
