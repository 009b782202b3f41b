/*
 * Loads the signed-in employee's inbox from a web service and shows it as a list of messages in a
 * RecyclerView. OnCreateView inflates the list and calls loadData, which posts the employee number
 * and device id; the completion handler runs on the UI thread, parses the JSON reply and, when the
 * first element reports status "200", builds the nested adapter from the same raw JSON. The
 * adapter binds each message, dims read ones, and on tap posts a read update to a second service,
 * then restyles the row and puts the returned unread total in the action bar title. Failures
 * during setup are sent to a device error log, and failures in replies are shown as toasts.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using SearchView = AndroidX.AppCompat.Widget.SearchView;
using AndroidX.Core.Content.Resources;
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
    /// Hosts the inbox list; its only view is the inflated RecyclerView, which is filled when the
    /// asynchronous load completes.
    /// </summary>
    public class InboxListFragment : Fragment
    {
        private Context mainContext;
        /// <summary>
        /// Parsed reply; only element 0 is checked for StatusCode and StatusDetail, and the adapter
        /// parses its own list from inbox_json.
        /// </summary>
        private List<InboxItems> _myInboxItem;
        private SearchView _searchView;
        /// <summary>
        /// Raw reply text, kept so SetUpRecyclerView can hand the same JSON to the adapter.
        /// </summary>
        private string inbox_json;
        /// <summary>
        /// Screen code sent with every error log from this fragment.
        /// </summary>
        private string pageCode = "M407";
        /// <summary>
        /// One progress dialog shared by loadData and its completion callback, which hides it.
        /// </summary>
        newMyloading progressDialog = new newMyloading();

        /// <summary>
        /// Parameterless constructor, which Android uses when it recreates the fragment.
        /// </summary>
        public InboxListFragment()
        {
        }

        public InboxListFragment(SearchView sview)
        {
            _searchView = sview;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Returns the list view at once; the load is asynchronous, so the list stays empty until
        /// the reply is handled.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.inboxlist_fragment, container, false) as RecyclerView;

            loadData(view);

            return view;
        }

        /// <summary>
        /// Posts the request and handles the reply in a callback: an empty array shows a toast, a
        /// first item with status "200" fills the list, and any other status shows its StatusDetail
        /// in a dialog.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                progressDialog.showProgress(Activity, "Loading...", true);
                var activity = Activity;
                var client = new WebClient();
                var uri = new System.Uri(GlobalVariable.ServicePath + "getInboxListItem.php");
                // Form fields sent to the service: employee number and device id.
                var parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("empno", GlobalVariable.UserEmployeeNo);
                parameters.Add("uuid", CrossDeviceInfo.Current.Id);

                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += (o, e) =>
                {
                    // Activity is null if the fragment is detached before the reply arrives; the
                    // activity captured at start is used to reach the UI thread.
                    activity.RunOnUiThread(() =>
                    {
                        // Reply arrived after the fragment lost its activity: only the progress
                        // dialog is hidden and nothing is shown.
                        if (Activity == null)
                        {
                            progressDialog.hideProgress();
                            return;
                        }
                        try
                        {
                            // Reading e.Result throws when the request failed or was cancelled;
                            // that case and unparsable JSON both land in the catch below and show
                            // a toast.
                            inbox_json = Encoding.UTF8.GetString(e.Result);
                            _myInboxItem = JsonConvert.DeserializeObject<List<InboxItems>>(inbox_json);
                            // Example: a reply of a single element with StatusCode "500" skips the
                            // list and shows that element's StatusDetail in a dialog.
                            if (_myInboxItem.Count != 0)
                            {
                                if (_myInboxItem[0].StatusCode == "200")
                                {
                                    SetUpRecyclerView(recyclerView);
                                }
                                else
                                {
                                    // One-button dialog; the empty handler means the button only
                                    // dismisses it.
                                    var dialog = new Android.App.AlertDialog.Builder(Context).Create();
                                    dialog.SetMessage(_myInboxItem[0].StatusDetail);
                                    dialog.SetButton("ตกลง", (c, ev) =>
                                    {

                                    });
                                    dialog.Show();
                                }
                            }
                            else
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Runs after the success, status-error and exception paths alike, so the
                        // progress dialog is hidden in each of them.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                // Reached only by errors while building the request, not by failures in the reply,
                // which are handled inside the callback.
                progressDialog.hideProgress();
                SendErrorException(ex);
            }
        }

        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                // The adapter receives the raw JSON and parses it again, so its list objects are
                // separate from _myInboxItem.
                recyclerView.SetAdapter(new InboxRecyclerViewAdapter(recyclerView.Context, inbox_json, Activity.Resources, recyclerView));
                // Empty listener; item taps are handled by the adapter's Click handler on each row
                // view.
                recyclerView.SetItemClickListener(delegate (RecyclerView rv, int position, View view)
                {

                });


            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Takes the line number from the exception's top stack frame (0 when no file information
        /// is available) and sends it with pageCode; any failure while reporting is swallowed so
        /// this method never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Binds inbox messages to rows and handles taps, which toggle single-line display and mark
        /// the message read on the server.
        /// </summary>
        public class InboxRecyclerViewAdapter : RecyclerView.Adapter
        {
            /// <summary>
            /// Resource id of the theme's selectable background, applied to every row in
            /// OnCreateViewHolder.
            /// </summary>
            int mBackground;
            List<InboxItems> mValues;
            /// <summary>
            /// Latest reply from the read-update service; it holds the status and the unread total.
            /// </summary>
            InboxNonReadItemCount nonreadItemCount;
            Android.Content.Res.Resources mResource;
            Context mcontext;
            RecyclerView recyclerView;
            readonly TypedValue mTypedValue = new TypedValue();

            public InboxRecyclerViewAdapter(Context context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {

                // Resolves the selectable background attribute once, so each new row reuses the
                // same resource id.
                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;

                nonreadItemCount = null;
                mValues = JsonConvert.DeserializeObject<List<InboxItems>>(items);
                mResource = res;
                mcontext = context;
                this.recyclerView = recyclerView;

            }



            public override int ItemCount => mValues.Count;


            /// <summary>
            /// Sets the icon, texts and read or unread styling, then removes and re-adds
            /// InboxItem_Click so a recycled row view carries exactly one handler.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewHolder = holder as InboxListViewHolder;
                int resourceId = 0;
                // The icon name is looked up as a field of Resource.Drawable by reflection; an
                // unknown name such as "xyz" makes GetField return null, the GetValue call then
                // throws, and the catch shows the default icon, and a null name throws in GetField
                // with the same result.
                if (mValues[position].msgIconName != "")
                {
                    try
                    {
                        if (typeof(Resource.Drawable).GetField(mValues[position].msgIconName).GetValue(null) != null)
                        {
                            resourceId = (int)typeof(Resource.Drawable).GetField(mValues[position].msgIconName).GetValue(null);
                            viewHolder.mImageView.SetImageResource(resourceId);
                        }
                    }
                    catch
                    {
                        viewHolder.mImageView.SetImageResource(Resource.Drawable.smsoutline30);
                    }
                }
                else
                {
                    viewHolder.mImageView.SetImageResource(Resource.Drawable.smsoutline30);
                }
                viewHolder.mTxtViewTitle.Text = mValues[position].messageTitle;
                viewHolder.mTxtViewMessage.Text = mValues[position].messageValue;

                Typeface _typeface = ResourcesCompat.GetFont(mcontext, Resource.Font.supermarket);


                // Both branches set every styled property, because recycled holders keep the look
                // of the row they showed last.
                if (mValues[position].IsRead == true)
                {
                    viewHolder.mTxtViewTitle.SetTextColor(Color.ParseColor("#D8747474"));
                    viewHolder.mTxtViewMessage.SetTextColor(Color.ParseColor("#D8747474"));
                    viewHolder.mImageView.Alpha = 0.3f;
                    viewHolder.mTxtViewIsread.Visibility = ViewStates.Visible;
                }
                else
                {
                    viewHolder.mTxtViewTitle.SetTextColor(Color.ParseColor("#ffffffff"));
                    viewHolder.mTxtViewMessage.SetTextColor(Color.ParseColor("#ffffffff"));
                    viewHolder.mTxtViewIsread.Visibility = ViewStates.Gone;
                    viewHolder.mImageView.Alpha = 1f;
                }

                ((InboxListViewHolder)holder).mView.Click -= InboxItem_Click;
                ((InboxListViewHolder)holder).mView.Click += InboxItem_Click;
            }

            /// <summary>
            /// Maps the tapped view back to its adapter position, then updates that item and its
            /// holder; IsRead is set locally before the server replies, so a later bind shows the
            /// row as read even if the update fails.
            /// </summary>
            void InboxItem_Click(object sender, EventArgs e)
            {
                int position = recyclerView.GetChildAdapterPosition((View)sender);
                var InboxHolder = recyclerView.FindViewHolderForAdapterPosition(position) as InboxListViewHolder;
                var item = mValues[position];
                item.IsRead = true;
                item.expanded = !item.expanded;
                if (item.IsExpanded == true)
                    InboxHolder.mTxtViewMessage.SetSingleLine(false);
                else
                    InboxHolder.mTxtViewMessage.SetSingleLine(true);

                Toast.MakeText(mcontext, "คุณได้อ่านข้อความ :" + item.messageTitle + " แล้ว", ToastLength.Short).Show();
                setReadMessage(item.messageID, InboxHolder);
            }

            /// <summary>
            /// Posts the message id to the read-update service; on status "200" the row is restyled
            /// as read and the action bar title shows the unread total, e.g. TotalNonRead 4 gives
            /// "4" followed by the suffix.
            /// </summary>
            void setReadMessage(int msgid, InboxListViewHolder InboxHolder)
            {

                try
                {
                    var client = new WebClient();
                    var uri = new System.Uri(GlobalVariable.ServicePath + "updateReadInbox.php");
                    var parameters = new System.Collections.Specialized.NameValueCollection();
                    parameters.Add("empno", GlobalVariable.UserEmployeeNo);
                    parameters.Add("uuid", CrossDeviceInfo.Current.Id);
                    parameters.Add("msgid", msgid.ToString());

                    client.UploadValuesAsync(uri, parameters);

                    client.UploadValuesCompleted += (o, e) =>
                    {
                        ((Android.App.Activity)mcontext).RunOnUiThread(() =>
                        {
                            try
                            {
                                var jsontext = Encoding.UTF8.GetString(e.Result);
                                nonreadItemCount = JsonConvert.DeserializeObject<InboxNonReadItemCount>(jsontext);
                                if (nonreadItemCount.StatusCode == "200")
                                {
                                    InboxHolder.mTxtViewTitle.SetTextColor(Color.ParseColor("#D8747474"));
                                    InboxHolder.mTxtViewMessage.SetTextColor(Color.ParseColor("#D8747474"));
                                    InboxHolder.mImageView.Alpha = 0.3f;
                                    InboxHolder.mTxtViewIsread.Visibility = ViewStates.Visible;

                                    ((AppCompatActivity)mcontext).SupportActionBar.Title = nonreadItemCount.TotalNonRead.ToString() + " ข้อความ";
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed request, unparsable reply or failed cast ends here with
                                // a toast, and the row keeps its current style.
                                Toast.MakeText(mcontext, "ไม่สามารถบันทึกการอ่านได้", ToastLength.Short).Show();
                            }

                        });
                    };
                }
                catch (Exception ex)
                {
                    // Covers only errors while building the request, before anything is sent.
                    Toast.MakeText(mcontext, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();

                }




            }

            /// <summary>
            /// Inflates one row and gives it the selectable background resolved in the constructor.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {

                View itemView = LayoutInflater.From(parent.Context).
                            Inflate(Resource.Layout.InboxListViewHolder, parent, false);

                itemView.SetBackgroundResource(mBackground);

                return new InboxListViewHolder(itemView);


            }
        }

        /// <summary>
        /// Caches the row's child views so binding does not search the layout each time.
        /// </summary>
        public class InboxListViewHolder : RecyclerView.ViewHolder
        {
            public string mBoundString;
            public readonly View mView;
            public readonly ImageView mImageView, mimgExpanded;
            public readonly TextView mTxtViewTitle, mTxtViewMessage, mTxtViewIsread;

            public InboxListViewHolder(View view) : base(view)
            {
                mView = view;
                mImageView = view.FindViewById<ImageView>(Resource.Id.imgIcon);
                mimgExpanded = view.FindViewById<ImageView>(Resource.Id.imgExpanded);
                mTxtViewTitle = view.FindViewById<TextView>(Resource.Id.title);
                mTxtViewMessage = view.FindViewById<TextView>(Resource.Id.text);
                mTxtViewIsread = view.FindViewById<TextView>(Resource.Id.isread);


            }

        }
    }
}
