/*
 * Lets the user switch a notification sync service on or off and remembers the choice as the text
 * "yes" or "no" in a file in the app's personal folder. OnCreate reads that file to set the switch
 * and the isStarted flag before attaching the change handler. Turning the switch on starts the
 * service and writes "yes" only when the service is not already marked started. Turning it off
 * stops the service and writes "no" only when it is marked started. Going Back or Up records the
 * main menu in the usage tracker and closes the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Newtonsoft.Json;
using CyviMex.Models;
using CyviMex.SyncService;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AppCompatActivity = AndroidX.AppCompat.App.AppCompatActivity;

namespace CyviMex
{
    [Activity(Label = "Settings", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Name = "CyviMex.PageNotificationSetting")]
    public class PageNotificationSetting : AppCompatActivity
    {
        /// <summary>
        /// Sent with every error report from this screen.
        /// </summary>
        private string pageCode = "M305";
        Switch notify_Switch;

        /// <summary>
        /// Folder that holds the settings file named by GlobalVariable.settingsIsUserTTL.
        /// </summary>
        private string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        Intent startServiceIntent;
        Intent stopServiceIntent;
        /// <summary>
        /// Whether this screen treats the service as running; it keeps the switch handler from
        /// starting or stopping the service twice.
        /// </summary>
        bool isStarted;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Set our view from the "main" layout resource
                RequestedOrientation = ScreenOrientation.Portrait;

                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                SetContentView(Resource.Layout.setting);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbarSetting);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.action_left);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                MainMenu.ThedeiceTracker.FunctionUsedName = "PageNotificationSetting";

                notify_Switch = FindViewById<Switch>(Resource.Id.switch1);

                notify_Switch.Enabled = true;
                if (savedInstanceState != null)
                {
                    // Restored from the saved state, but the file check below sets it again in
                    // every branch.
                    isStarted = savedInstanceState.GetBoolean("sync_started", false);
                }

                startServiceIntent = new Intent(this, typeof(SyncNotifyService));
                startServiceIntent.SetAction("cyvimex.action.START_SERVICE");
                stopServiceIntent = new Intent(this, typeof(SyncNotifyService));
                stopServiceIntent.SetAction("cyvimex.action.STOP_SERVICE");

                // A missing file or a read error counts as off.
                var isUserTTL = "no";
                try
                {
                    string settingsIsUserTTLPath = System.IO.Path.Combine(path, GlobalVariable.settingsIsUserTTL);
                    if (!File.Exists(settingsIsUserTTLPath))
                    {
                        isUserTTL = "no";
                    }
                    else
                    {
                        isUserTTL = File.ReadAllText(settingsIsUserTTLPath);
                    }
                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                    isUserTTL = "no";
                }

                if (isUserTTL != null)
                {
                    // Only the exact text "yes" counts as on; for example, "yes" followed by a
                    // newline is treated as off.
                    if (isUserTTL.Equals("yes"))
                    {
                        isStarted = true;
                        notify_Switch.Checked = true;
                    }
                    else
                    {
                        notify_Switch.Checked = false;
                        isStarted = false;
                    }
                }
                else
                {
                    notify_Switch.Checked = false;
                    isStarted = false;
                }

                // Attached after Checked is set, so the initial value does not start or stop the
                // service.
                notify_Switch.CheckedChange += Notify_Switch_CheckedChange;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Any new intent carrying a "sync_started" extra marks the service as started, whatever
        /// the extra's value.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            try
            {
                if (intent == null)
                {
                    return;
                }

                Bundle extras = intent.Extras;

                if (extras != null && extras.ContainsKey("sync_started"))
                {
                    isStarted = true;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Overwrites the settings file with the given text.
        /// </summary>
        private void setting_Change(string text_value)
        {
            try
            {
                string settingsIsUserTTLPath = System.IO.Path.Combine(path, GlobalVariable.settingsIsUserTTL);
                File.WriteAllText(settingsIsUserTTLPath, text_value);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Notify_Switch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {
                    if (!isStarted)
                    {
                        // Starts and stops the service through MainActivity's static intents.
                        StartService(MainActivity.startServiceIntent);
                        setting_Change("yes");
                        Toast.MakeText(this, "service be started", ToastLength.Short).Show();
                        isStarted = true;
                    }
                }
                else
                {
                    if (isStarted)
                    {
                        StopService(MainActivity.stopServiceIntent);
                        setting_Change("no");
                        Toast.MakeText(this, "service be stopped", ToastLength.Short).Show();
                        isStarted = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }





        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
                    Finish();
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex) 
            {
                SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }
            
        }

        /// <summary>
        /// Reports the exception with this page code and the top frame's line number, and swallows
        /// any failure inside the reporter.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int _lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, _lineNumber).Execute();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Records the main menu in the usage tracker before closing the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();

            MainMenu.ThedeiceTracker.FunctionUsedName = "MainMenu";
            Finish();
        }
    }
}
