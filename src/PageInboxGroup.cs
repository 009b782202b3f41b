using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.SwipeRefreshLayout.Widget;
using CyviMex.Helpers;
using CyviMex.Models;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using AToolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace CyviMex
{
    /// <summary>
    /// The inbox home: message groups with their channels and unread counts. A channel opens its
    /// messages in PageInbox; coming back reloads the counts.
    /// </summary>
    [Activity(Label = "ข้อความ", Name = "CyviMex.PageInboxGroup", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PageInboxGroup : AppCompatActivity
    {
        string pageCode = "INB";
        ExpandableListView exListView;
        SwipeRefreshLayout refreshLayout;
        List<InboxGroupCountList> groups = new List<InboxGroupCountList>();
        newMyloading progressDialog = newMyloading.getInstance();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.PageInboxGroupMessage);

                SetSupportActionBar(FindViewById<AToolbar>(Resource.Id.toolbar));
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back2);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                MainMenu.ThedeiceTracker.FunctionUsedName = "ข้อความ";

                exListView = FindViewById<ExpandableListView>(Resource.Id.exListViewInboxGroup);
                exListView.ChildClick += ExListView_ChildClick;
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.srfInboxGroup);
                refreshLayout.Refresh += (sender, e) => loadData();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            loadData();
        }

        private void loadData()
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                WebClient client = new WebClient();
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("empno", GlobalVariable.UserEmployeeNo + "");
                parameters.Add("uuid", CrossDeviceInfo.Current.Id + "");
                client.UploadValuesAsync(new Uri(GlobalVariable.ServicePath + "getInboxGroupCount.php"), parameters);
                client.UploadValuesCompleted += (sender, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            groups = JsonConvert.DeserializeObject<List<InboxGroupCountList>>(Encoding.UTF8.GetString(e.Result));
                            if (groups.Count != 0 && groups[0].StatusCode == "200")
                            {
                                SupportActionBar.Title = groups.Sum(g => g.totalInbox) + " ข้อความ";
                                exListView.SetAdapter(new InboxGroupAdapter(this, groups));
                                for (int i = 0; i < groups.Count; i++)
                                    exListView.ExpandGroup(i);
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
                        refreshLayout.Refreshing = false;
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void ExListView_ChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(PageInbox));
                intent.PutExtra("gid", groups[e.GroupPosition].item[e.ChildPosition].channelID.ToString());
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                new SendMobileDeviceErrorLog(this, pageCode, ex, st.GetFrame(0).GetFileLineNumber()).Execute();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Groups (GroupItemInbox) with their unread total, channels (Item_inbox_group) with theirs.
        /// </summary>
        class InboxGroupAdapter : BaseExpandableListAdapter
        {
            readonly Activity context;
            readonly List<InboxGroupCountList> groups;

            public InboxGroupAdapter(Activity context, List<InboxGroupCountList> groups)
            {
                this.context = context;
                this.groups = groups;
            }

            public override int GroupCount => groups.Count;
            public override bool HasStableIds => false;
            public override int GetChildrenCount(int groupPosition) { return groups[groupPosition].item?.Count ?? 0; }
            public override Java.Lang.Object GetGroup(int groupPosition) { return groups[groupPosition].ToJavaObject(); }
            public override Java.Lang.Object GetChild(int groupPosition, int childPosition) { return groups[groupPosition].item[childPosition].ToJavaObject(); }
            public override long GetGroupId(int groupPosition) { return groups[groupPosition].GroupNo; }
            public override long GetChildId(int groupPosition, int childPosition) { return groups[groupPosition].item[childPosition].channelID; }
            public override bool IsChildSelectable(int groupPosition, int childPosition) { return true; }

            public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
            {
                View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.GroupItemInbox, null);
                view.FindViewById<TextView>(Resource.Id.lblInboxPanel).Text = groups[groupPosition].GroupName;
                view.FindViewById<TextView>(Resource.Id.txtGroupCountTotal).Text = groups[groupPosition].totalInbox.ToString();
                return view;
            }

            public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
            {
                InboxGroupCountListItem channel = groups[groupPosition].item[childPosition];
                View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.Item_inbox_group, null);
                view.FindViewById<TextView>(Resource.Id.txtchannelName).Text = channel.channelName;
                view.FindViewById<TextView>(Resource.Id.txt_ChannelDescription).Text = channel.channelDesc;
                view.FindViewById<TextView>(Resource.Id.txtItemCountTotal).Text = channel.countItem.ToString();
                return view;
            }
        }
    }
}
