/*
 * Shows a portrait screen that lists inbox messages for one channel, fetched in pages of ten from
 * a PHP service and shown through InboxRecyclerViewAdapter. OnCreate sets up the toolbar,
 * pull-to-refresh and bottom bar, then pageInitial asks for the first page and the unread total,
 * and attaches the scroll listener. Every request posts form fields with WebClient, and each reply
 * is handled on the UI thread. Scrolling to the last row adds a loading row, waits two seconds and
 * asks for the next ten rows. Refresh and delete reuse the first-page load and clear the search
 * filter, while the isLoading and stoponScrollListener fields decide whether more pages may be
 * requested.
 */
using System;
using System.Net;
using System.Collections.Specialized;
using Android.App;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using System.Collections.Generic;
using Android.Widget;
using Android.Views.InputMethods;
using Newtonsoft.Json;
using SupportActionBar = AndroidX.AppCompat.App.ActionBar;
using AToolbar = AndroidX.AppCompat.Widget.Toolbar;
using SearchView = AndroidX.AppCompat.Widget.SearchView;
using AndroidX.SwipeRefreshLayout.Widget;
using System.ComponentModel;
using CyviMex.Models;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Android.Content.PM;
using Android.Runtime;
using CyviMex.Helpers;
using Google.Android.Material.BottomNavigation;
using Plugin.DeviceInfo;
using CyviMex;
using Android.Graphics;
using static Android.Views.ViewGroup;
using System.Diagnostics;

namespace CyviMex
{
    /// <summary>
    /// Because orientation and screen-size changes are declared here, rotating the device does not
    /// recreate the activity, so the fields and the loaded list stay as they are.
    /// </summary>
    [Activity(Label = "ข้อความ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Name = "CyviMex.InboxList", ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { "android.intent.category.DEFAULT" })]

    public class PageInbox : AppCompatActivity
    {
        
        // Set in OnCreateOptionsMenu; the refresh, delete and scroll paths call it directly, so
        // they assume the menu has already been built.
        private SearchView _searchView;
        public SwipeRefreshLayout refreshLayout;
        // Shared progress overlay; loadData shows it, and it is hidden by the reply handler or by
        // SetUpRecyclerView.
        newMyloading progressDialog = newMyloading.getInstance();
        List<Java.Lang.Integer> selectedIds = new List<Java.Lang.Integer>();
        private InboxNonReadItemCount nonreadItemCount;
        private RecyclerView _recyclerView;
        private InboxRecyclerViewAdapter _adapter;
        // Set just before loadMore runs and cleared once that page reply is handled or the request
        // fails, so a second page request is not started while one is pending.
        private bool isLoading;
        private LinearLayoutManager _LayoutManager;
        // Comes from the gid extra and is sent as the gid field with every request; it is an empty
        // string when the extra is missing.
        private string channel_id;
        // Raw reply text of the latest first-page load; SetUpRecyclerView builds the adapter from
        // it.
        private string inbox_json;
        private List<InboxItems> _myInboxItem;
        private bool isMultiSelect;
        private BottomNavigationView bottomNavigationInbox;
        // Becomes true when a page reply has a non-200 status, which stops further paging; the
        // next successful first-page load sets it back to false.
        private bool stoponScrollListener;

        // Any exception during setup is reported through SendErrorException, and the activity
        // stays open with whatever views were set up before the failure.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                AndroidX.AppCompat.App.AppCompatDelegate.CompatVectorFromResourcesEnabled = true;

                // The layout has to be set before any FindViewById call below, or those calls find
                // nothing.
                SetContentView(Resource.Layout.page_inbox);

                channel_id = this.Intent.GetStringExtra("gid") ?? string.Empty;

                //toolbar
                AToolbar toolbar = FindViewById<AToolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back2);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                MainMenu.ThedeiceTracker.FunctionUsedName = "ข้อความ";

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshTreelist);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                refreshLayout.Refresh += RefreshLayout_Refresh;

                bottomNavigationInbox = FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationInbox);
                bottomNavigationInbox.NavigationItemSelected += BottomNavigationInbox_NavigationItemSelected;

