/*
 * Displays the signed-in employee's profile, taken from the shared GlobalVariable fields, and
 * opens other screens from a set of cards. OnCreate binds the views, fills the name, position and
 * department texts, and attaches a click handler to each card and to both images. Tapping the
 * photo or the camera icon starts UploadPicEmployee with request code 203. When that returns,
 * OnActivityResult redraws the photo from GlobalVariable.EmployeeImage, so a new picture shows
 * only if it has been written there. Sign-out asks for confirmation, may stop a background
 * service, posts the device UUID to the server, and on status "200" clears the user fields and
 * closes the task's activities.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat;
using Plugin.Permissions;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using CyviMex.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Android.Util;
using ZXing.Mobile;
using Android.Locations;
using AndroidX.Core.App;
using Android.Graphics;
using Android.Webkit;
using Plugin.DeviceInfo;
using Newtonsoft.Json.Linq;
using AndroidX.CardView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Com.Github.Siyamed.Shapeimageview;

namespace CyviMex
{
    /// <summary>
    /// Because orientation and screen-size changes are declared as handled here, rotation does not
    /// recreate the activity, and the screen stays locked to portrait in any case.
    /// </summary>
    [Activity(Label = "CyviMex | ตั้งค่าการใช้งาน", Name = "CyviMex.UserSetting",
    ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PageUserSetting : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Screen code sent with every error report from SendErrorException.
        /// </summary>
        string pageCode = "M202";
        WebView web_view;
        /// <summary>
        /// The flag file checked during sign-out is read from this folder.
        /// </summary>
        string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); // Documents folder
        RoundedImageView imgEmployee, imgCamera;
        TextView tvEmpFulName, tvEmpPosition, tvDepartment;
        CardView btnAboutApp, btnSingOut, btnFavorite, btnChangePassword, btnSubScribe, btnNotificationSetting;
        /// <summary>
        /// Holds the parsed server reply from the last sign-out request.
        /// </summary>
        LogoutStatus singoutStatus;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // All of the setup is in one try block, so an exception at any step is logged and
            // every view or handler after that step stays unset.
            try
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                // Xamarin.Essentials is initialised before its APIs are used, and
                // OnRequestPermissionsResult forwards permission results to it.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.NaUserSetting);
                var myToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(myToolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.icons8_back_arrow_white); SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                imgCamera = FindViewById<RoundedImageView>(Resource.Id.imgCamera);
                imgEmployee = FindViewById<RoundedImageView>(Resource.Id.imgEmployee);
                // GlobalVariable.EmployeeImage should hold decodable image bytes before this screen
                // opens. A decode failure is logged and the rest of the setup still runs.
                try
                {
                    // If EmployeeImage is null, reading Length throws before decoding, and only
                    // this inner catch handles it.
                    imgEmployee.SetImageBitmap(BitmapFactory.DecodeByteArray(GlobalVariable.EmployeeImage, 0, GlobalVariable.EmployeeImage.Length));
                }
                catch (Exception exImg)
                {
                    SendErrorException(exImg);
                }
                tvEmpFulName = FindViewById<TextView>(Resource.Id.textView59);
                tvDepartment = FindViewById<TextView>(Resource.Id.textView60);
                tvEmpPosition = FindViewById<TextView>(Resource.Id.textView61);
                btnAboutApp = FindViewById<CardView>(Resource.Id.btnAboutApp);
                btnSubScribe = FindViewById<CardView>(Resource.Id.btnSubScribe);
                btnNotificationSetting = FindViewById<CardView>(Resource.Id.btnNotificationSetting);
                btnSingOut = FindViewById<CardView>(Resource.Id.btnSingOut);
                btnFavorite = FindViewById<CardView>(Resource.Id.btnFavorite);
                btnChangePassword = FindViewById<CardView>(Resource.Id.btnChangePassword);

                tvEmpFulName.Text = GlobalVariable.UserEmployeeNo + " " + GlobalVariable.UserEmployeeName;
                tvEmpPosition.Text = GlobalVariable.UserEmployeePosition;
                // Department and workplace are joined by a carriage return rather than a space.
                tvDepartment.Text = GlobalVariable.UserEmployeeDepartment + "\r" + GlobalVariable.UserWorkPlace;

                btnAboutApp.Click += BtnAboutApp_Click;
                btnSingOut.Click += BtnSingOut_Click;
                btnFavorite.Click += BtnFavorite_Click;
                btnSubScribe.Click += BtnSubScribe_Click;
                btnChangePassword.Click += BtnChangePassword_Click;
                btnNotificationSetting.Click += BtnNotification_Click;

                // The photo and the camera icon both open the same upload screen with the same
                // request code.
                imgEmployee.Click += ImgEmployee_Click;
                imgCamera.Click += ImgCamera_Click;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }


        }

        private void ImgCamera_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(UploadPicEmployee));
            // Request code 203 is the value OnActivityResult checks before it redraws the employee
            // photo.
            this.StartActivityForResult(intent, 203);
        }
        private void BtnNotification_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(PageNotificationSetting));
            this.StartActivity(intent);
        }
        private void BtnSubScribe_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SubscribeTool));
            this.StartActivity(intent);
        }
        private void BtnFavorite_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(FavoriteTool));
            this.StartActivity(intent);
        }
        private void BtnChangePassword_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(ChangePassword));
            this.StartActivity(intent);

        }
        private void BtnSingOut_Click(object sender, EventArgs e)
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("เปลี่ยนผู้ใช้");
            alert.SetMessage("คุณต้องการเข้าใช้งานด้วยชื่อผู้ใช้อื่น ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                try
                {
                    // Defaults to "no", so a missing flag file or a failed read both leave the
                    // service running.
                    string istts = "no";
                    try
                    {
                        String settingsIsUserTTLPath = System.IO.Path.Combine(path, GlobalVariable.settingsIsUserTTL);
                        if (!File.Exists(settingsIsUserTTLPath))
                        {
                            istts = "no";
                        }
                        else
                        {
                            istts = File.ReadAllText(settingsIsUserTTLPath);
                        }
                    }
                    catch
                    {
                        istts = "no";
                    }
                    // The match is exact and case-sensitive, so file content such as "Yes" or
                    // "yes" followed by a newline does not stop the service.
                    if (istts != null && istts.Equals("yes"))
                    {
                        // The empty catch below swallows any failure here, so the server sign-out
                        // request is still sent.
                        StopService(MainActivity.stopServiceIntent);
                        Toast.MakeText(this, "service be stopped", ToastLength.Short).Show();
                    }
                }
                catch
                {
                }
                string suffixURL = "cmdDeviceSingout.php";
                WebClient client = new WebClient();
                // The endpoint is the shared service base path plus the script name, with no
                // separator added between them.
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + suffixURL);

                NameValueCollection parameters = new NameValueCollection();
                // The server identifies the session to end only by this device id.
                parameters.Add("UUID", CrossDeviceInfo.Current.Id.ToString());

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs result)
                {
                    // The completion handler may run off the UI thread, so the toasts and
                    // FinishAffinity are marshalled back onto it.
                    this.RunOnUiThread(() =>
                    {
                        try
                        {
                            // If the request failed, reading result.Result throws, and the catch
                            // below shows the same retry toast as a non-200 status.
                            singoutStatus = JsonConvert.DeserializeObject<LogoutStatus>(Encoding.UTF8.GetString(result.Result));
                            if (singoutStatus.statusCode == "200")
                            {
                                // Only these seven text fields are cleared; EmployeeImage and the
                                // other globals keep their values.
                                GlobalVariable.UserEmail = "";
                                GlobalVariable.UserEmployeeNo = "";
                                GlobalVariable.UserEmployeeName = "";
                                GlobalVariable.UserEmployeePosition = "";
                                GlobalVariable.UserEmployeeDepartment = "";
                                GlobalVariable.UserRegion = "";
                                GlobalVariable.UserWorkPlace = "";
                                // Closes this activity and every activity below it in the same
                                // task, which ends the signed-in session on screen.
                                this.FinishAffinity();
                            }
                            else
                            {
                                Toast.MakeText(this, "การทำรายการไม่สำเร็จ  กรุณาลองใหม่อีกครั้ง", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception e2)
                        {
                            Toast.MakeText(this, "การทำรายการไม่สำเร็จ  กรุณาลองใหม่อีกครั้ง", ToastLength.Short).Show();
                        }

                    });
                };
            });
            // The negative button has no action; choosing it just closes the dialog without
            // contacting the server.
            alert.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
        private void BtnAboutApp_Click(object sender, EventArgs e)
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("เกี่ยวกับ App");
            // The version line shows GlobalVariable.AppVersionStore as it stands when the dialog
            // opens.
            alert.SetMessage("-โปรแกรมอรรถประโยชน์ สำหรับ สมาชิก SyncFamily8 \n-โดยมีฟังก์ชั่น เกี่ยวกับทรัพย์สิน, ความปลอดภัย, การค้นหาข้อมูล เช่น สำนักงาน, พนักงานและลูกค้า รวมทั้ง การแจ้งเตือนต่างๆ ภายในกลุ่มสมาชิก" +
                             "\n-Version : " + GlobalVariable.AppVersionStore);
            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
            {
            });
            alert.Show();
        }
        private void ImgEmployee_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(UploadPicEmployee));
            this.StartActivityForResult(intent, 203);
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Passes permission results to Xamarin.Essentials first so that any permission request
            // it made can complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            try
            {
                int id = item.ItemId;

                // The toolbar's back arrow, set up in OnCreate, arrives as the Home item and
                // closes this screen.
                if (id == Android.Resource.Id.Home)
                {
                    this.Finish();
                    return true;
                }


                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returns true after logging, so the menu event is treated as handled even when an
                // error occurred.
                return true;
            }
        }
        public override void OnBackPressed()
        {
            // Back closes this screen directly without calling the base implementation.
            this.Finish();
        }
        private void SendErrorException(Exception ex)
        {
            try
            {
                // Takes the line number of the frame where the exception was thrown. Without debug
                // symbols GetFileLineNumber returns 0.
                int line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                // Any failure while building or sending the report is swallowed, so logging never
                // throws into the code that called it.
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception ex2)
            {
            }
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // For request code 101, a toast appears only when result data came back.
                if (requestCode == 101)
                {
                    if (data != null)
                    {
                        Toast.MakeText(this, "TEST", ToastLength.Long).Show();
                    }
                }
                else if (requestCode == 203)
                {
                    // Redraws for any result code, including a cancelled upload, by decoding the
                    // current shared bytes again.
                    imgEmployee.SetImageBitmap(BitmapFactory.DecodeByteArray(GlobalVariable.EmployeeImage, 0, GlobalVariable.EmployeeImage.Length));

                }
            }
            catch (Exception ex2)
            {
                SendErrorException(ex2);
            }

            // The base handler runs after this method's own handling, even when that handling
            // failed and was logged.
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
