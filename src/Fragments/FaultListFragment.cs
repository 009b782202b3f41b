/*
 * Shows fault items near the device, fetched from a server script that display_Mode selects. It
 * also defines the RecyclerView adapter, filter and view holder that FaultListByNodeFragment uses
 * as well. The constructor stores the coordinates and mode in Arguments, and OnCreate reads them
 * back. OnCreateView calls loadData, whose asynchronous reply is parsed on the UI thread and
 * passed to SetUpRecyclerView. The adapter keeps a full list and a shown list; its Filter replaces
 * the shown list, and the tap handler indexes that list through PageTUFault._adapter.
 */
using System;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using AndroidX.Fragment.App;
using System.Collections.Generic;
using System.Collections.Specialized;
using CyviMex.Models;
using Newtonsoft.Json;
using Android.Views.InputMethods;
using CyviMex.Helpers;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.RecyclerView.Widget;

namespace CyviMex.Fragments
{
    public class FaultListFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Parsed copy of the last response; the item click handler indexes the adapter's shown
        /// (possibly filtered) list instead.
        /// </summary>
        List<FaultItem> _myFaultItem;
        /// <summary>
        /// Raw JSON of the last reply. SetUpRecyclerView passes it to the adapter, which parses it
        /// again.
        /// </summary>
        string fault_json;
        public double device_current_lat
        {
            get;
            set;
        }
        public double device_current_lng
        {
            get;
            set;
        }
        //for check type of display fault list mode is customer or node
        public string display_Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Loading indicator shown when the request starts and hidden after the reply is handled or
        /// starting the request fails.
        /// </summary>
        newMyloading progressDialog = new newMyloading();

        public FaultListFragment()
        {
        }

