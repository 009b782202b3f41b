/*
 * Lets the user type or scan an asset tag or serial and opens AVSCheckFound for it. It also passes
 * on the TermsNo and RoundYear extras this activity was started with. A typed key is sent by the
 * submit button. A scanned one is written into the same field and sent at once by the ZXing
 * fragment callback set up in OnResume, which OnPause stops again. Both paths share countIntent,
 * so only the first submission launches AVSCheckFound, and the count is cleared when that activity
 * returns with request code 101. Leaving asks for confirmation unless the field is empty, and
 * caught exceptions are reported with the page code M201-2.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Android;

namespace CyviMex
{
    [Activity(Label = "ข้อมูลทรัพย์สิน", WindowSoftInputMode = SoftInput.StateHidden, Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AVSCheck : AndroidX.AppCompat.App.AppCompatActivity
    {
      
        /// <summary>
        /// Created on the first OnResume and kept for the life of the activity, so later resumes
        /// only restart scanning on the same fragment.
        /// </summary>
        ZXingScannerFragment scanFragment;
        private string TermsNo;
        private string RoundYear;
        private EditText edtAssetKey;
        private ImageButton btnSubmit;
        private string temp;
        /// <summary>
        /// Counts submissions since the last reset, and BtnSubmitClickCall launches only when it
        /// equals 1. For example, a tap makes it 1 and opens AVSCheckFound, a scan arriving before
        /// that screen returns makes it 2 and opens nothing, and a result of Ok or Canceled puts it
        /// back to 0.
        /// </summary>
        private int countIntent;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            RequestedOrientation = ScreenOrientation.Portrait;
            SetContentView(Resource.Layout.AVSCheck);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbarAVSCheck);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.navigation_icon_back_arrow);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Records the function name on the shared tracker when the page is created.
            MainMenu.ThedeiceTracker.FunctionUsedName = "AVSCheck";
            edtAssetKey = FindViewById<EditText>(Resource.Id.edtAssetKey);
            btnSubmit = FindViewById<ImageButton>(Resource.Id.ibnSubmit);
            btnSubmit.Click += BtnSubmitClick;

            // Missing extras become empty strings, which are still forwarded to AVSCheckFound.
            TermsNo = Intent.GetStringExtra("TermsNo") ?? string.Empty;
            RoundYear = Intent.GetStringExtra("RoundYear") ?? string.Empty;
        }

        public void BtnSubmitClick(object sender, EventArgs e)
        {
            try
            {
                // An empty field only shows a prompt and leaves countIntent unchanged.
                if (edtAssetKey.Text == "")
                {
                    Toast.MakeText(this, "กรุณากรอก Tag หรือ Serial", ToastLength.Short).Show();
                    edtAssetKey.Focusable = true;
                }
                else
                {
                    // The counter is raised before the call, so the first tap since the last reset
                    // reaches the launch branch.
                    countIntent++;
                    BtnSubmitClickCall(edtAssetKey.Text);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        public void BtnSubmitClickCall(string tag)
        {

            try
            {
                // A count above 1 means AVSCheckFound was already started and has not returned
                // yet, so the call does nothing.
                if (countIntent == 1)
                {
                    Intent myIntent = new Intent(this, typeof(AVSCheckFound));
                    myIntent.PutExtra("Tag", tag);
                    myIntent.PutExtra("TermsNo", TermsNo);
                    myIntent.PutExtra("RoundYear", RoundYear);
                    // Request code 101 is the one OnActivityResult checks before resetting
                    // countIntent.
                    StartActivityForResult(myIntent, 101);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Android.App.Result resultCode, Intent data)
        {

            try
            {

                // OK and Canceled both unlock submitting again, while any other
                // code leaves the counter as it is.
                if (requestCode == 101 && resultCode == Android.App.Result.Ok)
                {
                    countIntent = 0;
                }
                else if (requestCode == 101 && resultCode == Android.App.Result.Canceled)
                {
                    countIntent = 0;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
        /// <summary>
        /// Page code sent with every error report from SendErrorException.
        /// </summary>
        string pageCode = "M201-2";

        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                // The permission request is started without waiting for its answer, and the
                // results arrive through OnRequestPermissionsResult.
                if (PermissionsHandler.NeedsPermissionRequest(this))
                {
                    PermissionsHandler.RequestPermissionsAsync(this);
                }

                //Cache it so we don't have to keep setting it up again
                if (scanFragment == null)
                {
                    scanFragment = new ZXingScannerFragment();
                    SupportFragmentManager.BeginTransaction().Replace(Resource.Id.zxingscanf, scanFragment).Commit();
                }

                // Runs the committed replace now, so the fragment is attached before StartScanning
                // is called on it.
                SupportFragmentManager.ExecutePendingTransactions();
                // New options are built on each resume, and the resolution selector only writes
                // every offered size to the console and returns null.
                var opts = new MobileBarcodeScanningOptions

                {

                    CameraResolutionSelector = delegate (List<CameraResolution> availableResolutions)
                    {

                        foreach (var r in availableResolutions)
                        {

                            Console.WriteLine($"Resolution: {r.Width}x{r.Height}");

                        }

                        return null;

                    }
                };

                scanFragment.StartScanning((result) =>
                {

                    // A null or empty result shows a toast and leaves the field and the counter
                    // untouched.
                    if (result == null || string.IsNullOrEmpty(result.Text))
                    {
                        // Notify user

                        Toast.MakeText(this, "Scanning Cancelled", ToastLength.Long).Show();

                        return;
                    }
                    else
                    {
                        if (!ZxingActivity.ScanContinuously)
                        {
                            SupportFragmentManager.BeginTransaction().Remove(scanFragment);
                        }
                    }

                    // The field update and the submission are posted to the UI thread, so the
                    // views are changed only there.
                    RunOnUiThread(() =>
                    {
                        edtAssetKey.Text = result.Text.ToString();
                        temp = result.Text;
                        if (temp != "")
                        {
                            // Shares the counter with the submit button, so a scan while
                            // AVSCheckFound is open does not start it a second time.
                            countIntent++;
                            BtnSubmitClickCall(result.Text);
                        }
                    });
                }, opts);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Reports an exception with the line number of its first stack frame, which is 0 when no
        /// file information is available. Any error while reporting is swallowed so it never
        /// reaches the caller.
        /// </summary>
        private void SendErrorException(Exception ex)
        {

            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);

                var lineNo = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, lineNo).Execute();
            }
            catch (Exception exc) { }
        }



        /// <summary>
        /// Forwards the results to ZXing's PermissionsHandler, the same helper OnResume uses to ask
        /// for permissions.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // handle permission results

            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnPause()
        {
            // Stops the camera while the activity is not in front, and OnResume starts scanning
            // again.
            scanFragment?.StopScanning();
            base.OnPause();
        }
        void scan()
        {
            try
            {
                var options = new MobileBarcodeScanningOptions {

                    PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE, BarcodeFormat.CODABAR,
                        BarcodeFormat.CODE_128, BarcodeFormat.CODE_39, BarcodeFormat.CODE_93
                    },



                    CameraResolutionSelector = delegate (List<CameraResolution> availableResolutions)

                    {

                        foreach (var r in availableResolutions)
                        {

                            Console.WriteLine($"Resolution: {r.Width}x{r.Height}");

                        }

                        return null;

                    }
                };
            }
            catch (Exception)
            {
            }
        }

       
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // For this item id, leaves at once when the field is empty and otherwise asks for
                // confirmation. It returns true either way, so the base handler is skipped.
                if (item.ItemId == 16908332)
                {
                    if (edtAssetKey.Text == "")
                    {
                        Finish();
                        return true;
                    }
                    AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alert.SetTitle("คำเตือน");
                    alert.SetMessage("คุณต้องการออกจากหน้านี้");
                    alert.SetPositiveButton("ใช่", (senderAlert, args) => { Finish(); });
                    alert.SetNegativeButton("ไม่", (senderAlert, args) => { });

                    Dialog dialog = alert.Create();
                    dialog.Show();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returning true after an error also marks the item as handled.
                return true;
            }
        }

        /// <summary>
        /// Same rule as the toolbar item: an empty field closes the page directly, while any text
        /// shows a yes/no dialog whose positive button finishes the activity and whose negative
        /// button only closes the dialog.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                if (edtAssetKey.Text == "")
                {
                    Finish();
                    return;
                }
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");
                alert.SetPositiveButton("ใช่", (senderAlert, args) => { Finish(); });
                alert.SetNegativeButton("ไม่", (senderAlert, args) => { });

                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void HandleScanResult(ZXing.Result result)
        {
            if (result != null && !string.IsNullOrEmpty(result.Text))
            {
                string message = "Found Barcode: " + result.Text;
            }
        }
    }
}
