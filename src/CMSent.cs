/*
 * An Android screen that lists the messages sent to one channel and lets the user post a new one.
 * OnCreate reads the channel token, id and name from the launching intent. It also shows the send
 * icon only while the message box holds text. It then calls loadData, which asks the service for
 * rows 1 to 7 and builds a new adapter from the raw JSON reply. Scrolling to the last item calls
 * loadMore, which adds a placeholder row, waits two seconds and fetches the next ten rows. A send
 * that the service answers with "200" sets flagRefresh and reloads the first page through
 * loadDataUpdate; flagRefresh is returned to the caller when the user confirms leaving. The reply
 * callbacks all run on the UI thread and coordinate through the shared fields jsonString,
 * isLoading and stoponScrollListener.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Android.Text;
using Android.Widget;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Net;
using Android.Views;
using AndroidX.AppCompat.Widget;
using System.Collections.Specialized;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Content.PM;
using Android.Runtime;
using CyviMex.Models;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace CyviMex
{
    /// <summary>
    /// The portrait lock and the handled Orientation and ScreenSize changes keep Android from
    /// recreating the activity, so the loaded pages and flags survive those changes. StateHidden
    /// keeps the keyboard closed on entry, and AdjustResize keeps the message box above the
    /// keyboard.
    /// </summary>
    [Activity(Label = "ส่งข้อความ", WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait,
    ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize, Name = "CyviMex.CMSent", Theme = "@style/AppTheme")]
    public class CMSent : AppCompatActivity
    {
        /// <summary>
        /// Identifies this screen in every error report built by SendErrorException.
        /// </summary>
        string pageCode = "M109-1";
        SearchView _searchView;
        string dataType;
        CMSentRecyclerViewAdapter _adapter;
        RecyclerView _recyclerView;
        public SwipeRefreshLayout refreshLayout;
        /// <summary>
        /// Set to true when loadMore receives an empty or null page, and cleared again by a
        /// successful loadData or loadDataUpdate.
        /// </summary>
        bool stoponScrollListener;
        LinearLayoutManager _LayoutManager;
        /// <summary>
        /// True from the moment loadMore is called until its reply has been handled, so that scroll
        /// events cannot start overlapping page requests.
        /// </summary>
        bool isLoading;
        /// <summary>
        /// channelToken is what a send posts as the token field, while channel is the id used for
        /// every log request. channelName is only used as the toolbar title.
        /// </summary>
        string channelToken;
        string channel;
        string channelName;
        ImageView imgSend;
        Android.Widget.EditText edtMessage;
        /// <summary>
        /// A shared loading indicator taken from getInstance. loadData shows it and the load paths
        /// hide it again.
        /// </summary>
        private CyviMex.Helpers.newMyloading progressDialog = CyviMex.Helpers.newMyloading.getInstance();
        /// <summary>
        /// Becomes true after the first send that the service accepts. It is handed back to the
        /// caller when the user leaves the screen.
        /// </summary>
        bool flagRefresh = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                SetContentView(Resource.Layout.CMSent);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_sent);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icons_arrow_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                GlobalVariable.IntentIEventOnRecycleView = false;
                MainMenu.ThedeiceTracker.FunctionUsedName = "CMSent";
                // A missing extra becomes an empty string, so the later string interpolations
                // never produce null.
                channelToken = Intent.GetStringExtra("channelToken") ?? string.Empty;
                channel = Intent.GetStringExtra("channel") ?? string.Empty;
                channelName = Intent.GetStringExtra("channelName") ?? string.Empty;
                SupportActionBar.Title = $"{channelName}";

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewIncidentWorklist);
                _LayoutManager = new LinearLayoutManager(this);
                // With ReverseLayout, adapter position 0 is drawn at the bottom and higher
                // positions stack upward. The item whose visibility triggers loadMore is therefore
                // the top-most row.
                _LayoutManager.ReverseLayout = true;
                _LayoutManager.StackFromEnd = true;
                _recyclerView.SetLayoutManager(_LayoutManager);
                imgSend = FindViewById<ImageView>(Resource.Id.imgSend);
                edtMessage = FindViewById<Android.Widget.EditText>(Resource.Id.edtMessage);
                imgSend.Click += sendMessage;
                // The send icon starts hidden and disabled because the box is empty when the
                // screen opens.
                imgSend.Enabled = false;
                imgSend.Visibility = Android.Views.ViewStates.Gone;
                // The send icon is shown and enabled only while the box is non-empty. This handler
                // also runs when a successful send clears the text, and that hides the icon again.
                edtMessage.TextChanged += (c, e) =>
                {
                    if (edtMessage.Text.ToString() != "")
                    {
                        imgSend.Enabled = true;
                        imgSend.Visibility = Android.Views.ViewStates.Visible;
                    }
                    else
                    {
                        imgSend.Enabled = false;
                        imgSend.Visibility = Android.Views.ViewStates.Gone;
                    }
                };
                pageInitial();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }


        private void pageInitial()
        {
            // loadData returns before its reply arrives, so initScrollListener runs while _adapter
            // may still be null.
            loadData(_recyclerView);
            initScrollListener();
        }

        private void sendMessage(object sender, EventArgs e)
        {
            try
            {
                // Both controls are locked while the request is in flight, which stops the same
                // text being sent twice. The loading image replaces the send image until the reply
                // is handled.
                imgSend.Enabled = false;
                edtMessage.Enabled = false;
                imgSend.SetImageResource(Resource.Drawable.ic_icon_load);
                // Initialize WebClient
                WebClient webClient = new WebClient();

                // Set our url that we will send data to
                Uri uri = new Uri($"{GlobalVariable.ServicePath}send_notification_to_channel.php");

                NameValueCollection parameters = new NameValueCollection();
                // The message text, the channel token and the current employee number are posted,
                // along with a fixed title string.
                parameters.Add("msg", $"{edtMessage.Text}");
                parameters.Add("token", $"{channelToken}");
                parameters.Add("title", $"แจ้งข่าวสาร");
                parameters.Add("owner", $"{GlobalVariable.UserEmployeeNo}");

                // UploadValuesAsync returns at once. The completion handler moves onto the UI
                // thread with RunOnUiThread before it touches any view.
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs args) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading args.Result throws when the upload failed or was cancelled.
                            // That lands in the catch below, which shows the connection-error
                            // dialog.
                            jsonString = System.Text.Encoding.UTF8.GetString(args.Result);
                            // Only a reply body of exactly "200" counts as success. Any other
                            // text, including "200" followed by a newline, shows the failure
                            // dialog.
                            if (jsonString == "200")
                            {
                                flagRefresh = true;
                                loadDataUpdate(_recyclerView);
                                // Clearing the box fires TextChanged, which hides and disables the
                                // send icon.
                                edtMessage.Text = "";
                            }
                            else
                            {
                                AlertDialog.Builder alertReLoad = new AlertDialog.Builder(this);
                                alertReLoad.SetTitle("แจ้งเตือน");
                                alertReLoad.SetMessage("การส่งข้อความไม่สำเร็จ");
                                // The button only dismisses the dialog. The unsent text stays in
                                // the box.
                                alertReLoad.SetPositiveButton("ลองใหม่", (senderAlert, args2) =>
                                {
                                    return;
                                });
                                Dialog dialog = alertReLoad.Create();
                                dialog.Show();
                            }
                        }
                        catch (Exception eee)
                        {
                            AlertDialog.Builder alertReLoad = new AlertDialog.Builder(this);
                            alertReLoad.SetTitle("แจ้งเตือน");
                            alertReLoad.SetMessage("เกิดข้อผิดพลาดการเชื่อมต่อ");
                            alertReLoad.SetPositiveButton("ลองใหม่", (senderAlert, args3) =>
                            {
                                return;
                            });
                            Dialog dialog = alertReLoad.Create();
                            dialog.Show();
                        }
                        // These steps run after both success and failure. After a failure the send
                        // icon stays disabled and hidden until the text is edited again, because
                        // only the TextChanged handler turns it back on.
                        imgSend.Visibility = Android.Views.ViewStates.Gone;
                        edtMessage.Enabled = true;
                        imgSend.SetImageResource(Resource.Drawable.send_icons);
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                // The indicator is hidden again on both the success path and the error path of the
                // reply.
                progressDialog.showProgress(this, "Loading...", false);
                // Initialize WebClient
                WebClient webClient = new WebClient();

                // Set our url that we will send data to
                Uri uri = new Uri($"{GlobalVariable.ServicePath}getSentMessageLog.php");

                NameValueCollection parameters = new NameValueCollection();
                // The first page is always positions 1 to 7 of the service's numbering. loadMore
                // continues from the adapter's item count.
                parameters.Add("st", "1");
                parameters.Add("en", "7");
                parameters.Add("channelID", $"{this.channel}");

                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            jsonString = System.Text.Encoding.UTF8.GetString(e.Result);
                            // lstData only serves to test for an empty page, since the adapter is
                            // built from jsonString itself. If the JSON decodes to null, reading
                            // Count throws and the error dialog appears.
                            lstData = JsonConvert.DeserializeObject<List<InboxItems>>(jsonString);
                            // An empty page creates no adapter. On the first load _adapter then
                            // stays null for the search and scroll handlers.
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                                if (stoponScrollListener)
                                    stoponScrollListener = false;
                            }
                            progressDialog.hideProgress();
                        }
                        catch (Exception exec)
                        {

                            AlertDialog.Builder alertReLoad = new AlertDialog.Builder(this);
                            alertReLoad.SetTitle("แจ้งเตือน");
                            alertReLoad.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alertReLoad.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                // If the first page cannot be read, choosing the button closes the
                                // whole screen.
                                this.Finish();
                            });
                            Dialog dialog = alertReLoad.Create();
                            dialog.Show();
                            progressDialog.hideProgress();
                            return;
                        }
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Sends the same request as loadData but without the loading indicator, and is called
        /// after a successful send. It always builds a new adapter, so pages added by loadMore are
        /// dropped. It then scrolls to position 0, which the reversed layout draws at the bottom.
        /// </summary>
        private void loadDataUpdate(RecyclerView recyclerView)
        {
            try
            {
                // Initialize WebClient
                WebClient webClient = new WebClient();

                // Set our url that we will send data to
                Uri uri = new Uri($"{GlobalVariable.ServicePath}getSentMessageLog.php");

                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("st", "1");
                parameters.Add("en", "7");
                parameters.Add("channelID", $"{this.channel}");

                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                   {
                       try
                       {
                           jsonString = System.Text.Encoding.UTF8.GetString(e.Result);
                           lstData = JsonConvert.DeserializeObject<List<InboxItems>>(jsonString);
                           if (lstData.Count != 0)
                           {
                               SetUpRecyclerView(recyclerView);
                               // The list is back to its first page, so older pages may be
                               // fetched again.
                               stoponScrollListener = false;
                               // Position 0 is the bottom row in the reversed layout.
                               _recyclerView.SmoothScrollToPosition(0);

                           }
                       }
                       catch (Exception exec)
                       {
                           AlertDialog.Builder alertReLoad = new AlertDialog.Builder(this);
                           alertReLoad.SetTitle("แจ้งเตือน");
                           alertReLoad.SetMessage("ไม่สามารถดึงข้อมูลได้");
                           alertReLoad.SetPositiveButton("ปิด", (senderAlert, args) =>
                           {
                               this.Finish();
                           });
                           Dialog dialog = alertReLoad.Create();
                           dialog.Show();
                           return;
                       }
                   });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }


        /// <summary>
        /// Reads the shared jsonString field, so it must run right after a page has been stored
        /// there. Each call replaces the previous adapter and any pages that loadMore added to it.
        /// </summary>
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new CMSentRecyclerViewAdapter(this, jsonString, this.Resources, recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }
            progressDialog.hideProgress();
        }

        /// <summary>
        /// Shows the up arrow on the framework ActionBar only while the fragment back stack has
        /// entries.
        /// </summary>
        private void HandleBackstackChanged(object sender, System.EventArgs e)
        {
            this.ActionBar.SetDisplayHomeAsUpEnabled(this.SupportFragmentManager.BackStackEntryCount > 0);
        }

        /// <summary>
        /// Takes the line number from the top frame of the exception's stack trace and sends it
        /// with pageCode through SendMobileDeviceErrorLog. Any failure while building or sending
        /// the report is swallowed, so reporting an error never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int iLine = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, iLine).Execute();
            }
            catch (Exception ex1)
            {

            }
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            try
            {
                // The search view comes from the activity layout, not from the menu. The menu
                // itself is left to the base implementation.
                _searchView = FindViewById<SearchView>(Resource.Id.searchView);

                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Search;

                Android.App.SearchManager manager = (Android.App.SearchManager)GetSystemService(Context.SearchService);
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));

                // Filtering happens on text change instead of on submit.
                _searchView.QueryTextChange += (s, e) =>
                {
                    // Every keystroke re-filters the adapter, once a successful load has created
                    // it.
                    this._adapter?.Filter.InvokeFilter(e.NewText);
                };

                // Marking the submit as handled keeps the search view from running its default
                // search action. Filtering has already happened on each text change.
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
                // Only request code 102 is acted on, and it clears the shared recycler-view flag.
                // Other results go straight to the base class.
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

        void initScrollListener()
        {
            try
            {
                // A new layout manager with the same settings replaces the one set in OnCreate.
                // _LayoutManager then refers to the manager that is attached and read by the
                // scroll check.
                _LayoutManager = new LinearLayoutManager(this);
                _LayoutManager.ReverseLayout = true;
                _LayoutManager.StackFromEnd = true;
                _LayoutManager.ScrollToPosition(0);
                _LayoutManager.ScrollToPositionWithOffset(0, 0);
                _recyclerView.SetLayoutManager(_LayoutManager);
                var scrollListener = new OnScrollListener(_LayoutManager);
                // A page is requested only when all four guards pass: no load is running, the last
                // item is fully visible, the end has not been reached, and the search box is
                // empty.
                scrollListener.LoadMoreEvent += (sender, e) =>
                {
                    try
                    {
                        if (!isLoading)
                        {
                            // With 7 items, a load starts once position 6 is completely visible.
                            // Because of the reversed layout, that is the top row.
                            if (_LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1)
                            {
                                //bottom of list!
                                if (!stoponScrollListener)
                                {
                                    if (_searchView.Query.Trim() == "")
                                    {
                                        isLoading = true;
                                        loadMore();
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception during the check, such as a missing adapter, produces a
                        // short toast instead of a crash.
                        Toast.MakeText(this, $"ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }
                };
                _recyclerView.AddOnScrollListener(scrollListener);
            }
            catch
            {

            }
        }

        private void loadMore()
        {
            try
            {
                // A null item is added as a placeholder row at the last index before the request
                // goes out.
                this._adapter.addItem(null);
                this._adapter.NotifyItemInserted(this._adapter.getItemCount() - 1);
                // The handler is created during a scroll callback on the UI thread, so the delayed
                // block also runs there, 2000 ms later.
                new Handler().PostDelayed(() =>
                {
                    try
                    {
                        // The count less the loading row added above: 7 loaded rows ask for st 8
                        // to en 17.
                        int start = _adapter.getItemCount() - 1;
                        int end = start + 10;
                        // Initialize WebClient
                        WebClient webClient = new WebClient();

                        // Set our url that we will send data to
                        Uri uri = new Uri($"{GlobalVariable.ServicePath}getSentMessageLog.php");

                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("st", $"{start + 1}");
                        parameters.Add("en", $"{end}");
                        parameters.Add("channelID", $"{this.channel}");

                        webClient.UploadValuesAsync(uri, parameters);
                        webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                        {
                            RunOnUiThread(() =>
                            {
                                // The placeholder is removed before parsing, so it disappears
                                // whatever the outcome. After the removal the count equals the
                                // placeholder's old index. For example, 8 items become 7, and
                                // NotifyItemRemoved receives 7.
                                this._adapter.removeItem(this._adapter.getItemCount() - 1);
                                this._adapter.NotifyItemRemoved(this._adapter.getItemCount());
                                try
                                {
                                    var output = System.Text.Encoding.UTF8.GetString(e.Result);
                                    var moreInboxItem = JsonConvert.DeserializeObject<List<InboxItems>>(output);
                                    if (moreInboxItem != null && moreInboxItem.Count != 0)
                                    {
                                        // The adapter receives the raw JSON text of the page, in
                                        // the same way its constructor receives jsonString.
                                        this._adapter.addItem(output);
                                    }
                                    else
                                    {
                                        // An empty or null page means there is nothing older to
                                        // fetch. This blocks further loads until loadData or
                                        // loadDataUpdate succeeds again and clears the flag.
                                        stoponScrollListener = true;
                                    }
                                }
                                catch
                                {
                                    Toast.MakeText(this, $"ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                                }
                                // A full refresh follows every reply. isLoading is cleared only
                                // here on the reply path, so no new page request starts while one
                                // is still outstanding.
                                this._adapter.NotifyDataSetChanged();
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

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar up button leaves the screen only through the confirmation dialog, and
            // its flow matches the back button's.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("กลับ");
                alert.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    // The tracker name goes back to the channel list this screen returns to.
                    MainMenu.ThedeiceTracker.FunctionUsedName = "My Chanel";
                    Intent returnIntent = new Intent();
                    // The caller receives the text True or False instead of a boolean extra.
                    returnIntent.PutExtra("flagRefresh", flagRefresh.ToString());
                    SetResult(Result.Ok, returnIntent);
                    Finish();
                    return;

                });
                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    return;
                });
                Dialog dialog = alert.Create();
                dialog.Show();
                // Returning true consumes the event, so the base class does not also navigate up.
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The base method is never called, so the back key closes the screen only when the user
        /// confirms.
        /// </summary>
        public override void OnBackPressed()
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("กลับ");
            alert.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                // The tracker name goes back to the channel list, and the screen then returns Ok
                // with flagRefresh as text.
                MainMenu.ThedeiceTracker.FunctionUsedName = "My Chanel";
                Intent returnIntent = new Intent();
                returnIntent.PutExtra("flagRefresh", flagRefresh.ToString());
                SetResult(Result.Ok, returnIntent);
                Finish();
                return;

            });
            alert.SetNegativeButton("ไม่", (_, __) =>
            {

                return;
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
        /// <summary>
        /// jsonString is shared by every reply handler. A send writes its reply body there as well,
        /// and SetUpRecyclerView reads whatever was stored last.
        /// </summary>
        List<InboxItems> lstData;
        string jsonString;
    }
}
