/*
 * Shows a six-digit PIN keypad for the employee named in the intent, posts the entered PIN to
 * pinCheck.php and opens MainMenu when the server accepts it. OnCreate binds the views, saves the
 * deep-link extras through pass_deep_link, and wires the digit buttons to NumberClick. NumberClick
 * fills the PIN slots in order and, at the sixth digit, locks the keypad and calls CheckPin.
 * CheckPin's reply either forwards the saved extras to MainMenu or resets the keypad through
 * NumberClear. countPin and the pin slots are state that NumberClick, BtnDeletePin and NumberClear
 * must keep in step, and the handlers send exceptions to SendErrorException.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using AndroidX.Core.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using Newtonsoft.Json;
using Com.Github.Siyamed.Shapeimageview;
using CyviMex.Helpers;
using Android.Content.Res;

namespace CyviMex
{
    /// <summary>
    /// AdjustNothing stops the layout from resizing or panning when the soft keyboard appears.
    /// </summary>
    [Activity(Label = "@string/app_name",
    Theme = "@style/AppTheme",
    WindowSoftInputMode = SoftInput.AdjustNothing)]

    public class DeviceLogin : AndroidX.AppCompat.App.AppCompatActivity
    {

        RoundedImageView imgEmployee;

        TextView txtEmail;

        /// <summary>
        /// Indices 0 to 9 are the digit keys, 10 is forgot-PIN and 11 is clear. The loops over 12
        /// enable or disable all of them together.
        /// </summary>
        Button[] btn = new Button[12];
        /// <summary>
        /// The six PIN display slots, filled left to right. A slot's Enabled flag marks that it
        /// holds a digit.
        /// </summary>
        Button[] pin = new Button[6];

        string EmployeeNo, Email;
        

        WebView web_view;

        /// <summary>
        /// Screen code sent with each error report from SendErrorException.
        /// </summary>
        string pageCode = "M103";


        /// <summary>
        /// Number of digits entered so far, which is also the index of the next slot to fill.
        /// NumberClear resets it to 0.
        /// </summary>
        int countPin = 0;
        /// <summary>
        /// Deep-link values saved by pass_deep_link and forwarded to MainMenu after a successful
        /// PIN check.
        /// </summary>
        string pSystem_Code, plat, plng, xtraSharedText;
        string listJson;

        /// <summary>
        /// Last parsed reply from pinCheck.php. Its Code decides success and its CodeDescription is
        /// shown as a toast.
        /// </summary>
        ModelDeviceAuthorized authorizedStatus;

        /// <summary>
        /// Progress dialog obtained from newMyloading.getInstance and shown while the PIN check is
        /// running.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            

            base.OnCreate(savedInstanceState);

            try
            {
                RequestedOrientation = ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.devicelogin);

                // Missing extras become empty strings, so txtEmail.Text is never given null.
                EmployeeNo = Intent.GetStringExtra("EmployeeNo") ?? string.Empty;
                Email = Intent.GetStringExtra("Email") ?? string.Empty;

                // Deep-link extras are read before any view lookup, so they are kept even if a
                // later setup step throws.
                pass_deep_link();

                imgEmployee = FindViewById<RoundedImageView>(Resource.Id.image_employee);

                txtEmail = FindViewById<TextView>(Resource.Id.textEmail);

                btn[0] = FindViewById<Button>(Resource.Id.number0);
                btn[1] = FindViewById<Button>(Resource.Id.number1);
                btn[2] = FindViewById<Button>(Resource.Id.number2);
                btn[3] = FindViewById<Button>(Resource.Id.number3);
                btn[4] = FindViewById<Button>(Resource.Id.number4);
                btn[5] = FindViewById<Button>(Resource.Id.number5);
                btn[6] = FindViewById<Button>(Resource.Id.number6);
                btn[7] = FindViewById<Button>(Resource.Id.number7);
                btn[8] = FindViewById<Button>(Resource.Id.number8);
                btn[9] = FindViewById<Button>(Resource.Id.number9);
                btn[10] = FindViewById<Button>(Resource.Id.numberForgot);

                btn[11] = FindViewById<Button>(Resource.Id.numberclear);

                pin[0] = FindViewById<Button>(Resource.Id.pin_a1);
                pin[1] = FindViewById<Button>(Resource.Id.pin_a2);
                pin[2] = FindViewById<Button>(Resource.Id.pin_a3);
                pin[3] = FindViewById<Button>(Resource.Id.pin_a4);
                pin[4] = FindViewById<Button>(Resource.Id.pin_a5);
                pin[5] = FindViewById<Button>(Resource.Id.pin_a6);

                btn[11].Click += BtnDeletePin;
                btn[10].Click += BtnForgotPin;

                // The photo is decoded from the byte array in GlobalVariable.EmployeeImage. If
                // this throws, the catch below skips the rest of setup, including the digit
                // handlers.
                imgEmployee.SetImageBitmap(BitmapFactory.DecodeByteArray(GlobalVariable.EmployeeImage, 0, GlobalVariable.EmployeeImage.Length));

                txtEmail.Text = Email;

                // Starts from a known state: all keys enabled, all slots empty and countPin at 0.
                NumberClear();


                // Only the ten digit buttons get this handler. Forgot and clear were wired above.
                for (int i = 0; i < 10; i++)
                {
                    btn[i].Click += (sender, e) =>
                    {
                        int TUID = ((Button)sender).Id;

                        // The digit comes from the resource entry name, not the button text. For
                        // example, GetResourceName gives a name ending in id/number7, the part
                        // after '/' is number7, and the one character at index 6, just past the
                        // six letters of number, is 7.
                        string[] splitstr = Android.App.Application.Context.Resources.GetResourceName(TUID).Split('/');
                        string fullstr = splitstr[1];
                        string t = fullstr.Substring(6, 1);

                        NumberClick(int.Parse(t));

                    };
                }


            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Copies deep-link extras from the intent into fields. A value that is empty or only
        /// whitespace counts as absent. Latitude and longitude are saved only together with a
        /// system code. Without a code, pSystem_Code is set to null and plat and plng keep whatever
        /// they held.
        /// </summary>
        private void pass_deep_link()
        {
            try
            {

                string tmpsCode = Intent.GetStringExtra("xtraSCode") ?? string.Empty;
                string tmplat = Intent.GetStringExtra("xtraLat") ?? string.Empty;
                string tmplng = Intent.GetStringExtra("xtralng") ?? string.Empty;
                string tmpshared = Intent.GetStringExtra("xtraShared") ?? string.Empty;

                if (tmpshared != string.Empty && !tmpshared.Trim().Equals(""))
                {
                    xtraSharedText = tmpshared;
                }

                if (tmpsCode != string.Empty && !tmpsCode.Trim().Equals(""))
                {
                    pSystem_Code = tmpsCode;
                    plat = tmplat;
                    plng = tmplng;

                }
                else
                {
                    pSystem_Code = null;
                }
            }

            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Removes the last entered digit. countPin is decremented first so it points at the filled
        /// slot, then that slot is emptied and marked unfilled. With countPin at 0 nothing happens.
        /// </summary>
        private void BtnDeletePin(object sender, EventArgs e)
        {
            try
            {
                if (countPin > 0)
                {

                    countPin = countPin - 1;
                    pin[countPin].Text = "";

                    pin[countPin].Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }





        }


        /// <summary>
        /// Replaces this screen's layout with a web view that loads pinCreate.php for this device's
        /// UUID, after which the keypad views are no longer shown. Cookies are removed first so the
        /// page starts without cookies left by earlier web sessions.
        /// </summary>
        private void BtnForgotPin(object sender, EventArgs e)
        {
            try
            {

                CookieManager.Instance.RemoveAllCookie();
                this.SetContentView(Resource.Layout.webview_forgotpin);


                web_view = FindViewById<WebView>(Resource.Id.webview_forgotpin);
                // JavaScript and DOM storage are enabled for the loaded page, and
                // OpenWebViewClient receives its navigation callbacks.
                web_view.Settings.JavaScriptEnabled = true;
                web_view.Settings.DomStorageEnabled = true;
                web_view.SetWebViewClient(new OpenWebViewClient(this));

                string url = GlobalVariable.ServicePath + "pinCreate.php?UUID=" + GlobalVariable.UUID;
                web_view.LoadUrl(url);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }







        }



        /// <summary>
        /// Puts digit val into the next free slot and advances countPin. At the sixth digit all
        /// twelve keys are disabled, so no input or clear is possible until CheckPin's reply calls
        /// NumberClear. Example: after 1,2,3,4,5 countPin is 5; pressing 6 fills pin[5], countPin
        /// becomes 6 and CheckPin runs.
        /// </summary>
        public void NumberClick(int val)
        {
            try
            {
                if (countPin < 6)
                {
                    pin[countPin].Text = val.ToString();
                    pin[countPin].Enabled = true;
                }

                countPin += 1;
                if (countPin == 6)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        btn[i].Enabled = false;
                    }
                    CheckPin();
                }

            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }



        }


        /// <summary>
        /// Resets the keypad by enabling all twelve keys, emptying every slot and setting countPin
        /// to 0. It runs at startup and after a rejected or failed check.
        /// </summary>
        public void NumberClear()
        {
            try
            {


                for (int i = 0; i < 12; i++)
                {
                    btn[i].Enabled = true;
                }
                for (int i = 0; i < pin.Length; i++)
                {
                    pin[i].Text = "";
                    pin[i].Enabled = false;
                }
                countPin = 0;
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }



        }



        /// <summary>
        /// Posts the PIN with the device UUID and the employee number to pinCheck.php, then handles
        /// the reply on the UI thread.
        /// </summary>
        private void CheckPin()
        {

            try
            {
                var client = new WebClient();
                Uri url = new Uri(GlobalVariable.ServicePath + "pinCheck.php");
                var valueCollection = new System.Collections.Specialized.NameValueCollection();

                string strpin = "";
                // Joins the six slot texts in order. For example, slots 1,2,3,4,5,6 give "123456".
                for (int j = 0; j < 6; j++)
                {
                    strpin += pin[j].Text;
                }

                valueCollection.Add("uuid", GlobalVariable.UUID);
                // The employee number comes from GlobalVariable.UserEmployeeNo, not from the
                // EmployeeNo extra read in OnCreate.
                valueCollection.Add("employeeNo", GlobalVariable.UserEmployeeNo);
                valueCollection.Add("pin", strpin);

                my_progressDialogMain.showProgress(this, "Loading Data...", false);

                client.UploadValuesAsync(url, valueCollection);
                // All view and toast work for the reply is posted through RunOnUiThread.
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            my_progressDialogMain.hideProgress();

                            // Reading e.Result throws when the request failed, so that case
                            // reaches the catch below along with malformed JSON.
                            listJson = Encoding.UTF8.GetString(e.Result);
                            authorizedStatus = JsonConvert.DeserializeObject<ModelDeviceAuthorized>(listJson);

                            // Code is compared as a string, and only "200" counts as success.
                            if (authorizedStatus.Code == "200")
                            {
                                Intent intent = new Intent(this, typeof(MainMenu));
                                // With a system code, the code is forwarded along with the
                                // coordinates. Without one, only the coordinates are forwarded.
                                if (pSystem_Code != null)
                                {
                                    intent.PutExtra("xtraSCode", pSystem_Code);
                                    intent.PutExtra("xtraLat", plat);
                                    intent.PutExtra("xtralng", plng);
                                }
                                else
                                {
                                    intent.PutExtra("xtraLat", plat);
                                    intent.PutExtra("xtralng", plng);
                                }

                                // Shared text is forwarded under the key xtraText, not the
                                // xtraShared key it arrived under.
                                if (xtraSharedText != null && xtraSharedText != string.Empty)
                                {
                                    intent.PutExtra("xtraText", xtraSharedText);
                                }

                                StartActivity(intent);
                                Toast.MakeText(this, authorizedStatus.CodeDescription.ToString(), ToastLength.Short).Show();
                            }
                            else
                            {
                                // On rejection the server's description is shown and the keypad is
                                // reset for another try.
                                Toast.MakeText(this, authorizedStatus.CodeDescription.ToString(), ToastLength.Short).Show();
                                NumberClear();
                            }


                        }
                        catch (Exception)
                        {
                            // On a network or parse failure, a fixed message is shown, the keypad
                            // is reset and the progress dialog is hidden.
                            Toast.MakeText(this, "การเชื่อมต่อบริการล้มเหลว" + Convert.ToChar(10) + "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                            NumberClear();
                            my_progressDialogMain.hideProgress();
                        }


                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }


        }


        /// <summary>
        /// Reports an exception with this screen's page code and the file line number of the top
        /// stack frame. Any failure while reporting is swallowed, so it never throws back into the
        /// calling handler.
        /// </summary>
        private void SendErrorException(System.Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                int lineNumber = frame.GetFileLineNumber();

                string[] param = { };
                new SendMobileDeviceErrorLog(this, pageCode, ex, lineNumber).Execute(param);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Asks for confirmation instead of going back. Yes calls FinishAffinity, which finishes
        /// this activity and those below it in the same task. No only closes the dialog.
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("Confirm !!");
            alert.SetMessage("คุณต้องการออกจากระบบ ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                FinishAffinity();

            });

            alert.SetNegativeButton("ไม่", (senderAlert, args) => {

            });

            Dialog dialog = alert.Create();
            dialog.Show();

        }
    }

    /// <summary>
    /// An ImageView whose OnMeasure keeps the width and height produced by the base measurement.
    /// </summary>
    public class SquareImageView : ImageView
    {
        public SquareImageView(Context context, Android.Util.IAttributeSet atrs) : base(context, atrs) { }

        public SquareImageView(Context context, Android.Util.IAttributeSet atrs, int defStyle) : base(context, atrs, defStyle) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            SetMeasuredDimension(MeasuredWidth, MeasuredHeight);
        }
    }

}
