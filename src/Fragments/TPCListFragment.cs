/*
 * Fetches the team list for one province from a web service and shows it in a RecyclerView, one
 * card per team with a strip of member photos and names. The fragment posts the province, parses
 * the JSON reply on the UI thread, and hands the same JSON text to a nested adapter that parses
 * its own list. Tapping a card opens a detail screen with the team's code, work type, plate and
 * coordinates, falling back to the device position when a team has none. A nested Filter narrows
 * the shown items by team code, and setup or request errors go to a device error log.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Com.Github.Siyamed.Shapeimageview;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using Square.Picasso;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Location and province travel through the argument bundle so they survive the system
    /// recreating the fragment through the empty constructor.
    /// </summary>
    public class TPCListFragment : Fragment
    {
        public string province { set; get; }
        public double device_current_lat { set; get; }
        public double device_current_lng { set; get; }
        /// <summary>
        /// Parsed only to choose between showing the list and the no-data toast; the adapter parses
        /// its own separate list from the same JSON.
        /// </summary>
        List<ModelTPCTeam> _myTPCItem;
        /// <summary>
        /// Raw JSON from the last reply, reused by SetUpRecyclerView to build the adapter.
        /// </summary>
        private string tpc_json;
        /// <summary>
        /// One dialog instance is shown and hidden across every load.
        /// </summary>
        readonly newMyloading progressDialog = new newMyloading();
        /// <summary>
        /// Ensures the click listener is attached to the RecyclerView only once, on the first load
        /// that has data.
        /// </summary>
        bool isFirst = true;

        /// <summary>
        /// Used by the framework when it recreates the fragment; the values then come back from
        /// Arguments in OnCreate.
        /// </summary>
        public TPCListFragment()
        {
        }

        public TPCListFragment(double lat, double lng,string prv)
        {
            device_current_lat = lat;
            device_current_lng = lng;
            province = prv;
            // Writing the values into Arguments as well as the properties is what lets OnCreate
            // restore them after a rebuild.
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);
            Arguments.PutString("province", prv);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Each value is read with the current property as its default, so a missing key or
            // null Arguments keeps what is already set, e.g. 0.0 latitude after the empty
            // constructor with no bundle.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
            province = Arguments?.GetString("province", province) ?? province;
        }

        /// <summary>
        /// The inflated root is itself the RecyclerView; every new view starts a fresh request for
        /// the stored province.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var recyclerView = inflater.Inflate(Resource.Layout.recyclerview_list, container, false) as RecyclerView;
            loadData(recyclerView,province);
            return recyclerView;
        }

        /// <summary>
        /// Shows a non-cancelable progress dialog, posts the province, and finishes in the
        /// completion handler on the UI thread, where the dialog is hidden after both success and
        /// failure.
        /// </summary>
        public void loadData(RecyclerView recyclerView, string prov)
        {
            try
            {
                progressDialog.showProgress(Activity, "Loading...", false);
                WebClient webClient = new WebClient();

                string webServiceName = "getTPCTeam.php";
                System.Uri webServiceUri = new System.Uri(GlobalVariable.ServicePath + webServiceName);

                NameValueCollection nvc = new NameValueCollection();
                // UploadValuesAsync sends this as a form-encoded POST field named province.
                nvc.Add("province", prov);
                
                webClient.UploadValuesAsync(webServiceUri, nvc);
                // The completion event is not raised on the UI thread here, so all view and toast
                // work is marshalled through RunOnUiThread.
                webClient.UploadValuesCompleted += (o, e) =>
                {
                    // Activity is null once the fragment is detached; the reply is then dropped.
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled,
                            // which lands in the catch below and shows the failure toast.
                            tpc_json = Encoding.UTF8.GetString(e.Result);
                            _myTPCItem = JsonConvert.DeserializeObject<List<ModelTPCTeam>>(tpc_json);

                            // A JSON reply of null gives a null list, so Count throws and the
                            // failure toast appears; an empty array shows the no-data toast and
                            // leaves any earlier adapter in place.
                            if (_myTPCItem.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }

                        // Runs after either branch so the dialog does not stay up once a reply has
                        // been handled.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                // The completion handler will not run when starting the request failed, so the
                // dialog is hidden here instead.
                progressDialog.hideProgress();
                SendErrorException(ex);
            }
        }
        #region ==========  Function  ==========
        /// <summary>
        /// Builds a fresh adapter from tpc_json on each load and stores it in TPC._adapter, which
        /// the click handler reads at click time.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // The adapter parses tpc_json again on its own, so its list is a separate copy
                // from _myTPCItem; click positions index the adapter's shown (filtered) list.
                TPC._adapter = new TPCRecyclerViewAdapter(recyclerView.Context, tpc_json, Activity.Resources, recyclerView);
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(TPC._adapter);

                // Because the listener looks up TPC._adapter when tapped, the one attached on the
                // first load keeps working with adapters created by later loads.
                if (isFirst)
                {
                    recyclerView.SetItemClickListener((rv, position, view) => {
                        Intent intent = new Intent(Context, typeof(TPCFaultList));
                        // position comes from the RecyclerView, so it indexes _items, the possibly
                        // filtered list currently shown, not the full data.
                        intent.PutExtra("teamCode", TPC._adapter._items[position].TeamCode.ToString());
                        intent.PutExtra("workType", TPC._adapter._items[position].WorkType.ToString());
                        intent.PutExtra("LicensePlate", TPC._adapter._items[position].LicensePlate.ToString());
                        // A stored coordinate of exactly 0 counts as missing: a team with lat 0
                        // and a device at 13.75 sends "13.75". Values are formatted with the
                        // current culture.
                        intent.PutExtra("lat", TPC._adapter._items[position].lat == 0 ? device_current_lat.ToString() : TPC._adapter._items[position].lat.ToString());
                        intent.PutExtra("lng", TPC._adapter._items[position].lng == 0 ? device_current_lng.ToString() : TPC._adapter._items[position].lng.ToString());
                        StartActivity(intent);
                    });

                    isFirst = false;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        #endregion

        #region ==========  Class  ==========
        /// <summary>
        /// Keeps two list references: _originalData, the full parsed set that filtering searches,
        /// and _items, what is bound and counted. They start as the same list object and diverge
        /// once the filter publishes a new list.
        /// </summary>
        public class TPCRecyclerViewAdapter : RecyclerView.Adapter
        {
            private readonly TypedValue mTypedValue = new TypedValue();
            /// <summary>
            /// Resource id of the theme's selectable background, resolved once and applied to every
            /// new row so taps show feedback.
            /// </summary>
            int mBackground;
            private List<ModelTPCTeam> _originalData;
            internal List<ModelTPCTeam> _items;
            private Resources mResource;

            private Context mcontext;
            private RecyclerView recyclerView;
            public override int ItemCount => _items.Count;
            /// <summary>
            /// Running it through InvokeFilter filters on a worker thread, then publishes on the UI
            /// thread via PublishResults.
            /// </summary>
            public Filter Filter { get; private set; }

            /// <summary>
            /// Takes the JSON string rather than a list, so its items are separate objects from the
            /// fragment's _myTPCItem.
            /// </summary>
            public TPCRecyclerViewAdapter(Context context, string items, Resources res,RecyclerView recyclerView)
            {
                // Passing true resolves references through, so ResourceId holds the final drawable
                // id.
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<ModelTPCTeam>>(items);
                _originalData = _items;
                mResource = res;
                mcontext = context;
                Filter = new FaultFilter(this);
                this.recyclerView = recyclerView;

            }
            /// <summary>
            /// While both fields still refer to the same list, this clears it once through each
            /// reference; after filtering they differ and both are emptied. No change notification
            /// is raised here.
            /// </summary>
            public void ClearItem()
            {
                if (_originalData != null)
                {
                    _originalData.Clear();
                }
                if (_items != null)
                {
                    _items.Clear();
                }
            }
            /// <summary>
            /// Null or empty input is ignored and the current data kept; otherwise both references
            /// point at the new list, which drops any active filter.
            /// </summary>
            public void setNewItem(List<ModelTPCTeam> Newitems)
            {
                if (Newitems != null && Newitems.Count != 0)
                {
                    _items = Newitems;
                    _originalData = _items;
                }
            }
            /// <summary>
            /// Ids follow position, so after filtering the same team can get a different id.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

         

            
            /// <summary>
            /// Fills the fixed text fields, then rebuilds the member strip from scratch: each
            /// member becomes a vertical column with photo above name, wrapped in its own
            /// container. Any exception is caught and the row keeps whatever was set before it.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    var homeHolder = holder as FaultListViewHolder;

                    homeHolder.txtTeam.Text = _items[position].TeamCode;
                    homeHolder.txtLicensePlate.Text = _items[position].LicensePlate;
                    homeHolder.txtWorkType.Text = _items[position].WorkType;
                    // Shown with group separators and no decimals, e.g. 12345 becomes "12,345"
                    // under an English culture.
                    homeHolder.txtTotalRun.Text = _items[position].TotalRun.ToString("#,##0");
                    homeHolder.txtTotalClosed.Text = _items[position].TotalClosed.ToString("#,##0");
                    // Rows are recycled, so member views from a previous binding must be removed
                    // before adding the new ones.
                    homeHolder.memberLinearLayout.RemoveAllViewsInLayout();
                    if (_items[position].empMembers.Count > 0)
                    {
                        foreach (var mem in _items[position].empMembers)
                        {
                            #region ::: layout setting :::
                            LinearLayout parentLinearLayout = new LinearLayout(mcontext);
                            LinearLayout.LayoutParams paramsLinear = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                            paramsLinear.Gravity = GravityFlags.Top;
                            paramsLinear.Height = LinearLayout.LayoutParams.WrapContent;
                            paramsLinear.LeftMargin = 0;
                            paramsLinear.RightMargin = 0;
                            parentLinearLayout.LayoutParameters = paramsLinear;
                            parentLinearLayout.Elevation = 0f;
                            parentLinearLayout.SetBackgroundColor(Color.Transparent);

                            LinearLayout.LayoutParams paramsLinear2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                            LinearLayout linearLayout = new LinearLayout(mcontext);
                            paramsLinear2.Height = LinearLayout.LayoutParams.WrapContent;
                            paramsLinear2.Weight = -1;
                            paramsLinear2.SetMargins(0, 0, 0, 0);
                            paramsLinear2.Gravity = GravityFlags.Fill;
                            linearLayout.LayoutParameters = paramsLinear2;
                            linearLayout.SetPadding(5, 5, 5, 5);
                            linearLayout.Orientation = Orientation.Vertical;
                            //-----------TextView---------
                            LinearLayout.LayoutParams paramsText = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                            paramsText.TopMargin = 8;
                            TextView textView = new TextView(mcontext);
                            textView.LayoutParameters = paramsText;
                            textView.Text = mem.EmployeeName;
                            textView.SetTextColor(Color.White);
                            textView.TextAlignment = TextAlignment.TextStart;
                            textView.Gravity = GravityFlags.Left;
                            textView.LineHeight = 1;
                            textView.SetSingleLine(true);

                            textView.Ellipsize = TextUtils.TruncateAt.End;

                            var face = ResourcesCompat.GetFont(mcontext, Resource.Font.Roboto_Medium);
                            textView.SetTypeface(face, TypefaceStyle.Bold);
                            textView.SetTextSize(ComplexUnitType.Dip, 16.8f);
                            //---------ImageView------------
                            RoundedImageView profileImage = new RoundedImageView(mcontext);
                            // Image size is in raw pixels, 150 by 175, not dp.
                            LinearLayout.LayoutParams paramsImage = new LinearLayout.LayoutParams(150, 175);
                            paramsImage.TopMargin = 8;
                            paramsImage.Gravity = GravityFlags.CenterHorizontal;
                            paramsImage.LeftMargin = 10;
                            paramsImage.RightMargin = 10;
                            paramsImage.BottomMargin = 10;
                            paramsImage.TopMargin = 10;
                            profileImage.LayoutParameters = paramsImage;
                            profileImage.Radius = 6;
                            profileImage.BorderWidth = 4;
                            // ARGB colour string: white with partial alpha.
                            profileImage.SetBorderColor((int)Color.ParseColor("#BFffffff"));
                            profileImage.SetSquare(false);
                            profileImage.SetMinimumWidth(110);
                            profileImage.SetMinimumHeight(110);
                            profileImage.SetImageResource(Resource.Drawable.ic_no_profile);
                            profileImage.SetMaxWidth(125);
                            profileImage.SetMaxHeight(125);

                            // Picasso loads the photo asynchronously; the placeholder shows while
                            // loading and the same drawable stays if loading fails.
                            Android.Net.Uri uri_image = Android.Net.Uri.Parse(mem.picUrl);
                            Picasso.With(mcontext).Load(uri_image)
                                .Placeholder(Resource.Drawable.ic_no_profile)
                                .Error(Resource.Drawable.ic_no_profile)
                                .Into(profileImage);

                          
                            #endregion

                            // Add order sets the stacking: photo first, then the name beneath it
                            // in the vertical column.
                            linearLayout.AddView(profileImage);
                            linearLayout.AddView(textView);
                            parentLinearLayout.AddView(linearLayout);
                            homeHolder.memberLinearLayout.AddView(parentLinearLayout);
                        }

                    }
                   
                }
                catch (Exception) { }

            }
            void MView_Click(object sender, EventArgs e)
            {

            }
            /// <summary>
            /// Each new row gets the list_tpc layout plus the selectable background resolved in the
            /// constructor.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_tpc, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new FaultListViewHolder(itemView);
            }

            /// <summary>
            /// Case-insensitive substring filter on TeamCode; results cross to Java as wrapped
            /// objects and are unwrapped back into ModelTPCTeam in PublishResults.
            /// </summary>
            class FaultFilter : Filter
            {
                private readonly TPCRecyclerViewAdapter _adapter;
                public FaultFilter(TPCRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// Always searches _originalData, so narrowing from "AB" back to "A" widens the
                /// results again. Example: "ab" matches "XAB1" and "ab2"; a null TeamCode counts as
                /// empty, and an empty constraint matches every team.
                /// </summary>
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var filtered = new List<ModelTPCTeam>();

                    // Restores the full-set reference from the shown items if it is null.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no Values and a zero count.
                    if (constraint == null)
                        return returnObj;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Compare constraint to all names lower cased. 
                        // It they are contained they are added to results.
                        filtered.AddRange(_adapter._originalData.Where(
                            filItem => (filItem.TeamCode ?? "")
                                        .ToLower().Contains(constraint.ToString().ToLower())));
                    }

                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(filtered.Select(r => r.ToJavaObject()).ToArray());
                    // Count matches the number of wrapped objects placed in Values.
                    returnObj.Count = filtered.Count;

                    // Releases the constraint's Java peer once the search is done.
                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// Replaces _items with a new list built from the published objects while
                /// _originalData keeps the full set, then redraws the rows.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    // The using block disposes the Java value wrapper once the items have been
                    // unwrapped into a .NET list.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelTPCTeam>()).ToList();


                    // Full refresh, since the filtered list can differ from the old one in length
                    // and order.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();
                }
            }
            /// <summary>
            /// Looks up the row's child views once per holder so binding does not search the view
            /// tree each time.
            /// </summary>
            public class FaultListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView txtTeam;
                public readonly TextView txtWorkType;
                public readonly TextView txtLicensePlate;
                public readonly Button txtTotalRun;
                public readonly Button txtTotalClosed;
                public readonly LinearLayout memberLinearLayout;
               


                public FaultListViewHolder(View view) : base(view)
                {
                    mView = view;
                    txtTeam = view.FindViewById<TextView>(Resource.Id.txtTeam);
                    txtWorkType = view.FindViewById<TextView>(Resource.Id.txtWorkType);
                    txtLicensePlate = view.FindViewById<TextView>(Resource.Id.txtLicensePlate);
                    txtTotalRun = view.FindViewById<Button>(Resource.Id.txtTotalRun);
                    txtTotalClosed = view.FindViewById<Button>(Resource.Id.txtTotalClosed);
                    memberLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.memberLayout);
                    // Starts the member strip empty, dropping any children the layout file placed
                    // there.
                    memberLinearLayout.RemoveAllViewsInLayout();
                }
            }
        }
        #endregion

        /// <summary>
        /// Reports an exception to the device error log with a page code and the throw-site line;
        /// any failure while reporting is swallowed so this never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string page_error = "M802";
                var trace = new StackTrace(ex, true);
                // Frame 0 is the method that threw; the line number is 0 when no debug symbols are
                // available.
                int line_error = trace.GetFrame(0).GetFileLineNumber();
                // Execute's return value is discarded; nothing here waits on or checks the result.
                _ = new SendMobileDeviceErrorLog(Activity, page_error, ex, line_error).Execute();
            }
            catch (Exception) { }
        }
    }
}
