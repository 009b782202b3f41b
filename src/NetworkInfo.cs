using System;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace CyviMex
{
    /// <summary>
    /// Network info search: by site location code or by a customer's user name. Either search opens
    /// NetworkInfoDslam with passCon (the search type) and passVal (the text).
    /// </summary>
    [Activity(Label = "ข้อมูลโครงข่าย", Name = "CyviMex.NetworkInfo")]
    public class NetworkInfo : AndroidX.AppCompat.App.AppCompatActivity
    {
        string pageCode = "M206-1";
        RadioButton rdoLocation;
        RadioButton rdoUserName;
        LinearLayout lnlLocation;
        LinearLayout lnlUserName;
        EditText txtLocation;
        EditText txtUserName;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();
                SetContentView(Resource.Layout.PageNetworkInfoSearch);

                rdoLocation = FindViewById<RadioButton>(Resource.Id.rdoPageNetworkInfoSearchLocation);
                rdoUserName = FindViewById<RadioButton>(Resource.Id.rdoPageNetworkInfoSearchUserName);
                lnlLocation = FindViewById<LinearLayout>(Resource.Id.lnlPageNetworkInfoSearchLocation);
                lnlUserName = FindViewById<LinearLayout>(Resource.Id.lnlPageNetworkInfoSearchUserName);
                txtLocation = FindViewById<EditText>(Resource.Id.txtPageNetworkInfoSearchLocation);
                txtUserName = FindViewById<EditText>(Resource.Id.txtPageNetworkInfoSearchUserName);

                rdoLocation.Click += (sender, e) => SetMode(true);
                rdoUserName.Click += (sender, e) => SetMode(false);
                FindViewById<Button>(Resource.Id.btnPageNetworkInfoSearchLocationSearch).Click += (sender, e) => Search("byLocation", txtLocation.Text);
                FindViewById<Button>(Resource.Id.btnPageNetworkInfoSearchUserNameSearch).Click += (sender, e) => Search("byUserName", txtUserName.Text);

                SetMode(true);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Shows only the chosen search's field and button.
        /// </summary>
        void SetMode(bool byLocation)
        {
            rdoLocation.Checked = byLocation;
            rdoUserName.Checked = !byLocation;
            lnlLocation.Visibility = byLocation ? ViewStates.Visible : ViewStates.Gone;
            lnlUserName.Visibility = byLocation ? ViewStates.Gone : ViewStates.Visible;
        }

        void Search(string passCon, string passVal)
        {
            try
            {
                if (passVal.Trim() == "")
                {
                    Toast.MakeText(this, "กรุณาระบุคำค้นหา", ToastLength.Short).Show();
                    return;
                }
                Intent it = new Intent(this, typeof(NetworkInfoDslam));
                it.PutExtra("passCon", passCon);
                it.PutExtra("passVal", passVal.Trim());
                StartActivity(it);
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
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
