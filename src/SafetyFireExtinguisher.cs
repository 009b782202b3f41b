using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using CyviMex.Models;
using CyviMex.Panel;
using Newtonsoft.Json;

namespace CyviMex
{
    /// <summary>
    /// The region's fire-extinguisher tanks; each row opens the check form or the tank's history.
    /// </summary>
    [Activity(Label = "ถังดับเพลิง", Name = "CyviMex.SafetyFireExtinguisher", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SafetyFireExtinguisher : AppCompatActivity
    {
        private string pageCode = "M307";
        private string dataType;
        private RecyclerView _recyclerView;
        private SwipeRefreshLayout swrl;
        private SafetyFireExtinguisherRecyclerViewAdapter _adapter;
        Helpers.newMyloading progressDialog = Helpers.newMyloading.getInstance();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.PageSafetyFireExtinguisher);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_left);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                MainMenu.ThedeiceTracker.FunctionUsedName = "ถังดับเพลิง";
                dataType = Intent.GetStringExtra("dataType") ?? string.Empty;
                GlobalVariable.IntentIEventOnRecycleView = false;

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerViewSafetyFire);
                _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
                swrl = FindViewById<SwipeRefreshLayout>(Resource.Id.swrl);
                swrl.Refresh += (s, e) =>
                {
                    LoadData();
                    swrl.Refreshing = false;
                };
                LoadData();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void LoadData()
        {
            try
            {
                progressDialog.showProgress(this, "Loading...", false);
                WebClient client = new WebClient();
                var param = new NameValueCollection();
                param.Add("region", GlobalVariable.UserRegion);
                param.Add("dataType", dataType);
                client.UploadValuesAsync(new Uri(GlobalVariable.ServicePath + "getFireExtinguisherList.php"), param);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string json = Encoding.UTF8.GetString(e.Result);
                            if (JsonConvert.DeserializeObject<List<ParamFireExtinguisher>>(json).Count != 0)
                            {
                                _adapter = new SafetyFireExtinguisherRecyclerViewAdapter(this, json, Resources, _recyclerView);
                                _recyclerView.SetAdapter(_adapter);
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

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 102)
            {
                GlobalVariable.IntentIEventOnRecycleView = false;
                LoadData();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.SafetyFireMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Resource.Id.action_info)
                {
                    new PanelSafetyFrieExtinguisherRecommend().Show(FragmentManager.BeginTransaction(), "");
                    return true;
                }
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    OnBackPressed();
                    return true;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            MainMenu.ThedeiceTracker.FunctionUsedName = "safety menu";
            Finish();
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
