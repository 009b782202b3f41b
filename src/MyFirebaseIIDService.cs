using Android.App;
using Android.Util;
using Firebase.Iid;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;

namespace CyviMex
{

    /// <summary>
    /// The service name and the instance-ID intent filter must stay as they are, or token refresh
    /// events are no longer delivered here.
    /// </summary>
    [Service(Name = "it.ralsatec.firebase.MyFirebaseIIDService"), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    [Obsolete]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        private const string TAG = "MyFirebaseIIDService";

        [Obsolete]
        public override void OnTokenRefresh()
        {
            // The token is read from the instance rather than passed in by the callback.
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            Log.Debug(TAG, "Refreshed token received");
            SendRegistrationToServer(refreshedToken);
        }

        private void SendRegistrationToServer(string token)
        {
            try
            {
                // The global is set before the upload, so the app keeps the new token even if the
                // post fails.
                GlobalVariable.DeviceFCMToken = token;
                WebClient webClient = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "updateDeviceFCMToken.php");
                NameValueCollection postData = new NameValueCollection() {
                   { "UUID", GlobalVariable.UUID+""  },
                   { "FCMToken", token }
                };
                // Fire and forget: the upload result is never checked, and no retry happens.
                webClient.UploadValuesAsync(uri, postData);
                webClient.UploadValuesCompleted += (o, e) =>
                {
                };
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
                StackTrace st = new StackTrace(ex, true);
                // Frame 0 is where the exception was thrown; the line number is 0 when no debug
                // symbols are present.
                var lineNumber = st.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, TAG, ex, lineNumber).Execute();
            }
            catch (Exception)
            {
            }
        }

    }
}
