using System;
using Android.App;
using Android.Content;

namespace CyviMex.Helpers
{
    /// <summary>
    /// The loading dialog. getInstance gives the one shared by the screens; a screen may also keep
    /// its own. Showing on a new screen drops the dialog of the old one; hiding is always safe.
    /// </summary>
    public class newMyloading
    {
        static newMyloading instance;
        ProgressDialog progressDialog;

        public static newMyloading getInstance()
        {
            if (instance == null)
            {
                instance = new newMyloading();
            }
            return instance;
        }

        public void showProgress(Context context, string message, bool cancelable = false)
        {
            try
            {
                hideProgress();
                progressDialog = new ProgressDialog(context);
                progressDialog.SetMessage(message);
                progressDialog.SetCancelable(cancelable);
                progressDialog.Show();
            }
            catch (Exception)
            {
            }
        }

        public void hideProgress()
        {
            try
            {
                if (progressDialog != null && progressDialog.IsShowing)
                {
                    progressDialog.Dismiss();
                }
            }
            catch (Exception)
            {
            }
            progressDialog = null;
        }
    }
}
