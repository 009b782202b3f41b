/*
 * Shows the safety menu, whose one card opens SafetyFireExtinguisher with the extra "dataType" set
 * to "1". On creation it sets up the toolbar with a back arrow and records "AVSMenu" as the
 * current function in MainMenu.ThedeiceTracker. The toolbar's up arrow and the hardware back
 * button both record "MainMenu" and close the screen. Errors in these handlers go to
 * SendErrorException with page code "M307-4".
 */
using System;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.CardView.Widget;
using CyviMex.Helpers;
using static CyviMex.MainMenu;

namespace CyviMex
{
    /// <summary>
    /// The explicit Name fixes the Java class name to CyviMex.SafetyMenu instead of a generated
    /// one.
    /// </summary>
    [Activity(Label = "ความปลอดภัย",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Name = "CyviMex.SafetyMenu",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class SafetyMenu : AndroidX.AppCompat.App.AppCompatActivity
    {
        CardView btnPart1;
        /// <summary>
        /// Page identifier attached to every error log sent from this screen.
        /// </summary>
        private string pageCode = "M307-4";
        [Obsolete]
        ProgressBar pgbLoading;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Initialises Xamarin.Essentials for this activity before the rest of the setup.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                // Sets again the portrait lock already given in the Activity attribute.
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.Safety_Main);

                //My Toolbar
                AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.ic_arrow_left);// เปลี่ยน icon ของ back
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // The card with id btnVehicle; its click handler starts the extinguisher screen.
                btnPart1 = FindViewById<CardView>(Resource.Id.btnVehicle);
                //ถังดับเพลิง

                //กำหนดให้ CurrentFunction เป็นชื่อหน้านี้ เพื่อเอาไปบันทึก
                MainMenu.ThedeiceTracker.FunctionUsedName = "AVSMenu";

                //Event btnOnClick
                btnPart1.Click += BtnPart1_Click;

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        //CardView1
        private void BtnPart1_Click(object sender, EventArgs e)
        {
            Intent _vehicle = new Intent(this, typeof(SafetyFireExtinguisher));
           
            // Sent under the key "dataType"; SafetyFireExtinguisherHistory reads an extra with
            // that key and posts it as the service's "code" field.
            _vehicle.PutExtra("dataType", "1");

            this.StartActivity(_vehicle);
        }

        void HandleBackstackChanged(object sender, EventArgs e)
        {
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
        }

        // Toolbar
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                        this.Finish();
                        return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returns true, so the item counts as handled even after an error.
                return true;
            }
        }
        public override void OnBackPressed()
        {
            try
            {
                // No base call here, so Finish alone closes the screen.
                MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                this.Finish();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        //ตรวจสอบ Error
        private void SendErrorException(Exception ex)
        {
            try
            {
                // The line number comes from the exception's top stack frame; any failure while
                // logging is swallowed.
                int linenum = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, linenum).Execute();
            }
            catch (Exception)
            {
            }

        }
    }
}
