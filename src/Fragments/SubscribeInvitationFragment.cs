using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CyviMex.Helpers;
using CyviMex.Models;
using Newtonsoft.Json;

namespace CyviMex.Fragments
{
    /// <summary>
    /// The "Invitation" tab: channels the user has been invited to. A row's switch accepts or
    /// leaves the channel through setSubscribeTool.php, as on the other two tabs.
    /// </summary>
    public class SubscribeInvitationFragment : AndroidX.Fragment.App.Fragment
    {
        private string pageCode = "M304-2";
        public string SubscribeType = "";
        newMyloading my_progressDialogMain = new newMyloading();
        RecyclerView my_recyclerView;
        string jsonData;

        public SubscribeInvitationFragment()
        {
        }

        public SubscribeInvitationFragment(string subType)
        {
            SubscribeType = subType;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            my_recyclerView = inflater.Inflate(Resource.Layout.ItemSubscribeToolInvitation, container, false) as RecyclerView;
            loadData();
            return my_recyclerView;
        }

        public void loadData()
        {
            try
            {
                my_progressDialogMain.showProgress(Activity, "Loading Data...", false);
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getinvSubscribeItems.php");
                var parameter = new NameValueCollection();
                parameter.Add("RegionID", GlobalVariable.UserRegion);
                parameter.Add("emp", GlobalVariable.UserEmployeeNo);
                webClient.UploadValuesAsync(uri, parameter);
                webClient.UploadValuesCompleted += (o, e) => Activity?.RunOnUiThread(() =>
                {
                    try
                    {
                        jsonData = Encoding.UTF8.GetString(e.Result);
                        List<ModelSubscribe> lstData = JsonConvert.DeserializeObject<List<ModelSubscribe>>(jsonData);
                        my_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
                        my_recyclerView.SetAdapter(new SubscribeFragment.SubscribeToolRecyclerViewAdapter(Activity, jsonData, Resources, my_recyclerView));
                        if (lstData.Count == 0)
                        {
                            Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                        }
                        my_progressDialogMain.hideProgress();
                    }
                    catch (Exception ex)
                    {
                        my_progressDialogMain.hideProgress();
                        Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        SendErrorException(ex);
                    }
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
                int iLine = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, iLine).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
