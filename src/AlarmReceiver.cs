/*
 * Each time a broadcast is received it posts a high-priority notification on
 * MainActivity.CHANNEL_ID under MainActivity.NOTIFICATION_ID. The notification uses the app icon
 * as both large and small icon, plays the default notification sound and cancels itself when
 * tapped. Tapping it sends a one-shot PendingIntent built from the intent that was received.
 */
using System;
using System.Net.NetworkInformation;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;

namespace CyviMex
{
    public class AlarmReceiver : BroadcastReceiver
    {
        [Obsolete]
        public override void OnReceive(Context context, Intent intent)
        {
            var notificationManager = context.GetSystemService(Context.NotificationService) as Android.App.NotificationManager;

            var builder = new Android.App.Notification.Builder(context).
                          SetContentTitle("App Service").
                          SetContentText("App Running!").
                          SetSmallIcon(Resource.Drawable.icon);

            // Wraps the received intent as an activity PendingIntent with request code
            // NOTIFICATION_ID, and OneShot lets it be sent only once.
            Android.App.PendingIntent pendingIntent = Android.App.PendingIntent.GetActivity(context,
                                               MainActivity.NOTIFICATION_ID,
                                               intent,
                                               Android.App.PendingIntentFlags.OneShot);

            //รายละเอียดการแสดงเสียงสำหรับการแจ้งเตือน
            // set the type of noisy alert which to for  notification
            //การแจ้งเตือนแบบเบาๆ ใช้ในกรณีทั่วไป
            Android.Net.Uri mUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            // Decodes the app icon into a bitmap for the notification's large icon.
            Bitmap result = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.icon);
            AndroidX.Core.App.NotificationCompat.BigTextStyle style = new AndroidX.Core.App.NotificationCompat.BigTextStyle();

            style.BigText("App Service");

            var bigPicture = new Android.App.Notification.BigPictureStyle();

            // The builder sets a style twice, and the later SetStyle(style) replaces the empty
            // BigTextStyle, so the expanded text is "App Service".
            var mbuilder = new AndroidX.Core.App.NotificationCompat.Builder(context, MainActivity.CHANNEL_ID)
            .SetContentTitle("App Service")
            .SetContentText("App Running AlarmReceiver!")
            .SetStyle(new AndroidX.Core.App.NotificationCompat.BigTextStyle())
               .SetPriority(AndroidX.Core.App.NotificationCompat.PriorityHigh)
               .SetLargeIcon(result)
            .SetSmallIcon(Resource.Drawable.icon)
            .SetColor(0x9C6114)
        .SetAutoCancel(true)
        .SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
        .SetSound(mUri)
        .SetStyle(style)
        .SetContentIntent(pendingIntent);
            var notificationManager1 = context.GetSystemService(Context.NotificationService) as Android.App.NotificationManager;

            // Posting under the fixed NOTIFICATION_ID replaces any earlier notification with that
            // id instead of adding another.
            notificationManager1.Notify(MainActivity.NOTIFICATION_ID, mbuilder.Build());
            var intent1 = new Intent(context, typeof(MainActivity));
            var pendingIntent1 = Android.App.PendingIntent.GetActivity(context, 0, intent1, Android.App.PendingIntentFlags.UpdateCurrent);
            var notificationManager2 = Android.App.NotificationManager.FromContext(context);
        }
    }
}
