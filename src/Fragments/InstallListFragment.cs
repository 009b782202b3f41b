/*
 * Loads installation jobs for the current employee near the device's coordinates and lists them in
 * a RecyclerView that supports text search. The fragment keeps the coordinates in its Arguments so
 * they survive recreation, posts them to a web service, and on a status "200" reply builds
 * InstallRecyclerViewAdapter from the raw JSON. The adapter is stored on PageInstallation so other
 * code can reach it; it holds the full list and a shown list that its Filter replaces with
 * matches. Tapping a row opens PageInstallDetail for that job's RequestNo, passing the coordinates
 * along. Rows are coloured by job state: done, or open and split by the IsFTTx flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using CyviMex.DialogFragments;
using CyviMex.Helpers;
using CyviMex.Models;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Hosts the installation list; the coordinates it receives choose which jobs the service
    /// returns and are passed to the detail screen.
    /// </summary>
    public class InstallListFragment : Fragment
    {
        private List<InstallItem> _myInstallItem;
        /// <summary>
        /// Device latitude sent with the request and passed to the detail screen; OnCreate restores
        /// it from Arguments.
        /// </summary>
        public double device_current_lat { get; set; }
        public double device_current_lng { get; set; }
        /// <summary>
        /// Raw service reply, kept so the adapter can parse it itself.
        /// </summary>
        private string install_json;
        private string pageCode = "M104-201";
        newMyloading progressDialog = new newMyloading();

        /// <summary>
        /// Parameterless constructor; when Android uses it to recreate the fragment, the saved
        /// Arguments let OnCreate restore the coordinates.
        /// </summary>
        public InstallListFragment()
        {
        }

        /// <summary>
        /// Writes the coordinates to both the properties and Arguments, because fields are lost
        /// when the fragment is recreated but Arguments are kept.
        /// </summary>
        public InstallListFragment(double lat, double lng)
        {
            device_current_lat = lat;
            device_current_lng = lng;
            Arguments = new Bundle();
            Arguments.PutDouble("device_current_lat", lat);
            Arguments.PutDouble("device_current_lng", lng);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With no Arguments the field keeps its value; with Arguments but no key, the current
            // value is the default, e.g. a recreated fragment with a saved lat of 13.7 gets 13.7
            // back.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;
        }

        /// <summary>
        /// If inflating or starting the load throws, the base implementation's view is returned
        /// instead.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                var view = inflater.Inflate(Resource.Layout.installationlist_fragment, container, false) as RecyclerView;

                loadData(view);


                return view;
            }
            catch
            {
                return base.OnCreateView(inflater, container, savedInstanceState);
            }
        }

        /// <summary>
        /// Posts the coordinates, employee number and device id, and fills the list from the reply
        /// callback.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(Activity, "Loading...", false);
                var client = new WebClient();

                var uri = new System.Uri(GlobalVariable.ServicePath + "getInstallListItem.php");
                var parameters = new System.Collections.Specialized.NameValueCollection();

                // Coordinates are sent as double.ToString() in the current culture.
                parameters.Add("lat", device_current_lat.ToString());
                parameters.Add("lng", device_current_lng.ToString());
                parameters.Add("emp", GlobalVariable.UserEmployeeNo);
                parameters.Add("uuid", CrossDeviceInfo.Current.Id);

                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += (o, e) =>
                {
                    // If the fragment has no activity when the reply arrives, the whole callback
                    // is skipped.
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed; that case and bad
                            // JSON go to the catch below, which shows a toast.
                            install_json = Encoding.UTF8.GetString(e.Result);
                            _myInstallItem = JsonConvert.DeserializeObject<List<InstallItem>>(install_json);

                            // An empty array shows a toast; otherwise element 0's StatusCode
                            // decides between filling the list and showing its StatusDetail in a
                            // dialog.
                            if (_myInstallItem.Count != 0)
                            {
                                if (_myInstallItem[0].StatusCode == "200")
                                {

                                    SetUpRecyclerView(recyclerView);
                                }
                                else
                                {


                                    // Any failure while building or showing the status dialog is
                                    // ignored.
                                    try
                                    {
                                        var dialog = new Android.App.AlertDialog.Builder(Context).Create();
                                        dialog.SetMessage(_myInstallItem[0].StatusDetail);
                                        dialog.SetButton("ตกลง", (c, ev) =>
                                        {

                                        });
                                        dialog.Show();
                                    }
                                    catch { }

                                }
                            }
                            else
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();

                        }
                        catch (Exception ex)
                        {
                            progressDialog.hideProgress();
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        progressDialog.hideProgress();
                    });
                };
                progressDialog.hideProgress();
            }
            catch (Exception ex)
            {
                progressDialog.hideProgress();
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Builds the adapter, stores it on PageInstallation so other code can use the same
        /// instance, and sets the layout and item click listener.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                PageInstallation._adapter = new InstallRecyclerViewAdapter(recyclerView.Context, install_json, Activity.Resources, recyclerView);
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                recyclerView.SetAdapter(PageInstallation._adapter);
                // The click position indexes the adapter's shown (filtered) _items.
                recyclerView.SetItemClickListener(delegate (RecyclerView rv, int position, View view)
                {
                    // The detail screen gets the tapped job's RequestNo and the coordinates as
                    // strings.
                    Intent intent = new Intent(view.Context, typeof(PageInstallDetail));
                    intent.PutExtra("RequestNo", PageInstallation._adapter._items[position].RequestNo);
                    intent.PutExtra("device_current_lat", device_current_lat.ToString());
                    intent.PutExtra("device_current_lng", device_current_lng.ToString());
                    StartActivity(intent);
                });


            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }



        }

        /// <summary>
        /// Logs with "-" as the request number, using the top stack frame's line number; reporting
        /// errors are swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var RequestNo = "-";
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, RequestNo, ex, line).Execute();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Binds installation jobs to rows and supports searching through its Filter.
    /// </summary>
    public class InstallRecyclerViewAdapter : RecyclerView.Adapter
    {
        int mBackground;
        /// <summary>
        /// _originalData is the full parsed list and _items the shown one; both point to the same
        /// list until a filter publishes matches.
        /// </summary>
        private List<InstallItem> _originalData;
        internal List<InstallItem> _items;

        Android.Content.Res.Resources mResource;
        Context mcontext;
        RecyclerView recyclerView;
        /// <summary>
        /// Running this filter replaces _items with the matching subset and refreshes the list.
        /// </summary>
        public Android.Widget.Filter Filter { get; private set; }
        readonly TypedValue mTypedValue = new TypedValue();
        public InstallRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
        {

            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;

            _items = JsonConvert.DeserializeObject<List<InstallItem>>(items);
            _originalData = _items;
            mResource = res;
            mcontext = context;
            Filter = new InstallFilter(this);
            this.recyclerView = recyclerView;


        }

        /// <summary>
        /// Android runs PerformFiltering on a worker thread and PublishResults on the UI thread, so
        /// matches cross as Java objects in FilterResults.
        /// </summary>
        private class InstallFilter : Android.Widget.Filter
        {
            private readonly InstallRecyclerViewAdapter _adapter;

            public InstallFilter(InstallRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var filteredList = new List<InstallItem>();

                // Makes sure the full list is set before matching, so filtering always searches
                // every job rather than the previous matches.
                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;

                // A null constraint returns empty results without matching anything.
                if (constraint == null) return returnObj;


                // Fields and constraint are lowered. Null fields count as empty.
                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Compare constraint to all names lowercased. 
                    // It they are contained they are added to results.
                    filteredList.AddRange(
                        _adapter._originalData.Where(
                            item =>
                            ((item.CustName ?? "").ToLower().Contains(constraint.ToString().ToLower()))
                            ||
                            ((item.RequestNo ?? "").ToLower().Contains(constraint.ToString().ToLower()))
                            ||
                            ((item.Dummy ?? "").ToLower().Contains(constraint.ToString().ToLower()))
                            ||
                            ((item.TeamCode ?? "").ToLower().Contains(constraint.ToString().ToLower()))
                            ||
                            ((item.DSLAM ?? "").ToLower().Contains(constraint.ToString().ToLower()))
                            ));
                }
                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(filteredList.Select(r => r.ToJavaObject()).ToArray());
                // Count is the number of matches, e.g. constraint "tm1" against TeamCodes "TM1"
                // and "TM2" gives 1, since both sides are lowercased.
                returnObj.Count = filteredList.Count;

                constraint.Dispose();

                return returnObj;
            }

            /// <summary>
            /// Converts the Java values back to InstallItem and makes them the shown list;
            /// _originalData is left unchanged, so clearing the text later searches all jobs again.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<InstallItem>()).ToList();

                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint.Dispose();
                results.Dispose();
            }
        }

        /// <summary>
        /// Counts the shown (filtered) list, not the full one.
        /// </summary>
        public override int ItemCount => _items.Count;

        /// <summary>
        /// The id is the position, so ids change when filtering reorders or shortens the list.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        // Replace the contents of a view (invoked by the layout manager)
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Any exception while binding is swallowed, leaving that row as it was.
            try
            {
                var viewHolder = holder as InstallListViewHolder;
                viewHolder.mTxtViewFullName.Text = _items[position].CustName;
                viewHolder.mTxtViewLocationCode.Text = _items[position].DSLAM;
                viewHolder.mTxtViewPackage.Text = _items[position].Package;
                viewHolder.mTxtViewTel.Text = _items[position].CustTelNo;
                viewHolder.mTxtViewAppointDate.Text = _items[position].CustAppointDate;
                viewHolder.mTxtViewAppointTime.Text = _items[position].CustAppointTime;
                viewHolder.mTxtViewDummy.Text = _items[position].Dummy;
                viewHolder.mTxtViewteam.Text = _items[position].TeamCode;
                viewHolder.mTxtViewSubPaid.Text = _items[position].SubPaid;

                // Distance is formatted by a helper that takes the item's distance value.
                viewHolder.mTxtViewdistance.Text = mySyncFunctionClass.distanceMeterToKilometer(_items[position].distance);

                // A null or empty EndTime means an open job, coloured listFTTH when IsFTTx is 0
                // and listFTTX otherwise; any other EndTime uses listDone, e.g. EndTime "" and
                // IsFTTx 1 gives listFTTX.
                if (_items[position].EndTime == "" || _items[position].EndTime == null)
                {
                    if (_items[position].IsFTTx == 0)
                    {
                        viewHolder.mTxtViewFullName.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewLocationCode.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewPackage.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewTel.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewAppointDate.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewAppointTime.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewdistance.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewteam.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewSubPaid.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                        viewHolder.mTxtViewDummy.SetTextColor(mResource.GetColor(Resource.Color.listFTTH));
                    }
                    else
                    {
                        viewHolder.mTxtViewFullName.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewLocationCode.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewPackage.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewTel.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewAppointDate.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewAppointTime.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewdistance.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewteam.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewSubPaid.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                        viewHolder.mTxtViewDummy.SetTextColor(mResource.GetColor(Resource.Color.listFTTX));
                    }
                }
                else
                {
                    viewHolder.mTxtViewFullName.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewLocationCode.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewPackage.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewTel.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewAppointDate.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewAppointTime.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewdistance.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewSubPaid.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewDummy.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                    viewHolder.mTxtViewteam.SetTextColor(mResource.GetColor(Resource.Color.listDone));
                }

            }
            catch { }
        }

        /// <summary>
        /// Inflates one row and applies the selectable background resolved in the constructor.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.installlistviewholder, parent, false);

            itemView.SetBackgroundResource(mBackground);
            return new InstallListViewHolder(itemView);

        }
    }

    /// <summary>
    /// Caches the row's text views so OnBindViewHolder fills them without searching the layout.
    /// </summary>
    public class InstallListViewHolder : RecyclerView.ViewHolder
    {
        public string mBoundString;
        public readonly View mView;
        public readonly TextView mTxtViewFullName, mTxtViewLocationCode, mTxtViewPackage, mTxtViewTel,
                                 mTxtViewdistance, mTxtViewteam, mTxtViewSubPaid, mTxtViewAppointDate, mTxtViewAppointTime, mTxtViewDummy;

        public InstallListViewHolder(View view) : base(view)
        {
            mView = view;
            mTxtViewFullName = view.FindViewById<TextView>(Resource.Id.txtViewFullName);
            mTxtViewLocationCode = view.FindViewById<TextView>(Resource.Id.txtViewLocationCode);
            mTxtViewDummy = view.FindViewById<TextView>(Resource.Id.txtViewDummy);
            mTxtViewPackage = view.FindViewById<TextView>(Resource.Id.txtViewPackage);
            mTxtViewAppointDate = view.FindViewById<TextView>(Resource.Id.txtViewAppointDate);
            mTxtViewAppointTime = view.FindViewById<TextView>(Resource.Id.txtViewAppointTime);
            mTxtViewTel = view.FindViewById<TextView>(Resource.Id.txtViewTel);
            mTxtViewdistance = view.FindViewById<TextView>(Resource.Id.txtViewdistance);
            mTxtViewteam = view.FindViewById<TextView>(Resource.Id.txtViewteam);
            mTxtViewSubPaid = view.FindViewById<TextView>(Resource.Id.txtViewSubPaid);
        }

    }
}
