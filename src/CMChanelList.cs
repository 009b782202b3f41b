/*
 * Shows the channels assigned to the current employee, fetched from a web service, with
 * pull-to-refresh, search filtering and paged loading on scroll. OnCreate sets up the toolbar and
 * views, then pageInitial loads the first batch through loadData and attaches the scroll listener.
 * Each non-empty reply to loadData replaces the adapter with a new CMChanelListRecyclerViewAdapter
 * built from the JSON text. loadMore appends further pages to the current adapter, and the shared
 * isLoading and stoponScrollListener flags gate it. Returning from a channel screen opened with
 * request code 201 and carrying flagRefresh "True" reloads the list. Caught errors go to
 * SendErrorException, tagged with pageCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using static Android.Views.View;

namespace CyviMex
{
    [Activity(Label = "My Channel",Name = "CyviMex.CMChanelList")]
    public class CMChanelList : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Assigned in OnCreateOptionsMenu, not in OnCreate, so it stays null until the options
        /// menu has been created. The refresh handler and the scroll check both read it.
        /// </summary>
        AndroidX.AppCompat.Widget.SearchView _searchView;
        string dataType;
        /// <summary>
        /// Replaced on every non-empty full load, so the search view and loadMore always work on
        /// whichever instance was built last.
        /// </summary>
        CMChanelListRecyclerViewAdapter _adapter;

        AndroidX.RecyclerView.Widget.RecyclerView _recyclerView;
        public AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Set when a page request returns no rows, which stops further paging. It is cleared only
        /// when a full reload returns rows.
        /// </summary>
        bool stoponScrollListener = false;
        AndroidX.RecyclerView.Widget.LinearLayoutManager _LayoutManager;
        /// <summary>
        /// True while a page request is pending, so repeated scroll events cannot start overlapping
        /// loadMore calls.
        /// </summary>
        bool isLoading;
        List<ModelSubscribe> lstData;
        /// <summary>
        /// Raw JSON of the last full load. SetUpRecyclerView hands this string, not lstData, to the
        /// adapter, which parses it again.
        /// </summary>
        string jsonString;

        private string pageCode = "M109";
        private newMyloading progressDialog = newMyloading.getInstance();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.Common_Recycleview);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_menu_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                GlobalVariable.IntentIEventOnRecycleView = false;
                MainMenu.ThedeiceTracker.FunctionUsedName = "My Chanel";

                _recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.My_recycler_view);
                refreshLayout = FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.swrl);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                // Pull-to-refresh reloads the whole list through RefreshLayout_Refresh.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                // Runs after _recyclerView is found, because loadData and initScrollListener both
                // use it.
                pageInitial();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Starts a full reload and resets the search. The worker's DoWork is empty, so
        /// RunWorkerCompleted stops the spinner almost at once; it does not wait for the reply to
        /// loadData, which arrives on its own.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker work = new BackgroundWorker();
                loadData(_recyclerView);
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;
                work.RunWorkerAsync();

                if (_adapter != null)
                {
                    // An empty constraint matches every row, so this shows the full list again
                    // before the search view is collapsed.
                    _adapter.Filter.InvokeFilter("");
                    _searchView.OnActionViewCollapsed();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Empty body, so the worker completes right after it starts.
        /// </summary>
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        void pageInitial()
        {
            loadData(_recyclerView);
            initScrollListener();
        }

        /// <summary>
        /// Posts st=1, en=10000 and the employee number to getMyChanelOwner.php; loadMore sends the
        /// same st/en pair, counted on from the rows already shown. The reply is handled on the UI
        /// thread. A non-empty list builds a new adapter, and an empty list shows an alert whose
        /// button closes the activity. Any exception while reading or parsing the reply shows a
        /// second alert that also closes the activity.
        /// </summary>
        private void loadData(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                WebClient client = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getMyChanelOwner.php");

                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("st", "1");
                parameters.Add("en", "10000");
                parameters.Add("empNo", GlobalVariable.UserEmployeeNo);

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) => {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled, so
                            // a network error lands in the catch below and shows the failure
                            // alert.
                            jsonString = Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelSubscribe>>(jsonString);

                            // A reply of JSON "null" leaves lstData null and throws here, which
                            // also takes the catch path.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                                // A full reload that returns rows turns paging back on after an
                                // earlier empty page stopped it.
                                if (stoponScrollListener)
                                {
                                    stoponScrollListener = false;
                                }
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล Channel ที่รับผิดชอบ");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    Finish();
                                });
                                alert.Create().Show();
                            }
                        }
                        catch (Exception msg)
                        {
                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                Finish();
                            });
                            alert.Create().Show();
                        }

                        // Hides the progress dialog on every path through this handler, including
                        // both alert paths.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception msg)
            {
                SendErrorException(msg);
            }
        }

        /// <summary>
        /// A fresh adapter drops any search filter and any pages added by loadMore, because it
        /// holds only the rows in jsonString.
        /// </summary>
        private void SetUpRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                _adapter = new CMChanelListRecyclerViewAdapter(this, jsonString, Resources, recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception msg)
            {
                SendErrorException(msg);
                progressDialog.hideProgress();
            }
            progressDialog.hideProgress();
        }

        void HandleBackstackChanged(object sender, EventArgs e)
        {
            this.ActionBar.SetDisplayHomeAsUpEnabled(this.SupportFragmentManager.BackStackEntryCount > 0);
        }

        /// <summary>
        /// Takes the file line number from the top frame of the exception's stack trace and passes
        /// it, with pageCode, to SendMobileDeviceErrorLog. The line number is 0 when no debug
        /// symbols are present. Any exception while reporting is swallowed, so this method never
        /// throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                SendMobileDeviceErrorLog sendMobileDeviceErrorLog = new SendMobileDeviceErrorLog(this, pageCode, ex, line);
                sendMobileDeviceErrorLog.Execute();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The search view is looked up in the activity layout, not inflated from the menu. Typing
        /// filters the adapter on each change, and the null check skips filtering before the first
        /// load. Marking a submit as handled stops the SearchView from launching a search of its
        /// own.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Search;
                var searchManager = (SearchManager)GetSystemService(SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));

                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    e.Handled = true;
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            // No menu items are added here; the base result decides whether the menu is shown.
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // 201 is the request code the adapter uses when it opens CMSent for a tapped
                // channel.
                if ((requestCode == 201) && (resultCode == Result.Ok))
                {
                    // A missing extra becomes an empty string, so it simply fails the "True" test.
                    var flagRefresh = data.GetStringExtra("flagRefresh") ?? String.Empty;
                    if (flagRefresh == "True")
                    {
                        RefreshLayout_Refresh_CloseIntent();
                    }
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Reloads the full list without touching the refresh spinner or the search view.
        /// </summary>
        public void RefreshLayout_Refresh_CloseIntent()
        {
            loadData(_recyclerView);
        }

        /// <summary>
        /// Installs a linear layout manager and a scroll listener whose LoadMoreEvent calls
        /// loadMore only under these conditions: no load is pending, the last fully visible row is
        /// the last adapter row, paging has not been stopped, and the search box is empty. The last
        /// condition keeps pages from being appended while a filter is active. Any exception in the
        /// check, such as one from an adapter or search view that does not exist yet, shows a toast
        /// instead.
        /// </summary>
        void initScrollListener()
        {
            try
            {
                _LayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this);
                _recyclerView.SetLayoutManager(_LayoutManager);

                var scrollListener = new OnScrollListener(_LayoutManager);
                scrollListener.LoadMoreEvent += (sender, e) => {
                    try
                    {
                        // With 25 rows (positions 0 to 24), the condition holds once position 24
                        // is fully visible.
                        if (!isLoading && _LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1 && !stoponScrollListener && _searchView.Query.Trim() == "")
                        {
                            // Set before loadMore so that later scroll events are ignored until
                            // the reply handler clears the flag.
                            isLoading = true;
                            loadMore();
                        }
                    }
                    catch
                    {
                        Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }
                };
                _recyclerView.AddOnScrollListener(scrollListener);
            }
            catch { }
        }

        /// <summary>
        /// Appends a null placeholder row, which the adapter draws with the loading layout, then
        /// asks for the next 10 rows 2 seconds later. The placeholder is left out of the count.
        /// For example, with 25 rows shown the count is 26, so st=26 and en=35.
        /// </summary>
        void loadMore()
        {
            try
            {
                // The null entry gets the loading view type from GetItemViewType, so it shows as a
                // loading row.
                _adapter.addItem(null);
                _adapter.NotifyItemInserted(_adapter.getItemCount() - 1);
                // The Handler uses the current thread's looper. loadMore is called from the scroll
                // event, so the delayed request is sent from the UI thread.
                new Handler().PostDelayed(new Action(() =>
                {
                    try
                    {
                        int lastItem = _adapter.getItemCount() - 1;
                        int endItem = lastItem + 10;

                        WebClient client = new WebClient();
                        var uri = new Uri(GlobalVariable.ServicePath + "getMyChanelOwner.php");

                        System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
                        parameters.Add("st", (lastItem + 1).ToString());
                        parameters.Add("en", endItem.ToString());
                        parameters.Add("empNo", GlobalVariable.UserEmployeeNo);

                        client.UploadValuesAsync(uri, parameters);
                        client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) => {
                            RunOnUiThread(() =>
                            {
                                // The placeholder is still the last row here. With 26 rows and the
                                // placeholder at 25, removal leaves a count of 25, so
                                // NotifyItemRemoved gets the old position, 25.
                                _adapter.removeItem(_adapter.getItemCount() - 1);
                                _adapter.NotifyItemRemoved(_adapter.getItemCount());
                                try
                                {
                                    String moreInboxs = Encoding.UTF8.GetString(e.Result);
                                    List<ModelSubscribe> moreInboxItem = JsonConvert.DeserializeObject<List<ModelSubscribe>>(moreInboxs);

                                    if (moreInboxItem != null && moreInboxItem.Count != 0)
                                    {
                                        // Passes the raw JSON, which addItem parses again before
                                        // appending the rows.
                                        _adapter.addItem(moreInboxs);
                                    }
                                    else
                                    {
                                        // An empty or null page means no more rows, so paging
                                        // stops until a full reload returns rows.
                                        stoponScrollListener = true;
                                    }
                                }
                                catch
                                {
                                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                }

                                // A full refresh covers both the removed placeholder and the
                                // appended rows. Clearing isLoading then lets the next scroll
                                // event request another page.
                                _adapter.NotifyDataSetChanged();
                                isLoading = false;
                            });
                        };
                    }
                    catch (Exception msg)
                    {
                        SendErrorException(msg);
                        // Cleared here only when the request could not be sent; otherwise when the reply arrives.
                        isLoading = false;
                    }

                }), 2000);
            }
            catch
            {
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The Up arrow closes this activity instead of navigating to a parent.
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            // Back closes the activity directly, without calling the base implementation.
            this.Finish();
        }
    }
}