                // The bottom bar starts hidden; refresh and delete hide it again.
                bottomNavigationInbox.Visibility = ViewStates.Gone;

                pageInitial();

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Each step only starts asynchronous work or attaches a listener. The layout manager set
        // in initScrollListener is therefore in place before the loadData reply, which is queued
        // onto this same UI thread, can run.
        private void pageInitial()
        {
            loadData(_recyclerView);
            setNonReadMessage();
            initScrollListener();
        }

        // Asks for rows 1 to 10 of the channel. If the first item's StatusCode is "200", a new
        // adapter is built. Any other status shows that item's StatusDetail in a dialog, and an
        // empty array shows a short toast.
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);

                WebClient client = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getInboxListItem.php");

                var parameters = new NameValueCollection();
                parameters.Add("empno", GlobalVariable.UserEmployeeNo + "");
                parameters.Add("uuid", CrossDeviceInfo.Current.Id + "");
                parameters.Add("gid", channel_id);
                // st and en mark the first page as rows 1 to 10; loadMore continues this numbering
                // from 11.
                parameters.Add("st", "1");
                parameters.Add("en", "10");
               
                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (sender, e) =>
                {
                    // The reply is handled on the UI thread because it changes views and the
                    // adapter.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed, so network errors
                            // reach the catch below and show a toast instead of the list.
                            inbox_json = System.Text.Encoding.UTF8.GetString(e.Result);
                            _myInboxItem = JsonConvert.DeserializeObject<List<InboxItems>>(inbox_json);
                            if (_myInboxItem.Count != 0)
                            {
                                if (_myInboxItem[0].StatusCode == "200")
                                {
                                    SetUpRecyclerView(recyclerView);

                                    // A successful full reload turns paging back on after a failed
                                    // page turned it off.
                                    if (stoponScrollListener == true)
                                        stoponScrollListener = false;
                                }
                                else
                                {
                                    var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                    builder.SetMessage(_myInboxItem[0].StatusDetail);
                                    builder.SetPositiveButton("ปิด", (c, ev) =>
                                    {
                                        return;
                                    });
                                    builder.Show();
                                    var dialog = builder.Create();
                                    dialog.Show();
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex2)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        };

                        // This runs after both success and a caught error, so the overlay is
                        // hidden whatever the reply was.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Replaces the adapter with a new one built only from the first-page JSON, so rows added
        // by scrolling are dropped on every reload. The progress overlay is hidden on both the
        // success path and the error path.
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new InboxRecyclerViewAdapter(this, inbox_json, this.Resources, recyclerView, channel_id);

                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }

            progressDialog.hideProgress();
        }

        // Fetches the unread total for the channel. When StatusCode is "200", the action bar title
        // becomes that number followed by a label; any other status leaves the title unchanged. A
        // delete also calls this, after a one-second delay.
        public void setNonReadMessage()
        {
            try
            {
                WebClient client = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getNonReadInboxTotal.php");

                var parameters = new NameValueCollection();
                parameters.Add("empno", GlobalVariable.UserEmployeeNo + "");
                parameters.Add("uuid", CrossDeviceInfo.Current.Id + "");
                parameters.Add("gid", channel_id);

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (object sender, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            String downloadedString = System.Text.Encoding.UTF8.GetString(e.Result);
                            nonreadItemCount = JsonConvert.DeserializeObject<InboxNonReadItemCount>(downloadedString);

                            if (nonreadItemCount.StatusCode == "200")
                            {
                                // TotalNonRead is joined as text, so a total of 3 gives a title
                                // starting with "3 ".
                                SupportActionBar.Title = nonreadItemCount.TotalNonRead + " " + "ข้อความ";
                            }
                        }
                        catch (Exception ex2)
                        {
                            Toast.MakeText(this, "ไม่สามารถยันทึกข้อมูลได้", ToastLength.Short).Show();
                        };
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
            }
        }

        // Starts a fresh first-page load and the unread count, and clears the search box. The
        // spinner is turned off by the worker's completion, which does not wait for either reply.
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                bottomNavigationInbox.Visibility = ViewStates.Gone;

                BackgroundWorker worker = new BackgroundWorker();

                //loaded recycler list all data
                loadData(_recyclerView);

                // Work_DoWork has an empty body, so RunWorkerCompleted follows soon after the
                // worker starts.
                worker.DoWork += Work_DoWork;
                worker.RunWorkerCompleted += Work_RunWorkerCompleted;
                worker.RunWorkerAsync();

                //search filter
                if (_adapter != null)
                {
                    // This filters the adapter that is current now; when the loadData reply
                    // arrives, a new adapter replaces it.
                    _adapter.Filter.InvokeFilter("");//filter data list
                    _searchView.OnActionViewCollapsed();
                }

                setNonReadMessage();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the pull-to-refresh spinner.
            refreshLayout.Refreshing = false; //Dismiss the refreshing icon
        }

        // Sets the linear layout manager and hooks LoadMoreEvent. A page is requested only when no
        // page load is pending, the last item is fully visible, paging has not been stopped, the
        // adapter is not in edit mode and the search box is empty. For example, with 10 items the
        // last fully visible position must be 9. Errors inside the handler are ignored.
        private void initScrollListener()
        {
            try
            {
                _LayoutManager = new LinearLayoutManager(this);
                _recyclerView.SetLayoutManager(_LayoutManager);
                OnScrollListener onScrollListener = new OnScrollListener(_LayoutManager);

                //scroll load more
                onScrollListener.LoadMoreEvent += (object sender, EventArgs e) =>
                {
                    try
                    {
                        if (!isLoading)
                            if (_LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1 && stoponScrollListener == false && _adapter.getMode() != "edit")
                                if (_searchView.Query.Trim() == "")
                                {
                                    // Setting this before loadMore makes later scroll events do
                                    // nothing until the page reply clears it.
                                    isLoading = true;

                                    loadMore();
                                }
                    }
                    catch
                    {

                    }
                };

                _recyclerView.AddOnScrollListener(onScrollListener);
            }
            catch
            {

            }
        }

        // Adds a loading row, then after 2000 ms posts the next-page request on the current
        // thread's looper. The reply handler removes the loading row before it adds the new rows.
        private void loadMore()
        {
            try
            {
                List<InboxItems> moreInboxItem;

                // A null entry acts as the loading row. While it is present, getItemCount() - 1
                // equals the number of real rows, which the range arithmetic below depends on.
                _adapter.addItem(null);
                _adapter.NotifyItemInserted(_adapter.getItemCount() - 1);

                new Handler().PostDelayed(() =>
                {
                    try
                    {
                        // The new page asks for the ten rows after the loaded ones (the count less
                        // the loading row), in the same 1-based numbering as the first page. With
                        // 10 rows loaded, the request is st=11, en=20.
                        int st = _adapter.getItemCount() - 1;
                        int en = st + 10;

                        WebClient client = new WebClient();
                        var uri = new Uri(GlobalVariable.ServicePath + "getInboxListItem.php");

                        var parameters = new NameValueCollection();
                        parameters.Add("empno", GlobalVariable.UserEmployeeNo + "");
                        parameters.Add("uuid", CrossDeviceInfo.Current.Id + "");
                        parameters.Add("gid", channel_id);
                        parameters.Add("st", (st + 1).ToString());
                        parameters.Add("en", en.ToString());

                        client.UploadValuesAsync(uri, parameters);
                        client.UploadValuesCompleted += (object sender, UploadValuesCompletedEventArgs e) =>
                        {
                            RunOnUiThread(() =>
                            {
                                // Removes the loading row at the last index. After that the count
                                // equals the old index, so NotifyItemRemoved gets the right
                                // position: with 11 items the loader is at 10, removeItem(10)
                                // runs, and 10 is reported.
                                _adapter.removeItem(_adapter.getItemCount() - 1);
                                _adapter.NotifyItemRemoved(_adapter.getItemCount());

                                try
                                {
                                    String inboxMoreJson = System.Text.Encoding.UTF8.GetString(e.Result);
                                    moreInboxItem = JsonConvert.DeserializeObject<List<InboxItems>>(inboxMoreJson);

                                    // A "200" status passes the raw JSON to addItem to add the
                                    // page's rows, and any other status stops paging. An empty
                                    // array throws when index 0 is read and is handled like a
                                    // failed read, with a toast.
                                    if (moreInboxItem[0].StatusCode == "200")
                                    {
                                        _adapter.addItem(inboxMoreJson);
                                    }
                                    else
                                    {
                                        if (moreInboxItem[0].StatusCode != "200")
                                            stoponScrollListener = true;
                                    }
                                }
                                catch
                                {
                                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                };

                                // The whole list is redrawn and the paging gate is cleared whether
                                // or not rows were added.
                                _adapter.NotifyDataSetChanged();
                                isLoading = false;
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                        // Cleared here when the request could not be sent, otherwise when the
                        // reply has been handled.
                        isLoading = false;
                    }
                }, 2000);
            }
            catch
            {

            }
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        // Passes permission results to Xamarin.Essentials, which was set up with Platform.Init in
        // OnCreate.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private void HandleBackstackChanged(object sender, EventArgs e)
        {
            // The up arrow is shown only while the support fragment back stack has entries.
            this.ActionBar.SetDisplayHomeAsUpEnabled((this.SupportFragmentManager.BackStackEntryCount > 0));
        }

        // Builds the search action from the menu layout. Each text change filters the current
        // adapter. Submitting only shows a toast with the query and marks the event handled.
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                this.MenuInflater.Inflate(Resource.Layout.orders_list_menu, menu);

                _searchView = menu.FindItem(Resource.Id.action_search).ActionView.JavaCast<SearchView>();
                // The keyboard shows a Done action instead of the default search key.
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;
                SearchManager searchManager = (SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));

                _searchView.QueryTextChange += (s, e) =>
                {
                    // _adapter is null until the first successful load, so typing before then does
                    // nothing.
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };

                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    e.Handled = true;
                };
            }catch (Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // The toolbar up arrow closes this activity instead of going to a parent screen.
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    Finish();

                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                this.SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }
        }

        // Sends the exception to SendMobileDeviceErrorLog under the code "INB" with the line
        // number of the frame where it was thrown. Any failure while reporting is swallowed, so
        // calling this from a catch block cannot throw again.
        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace stackTrace = new StackTrace(ex, true);
                // GetFileLineNumber returns 0 when debug symbols for that frame are not available.
                var lineNumber = stackTrace.GetFrame(0).GetFileLineNumber();

                SendMobileDeviceErrorLog sendError = new SendMobileDeviceErrorLog(this, "INB", ex, lineNumber);
                sendError.Execute();
            }
            catch (Exception)
            {
            }
        }

        // Back always closes the activity.
        public override void OnBackPressed()
        {
            Finish();
            return;
        }

        // For the delete action, this tells the adapter to delete and redraw, hides the bar,
        // reloads the first page, clears the search filter, and then updates the unread title
        // after one second. Other menu items are ignored.
        private void BottomNavigationInbox_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            int id = e.Item.ItemId;

            if (id == Resource.Id.action_delete)
            {
                _adapter.deleteItem();
                _adapter.NotifyDataSetChanged();

                try
                {
                    bottomNavigationInbox.Visibility = ViewStates.Gone;
                    //get data after deleted items
                    loadData(_recyclerView);

                    //search filter
                    if (_adapter != null)
                    {
                        _adapter.Filter.InvokeFilter("");//filter data list
                        _searchView.OnActionViewCollapsed();
                    }

                    //Refresh the unread count
                    Handler handler = new Handler();
                    // Delay 1 seconds
                    handler.PostDelayed(setNonReadMessage, 1000);
                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }
            }
        }

        private void hideBottomNavigationView(BottomNavigationView view)
        {
            view.ClearAnimation();
            // Slides the view down by its minimum height over 300 ms; its Visibility stays as it
            // was.
            view.Animate().TranslationY(view.MinimumHeight).SetDuration(300);
        }
    }
}
