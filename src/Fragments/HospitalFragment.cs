/*
 * Shows a list of hospitals near a given coordinate. The constructor copies the device latitude
 * and longitude into Arguments so that OnCreate can restore them when the system recreates the
 * fragment. OnCreateView inflates a RecyclerView and starts an asynchronous form POST to the
 * hospital service. When the reply arrives, its JSON is parsed on the UI thread, and a non-empty
 * list builds the nested adapter, which is also stored in the static PageHospital._adapter field.
 * The adapter binds each hospital to a row with dial, map-route and web-site buttons and offers a
 * text filter over several of its fields.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using static Android.Views.View;

namespace CyviMex.Fragments
{
    public class HospitalFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Parsed list from the latest reply. The item click listener indexes it by position. The
        /// adapter parses its own list from the same hospital_json, so both start in the same
        /// order.
        /// </summary>
        private List<HospitalItems> _myHospitalItem;
        /// <summary>
        /// Raw JSON of the latest reply, kept so SetUpRecyclerView can hand it to the adapter
        /// constructor, which deserializes it again.
        /// </summary>
        private string hospital_json;

        /// <summary>
        /// Sent as the lat and lng form fields, and later joined into the adapter's route start
        /// point.
        /// </summary>
        public double device_current_lat { get; set; }
        public double device_current_lng { get; set; }

        // Progress Dialog
        private newMyloading progressDialog = new newMyloading();

        /// <summary>
        /// Used by the system when it recreates the fragment; the coordinates then come only from
        /// Arguments in OnCreate.
        /// </summary>
        public HospitalFragment()
        {
        }

        /// <summary>
        /// Stores the coordinates both in the properties and in a fresh Arguments bundle, so they
        /// outlive recreation of the fragment.
        /// </summary>
        public HospitalFragment(double lat, double lng)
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
            // With null Arguments or a missing key, the current property value is kept; after the
            // parameterless constructor with no bundle, that value is 0.
            device_current_lat = Arguments?.GetDouble("device_current_lat", device_current_lat) ?? device_current_lat;
            device_current_lng = Arguments?.GetDouble("device_current_lng", device_current_lng) ?? device_current_lng;



        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container,
      Bundle savedInstanceState)
        {
            // The layout's root must be a RecyclerView, because the as cast yields null for any
            // other view type and that null is passed on to LoadData.
            var view = inflater.Inflate(Resource.Layout.fragment_hospital_listitem,
                          container, false) as RecyclerView;
            // Loading starts on each view creation, so every rebuild of the view sends a fresh
            // request.
            LoadData(view);
            return view;


        }
        /// <summary>
        /// Shows a non-cancelable progress dialog and posts lat and lng to getHospitalListItem.php
        /// under GlobalVariable.ServicePath. The completion handler does the rest on the UI thread:
        /// a parse failure or failed request shows one toast, an empty list shows another, and a
        /// non-empty list builds the adapter. Only exceptions thrown while starting the request
        /// reach the outer catch.
        /// </summary>
        private void LoadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(Activity,"Loading...",false);
                WebClient client = new WebClient();
                string urlService = "getHospitalListItem.php";
                // The file name is appended directly, so ServicePath must already end with a slash
                // for the URI to point at the script.
                var uri = new System.Uri((GlobalVariable.ServicePath) + urlService);
                var myparameters = new System.Collections.Specialized.NameValueCollection();
                myparameters.Add("lat",device_current_lat.ToString());
                myparameters.Add("lng", device_current_lng.ToString());
                client.UploadValuesAsync(uri, myparameters);
                // after successful method  
                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // Completion can arrive after the fragment is detached, when Activity is null
                    // and the reply is dropped.
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled;
                            // that lands in the catch below and shows the failure toast.
                            hospital_json = System.Text.Encoding.UTF8.GetString(e.Result);
                            // The body must be a JSON array of HospitalItems; a body of null
                            // deserializes to null, so Count throws and the catch handles it too.
                            _myHospitalItem = JsonConvert.DeserializeObject<List<HospitalItems>>(hospital_json);
                            if(_myHospitalItem.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                Toast.MakeText(Activity,"ไม่พบข้อมูล",ToastLength.Short).Show();
                            }
                           
                        }
                        catch (Exception)
                        {
                            Toast.MakeText(Activity,"ไม่สามารถดึงข้อมูลได้",ToastLength.Short).Show();
                        }
                        // Placed after the try and catch, so the dialog closes whether parsing
                        // succeeded, found nothing or failed.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                // Closes the dialog opened above when building or sending the request throws
                // before any reply can arrive.
                progressDialog.hideProgress();
                SendErrorException(ex);
            }
        }
        

        /// <summary>
        /// Builds the adapter from hospital_json, stores it in the static PageHospital._adapter
        /// field, sets its route start, then attaches a vertical LinearLayoutManager, the adapter
        /// and a click listener. Any exception is reported rather than thrown.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                PageHospital._adapter = new HospitalRecyclerViewAdapter(recyclerView.Context, hospital_json, Activity.Resources, recyclerView);
                // Route start as "lat,lng"; for example 13.75 and 100.5 become "13.75,100.5".
                PageHospital._adapter.saddr = device_current_lat + "," + device_current_lng;
                //add a layout manager
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));

                //add an adapter  
                recyclerView.SetAdapter(PageHospital._adapter);
                // The listener only acts when the clicked item's HospitalID is null or empty,
                // where it shows a toast; clicks on other items do nothing here.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                    if (_myHospitalItem[position].HospitalID == "" || _myHospitalItem[position].HospitalID == null)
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
        /// <summary>
        /// Takes the file line number of the exception's top stack frame and sends it, the
        /// exception and the page code "M303-2" through SendMobileDeviceErrorLog. Every exception
        /// raised while reporting is swallowed, so this never throws into its callers.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string pageName = "M303-2";
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageName, ex, line).Execute();

            }
            catch (Exception)
            {
            }
        }

        // use Adapter (Adapter เหมือน function -> Controll , ViewHolder -> parent view ของ list item )
        public class HospitalRecyclerViewAdapter : RecyclerView.Adapter
        {
            /// <summary>
            /// Resource id of the theme's selectableItemBackground, set on every row in
            /// OnCreateViewHolder so rows show touch feedback.
            /// </summary>
            int mBackground;
            private readonly TypedValue mTypedValue = new TypedValue();
            /// <summary>
            /// Created once in the constructor; running it with a text constraint replaces _items
            /// with the matching hospitals.
            /// </summary>
            public Filter Filter { get; private set; }

            /// <summary>
            /// Full list captured on the first filter run and null until then; each later filter
            /// searches this list rather than the already narrowed _items.
            /// </summary>
            private List<HospitalItems> _originalData;
            /// <summary>
            /// List currently shown; ItemCount, binding and the row click handlers all read it by
            /// position.
            /// </summary>
            private List<HospitalItems> _items;

            private Android.Content.Res.Resources mResource;

            private Context mcontext;
            private RecyclerView recyclerView;
            /// <summary>
            /// Route start set by the fragment right after construction and read when a map button
            /// is clicked.
            /// </summary>
            public string saddr;

            // constructor
            public HospitalRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {

                // Resolving with resolveRefs set to true makes mTypedValue.ResourceId hold the
                // final drawable id.
                context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<HospitalItems>>(items);
                mResource = res;
                mcontext = context;
                // The filter keeps a back reference to this adapter, so it can read and replace
                // both lists.
                Filter = new HospitalFilter(this);
                this.recyclerView = recyclerView;


            }

            public override int ItemCount
            {
                get { return _items.Count; }
            }

            public override long GetItemId(int position)
            {
                // Ids are just positions, so an id names a slot in the current list rather than a
                // particular hospital.
                return position;
            }

            /// <summary>
            /// Copies five text fields into the row and attaches dial, map and web-site click
            /// handlers. Each handler captures the position passed to this call. Any exception
            /// during binding is swallowed, so a failing row keeps whatever it showed before.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                try
                {

                    var holders = holder as HospitalListViewHolder;


                    holders.mTxtHospitalName.Text = _items[position].HospitalName;
                    holders.mTxtProvince.Text = _items[position].Province;
                    holders.mTxtPotential.Text = _items[position].Potential;
                    holders.mTxtHospitalAddress.Text = _items[position].HospitalAddress;
                    holders.mTxtRemark.Text = _items[position].Remark;


                    holders.mImgCallOut.Click += (s, e) =>
                    {
                        // ActionDial opens the dialer with the number filled in, for example
                        // ContactNo "123" gives "tel:123"; the user still has to place the call.
                        Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + _items[position].ContactNo);
                        Intent callIntent = new Intent(Intent.ActionDial, uri);
                        mcontext.StartActivity(callIntent);


                    };

                    holders.mImgGoogleMap.Click += (s, e) =>
                    {

                        // The route starts at the position the list was loaded around and ends at
                        // the hospital.
                        Android.Net.Uri gmmIntentUri = Android.Net.Uri.Parse("http://maps.google.com/maps?" +

                            "saddr="+ saddr +
                        "&daddr=" + _items[position].Latitude + "," + _items[position].Longitude);

                        // A ContactNo-free route URL such as
                        // ...maps?saddr=13.75,100.5&daddr=13.8,100.6 is opened with ActionView.
                        Intent mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
                        // The chooser lets the user pick which installed app handles the maps
                        // link.
                        mcontext.StartActivity(Intent.CreateChooser(mapIntent,"Launch Maps"));

                       


                    };

                    holders.mImgWebSite.Click += (s, e) =>
                        {
                            // An empty WebPage shows a toast instead of opening a browser.
                            if (_items[position].WebPage != "")
                            {

                                if (!_items[position].WebPage.ToString().StartsWith("http"))
                                {
                                    _items[position].WebPage = "http://" + _items[position].WebPage;
                                }
                                Android.Net.Uri uri = Android.Net.Uri.Parse(_items[position].WebPage.ToString());
                                Intent intent = new Intent(Intent.ActionView, uri);
                                mcontext.StartActivity(intent);

                            }
                            else
                            {
                                Toast.MakeText(mcontext, "ไม่มีข้อมูล web site", ToastLength.Short).Show();
                            }



                        };





                }
                catch (Exception)
                {
                }


            }

            private void MView_Click(object sender, EventArgs e)
            {


            }

            /// <summary>
            /// Inflates the fragment_hospital row layout without attaching it to the parent and
            /// gives it the selectable background resolved in the constructor.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View itemView = LayoutInflater.From(parent.Context).
                           Inflate(Resource.Layout.fragment_hospital, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new HospitalListViewHolder(itemView);

            }

            /// <summary>
            /// Android runs PerformFiltering on a worker thread and PublishResults on the UI
            /// thread. The matches travel between them as Java objects through the ToJavaObject and
            /// ToNetObject helpers.
            /// </summary>
            private class HospitalFilter : Filter
            {
                private readonly HospitalRecyclerViewAdapter _adapter;

                public HospitalFilter(HospitalRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var filteredResults = new List<HospitalItems>();

                    // The first run snapshots the unfiltered list before _items is ever replaced.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns an empty FilterResults, with Values left unset.
                    if (constraint == null) return returnObj;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Each field is lowercased, with null read as empty, and checked for the
                        // constraint text as given; for example "bang" matches the name "Bangkok
                        // Hospital" through "bangkok hospital".
                        filteredResults.AddRange(_adapter._originalData.Where(item => 
                                (item.HospitalName ?? "").ToLower().Contains(constraint.ToString()) ||
                                (item.Province ?? "").ToLower().Contains(constraint.ToString()) ||
                                (item.HospitalAddress ?? "").ToLower().Contains(constraint.ToString()) ||
                                (item.GovOwner ?? "").ToLower().Contains(constraint.ToString())
                        ));
                    }

                    // The matches are packed into a Java array so they can travel through
                    // FilterResults.Values; Count mirrors the list size.
                    returnObj.Values = FromArray(filteredResults.Select(r => r.ToJavaObject()).ToArray());
                    returnObj.Count = filteredResults.Count;

                    constraint.Dispose();

                    return returnObj;
                }

                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    // Converts the Java objects back into HospitalItems, replaces _items with
                    // them, and the using block then disposes the array wrapper.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<HospitalItems>()).ToList();

                    // A full refresh, since the new list can differ from the old one in any way.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    results.Dispose();
                }
            }

            /// <summary>
            /// Looks up the row's five text views and three image buttons once, so binding does not
            /// repeat FindViewById. Each id must exist in the fragment_hospital layout, or the
            /// field stays null.
            /// </summary>
            public class HospitalListViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;

                public readonly View mView;
                public readonly TextView mTxtHospitalName, mTxtProvince, mTxtPotential,mTxtHospitalAddress,
                   mTxtRemark;
                public readonly ImageView mImgCallOut,mImgGoogleMap,mImgWebSite;
                


                public HospitalListViewHolder(View view) : base(view)
                {
                    mView = view;
                    mTxtHospitalName = view.FindViewById<TextView>(Resource.Id.txt_HospitalName);
                    mTxtProvince = view.FindViewById<TextView>(Resource.Id.txt_Province);
                    mTxtPotential = view.FindViewById<TextView>(Resource.Id.txt_Potential);
                    mTxtHospitalAddress = view.FindViewById<TextView>(Resource.Id.txt_HospitalAddress);
                    mTxtRemark = view.FindViewById<TextView>(Resource.Id.txt_Remark);
                    mImgCallOut = view.FindViewById<ImageView>(Resource.Id.img_CallOut);
                    mImgGoogleMap = view.FindViewById<ImageView>(Resource.Id.img_GoogleMap);
                    mImgWebSite = view.FindViewById<ImageView>(Resource.Id.img_WebSite);
                   
                   
                }

            }




        }

    }


}
