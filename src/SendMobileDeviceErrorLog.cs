using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Android.Content;
using Android.OS;

namespace CyviMex
{
    /// <summary>
    /// Posts a screen's exception (page code, message and line) to the backend's error log in the
    /// background. A failed post is dropped, so reporting never breaks the screen.
    /// </summary>
    public class SendMobileDeviceErrorLog : AsyncTask<string, string, string>
    {
        readonly string pageCode;
        readonly string errorMessage;
        readonly int lineNumber;

        public SendMobileDeviceErrorLog(Context context, string pageCode, Exception ex, int lineNumber)
        {
            this.pageCode = pageCode;
            this.errorMessage = ex == null ? "" : ex.GetType().FullName + ": " + ex.Message;
            this.lineNumber = lineNumber;
        }

        protected override string RunInBackground(params string[] @params)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection parameters = new NameValueCollection();
                    parameters.Add("UUID", GlobalVariable.UUID);
                    parameters.Add("employeeNo", GlobalVariable.UserEmployeeNo);
                    parameters.Add("pageCode", pageCode);
                    parameters.Add("errorMessage", errorMessage);
                    parameters.Add("lineNumber", lineNumber.ToString());
                    parameters.Add("appVersion", GlobalVariable.AppVersion);
                    byte[] result = client.UploadValues(new Uri(GlobalVariable.ServicePath + "insertMobileDeviceErrorLog.php"), parameters);
                    return Encoding.UTF8.GetString(result);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
