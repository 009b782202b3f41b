/*
 * Loads a list of subscribable channels from a web service and shows each one as a card with an
 * on/off switch and a "more" button. The fragment posts the user's region and employee number,
 * parses the JSON reply, and passes the raw JSON to a nested RecyclerView adapter, which parses it
 * again and binds the rows. Flipping a switch posts an on/off request for that channel to a second
 * endpoint, and "more" opens a detail dialog. A nested Filter swaps the adapter's item list for
 * text matches. Errors during loading or setup are reported through SendErrorException.
 */
namespace CyviMex.Fragments
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Net;
    using Android.App;
    using Android.OS;
    using Android.Runtime;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Provider;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.App;
    using AndroidX.Core.Content.Resources;
    using AndroidX.RecyclerView.Widget;
    using Helpers;
    using Models;
    using Newtonsoft.Json;
    using Android.Content;
    using AndroidX.Fragment.App;
    using AndroidX.SwipeRefreshLayout.Widget;
    using AndroidX.ViewPager.Widget;
    using Google.Android.Material.Tabs;
    using Activity = Android.App.Activity;
    public class SubscribeSystemFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Sent with every error report so logs can be traced to this screen.
        /// </summary>
        private string pageCode = "M304-3";
        public string SubscribeType = "";
        /// <summary>
        /// One loading dialog is shared: loadData shows it before the request, and the completion
        /// callback hides it on both success and parse failure.
        /// </summary>
        newMyloading my_progressDialogMain = new newMyloading();
        public SwipeRefreshLayout refreshLayout;
        SubscribeToolRecyclerViewAdapter _adapter;
        LinearLayoutManager _LayoutManager;

        public ViewPager My_viewPager;
        public TabLayout Mytabs;
        RecyclerView my_recyclerView;
        /// <summary>
        /// The raw response is kept because SetUpRecyclerView hands the JSON string, not lstData,
        /// to the adapter; lstData is only used here for the empty check.
        /// </summary>
        string jsonData;
        List<ModelSubscribe> lstData;

        /// <summary>
        /// Android recreates fragments through the public parameterless constructor, so
        /// SubscribeType then comes only from the Arguments bundle read in OnCreate.
        /// </summary>
        public SubscribeSystemFragment()
        {
        }

        public SubscribeSystemFragment(string subType)
        {
            SubscribeType = subType;
            // Putting the value in Arguments lets it survive fragment recreation, unlike the plain
            // field.
            Arguments = new Bundle();
            Arguments.PutString("SubscribeType", subType);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Arguments is null when the parameterless constructor was used without a bundle, so
            // the current field value is kept. A missing key also falls back to it through the
            // GetString default.
            SubscribeType = Arguments?.GetString("SubscribeType", SubscribeType) ?? SubscribeType;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
                // The layout's root must be a RecyclerView; "as" yields null for any other root,
                // and the calls that follow would then throw.
                my_recyclerView = inflater.Inflate(Resource.Layout.ChannelStandardListFragment, container, false) as RecyclerView;
                My_viewPager = my_recyclerView.FindViewById<ViewPager>(Resource.Id.viewpager);

                // A request is issued every time the view is created, and loadData uses Activity,
                // so the fragment must already be attached here.
                loadData();
                return my_recyclerView;
        }
        public void loadData()
        {
            try
            {
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);

                WebClient webClient = new WebClient();

                string url = "getsysSubscribeItems.php";
                if (SubscribeType == "Application")
                {
                    url = "getsysSubscribeItems.php";
                }

                // The endpoint name is appended directly to ServicePath, so ServicePath must end
                // with its own path separator.
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + url);
                var pramaeter = new NameValueCollection();

                // Both values go as form fields; UploadValuesAsync without a method argument sends
                // them as an HTTP POST body.
                pramaeter.Add("RegionID", GlobalVariable.UserRegion.ToString());
                pramaeter.Add("emp", GlobalVariable.UserEmployeeNo.ToString());

                webClient.UploadValuesAsync(uri, pramaeter);

                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // The reply can arrive after the fragment is detached: Activity?. skips the UI
                    // post in that case, and the check inside catches a detach between posting and
                    // running.
                    Activity?.RunOnUiThread(() =>
                    {
                        if (Activity == null) return;
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled, so
                            // network errors end in the catch below, which hides the dialog and
                            // shows a toast.
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            // The body must be a JSON array; a literal null yields a null list,
                            // and the Count check then throws into the same catch.
                            lstData = JsonConvert.DeserializeObject<List<ModelSubscribe>>(jsonData);
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(my_recyclerView);
                            }
                            else
                            {
                                // An empty list still gets a fresh adapter, so any previous rows
                                // are replaced by an empty list before the toast appears.
                                SetUpRecyclerView(my_recyclerView);
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }

                            my_progressDialogMain.hideProgress();
                        }
                        catch (Exception ex)
                        {
                            my_progressDialogMain.hideProgress();
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }

                    });
                };
            }
            catch (Exception ex)
            {
                // Only the synchronous setup can land here, such as building the URI or starting
                // the request; errors inside the completion callback are handled there.
                SendErrorException(ex);
            }
        }

        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // A new adapter and layout manager are created on every load, and the adapter
                // parses jsonData on its own.
                _adapter = new SubscribeToolRecyclerViewAdapter(Activity, jsonData, Resources, recyclerView);
                _LayoutManager = new LinearLayoutManager(Activity);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);

                // Rows get an empty click handler, so a tap on the row itself does nothing; the
                // switch and the "more" button have their own handlers.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                // Frame 0 is the method where the exception was thrown; GetFileLineNumber returns
                // 0 when no debug info is available. If the trace has no frames, the null frame
                // throws, and the catch below swallows it.
                int iLine = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, iLine).Execute();
            }
            catch (Exception)
            {
                //no error no call
            }
        }

        /// <summary>
        /// Holds the rows for one list: _items is what is displayed, and _originalData keeps the
        /// full list once filtering has started.
        /// </summary>
        public class SubscribeToolRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
        {
            /// <summary>
            /// Counts _items, which the filter replaces, so the count always matches the filtered
            /// view.
            /// </summary>
            public override int ItemCount { get { return _items.Count; } }

            int mBackground;
            List<ModelSubscribe> _originalData;
            List<ModelSubscribe> _items;

            private readonly TypedValue mTypedValue = new TypedValue();
            Android.Content.Res.Resources mResource;
            private readonly Activity mcontext;

            newMyloading my_progressDialogMainUpload = new newMyloading();
            public Filter Filter { get; private set; }

            RecyclerView recyclerView;
            int countSubscribe = 0;

            public SubscribeToolRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {
                // Resolves the theme's selectable-item background so mBackground holds that
                // drawable's resource id.
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                // A JSON null gives a null list, and the Count call then throws; SetUpRecyclerView
                // catches this.
                _items = JsonConvert.DeserializeObject<List<ModelSubscribe>>(items);

                countSubscribe = _items.Count(x => x.IsSubscribe == 1);

                mResource = res;
                mcontext = context;
                Filter = new SubscribeToolFilter(this);
                this.recyclerView = recyclerView;
            }

            /// <summary>
            /// Ids are plain positions, so they are not stable once filtering reorders or drops
            /// rows.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewHolder = holder as SubscribeToolViewHolder;
                // Recycled holders still carry handlers from an earlier row. Removing them before
                // Checked is set keeps the assignments below from posting on/off requests or
                // stacking duplicate dialogs.
                if (viewHolder.checkedHandler != null) viewHolder.mImStar.CheckedChange -= viewHolder.checkedHandler;
                if (viewHolder.moreHandler != null) viewHolder.btnMore.Click -= viewHolder.moreHandler;

                viewHolder.mTxtSubscribeTitleEN.Text = _items[position].channelName.ToString();
                viewHolder.mTxtSystemDescription.Text = _items[position].SystemDescription.ToString();
                // The subscription flag is written into the view with id txt_channelID.
                viewHolder.mTxtIsFavorite.Text = _items[position].IsSubscribe.ToString();

                // A locked channel (lockApp 1) shows the lock icon and a switch forced on and
                // disabled, so the user cannot unsubscribe.
                if (_items[position].lockApp == 1)
                {
                    viewHolder.mLock.Visibility = ViewStates.Visible;
                    viewHolder.mImStar.Enabled = false;
                    viewHolder.mImStar.Checked = true;
                }
                else
                {
                    viewHolder.mLock.Visibility = ViewStates.Gone;
                    viewHolder.mImStar.Enabled = true;
                    // Both flags must be 1 to show the switch on; for example, IsSubscribe 1 with
                    // IsFlag 0 binds as off.
                    if (_items[position].IsSubscribe == 1 && _items[position].IsFlag == 1)
                    {
                        viewHolder.mImStar.Checked = true;
                    }
                    else
                    {
                        viewHolder.mImStar.Checked = false;
                    }

                }


                Typeface fontStar = ResourcesCompat.GetFont(mcontext, Resource.Font.fa_solid_900);



                // The handler captures this bind's position and reads _items at that index when
                // the switch is flipped. Model values are not updated here, so a later rebind
                // resets the switch from IsSubscribe and IsFlag.
                viewHolder.checkedHandler = (s, e) =>
                {
                    string subcribe;
                    string statusSubscribe;
                    if (e.IsChecked)
                    {
                        subcribe = "on";
                        statusSubscribe = "Subscribe!";
                    }
                    else
                    {
                        subcribe = "off";
                        statusSubscribe = "UnSubscribe!";
                    }

                    try
                    {
                        WebClient webClient = new WebClient();

                        Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "setSubscribeTool.php");
                        var pramaeter = new NameValueCollection();

                        pramaeter.Add("EmployeeNo", GlobalVariable.UserEmployeeNo.ToString());
                        pramaeter.Add("ChannelID", _items[position].channelID.ToString());
                        pramaeter.Add("check", subcribe);

                        // Sends EmployeeNo, ChannelID and check as form fields, with check set to
                        // "on" or "off" from the new switch state.
                        webClient.UploadValuesAsync(uri, "POST", pramaeter);

                        webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e2) =>
                        {
                            mcontext.RunOnUiThread(() =>
                            {

                                try
                                {
                                    string result = Encoding.UTF8.GetString(e2.Result);
                                    // The server must answer with a body of exactly 200. Any other
                                    // body shows an alert whose message ends in 1, while an
                                    // exception, including a failed request read through
                                    // e2.Result, shows the same alert ending in 2.
                                    if (result != "200")
                                    {
                                        var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                        alert.SetTitle("แจ้งเตือน");
                                        alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่" + 1);
                                        alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                        {
                                        });
                                        Dialog dialog = alert.Create();
                                        dialog.Show();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                    alert.SetTitle("แจ้งเตือน");
                                    alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่" + 2);
                                    alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                    {
                                    });
                                    Dialog dialog = alert.Create();
                                    dialog.Show();
                                }
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                    }
                    // The toast appears as soon as the request is started, before any reply, so it
                    // reports the switch change, not server success.
                    Toast.MakeText(mcontext, statusSubscribe, ToastLength.Short).Show();

                };
                viewHolder.mImStar.CheckedChange += viewHolder.checkedHandler;




                // Each click builds a new title-less dialog filled from the row at the captured
                // position.
                viewHolder.moreHandler = (s, e) =>
                {
                    Android.App.Dialog dialog = new Android.App.Dialog(mcontext);
                    dialog.RequestWindowFeature((int)Android.Views.WindowFeatures.NoTitle);
                    dialog.SetContentView(Resource.Layout.DialogMoreChannelLayout);
                    // The transparent window background lets the layout's own shape and margins
                    // show.
                    dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                    TextView my_txtChannelName = dialog.FindViewById(Resource.Id.txt_channelName) as TextView;
                    TextView my_txtSystemDescription = dialog.FindViewById(Resource.Id.txt_ChannelDescription) as TextView;
                    TextView my_txtChannelOwner = dialog.FindViewById(Resource.Id.txt_ChannelOwner) as TextView;
                    Button my_btnClosed = dialog.FindViewById(Resource.Id.btnClose) as Button;


                    my_txtChannelName.Text = _items[position].channelName.ToString();
                    my_txtSystemDescription.Text = _items[position].SystemDescription.ToString();
                    // ToString on a null channelOwner, channelName or SystemDescription throws
                    // inside the click handler.
                    my_txtChannelOwner.Text = _items[position].channelOwner.ToString();

                    my_btnClosed.Click += (s2, e2) =>
                    {
                        dialog.Cancel();
                    };

                    dialog.Show();
                };
                viewHolder.btnMore.Click += viewHolder.moreHandler;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Inflates one card per holder; the holder looks up its child views once, and
                // OnBindViewHolder reuses them.
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SubscribeToolCardView, parent, false);

                SubscribeToolViewHolder vh = new SubscribeToolViewHolder(itemView);
                return vh;
            }

            public class SubscribeToolViewHolder : RecyclerView.ViewHolder
            {
                public string mBoundString;

                public readonly View mView;
                public readonly TextView mTxtSystemDescription;
                public readonly TextView mTxtSubscribeTitleEN;
                public readonly Android.Widget.Switch mImStar;
                public readonly TextView mTxtIsFavorite;
                public readonly RelativeLayout itemMain;
                public readonly ImageView mLock;
                public readonly TextView btnMore;
                public EventHandler<CompoundButton.CheckedChangeEventArgs> checkedHandler;
                public EventHandler moreHandler;

                /// <summary>
                /// Every lookup returns null if the card layout lacks that id, and binding would
                /// then throw on that field.
                /// </summary>
                public SubscribeToolViewHolder(View view) : base(view)
                {
                    mView = view;
                    mTxtSystemDescription = view.FindViewById<TextView>(Resource.Id.txt_description);
                    mTxtSubscribeTitleEN = view.FindViewById<TextView>(Resource.Id.txt_subscribeTitleEN);
                    mImStar = view.FindViewById<Android.Widget.Switch>(Resource.Id.mSwitch);
                    mLock = view.FindViewById<ImageView>(Resource.Id.imgLock);
                    btnMore = view.FindViewById<TextView>(Resource.Id.btnMore);
                    mTxtIsFavorite = view.FindViewById<TextView>(Resource.Id.txt_channelID);
                    itemMain = view.FindViewById<RelativeLayout>(Resource.Id.itemMain);
                }

            }

            /// <summary>
            /// Filters rows by case-insensitive substring match on SystemDescription or
            /// channelName.
            /// </summary>
            private class SubscribeToolFilter : Filter
            {
                private readonly SubscribeToolRecyclerViewAdapter _adapter;

                public SubscribeToolFilter(SubscribeToolRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                protected override Filter.FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new Filter.FilterResults();
                    var filteredResults = new List<ModelSubscribe>();

                    // The first run snapshots the full list, and later runs filter from that
                    // snapshot, so queries do not narrow the list cumulatively.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no values or count set.
                    if (constraint == null) return returnObj;

                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Compare constraint to all names lowercased. 
                        // It they are contained they are added to results.
                        filteredResults.AddRange(
                            _adapter._originalData.Where(
                                ModelSubscribe => ModelSubscribe.SystemDescription.ToLower().Contains(constraint.ToString().ToLower())
                                || ModelSubscribe.channelName.ToLower().Contains(constraint.ToString().ToLower())));
                    }

                    // Nasty piece of .NET to Java wrapping, be careful with this!
                    returnObj.Values = FromArray(filteredResults.Select(r => r.ToJavaObject()).ToArray());

                    // Count mirrors the number of matches; for example, "hr" against "HR Portal"
                    // and "Payroll" gives 1.
                    returnObj.Count = filteredResults.Count;

                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// Android calls this on the UI thread, so replacing _items and notifying the
                /// adapter is allowed here.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, Filter.FilterResults results)
                {
                    // The Java values are converted back into ModelSubscribe objects and become
                    // the new displayed list; _originalData is left intact.
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ModelSubscribe>()).ToList();

                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    // The results are disposed only after their values have been copied out, since
                    // the list no longer needs the Java objects.
                    results.Dispose();
                }
            }

        }
    }
}
