/*
 * Activity skeleton that sets no layout. On creation it initialises Xamarin.Essentials, locks
 * portrait and records its own LocalClassName as the current function in MainMenu.ThedeiceTracker.
 * The toolbar's up arrow and the hardware back button both show the same Yes/No warning dialog,
 * and only "Yes" finishes the activity. Exceptions go to SendErrorException, which logs them with
 * page code "M207".
 */
using System;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using static AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    /// <summary>
    /// The explicit Name fixes the Java class name to CyviMex.Template.
    /// </summary>
    [Activity(
        Label = "Template",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Name = "CyviMex.Template",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class Template : AndroidX.AppCompat.App.AppCompatActivity
    {
        private string pageCode = "M207";
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

                // LocalClassName is the class name Android reports, without the app package prefix
                // when it starts with it.
                MainMenu.ThedeiceTracker.FunctionUsedName = $"{LocalClassName}";

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }
        ///Toolbar Back button
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // Only the up arrow is handled here; every other item reaches the base call
                    // below.
                    case Android.Resource.Id.Home:
                        //ให้ทำอะไรเมื่อกดปุ่ม Back ของ ToolBar
                        AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        dialog.SetTitle("คำเตือน");
                        dialog.SetMessage("คุณต้องการออกจากหน้านี้");

                        dialog.SetPositiveButton("ใช่", delegate
                        {
                            this.Finish();
                        });

                        dialog.SetNegativeButton("ไม่", delegate
                        {

                        });

                        dialog.Create().Show();
                        // Returns true as soon as the dialog is shown; Finish waits for "Yes".
                        return true;
                }

                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // After an error the item still counts as handled.
                return true;
            }

        }

        ///Button แบบ Hardware
        public override void OnBackPressed()
        {
            try
            {
                // Back press skips base.OnBackPressed, so the dialog's "Yes" button is the only
                // way this handler closes the screen.
                AndroidX.AppCompat.App.AlertDialog.Builder dialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                dialog.SetTitle("คำเตือน");
                dialog.SetMessage("คุณต้องการออกจากหน้านี้");

                dialog.SetPositiveButton("ใช่", delegate
                {
                    this.Finish();
                });

                dialog.SetNegativeButton("ไม่", delegate
                {

                });

                dialog.Create().Show();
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
                // The line number comes from the exception's top stack frame; any failure while
                // logging is swallowed.
                int linenum = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, linenum).Execute();
            }
            catch (Exception)
            {
            }

        }
    }
}
