using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using Firebase.Messaging;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CyviMex
{
    /// <summary>
    /// Exported and guarded by the C2DM send permission, so only a sender holding that permission
    /// can start it.
    /// </summary>
    [Service(Name = "it.ralsatec.firebase.MyFirebaseMessagingService", DirectBootAware = true, Exported = true, Permission = "com.google.android.c2dm.permission.SEND"),
     IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        private const string NOTIFICATION_CHANNEL_ID = "CyviMex";
        private System.Threading.Timer _timer;
        private static readonly int TimerWait = 4000;
        private Android.OS.PowerManager powerManager;
        private PowerManager.WakeLock wakeLock;
        private const string TAG = "CyviMexMsgService";

        // Only notification messages are handled. A data-only message makes GetNotification()
        // null, and the resulting exception goes to the error log.
        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {
                var smessage = message.GetNotification().Body;
                var icon = message.GetNotification().Icon;
               
                SendNotification(message.GetNotification().Title, smessage, message.Data);
             
                // Turns the notification stream up to its maximum on every message, changing the
                // device volume for the user.
                AudioManager am = (AudioManager)GetSystemService(Context.AudioService);
                am.SpeakerphoneOn = true;

                int iMax = am.GetStreamMaxVolume(Android.Media.Stream.Notification);
                am.SetStreamVolume(Android.Media.Stream.Notification, iMax, VolumeNotificationFlags.PlaySound);
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }

        }

        private void SendErrorException(System.Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                var lineNumber = st.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, TAG, ex, lineNumber).Execute();
            }
            catch (System.Exception)
            {
            }
        }

        private void SendNotification(string mTitle , string messageBody, IDictionary<string, string> data)
        {
            try
            {
                // Tapping the notification opens the inbox; ClearTop reuses an inbox already on
                // the back stack.
                var intent = new Intent(this, typeof(PageInboxGroup));
                intent.AddFlags(ActivityFlags.ClearTop);

                var title = mTitle;
                var body = messageBody;

                // OneShot with a fixed request code, so each new notification replaces the earlier
                // pending intent.
                var pendingIntent = PendingIntent.GetActivity(this, MainActivity.NOTIFICATION_ID, intent, PendingIntentFlags.OneShot);
                Android.Net.Uri defaultSound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                Bitmap icon = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.icon);
                var bigTextStyle = new NotificationCompat.BigTextStyle();
                bigTextStyle.BigText(body);
                Android.App.Notification.BigPictureStyle s = new Android.App.Notification.BigPictureStyle();

                // The second SetStyle replaces the first, so bigTextStyle is the one shown.
                var notificationBuilder = new NotificationCompat.Builder(this, MainActivity.CHANNEL_ID)
                    .SetContentTitle(title)
                    .SetContentText(body)
                    .SetStyle(new NotificationCompat.BigTextStyle())
                    .SetPriority(NotificationCompat.PriorityHigh)
                    .SetLargeIcon(icon)
                    .SetSmallIcon(Resource.Drawable.icon)
                    .SetColor(0x9C6114)
                    .SetAutoCancel(true)
                    .SetWhen(JavaSystem.CurrentTimeMillis())
                    .SetSound(defaultSound)
                    .SetStyle(bigTextStyle)
                    .SetContentIntent(pendingIntent);

                var notificationManager = NotificationManagerCompat.From(this);

                NotificationManager notificationManger = (NotificationManager)GetSystemService(Context.NotificationService);

                // Channels exist only from Android O on. Creating an existing channel again does
                // not change its settings.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    // The channel ID here comes from app_name, while the builder uses
                    // MainActivity.CHANNEL_ID. These must match, or on O and later the
                    // notification goes to a channel this code never sets up.
                    var channel = new NotificationChannel(GetString(Resource.String.app_name), GetString(Resource.String.notification_channel_name), NotificationImportance.Default);
                    channel.Description = GetString(Resource.String.app_name);
                    channel.SetShowBadge(true);
                    channel.CanShowBadge();
                    channel.EnableLights(true);
                    channel.LightColor = Color.Red.ToArgb();
                    channel.EnableVibration(true);
                    // Bypass DND only takes effect if the app has access to the notification
                    // policy.
                    channel.SetBypassDnd(true);
                    channel.LockscreenVisibility = NotificationVisibility.Public;
                    channel.SetVibrationPattern(new long[] { 100, 200, 300, 400, 500 });
                    notificationManger.CreateNotificationChannel(channel);
                }

                    try
                    {
                    // The fixed NOTIFICATION_ID means each message replaces the previous one
                    // rather than stacking.
                    notificationManger.Notify(MainActivity.NOTIFICATION_ID, notificationBuilder.Build());
                     }
                    catch (System.Exception eq)
                    {
                        SendErrorException(eq);
                    }
                
            }
            catch (System.Exception e)
            {
                SendErrorException(e);
            }
        }
    }
}
