/*
 * Lists accident cars matching a search text in pages of ten, fetched by POST from the
 * getAccidentCarList.php service and shown in a RecyclerView. OnCreate reads queryValue from the
 * starting Intent. loadData then fetches rows 1 to 10 and builds a new adapter from the raw JSON.
 * A scroll listener calls loadMore when the last row is fully visible, and loadMore appends the
 * next ten rows behind a null placeholder row. isLoading prevents overlapping page requests, and
 * stoponScrollListener stops paging once a page comes back empty, until a fresh load succeeds. The
 * search view filters the adapter as the user types, and paging is skipped while it holds text.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using CyviMex.Models;
using CyviMex.Helpers;
using System.Text;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    [Activity(Label = "รายการรถยนต์", Name = "CyviMex.AccidentCar")]
    public class AccidentCar : AppCompatActivity
    {
        /// <summary>
        /// Sent with each error report so logged failures identify this screen.
        /// </summary>
        private string pageCode = "M306-1";
        /// <summary>
        /// Shared progress dialog, shown by loadData and hidden once its response has been handled.
        /// </summary>
        private newMyloading progressDialog = newMyloading.getInstance();
        /// <summary>
        /// Assigned in OnCreateOptionsMenu and read by the refresh and scroll handlers.
        /// </summary>
        AndroidX.AppCompat.Widget.SearchView _searchView;
        private string dataType;
        AccidentCarRecyclerViewAdapter _adapter;
        AndroidX.RecyclerView.Widget.RecyclerView _recyclerView;
        public SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Set when a load-more page returns no rows; while set, scrolling to the end requests
        /// nothing more. A first-page load that returns rows clears it.
        /// </summary>
        private bool stoponScrollListener = false;
        AndroidX.RecyclerView.Widget.LinearLayoutManager _LayoutManager;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.RecyclerViewPage);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbarAccidentViewBill);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Clears the shared flag at start-up; OnActivityResult clears it again for request
                // code 102.
                GlobalVariable.IntentIEventOnRecycleView = false;
                MainMenu.ThedeiceTracker.FunctionUsedName = "รายการรถยนต์";
                // Only queryValue is read from the Intent; an absent extra becomes an empty
                // string, which is still posted as queryVal.
                passQueryValue = Intent.GetStringExtra("queryValue") ?? string.Empty;
                _recyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.accident_car_recyclerview);
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.accidentCarMenuRefresher);

                refreshLayout.SetColorSchemeColors(new int[] { Color.Red, Color.Green, Color.Blue, Color.Yellow });
                refreshLayout.Refresh += RefreshLayout_Refresh;

                pageInitial();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Starts a fresh first-page load, then clears the filter and collapses the search view.
        /// Because loadData completes asynchronously, the filter reset applies to the current
        /// adapter, which the new one replaces when the reply arrives.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                // The worker's DoWork is empty, so its only effect is that RunWorkerCompleted
                // turns the refresh spinner off once the worker has run.
                BackgroundWorker _Work = new BackgroundWorker();
                loadData(_recyclerView);
                _Work.DoWork += Work_DoWork;
                _Work.RunWorkerCompleted += Work_RunWorkerCompleted;
                _Work.RunWorkerAsync();
                if (_adapter != null)
                {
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

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }
        private void pageInitial()
        {
            loadData(_recyclerView);
            initScrollListener();
        }
        /// <summary>
        /// passQueryValue is the search text posted with every request; lstData and jsonString hold
        /// the last first-page reply, and SetUpRecyclerView builds its adapter from jsonString.
        /// </summary>
        string passQueryValue;
        List<ModelCarList> lstData;
        string jsonString;
        /// <summary>
        /// Posts st=1 and en=10 with the search text and the user's region, and handles the reply
        /// on the UI thread. A non-empty list replaces the adapter and re-enables paging. An empty
        /// list shows a no-data toast and keeps the current adapter. A failed request, whose Result
        /// then throws, or a body that is not a JSON list or parses to null, lands in the catch and
        /// shows a fetch-failed toast. The progress dialog is hidden once the reply is handled.
        /// </summary>
        private void loadData(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getAccidentCarList.php");
                NameValueCollection postData = new NameValueCollection();
                postData.Add("st", "1");
                postData.Add("en", "10");
                postData.Add("queryVal", passQueryValue);
                postData.Add("region", GlobalVariable.UserRegion.ToString());
                webClient.UploadValuesAsync(uri, postData);
                webClient.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonString = System.Text.Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<ModelCarList>>(jsonString);
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                                if (stoponScrollListener)
                                {
                                    stoponScrollListener = false;
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Builds a new adapter from jsonString and sets it on the view, replacing whatever the
        /// previous adapter displayed.
        /// </summary>
        private void SetUpRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                _adapter = new AccidentCarRecyclerViewAdapter(this, jsonString, this.Resources, recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }
            progressDialog.hideProgress();
        }
        private void HandleBackstackChanged(object sender, EventArgs e)
        {
            this.ActionBar.SetDisplayHomeAsUpEnabled(this.SupportFragmentManager.BackStackEntryCount > 0);
        }

        /// <summary>
        /// Reports the exception with pageCode and the source line of its innermost frame, or 0
        /// when unknown; failures while reporting are swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The search view comes from the activity layout, not from the menu, which is left to the
        /// base class. Typing filters the current adapter and does nothing before one exists.
        /// Submitting is marked handled, so the search view does not run its default submit action.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Search;
                Android.App.SearchManager searchManager = (Android.App.SearchManager)GetSystemService(Android.Content.Context.SearchService);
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
            return base.OnCreateOptionsMenu(menu);
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 102)
                {
                    GlobalVariable.IntentIEventOnRecycleView = false;
                    RefreshLayout_Refresh_CloseIntent();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
        public void RefreshLayout_Refresh_CloseIntent()
        {
        }
        /// <summary>
        /// Attaches a vertical LinearLayoutManager and a listener whose LoadMoreEvent asks for the
        /// next page. A page is requested only when no request is in flight, the last fully visible
        /// position is the adapter's last item, paging has not been stopped, and the search query
        /// is blank. Exceptions in the handler show a fetch-failed toast.
        /// </summary>
        private void initScrollListener()
        {
            try
            {
                _LayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this);
                _recyclerView.SetLayoutManager(_LayoutManager);
                OnScrollListener onScrollListener = new OnScrollListener(this._LayoutManager);
                onScrollListener.LoadMoreEvent += (object sender, EventArgs e) =>
                {
                    try
                    {
                        if (isLoading == false && _LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1)
                        {
                            if (stoponScrollListener == false && _searchView.Query.Trim() == "")
                            {
                                // Set before loadMore so repeated scroll events during the delay
                                // and the request cannot start a second page.
                                isLoading = true;
                                loadMore();
                            }
                        }
                    }
                    catch
                    {
                        Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }
                };
                _recyclerView.AddOnScrollListener(onScrollListener);
            }
            catch
            {

            }
        }
        private bool isLoading = false;
        /// <summary>
        /// Appends a null item as a loading placeholder row, then after a delay posts the next
        /// ten-row range. The reply is handled on the UI thread, where the placeholder is removed
        /// first. A non-empty page is then passed to the adapter as raw JSON to append, while an
        /// empty or null page sets stoponScrollListener to end paging.
        /// </summary>
        private void loadMore()
        {
            List<ModelCarList> moreInboxItem;
            try
            {
                // A null item stands for the loading row; it must be the last item, because the
                // reply removes the last position.
                _adapter.addItem(null);
                _adapter.NotifyItemInserted(_adapter.getItemCount() - 1);

                Android.OS.Handler handler = new Android.OS.Handler();
                Action action = () =>
                {
                    try
                    {
                        int st, en;
                        // The count is read when the delayed action runs, so it includes the
                        // placeholder, which is subtracted. A count of 11 posts st=11 and en=20.
                        st = _adapter.getItemCount() - 1;
                        en = st + 10;
                        WebClient webClient = new WebClient();
                        NameValueCollection postData = new NameValueCollection();
                        postData.Add("st", (st + 1).ToString());
                        postData.Add("en", en.ToString());
                        postData.Add("queryVal", passQueryValue);
                        postData.Add("region", GlobalVariable.UserRegion.ToString());
                        Uri uri = new Uri(GlobalVariable.ServicePath + "getAccidentCarList.php");
                        webClient.UploadValuesAsync(uri, postData);
                        webClient.UploadValuesCompleted += (o, e) =>
                        {
                            RunOnUiThread(() =>
                            {
                                // The placeholder is removed before parsing, so it goes even if
                                // the reply fails. After removal the count equals the removed
                                // index: with 11 items, index 10 is removed, the count becomes 10
                                // and position 10 is reported.
                                _adapter.removeItem(_adapter.getItemCount() - 1);
                                _adapter.NotifyItemRemoved(_adapter.getItemCount());
                                try
                                {
                                    string jsonString = System.Text.Encoding.UTF8.GetString(e.Result);
                                    // A body that deserializes to null or an empty list ends
                                    // paging; an unreadable body only shows a toast and leaves
                                    // paging enabled.
                                    moreInboxItem = JsonConvert.DeserializeObject<List<ModelCarList>>(jsonString);
                                    if (moreInboxItem != null && moreInboxItem.Count != 0)
                                    {
                                        _adapter.addItem(jsonString);
                                    }
                                    else
                                    {
                                        stoponScrollListener = true;
                                    }
                                }
                                catch
                                {
                                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                }
                                // Called in every outcome so the view reflects the removal and any
                                // appended rows.
                                _adapter.NotifyDataSetChanged();
                                isLoading = false;
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                        // The flag is cleared here when the request could not start, otherwise
                        // when the response has been handled.
                        isLoading = false;
                    }
                };
                // The 2000 ms delay keeps the placeholder row visible before the request is made.
                handler.PostDelayed(action, 2000);
            }
            catch
            {

            }
        }

        /// <summary>
        /// On yes, the tracker's function name is set to "safety menu" before the activity
        /// finishes; the Up event is consumed whichever button is chosen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    MainMenu.ThedeiceTracker.FunctionUsedName = ("safety menu");
                    Finish();
                    return;

                });
                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    return;
                });
                Dialog dialog = alert.Create();
                dialog.Show();
                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }
        /// <summary>
        /// The base method is not called, so the screen closes only through the dialog's yes
        /// button.
        /// </summary>
        public override void OnBackPressed()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("คำเตือน");
            alert.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                MainMenu.ThedeiceTracker.FunctionUsedName = ("safety menu");
                Finish();
                return;

            });
            alert.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
                return;
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
    }
}
