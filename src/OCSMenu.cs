/*
 * Menu screen for the "Online Cross Sale" section: three cards, each opening a part of the
 * feature. The first card opens the coordinator search activity and the second opens OCSMyOrder;
 * the third card's handler does nothing. Both the toolbar home arrow and the back key ask for
 * confirmation before the activity finishes, and exceptions are sent to the device error log with
 * pageCode "M208".
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;
using AndroidX.CardView.Widget;
using AndroidX.AppCompat.Widget;
using System;
using Android.Content.PM;
using CyviMex.Helpers;
using static CyviMex.MainMenu;
using System.Diagnostics;
using Xamarin.Essentials;
using SupportToolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace CyviMex
{
    /// <summary>
    /// Declaring ScreenSize and Orientation changes means the activity handles them itself instead
    /// of being recreated, and the screen is locked to portrait.
    /// </summary>
    [Activity(Label = "Online Cross Sale",Name = "CyviMex.OCSMenu",ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class OCSMenu : AppCompatActivity
    {
        /// <summary>
        /// Screen code sent with each error report from this menu.
        /// </summary>
        private string pageCode = "M208";
        CardView btnPart1;
        CardView btnPart2;
        CardView btnPart3;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials is initialised with this activity before any of its APIs are
                // used.
                Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();

                SetContentView(Resource.Layout.ocs_menu);
                SupportToolbar mToolbar = FindViewById<SupportToolbar>(Resource.Id.toolbar);
                SetSupportActionBar(mToolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icons3);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                btnPart1 = FindViewById<CardView>(Resource.Id.btnPart1CoordinatorSearch);
                btnPart2 = FindViewById<CardView>(Resource.Id.btnPart2MyOrder);
                btnPart3 = FindViewById<CardView>(Resource.Id.btnPart3Summary);

                // Each card gets its own handler; a card whose handler is empty gives no response
                // to a tap.
                btnPart1.Click += BtnPart1Click;
                btnPart2.Click += BtnPart2Click;
                btnPart3.Click += BtnPart3Click;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Starts the coordinator search screen, which opens its province filter dialog as soon as
        /// it is created.
        /// </summary>
        private void BtnPart1Click(object sender, EventArgs e)
        {
            //เปลี่ยนหน้า
            Intent next = new Intent(this, typeof(OCSCoordinator));
            StartActivity(next);
        }
        private void BtnPart2Click(object sender, EventArgs e)
        {
            Intent next = new Intent(this, typeof(OCSMyOrder));
            StartActivity(next);
        }
        private void BtnPart3Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only the home arrow is handled here; other items go to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetTitle("คำเตือน");
                        alert.SetMessage("คุณต้องการออกจากหน้านี้");
                        alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                         
                        });
                        alert.Create().Show();
                        // Returning true marks the home action as consumed whichever button the
                        // user later picks.
                        return true;
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // After logging, the item is still reported as handled.
                return true;
            }
        }
        /// <summary>
        /// Back does not leave at once; only the dialog's positive button calls Finish.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {


                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });
                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                
                });
                alert.Create().Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Logs the exception with the line of its top stack frame; any error while logging is
        /// swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
                //ไม่ต้องทำอะไร
            }
        }
    }
}
