/*
 * A customer search screen that lets the user look up a customer either by name or by account
 * number. The two radio buttons switch which input and which search button are active. A valid
 * search opens CustomerInfoList, passing the search mode as passCon and the term as passVal. If
 * the activity is started with a non-empty "shareAccount" extra, it switches to account mode,
 * fills in the account and opens CustomerInfo for it straight away. Back and up navigation ask the
 * user to confirm leaving whenever either field holds text. Exceptions in setup and navigation are
 * passed to SendErrorException.
 */
using System;
using System.Diagnostics;
using CyviMex;

using Android.App;
using Xamarin.Essentials;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;
using System.Net.Http;

namespace CyviMex
{
    [Activity(Label = "ค้นหาข้อมูลลูกค้า", Name = "CyviMex.CustomerInfoSearch")]
    public class CustomerInfoSearch : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Name and account inputs, with their search buttons and mode radio buttons, looked up
        /// once in OnCreate and used by every handler below.
        /// </summary>
        EditText edtName;
        EditText edtAcc;
        ImageButton btnName;
        ImageButton btnAcc;
        RadioButton rdoName;
        RadioButton rdoAcc;

        /// <summary>
        /// Page code attached to every error report sent from this screen.
        /// </summary>
        string pageCode = "M203-2";
        /// <summary>
        /// Account handed in by the caller; it is empty when the extra is absent.
        /// </summary>
        string shareAccount;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials must be initialised with this activity before any of its APIs
                // are used here.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

                // Records this activity's name on the shared tracker as the function currently in
                // use.
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();

