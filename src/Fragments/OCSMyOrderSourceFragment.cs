/*
 * Shows the same kind of OCS order list as the sale tab, fetched from the same service endpoint
 * with the user's employee number, region and case but without an email. The case is kept in
 * Arguments so the fragment can be recreated, and creating the fragment hides the shared search
 * view on the OCSMyOrder screen. The first view creation requests data; later view creations reuse
 * the cached reply in jsonData and only rebuild the adapter. The nested adapter parses that JSON
 * into rows, and its SetFilter narrows them by a search text; rows here have no click handling.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Linq;
using CyviMex.Models;
using System.Collections.Generic;
using Android.OS;
using CyviMex.Helpers;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Util;

namespace CyviMex.Fragments
{
    public class OCSMyOrderSourceFragment : Fragment
    {
        /// <summary>
        /// pageCode goes into error reports. jsonData holds the raw reply, which is reused when the
        /// view is rebuilt.
        /// </summary>
        string jsonData, passVal, pageCode = "M208-4";
        /// <summary>
        /// Null until the first reply is parsed; OnCreateView uses this to decide between fetching
        /// and reusing the cached data.
        /// </summary>
        List<ModelOCSMyOrder> lstData;
        string jsonString;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        OCSMyOrderSourceRecyclerViewAdapter _adapter;
        LinearLayoutManager _LayoutManager;
        string Case;
        /// <summary>
        /// Shown while a request is pending and hidden once its reply has been handled.
        /// </summary>
        Helpers.newMyloading my_progressDialogMain = new newMyloading();
        public OCSMyOrderSourceFragment()
        {
        }

        /// <summary>
        /// Stores the case in the field and in Arguments, so the parameterless constructor path can
        /// restore it.
        /// </summary>
        public OCSMyOrderSourceFragment(String passCon, AndroidX.AppCompat.Widget.SearchView _searchViewPass)
        {
            Case = passCon;
            Arguments = new Bundle();
            Arguments.PutString("Case", passCon);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Falls back to the constructor's value when Arguments or the "Case" key is missing.
            Case = Arguments?.GetString("Case", Case) ?? Case;
            // Hides the search view held statically by OCSMyOrder each time this fragment is
            // created. OCSMyOrder._searchView must already be set, or this line throws.
            OCSMyOrder._searchView.Visibility = ViewStates.Gone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The inflated root must be a RecyclerView; with any other root, the as-cast gives
            // null.
            var view = inflater.Inflate(Resource.Layout.list_content, container, false) as RecyclerView;
            // Once a reply has been parsed, a recreated view rebuilds the adapter from jsonData
            // without sending a new request.
            if (lstData == null)
            {
                loadData(view);
            }
            else
            {
                SetUpRecyclerView(view);
            }
            return view;
        }

        /// <summary>
        /// Posts EmployeeNo, Region and Case to the same endpoint as the sale list, without Email,
        /// and binds the rows into the given view when a non-empty reply arrives.
        /// </summary>
        void loadData(RecyclerView recyclerView)
        {
            try
            {
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);
                System.Net.WebClient _webClient = new System.Net.WebClient();
                Uri _serverURL = new Uri(GlobalVariable.ServicePath + "getOCSMyOrderSale.php");
                System.Collections.Specialized.NameValueCollection rls = new System.Collections.Specialized.NameValueCollection();
                rls.Add("EmployeeNo", GlobalVariable.UserEmployeeNo);
                rls.Add("Region", GlobalVariable.UserRegion);
                rls.Add("Case", Case);

                // Returns at once; the handler below runs when the reply arrives.
                _webClient.UploadValuesAsync(_serverURL, rls);
                _webClient.UploadValuesCompleted += (o, e) =>
                {
                    // A fragment that was detached before the reply arrived has no Activity, and
                    // the reply is dropped.
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            // A failed request makes e.Result throw; the empty catch drops the
                            // error without any message.
                            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelOCSMyOrder>>(jsonData);
                            // An empty reply leaves the view without a new adapter, so it keeps
                            // showing whatever it showed before.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // Closes the dialog whether or not parsing succeeded.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception e)
            {
                // Reports failures that happen while the request is being built.
                SendErrorException(e);

            }
        }
        /// <summary>
        /// Sends the exception with this page's code and the line number of its innermost frame.
        /// Any failure while reporting is swallowed.
        /// </summary>
        void SendErrorException(Exception ex)
        {
            try
            {
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                SendMobileDeviceErrorLog _log = new SendMobileDeviceErrorLog(Activity, pageCode, ex, line);
                _log.Execute();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Builds a fresh adapter from the raw JSON, so each call parses the reply again, including
        /// the cached path in OnCreateView.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // Activity must be attached; a null Activity throws here, and the exception is
                // reported.
                _adapter = new OCSMyOrderSourceRecyclerViewAdapter(recyclerView.Context, jsonData, Activity.Resources);
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Binds orders to the same row layout as the sale list. _items is the list on screen;
        /// _originalData holds the full set after the first filter pass.
        /// </summary>
        public class OCSMyOrderSourceRecyclerViewAdapter : RecyclerView.Adapter
        {
            int mBackground;
            private List<ModelOCSMyOrder> _originalData;
            private List<ModelOCSMyOrder> _items;
            readonly TypedValue mTypedValue = new TypedValue();
            Android.Content.Res.Resources mResource;
            RecyclerView recyclerView;
            /// <summary>
            /// Created once per adapter, so every search filters the same snapshot.
            /// </summary>
            public Filter Filter { get; private set; }

            public OCSMyOrderSourceRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res)
            {
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;

                // Parses its own list from the JSON string, separate from the fragment's lstData.
                _items = JsonConvert.DeserializeObject<List<ModelOCSMyOrder>>(items);
                mResource = res;
                Filter = new SetFilter(this);

                recyclerView = recyclerView;
            }

            public override int ItemCount => _items.Count;

            /// <summary>
            /// Uses the position as the id, so ids shift when filtering removes rows.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Copies the eight text fields into the cached views. Unlike the sale list, no click
            /// handler is attached.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var simpleHolder = holder as OCSMyOrderSourceListViewHolder;
                simpleHolder.txtStatusOCS.Text = _items[position].WorkStatusOCS;
                simpleHolder.txtPending.Text = _items[position].CountPending;
                simpleHolder.txtRequestNo.Text = _items[position].RequestNo;
                simpleHolder.txtAccountNo.Text = _items[position].AccountNo;
                simpleHolder.txtCustomerName.Text = _items[position].CustomerName;
                simpleHolder.txtPaidDate.Text = _items[position].PaidDate;
                simpleHolder.txtProvinceSource.Text = _items[position].ProvinceSource;
                simpleHolder.txtProvinceDestination.Text = _items[position].ProvinceDestination;
            }

            /// <summary>
            /// Inflates content_OCSMyOrderSale for each row and gives it the theme's selectable
            /// background.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.content_OCSMyOrderSale, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new OCSMyOrderSourceListViewHolder(itemView);
            }

            /// <summary>
            /// Looks up the eight TextViews once per row view, so binding does not repeat
            /// FindViewById.
            /// </summary>
            public class OCSMyOrderSourceListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView txtStatusOCS, txtPending, txtRequestNo, txtAccountNo, txtCustomerName,
                    txtProvinceSource, txtProvinceDestination, txtPaidDate;

                public OCSMyOrderSourceListViewHolder(View view)
                   : base(view)
                {
                    mView = view;
                    txtStatusOCS = view.FindViewById<TextView>(Resource.Id.txtStatusOCS);
                    txtPending = view.FindViewById<TextView>(Resource.Id.txtPending);
                    txtRequestNo = view.FindViewById<TextView>(Resource.Id.txtRequestNo);
                    txtAccountNo = view.FindViewById<TextView>(Resource.Id.txtAccountNo);
                    txtCustomerName = view.FindViewById<TextView>(Resource.Id.txtCustomerName);
                    txtProvinceSource = view.FindViewById<TextView>(Resource.Id.txtProvinceSource);
                    txtProvinceDestination = view.FindViewById<TextView>(Resource.Id.txtProvinceDestination);
                    txtPaidDate = view.FindViewById<TextView>(Resource.Id.txtPaidDate);
                }
            }

            /// <summary>
            /// Matches rows by request number, account number, customer name and both provinces
            /// against the search text.
            /// </summary>
            private class SetFilter : Filter
            {
                private readonly OCSMyOrderSourceRecyclerViewAdapter _adapter;

                public SetFilter(OCSMyOrderSourceRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// Same search as the sale list; a null customer name or destination is treated as
                /// empty.
                /// </summary>
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    FilterResults results = new FilterResults();
                    List<ModelOCSMyOrder> filterList = new List<ModelOCSMyOrder>();

                    // The first call snapshots the shown rows, so later searches start from the
                    // full list.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no values.
                    if (constraint == null)
                        return results;

                    // No catch is present, so any exception thrown here reaches the filter
                    // thread.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Each field is lower-cased, while the constraint is used exactly as
                        // given. For example, "ab" matches request number "XAB12" through "xab12".
                        filterList.AddRange(_adapter._originalData.Where(ModelOCSMyOrder => ModelOCSMyOrder.RequestNo.ToLower().Contains(constraint.ToString())
                                                                                                                  || ModelOCSMyOrder.AccountNo.ToLower().Contains(constraint.ToString())
                                                                                                                  || (ModelOCSMyOrder.CustomerName ?? "").ToLower().Contains(constraint.ToString())
                                                                                                                  || (ModelOCSMyOrder.ProvinceDestination ?? "").ToLower().Contains(constraint.ToString())
                                                                                                                  || ModelOCSMyOrder.ProvinceSource.ToLower().Contains(constraint.ToString()) ));
                    }

                    // Matches are wrapped as Java objects for FilterResults, and Count is set to
                    // the same number.
                    results.Values = FromArray(filterList.Select(r => r.ToJavaObject()).ToArray());
                    results.Count = filterList.Count;

                    constraint.Dispose();

                    return results;
                }

                /// <summary>
                /// Replaces the shown rows with the filtered items and redraws the list.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {

                    // The using block disposes the Java array wrapper after its items have been
                    // copied out.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                                                .Select(r => r.ToNetObject<ModelOCSMyOrder>()).ToList();

                    // Redraws all rows, since both the length and the content of the list may have
                    // changed.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();
                }
            }
        }
    }
}
