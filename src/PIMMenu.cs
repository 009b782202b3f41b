/*
 * Runs the menu screen with two cards: one scans a QR code and opens a screen chosen by the
 * scanned text, the other opens a list for the signed-in employee. The scan card starts the ZXing
 * scanner, awaits its result and passes it to HandleScanResult. HandleScanResult sends the text on
 * as the "tag" extra to either PIMMenuSearch or PIMMenuSearchEmployee. Camera permission results
 * are forwarded to the ZXing handler. Exceptions in each handler go to SendErrorException, which
 * reports them under pageCode.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.CardView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using X = Xamarin;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using Android.Graphics;
using Square.Picasso;
using Newtonsoft.Json;
using Android.Content.Res;
using Android.Util;
using AndroidX.Core.Content.Resources;
using CyviMex.Helpers;
using AndroidX.AppCompat.Content.Res;

namespace CyviMex
{
    [Activity(Label = "คลังส่วนบุคคล", Name = "CyviMex.PIMMenu")]

    public class PIMMenu : AndroidX.AppCompat.App.AppCompatActivity
    {
        private CardView btnPim1, btnPim2;
        private TextView txtViewTagQRTag, txtViewTagQRAmount, txtViewQREmpID, txtViewQREmpName, txtViewTagQRCost;

        private LinearLayout detailFoundQR;
        /// <summary>
        /// Identifies this screen in error reports sent by SendErrorException; the search screen
        /// reports under "M204-1".
        /// </summary>
        private string pageCode = "M204";
        /// <summary>
        /// Holds the text of the last scan that returned something; a cancelled or empty scan
        /// leaves the previous value in place.
        /// </summary>
        private string scanVal = "";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // Platform.Init has to run before any Xamarin.Essentials API is used from this
                // activity.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.lay_pimmenu);

                #region ToolbarCode
                var toolbar_ApprovetoolBar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.PIMMenuToolBar);
                SetSupportActionBar(toolbar_ApprovetoolBar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.backmenu);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Records this screen's name in the shared tracker object on MainMenu before any
                // button is used.
                MainMenu.ThedeiceTracker.FunctionUsedName = "PIMMenu";

                btnPim1 = FindViewById<CardView>(Resource.Id.btnPim1);
                btnPim2 = FindViewById<CardView>(Resource.Id.btnPim2);

                //DetailPIM
                txtViewTagQRTag = FindViewById<TextView>(Resource.Id.lblTagQRTag);
                txtViewTagQRAmount = FindViewById<TextView>(Resource.Id.lblTagQRAmount);

                txtViewQREmpID = FindViewById<TextView>(Resource.Id.lblEmpID);
                txtViewQREmpName = FindViewById<TextView>(Resource.Id.lblEmpName);
                txtViewTagQRCost = FindViewById<TextView>(Resource.Id.lblTagQRCost);

                detailFoundQR = FindViewById<LinearLayout>(Resource.Id.detailFoundQR);
                #endregion

                #region Main
                // Initialize is given the Application before the scanner is created, and the
                // awaited result is handled back in this handler. HandleScanResult therefore sees
                // the scanner's result directly and treats null or empty text as nothing to do.
                btnPim1.Click += async (sender, e) =>
                {
                    MobileBarcodeScanner.Initialize(Application);
                    var scanner = new MobileBarcodeScanner();
                    scanner.TopText = "ถือกล้องห่างจาก QR CODE \n ประมาณ 6 นิ้ว";
                    scanner.BottomText = "รอให้ QR CODE สแกนโดยอัตโนมัติ!!";
                    scanner.AutoFocus();

                    var refResult = await scanner.Scan();
                    HandleScanResult(refResult);
                };

                // Passes the signed-in user's employee number under the "EmpID" key; the scanned
                // value plays no part here.
                btnPim2.Click += (o, e) =>
                {
                    Intent i = new Intent(this, typeof(PIMMyMenu));
                    i.PutExtra("EmpID", GlobalVariable.UserEmployeeNo);
                    this.StartActivity(i);
                };
                #endregion
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void HandleScanResult(ZXing.Result result)
        {
            try
            {
                // Only a result with non-empty text opens another screen, so cancelling the scan
                // just returns to this menu.
                if (result != null && !string.IsNullOrEmpty(result.Text))
                {
                    scanVal = result.Text;
                    Toast.MakeText(this, scanVal, ToastLength.Short).Show();

                    //PIMINV
                    if (scanVal.StartsWith("PIMINV", StringComparison.Ordinal))
                    {
                        Intent i = new Intent(this, typeof(PIMMenuSearch));
                        i.PutExtra("tag", scanVal);
                        this.StartActivity(i);
                    }
                    else
                    {
                        Intent i = new Intent(this, typeof(PIMMenuSearchEmployee));
                        i.PutExtra("tag", scanVal);
                        this.StartActivity(i);
                    }
                }

                RunOnUiThread(() => { });

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override void OnRequestPermissionsResult(
            int requestCode,
            string[] permissions,
            [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Hands the permission outcome to ZXing so a scan that is waiting for camera
            // permission can continue or stop.
            global::ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(
                requestCode,
                permissions,
                grantResults);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // The toolbar's up arrow reports the Home id and simply closes this screen,
                    // the same as the back button.
                    case Android.Resource.Id.Home:
                        Finish();
                        return true;
                }

                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returns true so the tap still counts as handled after an error has been
                // reported.
                return true;
            }
        }

        public override void OnBackPressed()
        {
            try
            {
                this.Finish();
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
                // GetFrame(0) is the frame where the exception was thrown; its line number is 0
                // when no debug symbols are available.
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                // Runs the error-log task with an empty argument array. Any failure while
                // reporting is caught and dropped, so reporting an error can never raise a second
                // one.
                new SendMobileDeviceErrorLog(this, pageCode, ex, line)
                .Execute(new string[] { });
            }
            catch (Exception exx)
            {
            }
        }

    }
}
