/*
 * Shows a filtered list of asset records for one term and round year, plus a count summary, both
 * fetched from a web service. On creation the activity opens a filter dialog. Its selection event
 * stores the criteria in fields and in GlobalVariable. loadData and loadAssetSummary then post the
 * same form values to two endpoints and fill the RecyclerView and summary labels on the UI thread.
 * The nested adapter parses the JSON again into rows and narrows them with the toolbar search
 * text. Its row buttons open other activities for request code 102, whose result reloads both
 * requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using Xamarin.Essentials;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    /// <summary>
    /// Screen for filtering assets. The current query lives in the string fields below and is
    /// reused by every reload, so a swipe refresh or a return from a child screen repeats the last
    /// chosen filter.
    /// </summary>
    [Activity(Label = "กรองข้อมูลทรัพย์สิน")]
    public class AVSFilter : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Assigned only in OnCreateOptionsMenu. The loadData completion handler writes the
        /// remembered search text back into it after each successful load.
        /// </summary>
        AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Swipe-to-refresh container. Its spinner is cleared by Work_RunWorkerCompleted, not by
        /// the data requests themselves.
        /// </summary>
        public SwipeRefreshLayout refreshLayout;
        RecyclerView _recyclerView;
        /// <summary>
        /// Replaced with a new instance by every SetUpRecyclerView call. It stays null until the
        /// first response arrives, which is why the text-change handler uses a null-conditional
        /// call.
        /// </summary>
        AVSFilterRecyclerViewAdapter _adapter;
        LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Parsed copy of the latest response, used only to decide between the rows path and the
        /// "no data" alert. The adapter parses jsonData on its own.
        /// </summary>
        private List<ModelTagAll> lstData;
        /// <summary>
        /// Last summary response, whose string fields go straight into the four summary labels.
        /// </summary>
        private CyviMex.Models.AVSFilterSum AssetSum;

        /// <summary>
        /// Raw JSON of the latest list response. It is kept in a field so SetUpRecyclerView can
        /// pass it to the adapter constructor.
        /// </summary>
        string jsonData;

        /// <summary>
        /// Summary labels filled by loadAssetSummary. They show dashes when the summary cannot be
        /// read.
        /// </summary>
        TextView sumAll;
        TextView sumFound;
        TextView sumNotFound;
        TextView sumNull;
        /// <summary>
        /// Container of the summary labels. It is hidden in OnCreate and shown by the first summary
        /// response, success or failure.
        /// </summary>
        LinearLayout lineSum;


        /// <summary>
        /// Filter criteria copied from the dialog's event args and posted unchanged as form fields.
        /// They stay null until the dialog first raises itemSelect.
        /// </summary>
        string rdoSearchFn, edtSearchFn, chkSearch1Fn, chkSearch2Fn, chkSearch3Fn;
        string chkSearchType1Fn, chkSearchType2Fn;
        /// <summary>
        /// Read from the "TermsNo" intent extra, with an empty string when the extra is absent.
        /// Sent as the "round" form field and forwarded to child screens.
        /// </summary>
        string TermsNo;
        /// <summary>
        /// Read from the "RoundYear" intent extra, with an empty string when absent. Sent as the
        /// "year" form field.
        /// </summary>
        string RoundYear;

        /// <summary>
        /// Last text typed into the search view. It is reapplied after each reload so a new adapter
        /// shows the same narrowed list.
        /// </summary>
        string NewTextSearch = "";
        /// <summary>
        /// Page code attached to every error report sent by SendErrorException.
        /// </summary>
        string pageCode = "M201-4";

        /// <summary>
        /// Shared progress dialog from getInstance. Shown by loadData; hidden by SetUpRecyclerView
        /// and again at the end of the load callback.
        /// </summary>
        private newMyloading my_progressDialogMain = newMyloading.getInstance();

        /// <summary>
        /// Sets up the toolbar, swipe refresh and summary views, then opens the filter dialog. No
        /// data is requested until the dialog reports a selection.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {

                // Xamarin.Essentials needs the activity and saved state before any of its APIs are
                // used from this screen.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();


                SetContentView(Resource.Layout.AVSFilter);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_back_white);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // The null-coalescing fallback keeps the form fields and child intents from
                // receiving null term or year values.
                TermsNo = Intent.GetStringExtra("TermsNo") ?? string.Empty;
                RoundYear = Intent.GetStringExtra("RoundYear") ?? string.Empty;

                // Get our RecyclerView layout:
                _recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recyclerView);


                refreshLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.refreshLayout);

                refreshLayout.SetColorSchemeColors(Color.Red, Color.Green, Color.Blue, Color.Yellow);
                // A pull gesture reruns both requests with the current criteria through
                // RefreshLayout_Refresh.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                sumAll = FindViewById<TextView>(Resource.Id.sumAll);
                sumFound = FindViewById<TextView>(Resource.Id.sumFound);
                sumNotFound = FindViewById<TextView>(Resource.Id.sumNotFound);
                sumNull = FindViewById<TextView>(Resource.Id.sumNull);
                lineSum = FindViewById<LinearLayout>(Resource.Id.lineSum);
                // Hidden so the summary row stays out of view until loadAssetSummary has an
                // answer.
                lineSum.Visibility = ViewStates.Gone;

                // The dialog is not cancelable, so the user must pick criteria. Its itemSelect
                // event calls DialogSearchSetValue, which performs the first load.
                DialogAVSFilter fragment = new DialogAVSFilter(TermsNo, RoundYear);
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                fragment.itemSelect += DialogSearchSetValue;
                fragment.Cancelable = false;
                fragment.Show(transaction, "dialog fragment");
            }
            catch (Exception ext) { SendErrorException(ext); }
        }
        /// <summary>
        /// Inflates the top menu and wires the search action view so that typing narrows the
        /// adapter's current rows locally, without a new request.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.topmenu, menu);

                _searchView = menu.FindItem(Resource.Id.action_search).ActionView.JavaCast<AndroidX.AppCompat.Widget.SearchView>();
                // Shows a Done key on the soft keyboard instead of a search key.
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;

                var manager = (SearchManager)GetSystemService(SearchService);
                // Links the search view to this activity's searchable configuration from the
                // SearchManager.
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));

                // Each keystroke filters the adapter and remembers the text. Before the first load
                // the adapter is null, so only the text is saved and applied once rows arrive.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                    NewTextSearch = e.NewText;
                };

                // Marking the submit as handled stops the SearchView from its default submit
                // behaviour. Filtering already happens on every text change.
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    e.Handled = true;
                };



            }
            catch (Exception ext)
            {
                SendErrorException(ext);
            }
            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// Repeats both requests with the stored criteria. It is called after a child screen
        /// returns with request code 102.
        /// </summary>
        private void reloadData()
        {
            loadData(_recyclerView);
            loadAssetSummary();
        }
        /// <summary>
        /// Hides the soft keyboard for whichever view has focus. It does nothing when no view is
        /// focused.
        /// </summary>
        private void DismissKeyboard()
        {
            try
            {
                View view = CurrentFocus;
                if (view != null)
                {
                    InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                    imm.HideSoftInputFromWindow(view.WindowToken, 0);
                }
            }
            catch (Exception ext)
            {
                SendErrorException(ext);
            }
        }
        /// <summary>
        /// Starts both requests directly, then runs a worker whose DoWork is empty. The spinner is
        /// cleared when that worker completes, which can happen before the requests finish.
        /// </summary>
        void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            BackgroundWorker bw = new BackgroundWorker();

            loadData(_recyclerView);
            loadAssetSummary();

            bw.DoWork += Work_DoWork;
            bw.RunWorkerCompleted += Work_RunWorkerCompleted;

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Empty body. The worker is used only for its completion event, which clears the refresh
        /// spinner.
        /// </summary>
        void Work_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// Raised through the synchronization context captured by RunWorkerAsync, so touching
        /// refreshLayout here happens on the UI thread.
        /// </summary>
        void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Posts the current criteria to the list endpoint. On completion it rebuilds the adapter
        /// from the JSON, reapplies the search text, and shows an alert that closes the screen when
        /// the list is empty or the response cannot be read.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            // Alert click handlers created lazily inside the callback. Each is built at most once
            // per loadData call and then reused.
            EventHandler<Android.Content.DialogClickEventArgs> handler = null;
            EventHandler<Android.Content.DialogClickEventArgs> handler2 = null;
            try
            {
                // The progress dialog is not cancelable, so the user waits until the callback or
                // SetUpRecyclerView hides it.
                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                WebClient wc = new WebClient();
                var url = new Uri(GlobalVariable.ServicePath + "getAssetVerificationFilterItem.php");
                var data = new System.Collections.Specialized.NameValueCollection();
                // The summary request posts the same ten fields, so both endpoints see one filter.
                // A change here should be mirrored in loadAssetSummary.
                data.Add("queryTypeID", rdoSearchFn);
                data.Add("queryValue", edtSearchFn);
                data.Add("result1", chkSearch1Fn);
                data.Add("result2", chkSearch2Fn);
                data.Add("result3", chkSearch3Fn);
                data.Add("type1", chkSearchType1Fn);
                data.Add("type2", chkSearchType2Fn);
                data.Add("year", RoundYear);
                data.Add("round", TermsNo);
                data.Add("region", GlobalVariable.UserRegion);
                wc.UploadValuesAsync(url, data);
                wc.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    // The completion event is not guaranteed to run on the UI thread, so all view
                    // work is marshalled with RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // WebClient's Result throws when the request failed or was cancelled,
                            // so a network error ends up in the catch below with the
                            // connection-failure alert.
                            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);

                            // A response of literal JSON null parses to a null list, and the Count
                            // check then throws into the same catch block.
                            lstData = JsonConvert.DeserializeObject<List<ModelTagAll>>(jsonData);

                            // Non-empty: the adapter is rebuilt, and the remembered text is
                            // written back into the search view and rerun through the filter.
                            // Without that, a reload would show the unfiltered list.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);

                                _searchView.SetQuery(NewTextSearch, true);
                                _adapter.Filter.InvokeFilter(NewTextSearch);
                                DismissKeyboard();
                            }
                            else
                            {
                                // Empty: the adapter is still rebuilt so earlier rows are replaced
                                // by an empty list. The alert's only button closes the activity.
                                SetUpRecyclerView(recyclerView);
                                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล");
                                AlertDialog.Builder builder2 = alert;
                                string message = "ปิด";
                                EventHandler<Android.Content.DialogClickEventArgs> eventHandler = handler;
                                // Created on the first use only, the delegate calls Finish when
                                // the close button is tapped.
                                if (eventHandler == null)
                                {
                                    handler = delegate (object senderAlert, Android.Content.DialogClickEventArgs args)
                                    {
                                        Finish();
                                    };
                                    eventHandler = handler;
                                }
                                builder2.SetPositiveButton(message, eventHandler).Create().Show();
                            }
                        }
                        catch (Exception ext2)
                        {
                            // Any failure rebuilds the adapter from the jsonData field as it
                            // stands, then shows the connection-failure alert, whose button closes
                            // the activity.
                            SetUpRecyclerView(recyclerView);
                            AlertDialog.Builder alert = new AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("การเชื่อมต่อบริการล้มเหลว ไม่สามารถดึงข้อมูลได้");
                            AlertDialog.Builder builder = alert;
                            string message2 = "ปิด";
                            EventHandler<Android.Content.DialogClickEventArgs> eventHandler2 = handler2;
                            if (eventHandler2 == null)
                            {
                                handler2 = delegate (object senderAlert, Android.Content.DialogClickEventArgs args)
                                {
                                    Finish();
                                };
                                eventHandler2 = handler2;
                            }
                            builder.SetPositiveButton(message2, eventHandler2).Create().Show();
                        }
                        // Hides the progress dialog on every path through the callback.
                        my_progressDialogMain.hideProgress();
                    });
                };
            }
            catch (Exception ext) { SendErrorException(ext); }
        }

        /// <summary>
        /// Posts the same criteria to the summary endpoint and writes the four counts into the
        /// labels. A read or parse failure shows a toast and dashes instead.
        /// </summary>
        private void loadAssetSummary()
        {
            try
            {
                WebClient wcAsset = new WebClient();
                var urlAsset = new Uri(GlobalVariable.ServicePath + "getAssetVerificationFilterSum.php");
                var dataAsset = new System.Collections.Specialized.NameValueCollection();
                dataAsset.Add("queryTypeID", rdoSearchFn);
                dataAsset.Add("queryValue", edtSearchFn);
                dataAsset.Add("result1", chkSearch1Fn);
                dataAsset.Add("result2", chkSearch2Fn);
                dataAsset.Add("result3", chkSearch3Fn);
                dataAsset.Add("type1", chkSearchType1Fn);
                dataAsset.Add("type2", chkSearchType2Fn);
                dataAsset.Add("year", RoundYear);
                dataAsset.Add("round", TermsNo);
                dataAsset.Add("region", GlobalVariable.UserRegion);
                wcAsset.UploadValuesAsync(urlAsset, dataAsset);
                wcAsset.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        // Shown before parsing so the row appears with either the counts or the
                        // dash placeholders.
                        lineSum.Visibility = ViewStates.Visible;

                        try
                        {
                            String jsonDataAsset = System.Text.Encoding.UTF8.GetString(e.Result);

                            AssetSum = JsonConvert.DeserializeObject<CyviMex.Models.AVSFilterSum>(jsonDataAsset);

                            // The summary fields are strings and are shown as received, with no
                            // formatting.
                            sumAll.Text = AssetSum.SumAll;
                            sumFound.Text = AssetSum.SumFound;
                            sumNotFound.Text = AssetSum.SumNotFound;
                            sumNull.Text = AssetSum.SumNull;
                        }
                        catch (Exception ex2)
                        {
                            // Fallback when the result is missing or malformed: a short toast, and
                            // "- " in every count so stale numbers are not left on screen.
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลสรุปผลได้", ToastLength.Short).Show();
                            sumAll.Text = "- ";
                            sumFound.Text = "- ";
                            sumNotFound.Text = "- ";
                            sumNull.Text = "- ";
                        }
                    });
                };
            }
            catch (Exception ex) { SendErrorException(ex); }
        }

        /// <summary>
        /// Request code 102 is used for both child screens started from list rows. Any result with
        /// that code clears the open-screen guard and reloads the list and summary.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 102)
                {
                    // Clearing this flag lets a row button open a child screen again. The adapter
                    // sets it just before each launch.
                    GlobalVariable.IntentIEventOnRecycleView = false;

                    reloadData();
                }
            }
            catch (Exception ext) { SendErrorException(ext); }
            // The base handler runs for every request code, including 102.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Home asks for confirmation before closing. The search item reopens the filter dialog,
        /// and any other item goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:

                        // Confirmation dialog: the positive button finishes the activity and the
                        // negative button only dismisses.
                        AlertDialog.Builder builder = new AlertDialog.Builder(this);
                        builder.SetTitle("คำเตือน");

                        builder.SetMessage("คุณต้องการออกจากหน้านี้");
                        var id = builder.Context.Resources.GetIdentifier("message", "id", "android");
                        builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            Finish();
                        });
                        builder.SetNegativeButton("ไม่", (senderAlert, args) => { });

                        builder.Create().Show();

                        return true;

                    case Resource.Id.action_search:
                        // Opens the same non-cancelable dialog as OnCreate. A new selection
                        // replaces all criteria and triggers a fresh load through
                        // DialogSearchSetValue.
                        DialogAVSFilter filterDialog = new DialogAVSFilter(TermsNo, RoundYear);
                        Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                        filterDialog.itemSelect += DialogSearchSetValue;
                        filterDialog.Cancelable = false;
                        filterDialog.Show(transaction, "dialog fragment");
                        return true;


                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ext) { SendErrorException(ext); return true; }
        }


        /// <summary>
        /// Receives the dialog's choices, stores them as strings for the form posts, mirrors them
        /// into GlobalVariable with boolean flags, and then starts both requests.
        /// </summary>
        private void DialogSearchSetValue(object sender, DialogAVSFilterEventArgs e)
        {
            edtSearchFn = e.edtSearchFn;
            rdoSearchFn = e.rdoSearchFn;
            chkSearch1Fn = e.chkSearch1Fn;
            chkSearch2Fn = e.chkSearch2Fn;
            chkSearch3Fn = e.chkSearch3Fn;
            chkSearchType1Fn = e.chkSearchType1Fn;
            chkSearchType2Fn = e.chkSearchType2Fn;



            // TryParse yields false for null or any text other than true/false, ignoring case. For
            // example, "True" gives true, while "1" or null gives false.
            Boolean.TryParse(chkSearchType1Fn, out var TypeP1);
            Boolean.TryParse(chkSearchType2Fn, out var TypeP2);
            Boolean.TryParse(chkSearch1Fn, out var Rst1);
            Boolean.TryParse(chkSearch2Fn, out var Rst2);
            Boolean.TryParse(chkSearch3Fn, out var Rst3);

            // Keeps the active filter available in GlobalVariable alongside the string copies used
            // for the requests.
            GlobalVariable.AssetFilterCase = rdoSearchFn;
            GlobalVariable.AssetFilterValue = edtSearchFn;
            GlobalVariable.AssetFilterType1 = TypeP1;
            GlobalVariable.AssetFilterType2 = TypeP2;
            GlobalVariable.AssetFilterRst1 = Rst1;
            GlobalVariable.AssetFilterRst2 = Rst2;
            GlobalVariable.AssetFilterRst3 = Rst3;


            loadData(_recyclerView);
            loadAssetSummary();
        }

        /// <summary>
        /// Back asks for confirmation. The base method is not called, so the screen closes only
        /// through Finish on the positive button.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("คำเตือน");

                //set message for alert dialog
                builder.SetMessage("คุณต้องการออกจากหน้านี้");
                var qTitle = FindViewById<TextView>(Resource.Id.qTitle);

                //performing positive action
                builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    Finish();

                });
                //performing negative action
                builder.SetNegativeButton("ไม่", (senderAlert, args) => { });

                builder.Create().Show();
            }
            catch (Exception ext) { SendErrorException(ext); }
        }

        /// <summary>
        /// Reports an exception with the line number of its top stack frame. The number is 0 when
        /// no file information is available. Any failure while reporting is swallowed, so error
        /// handling never throws into the caller.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds a new adapter from jsonData with a fresh linear layout manager. The progress
        /// dialog is hidden whether or not construction succeeds.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                // Setup your adapter here:
                _adapter = new AVSFilterRecyclerViewAdapter(this, jsonData, Resources, recyclerView, TermsNo, RoundYear);

                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);


                // The click callback passed here has an empty body. Row behaviour comes from the
                // adapter's own click handlers.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                });
            }
            catch (Exception ext) { SendErrorException(ext); }
            my_progressDialogMain.hideProgress();

        }

        /// <summary>
        /// Holds the rows parsed from one JSON response, binds them into row views, and exposes a
        /// text filter. Row buttons open the check screen or post a check record, with
        /// GlobalVariable flags keeping only one such action active at a time.
        /// </summary>
        public class AVSFilterRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IFilterable, IItemClickListenerner
        {

            /// <summary>
            /// Resource id of the theme's selectable background, resolved once in the constructor
            /// and applied to every new row view.
            /// </summary>
            int mBackground;
            readonly TypedValue mTypedValue = new TypedValue();

            public Filter Filter { get; private set; }

            /// <summary>
            /// Full list captured the first time the filter runs. _items is the list currently
            /// shown, so each search is matched against all rows rather than the previous result.
            /// </summary>
            private List<ModelTagAll> _originalData;
            List<ModelTagAll> _items;

            Resources mResource;

            Activity mcontext;
            RecyclerView recyclerView;

            /// <summary>
            /// Term and round year forwarded to the check screen and to the insert request.
            /// </summary>
            string locaTermsNo, localRoundYear;

            bool flag;


            newMyloading my_progressDialogMain = newMyloading.getInstance();
            /// <summary>
            /// Parses the JSON string into rows. A null string or invalid JSON throws here, and
            /// SetUpRecyclerView catches and reports it.
            /// </summary>
            public AVSFilterRecyclerViewAdapter(Activity context, string items, Resources res, RecyclerView recyclerView, string argTermsNo, string argRoundYear)
            {
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;
                _items = JsonConvert.DeserializeObject<List<ModelTagAll>>(items);
                mResource = res;
                mcontext = context;

                Filter = new AVSFilterFilter(this);

                this.recyclerView = recyclerView;


                locaTermsNo = argTermsNo;
                localRoundYear = argRoundYear;
            }

            /// <summary>
            /// Counts the shown list, which shrinks and grows as the filter publishes results.
            /// </summary>
            public override int ItemCount => _items.Count;

            /// <summary>
            /// The position doubles as the item id, so ids change whenever filtering reorders or
            /// removes rows.
            /// </summary>
            public override long GetItemId(int position) => position;
            /// <summary>
            /// Fills a recycled row from the item at the position, colours the status text, and
            /// wires the edit and confirm buttons. The row always starts collapsed.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {

                AVSFilterListViewHolder DataHolder = holder as AVSFilterListViewHolder;

                // The status text picks one of three colours: one for each of the two known status
                // strings, and the warning colour for any other value, including null.
                if (_items[position].IsFound == "พบ")
                {
                    DataHolder.txtViewTagSIsFound.SetTextColor(mResource.GetColor(Resource.Color.fontFound));
                }
                else if (_items[position].IsFound == "ไม่พบ")
                {
                    DataHolder.txtViewTagSIsFound.SetTextColor(mResource.GetColor(Resource.Color.fontNotFound));
                }
                else
                {
                    DataHolder.txtViewTagSIsFound.SetTextColor(mResource.GetColor(Resource.Color.fontWarning));
                }

                DataHolder.txtViewTagSSerial.Text = _items[position].Serial;
                DataHolder.txtViewTagSModel.Text = _items[position].Model;
                DataHolder.txtViewTagSTag.Text = _items[position].Tag;
                DataHolder.txtViewTagSBrand.Text = _items[position].Brand;
                DataHolder.txtViewTagSCategory.Text = _items[position].Category;
                DataHolder.txtViewTagSLocationCode.Text = _items[position].LocationCode;
                DataHolder.txtViewTagSLocationName.Text = _items[position].LocationName;
                DataHolder.txtViewTagSIsFound.Text = _items[position].IsFound;  
                // Employee id and first name joined by a space. For example, "1001" and "First"
                // give "1001 First".
                DataHolder.txtViewTagSName.Text = _items[position].EmpID + " " + _items[position].EmpFirstname;

                // Opens the check screen only when no child screen is pending. The flag set here
                // is cleared by OnActivityResult for request code 102.
                DataHolder.btnEdit.Click += (o, e) =>
                {
                    try
                    {
                        if (GlobalVariable.IntentIEventOnRecycleView == false)
                        {
                            GlobalVariable.IntentIEventOnRecycleView = true;

                            var intent = new Intent(mcontext, typeof(AVSCheckFound));
                            // The tag is read from the row's text view, which holds the value most
                            // recently bound to this holder.
                            intent.PutExtra("Tag", DataHolder.txtViewTagSTag.Text);
                            intent.PutExtra("TermsNo", locaTermsNo);
                            intent.PutExtra("RoundYear", localRoundYear);
                            // Calls ToString on the region before passing it, whereas the form
                            // posts add GlobalVariable.UserRegion directly.
                            intent.PutExtra("region", GlobalVariable.UserRegion.ToString());
                            intent.PutExtra("FlagPage", "1");
                            ((AndroidX.AppCompat.App.AppCompatActivity)mcontext).StartActivityForResult(intent, 102);
                        }
                    }
                    catch
                    {
                        Toast.MakeText(mcontext, "ไม่สามารถดึงข้อมุลได้ !!!", ToastLength.Short).Show();
                    }

                };


                // The confirm button shows a non-cancelable dialog. Both buttons clear the dialog
                // flag, so another confirmation can be opened afterwards.
                DataHolder.btnOK.Click += (o, e) =>
                {
                    try
                    {
                        if (GlobalVariable.DialogIEventOnRecycleView == false)
                        {
                            GlobalVariable.DialogIEventOnRecycleView = true;

                            AlertDialog.Builder alert = new AlertDialog.Builder(mcontext);
                            alert.SetTitle("ยืนยัน");
                            alert.SetMessage(" ยืนยันการตรวจอีกครั้ง \n ' " + DataHolder.txtViewTagSTag.Text + " '");
                            alert.SetCancelable(false);
                            alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                            {
                                // Cleared first so a new confirmation can open while the insert
                                // request is still running.
                                GlobalVariable.DialogIEventOnRecycleView = false;

                                my_progressDialogMain.showProgress(mcontext, "Loading Data...", false);

                                WebClient wc = new WebClient();
                                var url = new Uri(GlobalVariable.ServicePath + "insertAVSCheck.php");
                                // Posts a check record for this tag with fixed status values and
                                // the current user, term, year and region.
                                // ClientUploadValuesCompleted handles the reply.
                                var data = new System.Collections.Specialized.NameValueCollection();
                                data.Add("CheckEmployee", GlobalVariable.UserEmployeeNo);
                                data.Add("AssetNo", DataHolder.txtViewTagSTag.Text);
                                data.Add("RTermsNo", locaTermsNo);
                                data.Add("RoundYear", localRoundYear);
                                data.Add("region", GlobalVariable.UserRegion);
                                data.Add("IsFound", "พบ");
                                data.Add("FoundCase", "ปกติ");
                                wc.UploadValuesAsync(url, data);
                                wc.UploadValuesCompleted += ClientUploadValuesCompleted;



                            });
                            alert.SetNegativeButton("ยกเลิก", (senderAlert, args) =>
                            {
                                GlobalVariable.DialogIEventOnRecycleView = false;
                            });
                            alert.Create().Show();
                        }

                    }
                    catch (Exception)
                    {
                    }

                };



                // Every bind starts collapsed whatever the item's expansion state. The click
                // handler is removed before being added, so a recycled view keeps a single
                // Item_Click subscription.
                DataHolder.lnExpand.Visibility = ViewStates.Gone;

                ((AVSFilterListViewHolder)holder).mView.Click -= Item_Click;
                ((AVSFilterListViewHolder)holder).mView.Click += Item_Click;

            }

            /// <summary>
            /// Maps the clicked row view to its position and toggles the detail area and the item's
            /// expanded value. The position indexes _items, the currently shown list.
            /// </summary>
            void Item_Click(object sender, EventArgs e)
            {
                int position = recyclerView.GetChildPosition((View)sender);
                var holder = recyclerView.FindViewHolderForAdapterPosition(position) as AVSFilterRecyclerViewAdapter.AVSFilterListViewHolder;
                var item = _items[position];

                if (item.IsExpanded)
                {
                    holder.lnExpand.Visibility = ViewStates.Gone;

                    // A negative state attribute means "not in that state". For example, an
                    // expanded item produces {-StateChecked}, so the indicator drawable shows its
                    // unchecked image.
                    int[] stateSet = { Android.Resource.Attribute.StateChecked * (item.IsExpanded ? -1 : 1) };
                    holder.imgExpanded.SetImageState(stateSet, true);

                    item.expanded = false;

                }
                else
                {
                    holder.lnExpand.Visibility = ViewStates.Visible;

                    // Here IsExpanded is false, so the multiplier is 1 and the state set asks for
                    // the checked image.
                    int[] stateSet = { Android.Resource.Attribute.StateChecked * (item.IsExpanded ? -1 : 1) };
                    holder.imgExpanded.SetImageState(stateSet, false);

                    item.expanded = true;
                }
            }


            /// <summary>
            /// Handles the insert reply on the UI thread. The exact text "unsuccess" shows a retry
            /// alert whose button only dismisses. Any other reply opens AVSBlank for request 102,
            /// so returning reloads the list. A failed request shows a toast.
            /// </summary>
            void ClientUploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
            {
                ((AndroidX.AppCompat.App.AppCompatActivity)mcontext).RunOnUiThread(() =>
                {
                    try
                    {
                        // Reading Result throws for a failed request, which takes the catch path
                        // with the toast.
                        var Results = System.Text.Encoding.UTF8.GetString(e.Result);
                        my_progressDialogMain.hideProgress();
                        if (Results != "unsuccess")
                        {
                            // Skipped when another child screen is already pending, and set here
                            // so a second reply cannot open a second screen.
                            if (GlobalVariable.IntentIEventOnRecycleView == false)
                            {
                                GlobalVariable.IntentIEventOnRecycleView = true;
                                var intent = new Intent(mcontext, typeof(AVSBlank));

                                ((AndroidX.AppCompat.App.AppCompatActivity)mcontext).StartActivityForResult(intent, 102);
                            }
                        }
                        else
                        {
                            AlertDialog.Builder alert = new AlertDialog.Builder(mcontext);
                            alert.SetMessage("การบันทึกไม่สำเร็จ");
                            alert.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                            {

                            });
                            alert.Create().Show();
                        }


                    }
                    catch (Exception)
                    {
                        my_progressDialogMain.hideProgress();
                        Toast.MakeText(mcontext, "การบันทึกไม่สำเร็จ", ToastLength.Short).Show();
                    }

                });

            }


            /// <summary>
            /// Inflates one row layout without attaching it to the parent, as RecyclerView
            /// requires, and gives it the selectable background.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                //Setup your layout here
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.avs_list_row, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new AVSFilterListViewHolder(itemView);
            }
            /// <summary>
            /// Listener callback that shows a short toast saying whether the click was long or
            /// short.
            /// </summary>
            public void OnClick(View intemView, int position, bool isLongClick)
            {
                try
                {

                    if (isLongClick)
                    {
                        Toast.MakeText(mcontext, "long", ToastLength.Short).Show();

                    }
                    else
                    {
                        Toast.MakeText(mcontext, "Short", ToastLength.Short).Show();


                    }
                }
                catch (Exception)
                {

                }

            }


            /// <summary>
            /// Caches the row's views once per inflated layout so binding does not repeat the
            /// FindViewById lookups.
            /// </summary>
            public class AVSFilterListViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
            {
                public string mBoundString;
                /// <summary>
                /// Root row view, used by the adapter as the click target for expanding and
                /// collapsing.
                /// </summary>
                public readonly View mView;

                public TextView txtViewTagSSerial, txtViewTagSStatus, txtViewTagSLocationCode, txtViewTagSLocationName, txtViewTagSEmpID, txtViewTagSEmpName, txtViewTagSWarranty
                               , txtViewTagSCategory, txtViewTagSBrand, txtViewTagSTag, txtViewTagSIsFound, txtViewTagSName, txtViewTagSModel;

                public ImageButton btnEdit, btnOK;
                public LinearLayout lnStateExpand;
                public ImageView imgExpanded;
                public LinearLayout lnExpand;

                /// <summary>
                /// Receiver for clicks forwarded by OnClick. It is set only through
                /// SetItemClickListener.
                /// </summary>
                IItemClickListenerner itemClickListenerner;

                public AVSFilterListViewHolder(View view) : base(view)
                {
                    mView = view;

                    txtViewTagSSerial = view.FindViewById<TextView>(Resource.Id.txtViewTagSSerial);
                    txtViewTagSModel = view.FindViewById<TextView>(Resource.Id.txtViewTagSModel);
                    txtViewTagSLocationCode = view.FindViewById<TextView>(Resource.Id.txtViewTagSLocationCode);
                    txtViewTagSLocationName = view.FindViewById<TextView>(Resource.Id.txtViewTagSLocationName);
                    txtViewTagSCategory = view.FindViewById<TextView>(Resource.Id.txtViewTagSCategory);
                    txtViewTagSBrand = view.FindViewById<TextView>(Resource.Id.txtViewTagSBrand);
                    txtViewTagSTag = view.FindViewById<TextView>(Resource.Id.txtViewTagSTag);
                    txtViewTagSIsFound = view.FindViewById<TextView>(Resource.Id.txtViewTagSIsFound);
                    txtViewTagSName = view.FindViewById<TextView>(Resource.Id.txtViewTagSName);

                    btnEdit = view.FindViewById<ImageButton>(Resource.Id.btnEdit);
                    btnOK = view.FindViewById<ImageButton>(Resource.Id.btnOK);
                    imgExpanded = view.FindViewById<ImageView>(Resource.Id.imgExpanded);
                    lnExpand = view.FindViewById<LinearLayout>(Resource.Id.lnExpand);
                    lnStateExpand = view.FindViewById<LinearLayout>(Resource.Id.lnStateExpand);

                }

                public void SetItemClickListener(IItemClickListenerner itemCLickListener)
                {
                    itemClickListenerner = itemCLickListener;

                }
                /// <summary>
                /// Forwards the click with the holder's current adapter position. Any exception,
                /// including the one raised when no listener was set, is swallowed.
                /// </summary>
                public void OnClick(View v)
                {
                    try
                    {
                        itemClickListenerner.OnClick(v, AdapterPosition, false);
                    }
                    catch
                    {
                    }
                }

            }

            /// <summary>
            /// Case-insensitive substring filter over the adapter's rows. It matches ten text
            /// fields and treats null fields as empty.
            /// </summary>
            private class AVSFilterFilter : Filter
            {
                private readonly AVSFilterRecyclerViewAdapter _adapter;

                public AVSFilterFilter(AVSFilterRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }
                /// <summary>
                /// Runs on the filter's worker thread and returns the matches as Java objects. A
                /// null constraint returns a result with no values, and an empty string matches
                /// every row, since Contains("") is true.
                /// </summary>
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    // Create an empty FilterResults object
                    var returnObj = new FilterResults();

                    // Create an empty collection (of model type)
                    var expectedResults = new List<ModelTagAll>();


                    // Fill the _originalItems collection if it has not yet been populated
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // If the provided constraint is null then exit with
                    //  the empty collection.
                    if (constraint == null) return returnObj;

                    // No original rows leaves expectedResults empty, so the published list is
                    // empty.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        // Lower-cases the search text once so each field only needs its own
                        // ToLower. For example, "ab" matches the tag "AB-12".
                        var search = constraint.ToString().ToLower();

                        // Select values satisfying the condition into 
                        // expectedResults collection.
                        expectedResults.AddRange(_adapter._originalData.Where(item =>
                                (item.Tag ?? string.Empty).ToLower().Contains(search)
                            || (item.Category ?? string.Empty).ToLower().Contains(search)
                            || (item.Brand ?? string.Empty).ToLower().Contains(search)
                            || (item.Model ?? string.Empty).ToLower().Contains(search)
                            || (item.EmpID ?? string.Empty).ToLower().Contains(search)
                            || (item.EmpFirstname ?? string.Empty).ToLower().Contains(search)
                            || (item.EmpLastname ?? string.Empty).ToLower().Contains(search)
                            || (item.LocationCode ?? string.Empty).ToLower().Contains(search)
                            || (item.LocationName ?? string.Empty).ToLower().Contains(search)
                            || (item.Serial ?? string.Empty).ToLower().Contains(search)
                            ));
                    }

                    // Copy the results into FilterResults object to return
                    returnObj.Values = Java.Lang.Object.FromArray<Java.Lang.Object>(expectedResults.Select(r => r.ToJavaObject()).ToArray());
                    // The count reports the number of matching rows.
                    returnObj.Count = expectedResults.Count();
                    // Releases the Java string now that its text has been copied into search.
                    constraint.Dispose();

                    return returnObj;
                }

                /// <summary>
                /// Runs on the UI thread, replaces the shown list with the converted matches, and
                /// redraws the whole list.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<ModelTagAll>()).ToList();

                    // The whole list is redrawn because the new list can differ from the old one
                    // anywhere.
                    _adapter.NotifyDataSetChanged();

                    // Don't do this and see GREF counts rising
                    constraint.Dispose();
                    // Disposes the Java-side result object as well as the constraint once the rows
                    // have been copied into a managed list.
                    results.Dispose();
                }
            }
        }
    }
}
