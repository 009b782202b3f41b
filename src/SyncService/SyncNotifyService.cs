/*
 * Keeps a sticky foreground service that registers FirebaseDataReceiver for cloud-message
 * broadcasts and switches that receiver's component on or off as commands arrive. OnStartCommand
 * dispatches on the intent action. START, or a null intent, posts the foreground notification,
 * registers the receiver and schedules a self-reposting 5-second Handler tick. STOP disables the
 * receiver and stops the service, and RESTART_TIMER resets the UtcTimestamper. The receiver hands
 * message text to SyncTTS, which reads it aloud in Thai at full notification volume.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using Android.Graphics;

using Android.Util;
using Android.Content;
using Android.Speech.Tts;
using Android.Widget;
using Java.Util;
using Android.Media;
using AndroidX.Core.Content;
using TextToSpeech = Android.Speech.Tts.TextToSpeech;

namespace CyviMex.SyncService
{
    [Service]
    [IntentFilter(new [] { "android.intent.action.BOOT_COMPLETED" }, Categories = new [] {"android.intent.category.DEFAULT", "android.intent.category.LAUNCHER" })]

    [IntentFilter(new [] { "android.intent.action.REBOOT" }, Categories = new [] {"android.intent.category.DEFAULT", "android.intent.category.LAUNCHER" })]
    public class SyncNotifyService : Service
    {
        // Tag for Android log lines and for error log entries.
        private static readonly string TAG = typeof(SyncNotifyService).FullName;

        // Set in OnCreate and nulled by STOP and in OnDestroy. A null value ends the repeating
        // tick and makes RESTART_TIMER throw into the catch in OnStartCommand.
        UtcTimestamper timestamper;
        // Stops the receiver registration and the tick from being set up twice when START arrives
        // again.
        bool isStarted;
        private Handler handler;
        private Action runnable;
        // One instance serves both the runtime registration and the component name given to the
        // package manager.
        private FirebaseDataReceiver receiver;
        private PackageManager pm;

        // A started-only service: returning null refuses binding.
        public override IBinder OnBind(Android.Content.Intent intent)
        {            
            return null;
        }
        
        public override void OnCreate()
        {
            base.OnCreate();
            try
            {

                Log.Info(TAG, "OnCreate: the service is initializing.");

                timestamper = new UtcTimestamper();

                handler = new Handler();
                receiver = new FirebaseDataReceiver();
                pm = ApplicationContext.PackageManager;
                // The tick only reschedules itself every 5000 ms while timestamper is set. Once
                // STOP nulls it, the next run logs and stops reposting, and OnDestroy removes any
                // pending run.
                runnable = new Action(() => 
                {
                    try
                    {
                        if (timestamper == null)
                            Log.Wtf(TAG, "Why isn't there a Timestamper initialized?");
                        else
                            // Run this Action again in 5 seconds.
                            handler.PostDelayed(runnable, 5 * 1000);
                    }
                    catch { }
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // A non-null intent with no action throws at its Equals call; the catch logs it and
            // Sticky is still returned.
            try
            {
                // A restart with a null intent, which Sticky can deliver, is handled as a start;
                // commands with other actions are ignored.
                if (intent == null || intent.Action.Equals("cyvimex.action.START_SERVICE"))
                {
                    // A repeated START keeps the running state and only re-enables the receiver
                    // component, which STOP may have disabled.
                    if (isStarted)
                    {
                        Log.Info(TAG, "OnStartCommand: The service is already running.");

                        // The package manager identifies the manifest-declared receiver by the app
                        // package plus the receiver's Java class name. DontKillApp keeps the
                        // process alive across the change.
                        ComponentName cn = new ComponentName("it.ralsatec.cyvimex", receiver.Class.Name);
                        pm.SetComponentEnabledSetting(cn, ComponentEnabledState.Enabled, ComponentEnableOption.DontKillApp);
                    }
                    else
                    {
                        Log.Info(TAG, "OnStartCommand: The service is starting.");

                        // Posts the ongoing notification and promotes the service to foreground.
                        RegisterForegroundService();
                        // Runtime registration alongside the manifest entry; the permission
                        // argument limits delivery to senders that hold it.
                        RegisterReceiver(receiver, new IntentFilter("com.google.android.c2dm.intent.RECEIVE"), "com.google.android.c2dm.permission.SEND", null);

                        // Queue the handler to run after 5 seconds.
                        handler.PostDelayed(runnable, 5 * 1000);

                        // Set last, so an exception above leaves the service unstarted and a later
                        // START retries the whole setup.
                        isStarted = true;
                    }
                }
                else if (intent.Action.Equals("cyvimex.action.STOP_SERVICE"))
                {
                    Log.Info(TAG, "OnStartCommand: The service is stopping.");

                    // Disabling the component stops the manifest-declared receiver from getting
                    // broadcasts while the process lives on.
                    if (receiver != null)
                    {
                        ComponentName cn = new ComponentName("it.ralsatec.cyvimex", receiver.Class.Name);
                        pm.SetComponentEnabledSetting(cn, ComponentEnabledState.Disabled, ComponentEnableOption.DontKillApp);
                    }
                    
                    // With the timestamper gone, the pending tick stops reposting on its next run.
                    timestamper = null;
                    
                    // Passing true removes the notification. StopSelf then ends the service, which
                    // leads to OnDestroy.
                    StopForeground(true);
                    StopSelf();

                    isStarted = false;
                }
                else if (intent.Action.Equals("cyvimex.action.RESTART_TIMER"))
                {
                    Log.Info(TAG, "OnStartCommand: Restarting the timer.");
                    // Only resets the start time and marks it as a restart. This throws into the
                    // catch if STOP has already nulled the timestamper.
                    timestamper.Restart();
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }

            // Returned on every path, including after STOP and after caught errors.
            return StartCommandResult.Sticky;
        }
        // Same reporting pattern as the receiver: the top-frame line number (0 if unknown) is sent
        // with TAG, and failures while reporting are swallowed.
        void SendErrorException(Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, TAG, ex, line).Execute();
            }
            catch (Exception e2)
            {

            }
        }

        // Returns null once the timestamper is gone; OnDestroy replaces that null with a fixed
        // message.
        string GetFormattedTimestamp()
        {
            return timestamper?.GetFormattedTimestamp();
        }
        // Creates the notification channel, which needs API 26 or later, then starts foreground
        // with notification id 10000, the same id OnDestroy cancels.
        void RegisterForegroundService()
        {
            try { 
                var channelId = "it.ralsatec.cyvimex";
                var channelName = new Java.Lang.String("cyvimex");
                var channel = new NotificationChannel(channelId, channelName, NotificationImportance.None);
                channel.LightColor = (int)Color.Blue;
                channel.LockscreenVisibility = NotificationVisibility.Private;

                var notifManager = GetSystemService(Context.NotificationService) as NotificationManager;
                if (notifManager != null)
                {
                    // Creating a channel whose id already exists only updates its name and
                    // description, so doing this on each START changes nothing more.
                    notifManager.CreateNotificationChannel(channel);
                }
                Android.Graphics.Bitmap icon = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.icon2);

                var stext = new AndroidX.Core.App.NotificationCompat.BigTextStyle();
                // The big-text style lets the waitToClosed text wrap when the notification is
                // expanded.
                stext.BigText(this.Resources.GetString(Resource.String.waitToClosed));

                
                var notification = new NotificationCompat.Builder(this, channelId)
                                    .SetContentTitle(this.Resources.GetString(Resource.String.app_name))
                                    .SetContentText(this.Resources.GetString(Resource.String.waitToClosed))
                                    .SetSmallIcon(Resource.Drawable.icon2)
                                    .SetPriority(NotificationCompat.PriorityHigh)
                                    .SetStyle(stext)
                                    .SetContentIntent(BuildIntentToShowMainActivity())
                                    .SetLargeIcon(icon)
                                    .SetContentIntent(null)
                                    .SetOngoing(true)
                                    .Build();

                StartForeground(10000, notification);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Builds a PendingIntent that opens MainActivity with action cyvimex.action.MainActivity
        // and the extra sync_started set to true.
        PendingIntent BuildIntentToShowMainActivity()
        {
            var notificationIntent = new Intent(this, typeof(MainActivity));

            notificationIntent.SetAction("cyvimex.action.MainActivity");
            notificationIntent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTask);
            notificationIntent.PutExtra("sync_started", true);

            // Request code 0 with UpdateCurrent: a later PendingIntent for an equal intent reuses
            // this one and overwrites its extras.
            var pendingIntent = PendingIntent.GetActivity(this, 0, notificationIntent, PendingIntentFlags.UpdateCurrent);

            return pendingIntent;
        }

        // Notification action that sends RESTART_TIMER back to this service's OnStartCommand.
        NotificationCompat.Action BuildRestartTimerAction()
        {
            var restartTimerIntent = new Intent(this, GetType());
            restartTimerIntent.SetAction("cyvimex.action.RESTART_TIMER");
            // Shares request code 0 with the stop action. The two stay separate PendingIntents
            // because their intent actions differ.
            var restartTimerPendingIntent = PendingIntent.GetService(this, 0, restartTimerIntent, 0);

            var builder = new NotificationCompat.Action.Builder(Resource.Drawable.icon,
                                                                GetText(Resource.String.restart_timer),
                                                                restartTimerPendingIntent);
            return builder.Build();
        }

        // Notification action that sends STOP_SERVICE back to this service, taking the stop branch
        // of OnStartCommand.
        NotificationCompat.Action BuildStopServiceAction()
        {
            var stopServiceIntent = new Intent(this, GetType());
            stopServiceIntent.SetAction("cyvimex.action.STOP_SERVICE");
            var stopServicePendingIntent = PendingIntent.GetService(this, 0, stopServiceIntent, 0);

            var builder = new NotificationCompat.Action.Builder(Android.Resource.Drawable.IcMediaPause,
                                                                GetText(Resource.String.stop_service),
                                                                stopServicePendingIntent);
            return builder.Build();
        }

        public override void OnDestroy()
        {
            // We need to shut things down.
            try
            {
                // Logs how long the service ran before shutting down.
                Log.Debug(TAG, GetFormattedTimestamp() ?? "The TimeStamper has been disposed.");
                Log.Info(TAG, "OnDestroy: The started service is shutting down.");
                // Stop the handler.
                handler.RemoveCallbacks(runnable);

                // Remove the notification from the status bar.
                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                // Cancels the foreground notification by the id given to StartForeground.
                notificationManager.Cancel(10000);

                timestamper = null;
                isStarted = false;
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
            // Called outside the try so the base cleanup runs even if the steps above throw.
            base.OnDestroy();
        }
    }

    /// <summary>
    /// Speaks the msg extra once through the Google text-to-speech engine. OnStart configures audio
    /// and creates the engine. When the engine is ready it calls OnInit, which sets Thai and
    /// speaks, or stops the service on error.
    /// </summary>
    [Service]
    [Obsolete]
    public class SyncTTS : Service, TextToSpeech.IOnInitListener, TextToSpeech.IOnUtteranceCompletedListener
    {
        /// <summary>
        /// Static, so a new start replaces the engine of an earlier one. OnUtteranceCompleted nulls
        /// it and OnDestroy checks for null.
        /// </summary>
        public static TextToSpeech mTts;

        /// <summary>
        /// Filled in OnStart and read by OnInit, which runs only after the engine connects.
        /// </summary>
        private string spokenText;
        private static Locale lang;

        public override IBinder OnBind(Android.Content.Intent intent)
        {
            return null;
        }

        public override void OnCreate()
        {
        }

        [Obsolete]
        public override void OnStart(Android.Content.Intent intent, int startId)
        {
            // Turns the speakerphone on and raises the notification stream to its maximum; for
            // example, a maximum of 7 sets level 7. PlaySound plays a feedback sound for the
            // change.
            AudioManager audio = (AudioManager)GetSystemService(Context.AudioService);
            audio.SpeakerphoneOn = true;
            int volume = audio.GetStreamMaxVolume(Stream.Notification);
            audio.SetStreamVolume(Stream.Notification, volume, VolumeNotificationFlags.PlaySound);

            // The third argument selects the Google TTS engine package. Initialization is
            // asynchronous and ends in OnInit.
            mTts = new TextToSpeech(this, this,"com.google.android.tts");

            // A rate of 0.8 speaks at 80% of normal speed; a pitch of 1 is normal.
            mTts.SetSpeechRate(0.8f);
            mTts.SetPitch(1f);

            // Requires intent extras; a missing "msg" key leaves the text null.
            Android.OS.Bundle b = intent.Extras;
            spokenText = b.GetString("msg");

            base.OnStart(intent, startId);
        }

        public override void OnDestroy()
        {
            // Stop discards queued speech before Shutdown releases the engine. This is skipped
            // when the utterance callback has already nulled it.
            if (mTts != null)
            {
                mTts.Stop();
                mTts.Shutdown();
            }
            base.OnDestroy();
        }

        void speakOut(string msgText)
        {
            // QueueMode.Add appends after speech already queued instead of interrupting it.
            // "greeting" is the utterance id the engine reports back.
            mTts.Speak(msgText, QueueMode.Add, null, "greeting");

        }

        /// <summary>
        /// Handles only Error and Success; any exception here is discarded.
        /// </summary>
        public void OnInit([Android.Runtime.GeneratedEnum] OperationResult status)
        {
            try
            { 
                // On Error the service stops without speaking.
                if (status == OperationResult.Error)
                {
                    mTts.SetLanguage(Locale.Default);
                    StopSelf();
                }

                if (status == OperationResult.Success)
                {
                    // Thai is set on each successful init, before speaking.
                    mTts.SetLanguage(Locale.ForLanguageTag("th"));
                    speakOut(spokenText);
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Releases the engine after an utterance finishes and nulls the static field, so OnDestroy
        /// skips a second shutdown.
        /// </summary>
        public void OnUtteranceCompleted(string utteranceId)
        {
            mTts.Shutdown();
            mTts = null;
        }
    }

    /// <summary>
    /// Holds a UTC start time and reports it with the time elapsed since. Restart moves the start
    /// to now and switches the wording to "restarted".
    /// </summary>
    public class UtcTimestamper
    {
        DateTime startTime;
        bool wasReset;

        public UtcTimestamper()
        {
            startTime = DateTime.UtcNow;
        }

        public string GetFormattedTimestamp()
        {
            // {1:c} below uses the invariant TimeSpan format, so 1 minute 5.5 seconds prints as
            // 00:01:05.5000000. startTime prints in the current culture's default DateTime format.
            var span = DateTime.UtcNow.Subtract(startTime);

            if (!wasReset)
                return string.Format("Service started at {0} ({1:c} ago).", startTime, span);
            else
                return string.Format("Service restarted at {0} ({1:c} ago).", startTime, span);
        }

        public void Restart()
        {
            startTime = DateTime.UtcNow;
            // wasReset never returns to false, so every later report says "restarted".
            wasReset = true;
        }
    }
}