        /// <summary>
        /// The values are also written to Arguments, which Android keeps across recreation. A
        /// recreated fragment is built through the parameterless constructor and would otherwise
        /// have default values.
        /// </summary>
        public FaultListFragment(double lat, double lng, string _mode)
        {
            this.device_current_lat = lat;
            this.device_current_lng = lng;
            this.display_Mode = _mode;
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);
            Arguments.PutString("display_Mode", _mode);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Each value is read from Arguments with the current property as fallback. When
            // Arguments is null, the null-conditional yields null and ?? keeps the property
            // unchanged.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
            display_Mode = Arguments?.GetString("display_Mode", display_Mode) ?? display_Mode;
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The layout root is cast to RecyclerView and the request starts before the view is
            // returned. Rows appear later, when the reply arrives.
            var view = inflater.Inflate(Resource.Layout.GenericRecyclerViewLayout, container, false) as AndroidX.RecyclerView.Widget.RecyclerView;
            loadData(view);
            return view;
        }


        void loadData(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(Activity, "Loading...",false);

                var client = new WebClient();
                string php = "";
                // Only "node" selects the by-node script. "cust", null and any other value use the
                // customer script.
                if (display_Mode == "cust")
                {
                    php = "getFaultListItem1.22.php";   // Display Mode by Customer
                }
                else if(display_Mode == "node")
                {
                    php = "getFaultListItemByNode1.22.php"; // Display Mode by Node
                }
                else
                {
                    php = "getFaultListItem1.22.php"; // Display Mode by Customer
                }
                var uri = new Uri(GlobalVariable.ServicePath + php);
                var parameters = new System.Collections.Specialized.NameValueCollection();
                // Sends the device coordinates and the logged-in employee number from
                // GlobalVariable as form fields.
                parameters.Add("lat", device_current_lat.ToString());
                parameters.Add("lng", device_current_lng.ToString());
                parameters.Add("emp", GlobalVariable.UserEmployeeNo);
                client.UploadValuesAsync(uri, parameters);
                // Completion handler. If the fragment has no Activity when it fires, Activity?.
                // skips the whole UI update.
                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
         
                            // e.Result throws when the upload failed, and a reply of JSON null
                            // yields a null list whose Count throws. Network errors, malformed
                            // JSON and null replies therefore all end in the catch's toast.
                            fault_json = System.Text.Encoding.UTF8.GetString(e.Result);
                            _myFaultItem = JsonConvert.DeserializeObject<List<FaultItem>>(fault_json);
                            // An empty array only shows a toast and leaves the list without an
                            // adapter.
                            if (_myFaultItem.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Placed after the try/catch so the indicator closes on success and on
                        // failure alike.
                        progressDialog.hideProgress();

                    });
                   
                };


            }
            catch (Exception ex)
            {
                // Only errors raised while building the URI or starting the upload reach here.
                // Errors in the callback are handled inside it.
                progressDialog.hideProgress();
                SendErrorException(ex);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                string err_code = "M205-2";
                // Line number of the exception's top stack frame, or 0 when no debug symbols are
                // present. Any failure while sending the log is swallowed.
                int line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                var errlog = new SendMobileDeviceErrorLog(this.Activity, err_code, ex, line);
                errlog.Execute();
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Adapter over a list of fault items parsed from JSON. It keeps two references:
        /// _originalData, the full list, and _items, the list currently shown, which ItemCount,
        /// binding and the click handlers read. Both start as the same list. Filtering assigns
        /// _items a new list, so _originalData keeps every item.
        /// </summary>
        public class FaultRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
        {
            int mBackground;
            List<FaultItem> _originalData;
            internal List<FaultItem> _items;
            readonly TypedValue mTypedValue = new TypedValue();
            Android.Content.Res.Resources mResource;
            Android.Content.Context mcontext;
            AndroidX.RecyclerView.Widget.RecyclerView recyclerView;
            public override int ItemCount
            {
                get { return _items.Count; }
            }
            public Android.Widget.Filter Filter { get; private set; }

            public FaultRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res, AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
                  
            {
                // Resolves the theme's selectable-item background once, so every row created later
                // gets the standard touch feedback.
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<FaultItem>>(items);
                _originalData = _items;
                mResource = res;
                mcontext = context;
                Filter = new FaultFilter(this);
                this.recyclerView = recyclerView;
            }


            /// <summary>
            /// Filter whose results pass through the Java side as Java objects. Items are converted
            /// with ToJavaObject when filtering and back with ToNetObject when publishing.
            /// </summary>
            private class FaultFilter : Android.Widget.Filter
            {
                private readonly FaultRecyclerViewAdapter _adapter;

                public FaultFilter(FaultRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var filteredResults = new List<FaultItem>();
                    // If the full list was never captured, the shown list is used as the base.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns an empty FilterResults at this point and leaves
                    // both lists untouched.
                    if (constraint == null)
                        return returnObj;

                    // Case-insensitive substring match on name, account number, phone and location
                    // code, with null fields treated as empty text. It runs over the full list
                    // each time, not over the previous result. Example: "ab" keeps an item named
                    // "Abby"; an empty constraint keeps every item, because every string contains
                    // "".
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        filteredResults.AddRange(_adapter._originalData
                            .Where(item =>
                               (item.CUSR_NAME ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (item.ACCOUNTNUM ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (item.CONTACT_TEL ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (item.LOCATION_CODE ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            ));
                    }
                    // Values and Count both describe the filtered list; PublishResults reads only
                    // Values.
                    returnObj.Values = Java.Lang.Object.FromArray(filteredResults.Select(r => r.ToJavaObject()).ToArray());
                    returnObj.Count = filteredResults.Count;
                    constraint.Dispose();

                    return returnObj;
                }

                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    // Replaces the shown list with a new list built from the published values,
                    // then redraws. _originalData is not touched, so a later, shorter constraint
                    // can bring items back.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<FaultItem>()).ToList();

                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();
                }
            }


            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rv_faultfragment, parent, false);

                // Applies the background resolved in the constructor to each new row.
                view.SetBackgroundResource(mBackground);
                return new FaultListViewHolder(view);
            }
  

            /// <summary>
            /// The id is the position itself, so after a filter change it refers to whatever item
            /// now sits there.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Binds from _items, the shown list, so a filtered adapter shows only matching rows.
            /// An exception is caught and ignored, and the row keeps whatever text was set on it
            /// before.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {

                    var itemholder = holder as FaultListViewHolder;
                    itemholder.mTxtViewFullName.Text = _items[position].CUSR_NAME;
                    itemholder.mTxtViewLocationCode.Text = _items[position].LOCATION_CODE;
                    itemholder.mTxtViewPackage.Text = _items[position].PACKAGE;
                    
                    itemholder.mTxtViewTel.Text = _items[position].CONTACT_TEL; ;
                    itemholder.mTxtViewSymptom.Text = _items[position].SYMPTOM_DETAIL;
                    

                    // The item's distance value is turned into display text by
                    // distanceMeterToKilometer.
                    itemholder.mTxtViewdistance.Text = mySyncFunctionClass.distanceMeterToKilometer(_items[position].distance);

                    // Only the name colour depends on IsFTTx: 0 gives ImpudentOrange2 and any
                    // other value gives OrangeRedTomato. Every other field is boldBlack in both
                    // branches.
                    if (_items[position].IsFTTx == 0)
                    {
                        itemholder.mTxtViewFullName.SetTextColor(mResource.GetColor(Resource.Color.ImpudentOrange2));
                        itemholder.mTxtViewLocationCode.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewPackage.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewTel.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewSymptom.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewdistance.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                    } else {
                        itemholder.mTxtViewFullName.SetTextColor(mResource.GetColor(Resource.Color.OrangeRedTomato));
                        itemholder.mTxtViewLocationCode.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewPackage.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewTel.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewSymptom.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));
                        itemholder.mTxtViewdistance.SetTextColor(mResource.GetColor(Resource.Color.boldBlack));

                    }

                }
                catch (Exception ex)
                {

                }

            }


            private void MView_Click(object sender, EventArgs e)
            {

            }



            /// <summary>
            /// Looks up the row's text views once per inflated view, so binding does not repeat
            /// FindViewById.
            /// </summary>
            public class FaultListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;
                public readonly View mView;
                public readonly TextView mTxtViewFullName;
                public readonly TextView mTxtViewLocationCode;
                public readonly TextView mTxtViewPackage;
                public readonly TextView mTxtViewTel;
                public readonly TextView mTxtViewdistance;
                public readonly TextView mTxtViewSymptom;
                public FaultListViewHolder(View view) : base(view)
                {
                    mView = view;
                    mTxtViewFullName = view.FindViewById<TextView>(Resource.Id.txtview_dashboad_fullname);
                    mTxtViewLocationCode = view.FindViewById<TextView>(Resource.Id.txtview_locationCode);
                    mTxtViewPackage = view.FindViewById<TextView>(Resource.Id.txtview_package);
                      mTxtViewSymptom = view.FindViewById<TextView>(Resource.Id.txtview_symptom);
                    mTxtViewTel = view.FindViewById<TextView>(Resource.Id.txtview_contactTel);
                    mTxtViewdistance = view.FindViewById<TextView>(Resource.Id.txtview_distance);
                   

                }

            }
        }

        private void SetUpRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                // Builds a new adapter from fault_json and keeps it on PageTUFault. The click
                // handler below reads the currently shown list from there.
                PageTUFault._adapter = new FaultRecyclerViewAdapter(recyclerView.Context, fault_json, this.Activity.Resources, recyclerView);


                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(PageTUFault._adapter);

                // A non-empty TicketNo opens CreateFaultDetailDialog through the Activity's
                // framework FragmentManager. A null or empty TicketNo only shows a toast.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                    // position comes from the adapter, which may be filtered, so the ticket is
                    // looked up in the adapter's shown list.
                    if (PageTUFault._adapter._items[position].TicketNo != "" && PageTUFault._adapter._items[position].TicketNo != null)
                    {
                        var fm = Activity.FragmentManager.BeginTransaction();
                        var Dialog = new DialogFragments.CreateFaultDetailDialog(PageTUFault._adapter._items[position].TicketNo);
                        Dialog.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.MyDialogTheme);
                        Dialog.Show(fm, "Fault Info");
                    }
                    else
                    {
                        Toast.MakeText(Activity, "ไม่พบข้อมูล TicketNo", ToastLength.Short).Show();
                    }
                });

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }



    }
}
