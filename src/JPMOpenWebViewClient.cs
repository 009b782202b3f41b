/*
 * Handles navigation and key events for a WebView. One exact success URL closes the hosting
 * activity and opens JPMSummary, any other URL is loaded in the same view, and the back key goes
 * back one page. Exceptions are reported through an error log tagged with pageCode.
 */
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using System;
using System.Diagnostics;

namespace CyviMex
{
    public class JPMOpenWebViewClient : WebViewClient
    {
        private Android.Content.Context context;
        /// <summary>
        /// Page code sent with every error report from this client.
        /// </summary>
        private string pageCode="M702";

        public JPMOpenWebViewClient(Context context)
        {
            this.context = context; ;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url) 
        {
            try
            {
                // This is an exact string match, so a query string or different casing falls to
                // the else branch.
                if (url == GlobalVariable.ServicePath + "oauthSuccess.php")
                {
                    Toast.MakeText(context, "login success", ToastLength.Short).Show();
                    (context as Android.App.Activity).Finish();
                    Intent i = new Intent(context, typeof(JPMSummary));
                    context.StartActivity(i);
                    return false;
                }
                else
                {
                    view.LoadUrl(url);
                    return false;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return false;
            }
        }
        private void SendErrorException(Exception ex)
        {
            try
            {

                // Takes the line of the top frame of the exception's stack trace, and errors while
                // reporting are ignored.
                int lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                (new SendMobileDeviceErrorLog(context, pageCode, ex, lineNumber)).Execute();
               
                

            }
            catch (Exception)
            {
            }
        }
        public override bool ShouldOverrideKeyEvent(WebView view, Android.Views.KeyEvent e)
        {
            try
            {
                // Only the back key is handled here, and it goes back a page once, on key up.
                if (e.KeyCode != Android.Views.Keycode.Back)
                    return false;
                if (e.Action == Android.Views.KeyEventActions.Up)
                    view.GoBack();
                // Returning true for both the down and up back events keeps the WebView from
                // handling the key itself.
                return true;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return false;
            }
        }
    }
}