                SetContentView(Resource.Layout.CustomerInfoSearch);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbarTitle);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back_arrow);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                edtName = FindViewById<EditText>(Resource.Id.edtName);
                btnName = FindViewById<ImageButton>(Resource.Id.btnName);
                edtAcc = FindViewById<EditText>(Resource.Id.edtAcc);
                btnAcc = FindViewById<ImageButton>(Resource.Id.btnAcc);
                rdoName = FindViewById<RadioButton>(Resource.Id.rdoName);
                rdoAcc = FindViewById<RadioButton>(Resource.Id.rdoAcc);

                // The radio handlers set both buttons explicitly, so exactly one search mode is
                // active at a time.
                rdoName.Click += rdoNameClick;
                rdoAcc.Click += rdoAccClick;
                btnName.Click += btnNameClick;
                btnAcc.Click += btnAccClick;

                // Name search is the starting mode, so the account controls stay disabled until
                // account mode is chosen.
                btnAcc.Enabled = false;
                edtAcc.Enabled = false;

                // The ?? turns a missing extra into an empty string, so the check below
                // effectively tests only for a non-empty value.
                shareAccount = Intent.GetStringExtra("shareAccount") ?? string.Empty;
                if (shareAccount != "" && shareAccount != null)
                {
                    edtName.Enabled = false;
                    edtAcc.Enabled = true;
                    rdoName.Checked = false;
                    rdoAcc.Checked = true;
                    btnName.Enabled = false;
                    btnAcc.Enabled = true;

                    edtAcc.Text = shareAccount;
                    // Opens CustomerInfo at once with an empty TypePage and AccountName. This
                    // activity is not finished, so going back from CustomerInfo returns to this
                    // screen with the account already filled in.
                    Intent it = new Intent(this, typeof(CustomerInfo));
                    it.PutExtra("AccountNo", edtAcc.Text.ToString());
                    it.PutExtra("TypePage", "");
                    it.PutExtra("AccountName", "");
                    StartActivity(it);
                }


            }
            catch (Exception ex)
            {
                // Setup failures are reported instead of being left to crash the activity.
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Click Event RadioButton เรียกใช้ฟังชั่น rdoNameClick
        /// </summary>
        void rdoNameClick(object sender, EventArgs e)
        {
            // Switches to name mode by enabling the name input and button and disabling the
            // account pair.
            edtName.Enabled = true;
            edtAcc.Enabled = false;
            rdoName.Checked = true;
            rdoAcc.Checked = false;
            btnName.Enabled = true;
            btnAcc.Enabled = false;
        }

        /// <summary>
        /// Click Event RadioButton เรียกใช้ฟังชั่น rdoAccClick
        /// </summary>
        void rdoAccClick(object sender, EventArgs e)
        {
            // Switches to account mode, the mirror image of rdoNameClick.
            edtName.Enabled = false;
            edtAcc.Enabled = true;
            rdoName.Checked = false;
            rdoAcc.Checked = true;
            btnName.Enabled = false;
            btnAcc.Enabled = true;
        }

        /// <summary>
        /// Click Event ImageButton เรียกใช้ฟังชั่น btnNameClick
        /// </summary>
        void btnNameClick(object sender, EventArgs e)
        {
            // The empty check runs before the length check, so a blank field gets the "enter a
            // search term" message rather than the length message.
            if (edtName.Text.ToString() == "")
            {
                Toast.MakeText(this, "กรุณาระบุคำค้นหา", ToastLength.Short).Show();
                return;
            }
            // Names need at least 4 UTF-16 characters. For example, "abc" (length 3) is rejected
            // and "abcd" is accepted.
            if (edtName.Text.Length < 4)
            {
                Toast.MakeText(this, "กรุณาระบุอย่างน้อย 4 ตัวอักษร", ToastLength.Short).Show();
                return;
            }

            string passVal = edtName.Text.ToString();
            // "byName" tells CustomerInfoList to treat passVal as a name search.
            string passCon = "byName";

            Intent it = new Intent(this, typeof(CustomerInfoList));
            it.PutExtra("passCon", passCon);
            it.PutExtra("passVal", passVal);
            StartActivity(it);
        }

        /// <summary>
        /// Click Event ImageButton เรียกใช้ฟังชั่น btnAccClick
        /// </summary>
        void btnAccClick(object sender, EventArgs e)
        {
            if (edtAcc.Text.ToString() == "")
            {
                Toast.MakeText(this, "กรุณาระบุคำค้นหา", ToastLength.Short).Show();
                return;
            }
            // The account must be exactly 9 characters long, so both 8 and 10 are rejected. Only
            // the length is checked here.
            if (edtAcc.Text.Length != 9)
            {
                Toast.MakeText(this, "กรุณาระบุตัวเลข 9 หลัก", ToastLength.Short).Show();
                return;
            }

            string passVal = edtAcc.Text.ToString();
            // "byAcc" tells CustomerInfoList to treat passVal as an account number.
            string passCon = "byAcc";

            Intent it = new Intent(this, typeof(CustomerInfoList));
            it.PutExtra("passCon", passCon);
            it.PutExtra("passVal", passVal);
            StartActivity(it);
        }

        /// <summary>
        /// Event Back Key กดปุ่มเพื่อ แสดง AlertDialog.Builder 
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            try
            {
                // 16908332 is the Android platform's home (up) item id, which is shown because
                // home-as-up is enabled in OnCreate.
                if (item.ItemId == 16908332)
                {
                    // Confirmation is asked for only when text was typed; with both fields empty
                    // the screen closes straight away.
                    if (edtAcc.Text != "" || edtName.Text != "")
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetTitle("คำเตือน");
                        alert.SetMessage("คุณต้องการออกจากหน้านี้");
                        alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            Finish();
                        });

                        // The "No" button does nothing, so the dialog simply closes and the user
                        // stays on this screen.
                        alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });

                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else
                    {
                        Finish();
                    }
                    // Returning true marks the up press as handled, so the base class takes no
                    // further action.
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returns true so the menu event counts as handled even when it failed.
                return true;
            }

        }

        /// <summary>
        /// Event Back Key กดปุ่มเพื่อ แสดง AlertDialog.Builder 
        /// </summary>
        public override void OnBackPressed()
        {
            // The base method is not called, so the back key leaves this screen only through the
            // Finish calls below.
            try
            {
                if (edtAcc.Text != "" || edtName.Text != "")
                {
                    AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alert.SetTitle("คำเตือน");
                    alert.SetMessage("คุณต้องการออกจากหน้านี้");
                    alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        Finish();
                    });

                    alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                    });

                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
                else
                {
                    Finish();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// ฟังชั่นไว้สำหรับ ดัก Error Exception
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            // Any failure while reporting is swallowed, so this method never throws back into the
            // handlers that call it.
            try
            {
                // Passing true captures file information. Frame 0 is the frame where the exception
                // was thrown, and its line number is 0 when no debug symbols are available.
                StackTrace stackTrace = new StackTrace(ex, true);
                var LineNumber = stackTrace.GetFrame(0).GetFileLineNumber();

                // Sends the page code, the exception and the line number to the device error log.
                SendMobileDeviceErrorLog devicelog = new SendMobileDeviceErrorLog(this, pageCode, ex, LineNumber);
                devicelog.Execute();
            }
            catch (Exception)
            {

            }

        }

    }
}
