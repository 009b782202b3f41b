/*
 * Runs a three-step PIN change screen: verify the current six-digit PIN, enter a new one, then
 * enter it again to confirm. Digits typed on an on-screen keypad fill six slot buttons, and each
 * slot's Text is where the digit is kept. When the sixth digit lands, NumberClick dispatches on
 * stepNum. Steps 0 and 1 post the PIN to the pinCheck.php service, and step 2 posts the confirmed
 * PIN to pinUpdate.php. Each reply is read as a ModelDeviceAuthorized on the UI thread, and its
 * Code decides whether stepNum advances through NextStep or the keypad is cleared for another try.
 */
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System;
using System.Diagnostics;
using Android.Content.PM;
using CyviMex.Helpers;
using Android.Views;
using Android.Content;
using Android;
using System.Text;
using System.Net;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Android.App;
using Xamarin.Essentials;
using AndroidX.CoordinatorLayout.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;

namespace CyviMex
{
    /// <summary>
    /// Portrait-only activity whose window pans, rather than resizes, when the soft keyboard opens.
    /// countPin, stepNum and newPin are shared across the keypad handlers and the network
    /// callbacks.
    /// </summary>
    [Activity(Label = "เปลี่ยนรหสัผ่าน", WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/AppTheme", Name = "CyviMex.ChangePassword")]
    public class ChangePassword : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Keypad buttons: indexes 0 to 9 are the digits of the same value, 10 is back and 11 is
        /// delete.
        /// </summary>
        private Button[] btn = new Button[12];
        /// <summary>
        /// Six PIN slots, filled left to right; their Text values are concatenated to build the PIN
        /// sent or compared.
        /// </summary>
        private Button[] pin = new Button[6];
        /// <summary>
        /// Step indicator buttons and the two bars between them, restyled by NextStep as the flow
        /// advances.
        /// </summary>
        private Button[] stepBtn = new Button[3];
        private ProgressBar[] stepBar = new ProgressBar[2];
        /// <summary>
        /// The new PIN captured at step 1, and the repeat typed at step 2; ChangePin sends the
        /// repeat once the two are equal.
        /// </summary>
        private string newPin = "";
        private string newPinConfirm = "";

        /// <summary>
        /// Progress dialog shown while a request is in flight and hidden in every callback path.
        /// </summary>
        private newMyloading my_progressDialogMain = newMyloading.getInstance();
        /// <summary>
        /// Screen code attached to error reports sent by SendErrorException.
        /// </summary>
        private string pageCode = "M108";

        /// <summary>
        /// Number of filled slots. NumberClear resets it to 0, and reaching 6 triggers the current
        /// step's check.
        /// </summary>
        private int countPin;
        private TextView displayStep;
        /// <summary>
        /// Current step: 0 means current PIN, 1 means new PIN, 2 means confirmation. It only moves
        /// forward, through the service callbacks.
        /// </summary>
        private int stepNum;
        /// <summary>
        /// Raw JSON text and parsed result of the most recent service reply; the callbacks
        /// overwrite both on each reply.
        /// </summary>
        private string listJson;
        private ModelDeviceAuthorized authorizedStatus;


        //************************************** Start ONCREATE **************************************
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // The views must be bound before any handler is attached, because the later code
                // indexes these arrays directly.
                RequestedOrientation = ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.change_password_activity);

                this.displayStep = FindViewById<TextView>(Resource.Id.change_password_step);

                this.btn[0] = FindViewById<Button>(Resource.Id.btn_0);
                this.btn[1] = FindViewById<Button>(Resource.Id.btn_1);
                this.btn[2] = FindViewById<Button>(Resource.Id.btn_2);
                this.btn[3] = FindViewById<Button>(Resource.Id.btn_3);
                this.btn[4] = FindViewById<Button>(Resource.Id.btn_4);
                this.btn[5] = FindViewById<Button>(Resource.Id.btn_5);
                this.btn[6] = FindViewById<Button>(Resource.Id.btn_6);
                this.btn[7] = FindViewById<Button>(Resource.Id.btn_7);
                this.btn[8] = FindViewById<Button>(Resource.Id.btn_8);
                this.btn[9] = FindViewById<Button>(Resource.Id.btn_9);
                this.btn[10] = FindViewById<Button>(Resource.Id.btn_back);
                this.btn[11] = FindViewById<Button>(Resource.Id.btn_delete);

                this.pin[0] = FindViewById<Button>(Resource.Id.Pincode1);
                this.pin[1] = FindViewById<Button>(Resource.Id.Pincode2);
                this.pin[2] = FindViewById<Button>(Resource.Id.Pincode3);
                this.pin[3] = FindViewById<Button>(Resource.Id.Pincode4);
                this.pin[4] = FindViewById<Button>(Resource.Id.Pincode5);
                this.pin[5] = FindViewById<Button>(Resource.Id.Pincode6);

                this.stepBtn[0] = FindViewById<Button>(Resource.Id.change_password_button_step1);
                this.stepBtn[1] = FindViewById<Button>(Resource.Id.change_password_button_step2);
                this.stepBtn[2] = FindViewById<Button>(Resource.Id.change_password_button_step3);

                this.stepBar[0] = FindViewById<ProgressBar>(Resource.Id.change_password_progress_bar_1);
                this.stepBar[1] = FindViewById<ProgressBar>(Resource.Id.change_password_progress_bar_2);

                // Delete and back have their own handlers; the ten digit buttons share the lambda
                // below.
                this.btn[11].Click += BtnDeletePin;
                this.btn[10].Click += BtnBackPin;

                // Starts with every key enabled, all slots empty and countPin at 0.
                NumberClear();

                for (int i = 0; i < 10; i++)
                {

                    // Each digit button's value is taken from the entry name of its view id. For
                    // example, "package:id/btn_7" splits on '/' to give "btn_7", and Substring(4,
                    // 1) yields "7". This relies on the ids being named btn_0 to btn_9.
                    this.btn[i].Click += (object sender2, EventArgs e2) => {

                        int selectedValue = ((Button)sender2).Id;
                        String selectedName = Android.App.Application.Context.Resources.GetResourceName(selectedValue).Split('/')[1].Substring(4, 1);

                        NumberClick(int.Parse(selectedName));
                    };
                }
            }
            catch (Exception ex)
            {

            }

        }
        //************************************** END OnCreate **************************************



        private void BtnDeletePin(System.Object sender, EventArgs e)
        {
            try
            {
                // Removes the most recently entered digit. At countPin 0 nothing happens, so the
                // index never goes below zero.
                if (countPin > 0)
                {
                    countPin--;
                    this.pin[countPin].Text = "";
                    this.pin[countPin].Enabled = false;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Asks for confirmation before leaving. The positive button closes the activity and the
        /// negative button only dismisses the dialog.
        /// </summary>
        private void BtnBackPin(System.Object sender, EventArgs e)
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                dialog.SetTitle("ยืนยัน");
                dialog.SetMessage("ยกเลิการเปลี่ยนรหัสผ่าน");
                dialog.SetPositiveButton("ใช่", (senderAlert, args) => {

                    Finish();

                });
                dialog.SetNegativeButton("ไม่", (senderAlert, args) => {

                });
                Dialog diag = dialog.Create();
                diag.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Re-enables all twelve keypad buttons, including back and delete, and empties and
        /// disables the six slots. The slot Enabled state marks which slots hold a digit.
        /// </summary>
        public void NumberClear()
        {
            try
            {
                for (int i = 0; i < 12; i++)
                {
                    this.btn[i].Enabled = true;
                }

                for (int i = 0; i < pin.Length; i++)
                {
                    this.pin[i].Text = "";
                    this.pin[i].Enabled = false;
                }

                countPin = 0;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Writes the digit into the next free slot and counts it. The sixth digit disables the
        /// whole keypad so no further input arrives while the step's check runs; only NumberClear
        /// re-enables it.
        /// </summary>
        public void NumberClick(int val)
        {
            try
            {
                if (countPin < 6)
                {
                    this.pin[countPin].Text = val.ToString();
                    this.pin[countPin].Enabled = true;
                }

                countPin++;

                if (countPin == 6)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        this.btn[i].Enabled = false;
                    }

                    // Step 0 checks the entered digits against the service as the current PIN.
                    if (stepNum == 0)
                    {
                        CheckPin();
                    }
                    else if (stepNum == 1)
                    {
                        // Step 1 saves the six digits as the candidate new PIN, then asks the
                        // service whether it equals the current one.
                        newPin = "";
                        for (int i = 0; i < 6; i++)
                        {
                            newPin = $"{newPin}{this.pin[i].Text}";
                        }

                        CheckPinDuplicate();
                    }
                    else
                    {
                        // Step 2 compares the repeat with newPin locally. A mismatch clears the
                        // slots but keeps stepNum at 2, so the next six digits are compared again
                        // with the same newPin.
                        newPinConfirm = "";
                        for (int i = 0; i < 6; i++)
                        {
                            newPinConfirm = $"{newPinConfirm}{this.pin[i].Text}";
                        }

                        if (newPin != newPinConfirm)
                        {
                            AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            dialog.SetTitle("แจ้งเตือน");
                            dialog.SetCancelable(false);
                            dialog.SetMessage("รหัสผ่านไม่ตรงกัน!!\nกรุณาลองใหม่");
                            dialog.SetPositiveButton("ลองใหม่", (senderAlert, args) => {

                                NumberClear();

                            });
                            Dialog diag = dialog.Create();
                            diag.Show();
                        }
                        else
                        {
                            ChangePin();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }


        //************************************ Check Pin *****************************************
        private void CheckPin()
        {
            try
            {
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "pinCheck.php");
                NameValueCollection data = new NameValueCollection();

                string pin = "";

                for (int i = 0; i < 6; i++)
                {
                    pin = $"{pin}{this.pin[i].Text}";
                }

                data.Add("uuid", GlobalVariable.UUID);
                data.Add("employeeNo", GlobalVariable.UserEmployeeNo);
                data.Add("pin", $"{pin}");

                // Not cancelable, so the user cannot dismiss it while waiting; every callback
                // branch hides it.
                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                webClient.UploadValuesAsync(uri, data);
                webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler((object o, UploadValuesCompletedEventArgs e) =>
                {
                    // The completion event is raised off the UI thread, so all view updates are
                    // marshalled back with RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            my_progressDialogMain.hideProgress();

                            // Reading e.Result throws when the request failed or was cancelled.
                            // That sends network errors, along with bad JSON or a null parse
                            // result, to the catch branch below.
                            listJson = Encoding.UTF8.GetString(e.Result);
                            authorizedStatus = JsonConvert.DeserializeObject<ModelDeviceAuthorized>(listJson);

                            if (authorizedStatus.Code == "200")
                            {
                                NumberClear();
                                stepNum++;
                                NextStep(stepNum);
                                
                            }
                            else
                            {
                                // A wrong PIN shows a non-cancelable dialog whose button clears
                                // the slots. stepNum stays at 0.
                                AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                dialog.SetTitle("แจ้งเตือน");
                                dialog.SetCancelable(false);
                                dialog.SetMessage("รหัสผ่านไม่ถูกต้อง!!\nกรุณาลองใหม่");
                                dialog.SetPositiveButton("ลองใหม่", (senderAlert, args) => {

                                    NumberClear();

                                });
                                Dialog diag = dialog.Create();
                                diag.Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            // On a connection or parse failure, the slots are cleared at once and
                            // the step is left unchanged, so the user can retype.
                            AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            dialog.SetTitle("แจ้งเตือน");
                            dialog.SetCancelable(false);
                            dialog.SetMessage("การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้");
                            dialog.SetPositiveButton("ปิด", (senderAlert, args) => {

                            });
                            Dialog diag = dialog.Create();
                            diag.Show();

                            NumberClear();
                            my_progressDialogMain.hideProgress();
                        }

                    });
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        //************************************ END Check Pin *****************************************






        //************************************ Step 2 : Pin Save ****************************************
        private void CheckPinDuplicate()
        {
            try
            {
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "pinCheck.php");
                NameValueCollection data = new NameValueCollection();

                string pin = "";

                for (int i = 0; i < 6; i++)
                {
                    pin = $"{pin}{this.pin[i].Text}";
                }

                data.Add("uuid", GlobalVariable.UUID);
                data.Add("employeeNo", GlobalVariable.UserEmployeeNo);
                data.Add("pin", $"{pin}");

                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                webClient.UploadValuesAsync(uri, data);
                webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler((object o, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            my_progressDialogMain.hideProgress();

                            listJson = Encoding.UTF8.GetString(e.Result);
                            authorizedStatus = JsonConvert.DeserializeObject<ModelDeviceAuthorized>(listJson);

                            // Example: if the current PIN is 123456 and the user types 123456
                            // again, the service answers "200", the refusal dialog appears, and
                            // stepNum stays at 1.
                            if (authorizedStatus.Code != "200")
                            {
                                NumberClear();
                                stepNum++;
                                NextStep(stepNum);

                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                dialog.SetTitle("แจ้งเตือน");
                                dialog.SetCancelable(false);
                                dialog.SetMessage("ไม่สามารถตั้งเหมือนรหัสเดิมได้!!\nกรุณาลองใหม่");
                                dialog.SetPositiveButton("ลองใหม่", (senderAlert, args) => {

                                    NumberClear();

                                });
                                Dialog diag = dialog.Create();
                                diag.Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            dialog.SetTitle("แจ้งเตือน");
                            dialog.SetCancelable(false);
                            dialog.SetMessage("การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้");
                            dialog.SetPositiveButton("ปิด", (senderAlert, args) => {

                            });
                            Dialog diag = dialog.Create();
                            diag.Show();

                            NumberClear();
                            my_progressDialogMain.hideProgress();
                        }

                    });
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        //********************************== END Step 2 : Password Save ==**************************************



        //*********************************** Step 3 : Change Pin ************************************
        private void ChangePin()
        {
            try
            {
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "pinUpdate.php");
                NameValueCollection data = new NameValueCollection();

                data.Add("UUID", GlobalVariable.UUID);
                data.Add("employeeID", GlobalVariable.UserEmployeeNo);
                data.Add("pin1", $"{newPinConfirm}");

                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                webClient.UploadValuesAsync(uri, data);
                webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler((object o, UploadValuesCompletedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            listJson = Encoding.UTF8.GetString(e.Result);
                            authorizedStatus = JsonConvert.DeserializeObject<ModelDeviceAuthorized>(listJson);

                            // Success ends the activity. Any other code shows a dialog whose
                            // button clears the slots, leaving stepNum at 2 for another
                            // confirmation attempt.
                            if (authorizedStatus.Code == "200")
                            {
                                Toast.MakeText(this, "เปลี่ยนรหัสผ่านใหม่สำเร็จ", ToastLength.Long).Show();
                                Finish();
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                dialog.SetTitle("แจ้งเตือน");
                                dialog.SetMessage("เปลี่ยนรหัสผ่านใหม่ไม่สำเร็จ กรุณาลองใหม่");
                                dialog.SetCancelable(false);
                                dialog.SetPositiveButton("ปิด", (senderAlert, args) => {

                                    NumberClear();

                                });
                                Dialog diag = dialog.Create();
                                diag.Show();
                            }

                            // Unlike the check callbacks, the progress dialog is hidden here after
                            // the result has been handled.
                            my_progressDialogMain.hideProgress();
                        }
                        catch (Exception ex)
                        {
                            // A connection or parse failure here closes the whole screen once the
                            // dialog is dismissed, instead of allowing a retry.
                            AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            dialog.SetTitle("แจ้งเตือน");
                            dialog.SetCancelable(false);
                            dialog.SetMessage("การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้");
                            dialog.SetPositiveButton("ปิด", (senderAlert, args) => {

                                Finish();

                            });
                            Dialog diag = dialog.Create();
                            diag.Show();

                            NumberClear();
                            my_progressDialogMain.hideProgress();
                        }

                    });
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        //*********************************** END Step 3 : Change Pin ************************************



        public void NextStep(int step)
        {
            try
            {
                switch (step)
                {
                    case 0:
                        {
                            displayStep.Text = "Current Password";
                        }
                        break;

                    case 1:
                        {
                            displayStep.Text = "New Password";
                            stepBtn[0].SetBackgroundResource(Resource.Drawable.btn_radius_25_blue);
                            stepBtn[0].SetTextColor(Resources.GetColor(Resource.Color.white));
                            stepBtn[0].SetPadding(2, 2, 2, 2);

                            stepBar[0].SetBackgroundResource(Resource.Drawable.progress);

                            stepBtn[1].SetBackgroundResource(Resource.Drawable.btn_radius_25_gray);
                            stepBtn[1].SetTextColor(Resources.GetColor(Resource.Color.gray));
                            stepBtn[1].SetPadding(2, 2, 2, 2);
                        }
                        break;

                    case 2:
                        {
                            displayStep.Text = "Confirm Password";
                            stepBtn[1].SetBackgroundResource(Resource.Drawable.btn_radius_25_blue);
                            stepBtn[1].SetTextColor(Resources.GetColor(Resource.Color.white));
                            stepBtn[1].SetPadding(2, 2, 2, 2);

                            stepBar[1].SetBackgroundResource(Resource.Drawable.progress);

                            stepBtn[2].SetBackgroundResource(Resource.Drawable.btn_radius_25_gray);
                            stepBtn[2].SetTextColor(Resources.GetColor(Resource.Color.gray));
                            stepBtn[2].SetPadding(2, 2, 2, 2);

                            // The callback that calls this has already cleared the slots, so
                            // clearing again here only re-enables the keypad a second time.
                            NumberClear();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        //***************************** Override Behavior ***********************************
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwards permission results to Xamarin.Essentials so that any permission request it
            // started can complete, and then to the base activity.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// The toolbar's Home item closes the screen. If the handler throws, the error is reported
        /// and the event is still treated as handled.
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
        /// The system back action closes the screen directly, without the confirmation dialog that
        /// the on-screen back key shows.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
        //***************************** END Override Behavior ***********************************



        //***************************** Error Report ***********************************
        private void SendErrorException(Exception ex)
        {
            try
            {
                // Any failure while building or sending the report is caught and ignored, so error
                // reporting never raises a new exception from the handler that called it.
                int lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                SendMobileDeviceErrorLog sendErrorLog = new SendMobileDeviceErrorLog(this, this.pageCode, ex, lineNumber);
                sendErrorLog.Execute();
            }
            catch (Exception ex1)
            {

            }

        }
        //***************************** END Error Report ***********************************
    }
}
