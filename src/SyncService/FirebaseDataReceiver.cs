/*
 * Receives Firebase messaging broadcasts, shows a short toast and rebuilds a RemoteMessage from
 * the intent extras. It then starts the SyncTTS service, passing the value under the data key
 * "message" as its "msg" extra. Exceptions are caught and sent to the device error log through
 * SendErrorException.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Firebase.Messaging;

namespace CyviMex.SyncService
{
    [BroadcastReceiver(Exported = true, Enabled = true, Permission = "com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseDataReceiver : BroadcastReceiver
    {
        // Passed as the tag of each error log entry.
        private string TAG = typeof(FirebaseDataReceiver).FullName;
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                Toast.MakeText(context, "อ่านข้อความ", ToastLength.Short).Show();
                var version = intent.Extras;
                if (intent.Extras != null)
                {
                    foreach (string key in intent.Extras.KeySet())
                    {
                        var value = intent.Extras.Get(key);
                    }

                    // Wraps the whole extras bundle so that its data pairs can be read through
                    // message.Data.
                    var message = new RemoteMessage(version);
                    var messageBody = message.GetNotification()?.Body;

                    var data = message.Data;
                    string msg = "";
                    // Each pass reads the same "message" entry, so msg holds that value whenever
                    // Data is non-empty. With an empty Data, msg stays "" and SyncTTS still
                    // starts.
                    foreach (var key in data.Keys)
                    {
                        msg = data["message"];

                    }
                    Intent playIntent = new Intent(context, typeof(SyncTTS));
                    playIntent.PutExtra("msg", msg);
                    context.StartService(playIntent);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        // Reports an exception with the line number of its top stack frame, which is 0 when no
        // debug symbols supply one. Any failure while reporting is swallowed, so OnReceive does
        // not throw from here.
        void SendErrorException(Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();

                new SendMobileDeviceErrorLog(Android.App.Application.Context, TAG, ex, line).Execute();
            }
            catch (Exception e2)
            {

            }
        }
    }
}
