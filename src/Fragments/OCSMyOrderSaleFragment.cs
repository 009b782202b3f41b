/*
 * Fetches the current user's OCS orders for one case from the server and shows them as a
 * clickable, filterable list. The case string goes from the constructor into the fragment's
 * Arguments and is read back in OnCreate. OnCreateView calls loadData, which posts the case with
 * the employee number, region and email. The reply is parsed on the UI thread into lstData and
 * jsonData, and SetUpRecyclerView hands the raw JSON to the nested adapter, which parses it again
 * into its own item list. Tapping a row opens the order detail screen for its request number, and
 * the adapter's SetFilter narrows the rows by a search text.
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
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Util;

namespace CyviMex.Fragments
{
    public class OCSMyOrderSaleFragment : Fragment
    {
        /// <summary>
        /// pageCode goes into every error report sent by SendErrorException. jsonData keeps the
        /// last raw reply so the adapter can be built from it.
        /// </summary>
        string jsonData, passVal, pageCode = "M208-5";
        /// <summary>
        /// Parsed copy of the last reply; getItemCount reads it, while the adapter keeps a separate
        /// list of its own.
        /// </summary>
        List<ModelOCSMyOrder> lstData;
        string jsonString;
        /// <summary>
        /// Replaced with a new instance on every successful load.
        /// </summary>
        public OCSMyOrderSaleRecyclerViewAdapter _adapter;
        LinearLayoutManager _LayoutManager;
        string Case;
        /// <summary>
        /// Shown when loadData starts, and hidden once the reply or a request setup failure has
        /// been handled.
        /// </summary>
        Helpers.newMyloading my_progressDialogMain = new newMyloading();
        RecyclerView my_recyclerView;
        /// <summary>
        /// Used when the system recreates the fragment; Case then comes only from the saved
        /// Arguments.
        /// </summary>
        public OCSMyOrderSaleFragment()
        {
        }

        /// <summary>
        /// Stores the case in the field and also in Arguments, so it survives the fragment being
        /// recreated through the parameterless constructor.
        /// </summary>
        public OCSMyOrderSaleFragment(String passCon)
        {
            Case = passCon;
            Arguments = new Bundle();
            Arguments.PutString("Case", passCon);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the saved argument. If Arguments is null or has no "Case" key, the value set
            // by the constructor is kept.
            Case = Arguments?.GetString("Case", Case) ?? Case;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout's root view must itself be a RecyclerView; with any other root, the
            // as-cast gives null and this method returns null.
            View view = inflater.Inflate(Resource.Layout.list_content, container, false) as RecyclerView;
            my_recyclerView = view as RecyclerView;
            // A new request is sent every time the view is created, including when the user comes
            // back to this fragment.
            loadData();
            return view;
        }

        /// <summary>
        /// Returns 0 until the first reply is parsed, then the number of orders in the last reply.
        /// </summary>
        public int getItemCount
        {
            get
            {
                if (lstData == null)
                {
                    return 0;
                }
                return lstData.Count;
            }
        }

        /// <summary>
        /// Posts EmployeeNo, Region and Email from the logged-in user's globals, plus the stored
        /// Case, and fills the list when the reply arrives.
        /// </summary>
        public void loadData()
        {
            try
            {
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);
                System.Net.WebClient _webClient = new System.Net.WebClient();
                Uri _serverURL = new Uri(GlobalVariable.ServicePath + "getOCSMyOrderSale.php");
                System.Collections.Specialized.NameValueCollection rls = new System.Collections.Specialized.NameValueCollection();
                rls.Add("EmployeeNo", GlobalVariable.UserEmployeeNo);
                rls.Add("Region", GlobalVariable.UserRegion);
                rls.Add("Email", GlobalVariable.UserEmail);
                rls.Add("Case", Case);

                // The request runs in the background, so this method returns before any reply; the
                // handler below does the rest.
                _webClient.UploadValuesAsync(_serverURL, rls);
                _webClient.UploadValuesCompleted += (o, e) =>
                {
                    // The callback runs off the UI thread; a fragment detached before the reply
                    // came back has no Activity, and the reply is dropped.
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws if the request failed or was cancelled. That lands
                            // in the catch and shows a toast instead of the list.
                            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);
                            // A JSON "null" reply gives a null list, and the Count check below
                            // then throws into the same catch.
                            lstData = JsonConvert.DeserializeObject<List<ModelOCSMyOrder>>(jsonData);
                            // Both branches build the adapter, so an empty reply replaces any
                            // earlier rows with an empty list.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(my_recyclerView);
                            }
                            else
                            {
                                SetUpRecyclerView(my_recyclerView);
                            }
                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Closes the dialog whether or not parsing succeeded.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception e)
            {
                // Covers failures while building the request itself, such as a malformed service
                // URL; these are reported to the error log rather than shown to the user.
                my_progressDialogMain.hideProgress();
                SendErrorException(e);

            }
        }

        /// <summary>
        /// Reports the exception with this screen's page code and the line number of its innermost
        /// frame; GetFileLineNumber gives 0 when no debug symbols are present. Any failure while
        /// reporting is swallowed, so error handling cannot crash the fragment.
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
        /// Builds a fresh adapter from the raw JSON in jsonData, not from lstData, so the adapter
        /// parses the reply again and owns a separate list.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // Activity must still be attached here; a null Activity throws, and the exception
                // is passed to SendErrorException.
                _adapter = new OCSMyOrderSaleRecyclerViewAdapter(recyclerView.Context, jsonData, Activity.Resources, recyclerView);
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(_adapter);

                //to refresh data when notify after adapter.
                OCSMyOrder.viewPager.Adapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Binds ModelOCSMyOrder rows to the content_OCSMyOrderSale layout. _items is the list on
        /// screen; _originalData is set on the first filter pass and stays the full list that later
        /// searches run against.
        /// </summary>
        public class OCSMyOrderSaleRecyclerViewAdapter : RecyclerView.Adapter
        {
            /// <summary>
            /// Resource id of the theme's selectableItemBackground, applied to each row for touch
            /// feedback.
            /// </summary>
            int mBackground;
            private List<ModelOCSMyOrder> _originalData;
            private List<ModelOCSMyOrder> _items;
            readonly TypedValue mTypedValue = new TypedValue();
            readonly Context mcontext;
            Android.Content.Res.Resources mResource;
            /// <summary>
            /// Kept so the click handler can map a tapped view back to its adapter position.
            /// </summary>
            RecyclerView recyclerView;

            /// <summary>
            /// Created once per adapter, so every search runs against the same snapshot of the
            /// original rows.
            /// </summary>
            public Filter Filter { get; private set; }

            public OCSMyOrderSaleRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;

                mcontext = context;

                // Parses its own list from the JSON string, independent of the fragment's lstData.
                _items = JsonConvert.DeserializeObject<List<ModelOCSMyOrder>>(items);
                mResource = res;
                Filter = new SetFilter(this);

                this.recyclerView = recyclerView;
            }

            public override int ItemCount => _items.Count;

            /// <summary>
            /// Uses the position as the id, so ids change when filtering reorders or removes rows.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Copies eight text fields of the item at this position into the TextViews cached by
            /// the holder.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var simpleHolder = holder as OCSMyOrderSaleListViewHolder;
                simpleHolder.txtStatusOCS.Text = _items[position].WorkStatusOCS;
                simpleHolder.txtPending.Text = _items[position].CountPending;
                simpleHolder.txtRequestNo.Text = _items[position].RequestNo;
                simpleHolder.txtAccountNo.Text = _items[position].AccountNo;
                simpleHolder.txtCustomerName.Text = _items[position].CustomerName;
                simpleHolder.txtPaidDate.Text = _items[position].PaidDate;
                simpleHolder.txtProvinceSource.Text = _items[position].ProvinceSource;
                simpleHolder.txtProvinceDestination.Text = _items[position].ProvinceDestination;

                // Removing the handler before adding it keeps exactly one handler on a recycled
                // row view. Without the removal, each rebind would add another, and one tap would
                // open several detail screens.
                holder.ItemView.Click -= Item_Click;
                holder.ItemView.Click += Item_Click;
            }

            /// <summary>
            /// The sender is the row view. Its current adapter position selects the item, so the
            /// right order opens even after rows were recycled or filtered.
            /// </summary>
            private void Item_Click(object sender, EventArgs e)
            {
                var position = recyclerView.GetChildAdapterPosition((View)sender);
                var itemViewHolder = recyclerView.FindViewHolderForAdapterPosition(position);

                var item = _items[position];
                // Opens the detail screen for this request number with request code 102. mcontext
                // must be an AppCompatActivity, or the cast below throws.
                Intent intent = new Intent(mcontext, typeof(OCSMyOrderDetail));
                intent.PutExtra("RequestNo", item.RequestNo);
                ((AppCompatActivity)mcontext).StartActivityForResult(intent, 102);
            }

            /// <summary>
            /// Every row uses the same layout; viewType is ignored.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.content_OCSMyOrderSale, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new OCSMyOrderSaleListViewHolder(itemView);
            }

            /// <summary>
            /// Looks up the eight TextViews once per row view, so binding does not repeat
            /// FindViewById.
            /// </summary>
            public class OCSMyOrderSaleListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView txtStatusOCS, txtPending, txtRequestNo, txtAccountNo, txtCustomerName,
                    txtProvinceSource, txtProvinceDestination, txtPaidDate;

                public OCSMyOrderSaleListViewHolder(View view)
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
            /// Searches the adapter's rows case-insensitively by request number, account number,
            /// customer name, source province and destination province.
            /// </summary>
            private class SetFilter : Filter
            {
                private readonly OCSMyOrderSaleRecyclerViewAdapter _adapter;

                public SetFilter(OCSMyOrderSaleRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// On the first call, snapshots _items into _originalData, so each later search
                /// starts from the full list rather than from the last filtered one.
                /// </summary>
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    FilterResults results = new FilterResults();
                    List<ModelOCSMyOrder> filterList = new List<ModelOCSMyOrder>();

                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no values, and PublishResults then
                    // keeps the current rows.
                    if (constraint == null)
                        return results;

                    // A null RequestNo, AccountNo or ProvinceSource throws inside the query, and
                    // the catch returns the empty results.
                    try
                    {
                        // Example: the search "AB" matches request number "XAB12", because the two
                        // are compared as "ab" and "xab12".
                        if (_adapter._originalData != null && _adapter._originalData.Any())
                        {
                            // The item fields and the search text are both lower-cased.
                            filterList.AddRange(_adapter._originalData.Where(ModelOCSMyOrder => ModelOCSMyOrder.RequestNo.ToLower().Contains(constraint.ToString().ToLower())
                                                                                 || ModelOCSMyOrder.AccountNo.ToLower().Contains(constraint.ToString().ToLower())
                                                                                 || (ModelOCSMyOrder.CustomerName != null ? ModelOCSMyOrder.CustomerName : "").ToLower().Contains(constraint.ToString().ToLower())
                                                                                 || (ModelOCSMyOrder.ProvinceDestination != null ? ModelOCSMyOrder.ProvinceDestination : "").ToLower().Contains(constraint.ToString().ToLower())
                                                                                 || ModelOCSMyOrder.ProvinceSource.ToLower().Contains(constraint.ToString().ToLower())));
                        }

                        // Matches are wrapped as Java objects because FilterResults carries Java
                        // values; Count is set to the same number.
                        results.Values = FromArray(filterList.Select(r => r.ToJavaObject()).ToArray());
                        results.Count = filterList.Count;

                        constraint.Dispose();

                        return results;

                    }
                    catch (Exception ex)
                    {

                        // Returns the results built so far, which hold no values when the query
                        // itself failed.
                        return results;
                    }
                }

                /// <summary>
                /// Converts the Java values back into ModelOCSMyOrder items and makes them the list
                /// on screen. With no values, the list is kept but still redrawn.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    try
                    {
                        if (results.Values != null)
                        {
                            // The using block disposes the Java array wrapper once its items have
                            // been copied out.
                            using (var values = results.Values)
                                _adapter._items = values.ToArray<Java.Lang.Object>()
                                                        .Select(r => r.ToNetObject<ModelOCSMyOrder>()).ToList();
                        }

                        // Redraws all rows, since the filtered list can differ in both length and
                        // content.
                        _adapter.NotifyDataSetChanged();

                        // Don't do this and see GREF counts rising
                        constraint.Dispose();
                        results.Dispose();

                    }
                    catch (Exception ex)
                    {
                        // Releases the Java handles on failure as well.
                        constraint.Dispose();
                        results.Dispose();
                    }
                }
            }
        }
    }
}
