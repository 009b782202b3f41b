/*
 * Shows a menu screen for one vehicle. It reads whiteLabel from the starting intent and puts it in
 * the toolbar title. Each card's click handler starts another screen and passes the same
 * whiteLabel on. The GPS card is hidden but its handler stays attached.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.CardView.Widget;
using CyviMex.Helpers;
using System;
using System.Diagnostics;
using System.Linq;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace CyviMex
{
    /// <summary>
    /// The activity stays in portrait. Because it declares orientation and screen-size changes,
    /// those changes do not recreate it.
    /// </summary>
    [Activity(Label = "ตรวจรถ",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Name = "CyviMex.CarInspectionMenu"
    )]
    public class CarInspectionMenu : AppCompatActivity
    {
        /// <summary>
        /// Sent with error reports from SendErrorException to identify this screen.
        /// </summary>
        string pageCode = "M106-3";

        CardView btnCarInspection;
        CardView btnCarInspectionHistory;
        CardView btnBillFuel;
        CardView btnGps;

        string whiteLabel;

        /// <summary>
        /// Sets up Essentials, the toolbar and title, then finds the four cards and wires their
        /// clicks. Any exception here is only reported.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Runs first so that Xamarin.Essentials calls made from this activity have it set
                // up.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

                // Records the activity's class name as the function in use.
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName;
                // Set our view from the "main" layout resource
                SetContentView(Resource.Layout.carinspection_menu);

                var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);

                this.SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_back_arrow);
                this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // A missing extra becomes an empty string, which is both shown and passed on.
                whiteLabel = Intent.GetStringExtra("whiteLabel") ?? string.Empty;
                SupportActionBar.Title = "ทะเบียน : " + whiteLabel;

                btnCarInspection = FindViewById<CardView>(Resource.Id.btnCarInspection);
                btnBillFuel = FindViewById<CardView>(Resource.Id.btnBillFuel);
                btnCarInspectionHistory = FindViewById<CardView>(Resource.Id.btnCarInspectionHistory);
                btnGps = FindViewById<CardView>(Resource.Id.btnGps);

                // The card is hidden, but its click handler below is still attached.
                btnGps.Visibility = ViewStates.Gone;
                btnCarInspection.Click += btnCarInspection_Click;
                btnBillFuel.Click += btnBillFuel_Click;
                btnCarInspectionHistory.Click += btnCarInspectionHistory_Click;
                btnGps.Click += BtnGps_Click;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Each card opens its screen for the same vehicle by forwarding whiteLabel.
        /// </summary>
        private void BtnGps_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CarInsectionGPS));
            intent.PutExtra("whiteLabel", whiteLabel);
            StartActivity(intent);
        }

        private void btnCarInspection_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CarInspectionCheck));
            intent.PutExtra("whiteLabel", whiteLabel);
            StartActivity(intent);
        }
        private void btnBillFuel_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CarOilBillList));
            intent.PutExtra("whiteLabel", whiteLabel);
            StartActivity(intent);
        }
        private void btnCarInspectionHistory_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(CarInspectionHistory));
            intent.PutExtra("whiteLabel", whiteLabel);
            StartActivity(intent);
        }

        /// <summary>
        /// The up arrow closes this screen. If an exception occurs it is reported and the item is
        /// still treated as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    Finish();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return true;
            }
        }

        /// <summary>
        /// Back finishes the activity without calling the base method.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                Finish();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reports the exception with pageCode and the top stack frame's line number, 0 when
        /// unknown. Failures while reporting are swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = (new StackTrace(ex, true)).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog
               (this, pageCode, ex, line)
                  .Execute();
            }
            catch (System.Exception)
            { }
        }
    }
}
