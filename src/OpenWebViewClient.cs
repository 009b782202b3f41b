/*
 * Drives navigation for a login WebView by matching each requested URL against two exact pages
 * under GlobalVariable.ServicePath. The success page opens MainMenu with a toast, the PIN error
 * page opens DeviceLogin with the user's details, and any other URL is loaded into the same
 * WebView.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using System;
using System.Diagnostics;
namespace CyviMex
{
    public class OpenWebViewClient : Android.Webkit.WebViewClient
    {
        /// <summary>
        /// Used to start activities, show toasts and send error reports.
        /// </summary>
        Context context;
        private string pageCode = "M104";
        public OpenWebViewClient(Context context)
        {
            this.context = context;
        }
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            try
            {
                // Matches by exact string equality, so the same page with a query string or a
                // trailing slash falls through to the default branch.
                if (url == GlobalVariable.ServicePath + "oauthSuccess.php")
                {
                    Intent intentMainPage = new Intent(context, typeof(MainMenu));
                    context.StartActivity(intentMainPage);
                    Toast.MakeText(context, "login success", ToastLength.Short).Show();
                    return false;
                }
                else if (url == GlobalVariable.ServicePath + "pinError.php")
                {
                    Toast.MakeText(context, "กรุณา login ด้วยรหัสพนักงานที่ลงทะเบียนไว้ !!", ToastLength.Short).Show();
                    Intent intentMyChecklist = new Intent(context, typeof(DeviceLogin));
                    // The Email extra is the user's address with a fixed domain suffix removed and
                    // upper-cased; it is sent alongside the employee number.
                    intentMyChecklist.PutExtra("Email", GlobalVariable.UserEmail.Replace("@corp.example", "").ToUpper());
                    intentMyChecklist.PutExtra("EmployeeNo", GlobalVariable.UserEmployeeNo);
                    context.StartActivity(intentMyChecklist);
                    return false;
                }
                else
                {
                    // Any other URL is loaded into this WebView rather than handed to an outside
                    // browser.
                    view.LoadUrl(url);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // On error, false is returned, which leaves the load to the WebView.
                SendErrorException(ex);
                return false;
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                var trace = new StackTrace(ex, true);
                var linenumber = trace.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(context, pageCode, ex, linenumber).Execute();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Only the Back key is consumed, and its release navigates the WebView back a page.
        /// </summary>
        public override bool ShouldOverrideKeyEvent(Android.Webkit.WebView view, Android.Views.KeyEvent e)
        {
            try
            {
                if (e.KeyCode == Android.Views.Keycode.Back)
                {
                    if (e.Action == Android.Views.KeyEventActions.Up)
                        view.GoBack();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return false;
            }
        }
    }
}
