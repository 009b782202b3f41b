// Stand-in for Firebase Cloud Messaging and Android text-to-speech: a push typed on the device
// ("push KEY=VALUE...") reaches the app's messaging service and the receivers registered for it;
// speech is printed on the console.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;
using System.IO;

namespace Firebase.Messaging
{
    public partial class RemoteMessage : Java.Lang.Object
    {
        readonly Bundle bundle;
        public RemoteMessage(Bundle bundle) { this.bundle = bundle ?? new Bundle(); }
        public IDictionary<string, string> Data => bundle.KeySet().Where(k => !k.StartsWith("gcm.notification.")).ToDictionary(k => k, k => bundle.GetString(k));
        public string From => bundle.GetString("from");
        public string MessageId => bundle.GetString("google.message_id");

        public Notification GetNotification()
        {
            return bundle.ContainsKey("gcm.notification.title") || bundle.ContainsKey("gcm.notification.body") ? new Notification(bundle) : null;
        }

        public partial class Notification : Java.Lang.Object
        {
            readonly Bundle b;
            internal Notification(Bundle b) { this.b = b; }
            public string Title => b.GetString("gcm.notification.title");
            public string Body => b.GetString("gcm.notification.body");
            public string Icon => b.GetString("gcm.notification.icon");
        }
    }

    public partial class FirebaseMessagingService : Service
    {
        public override IBinder OnBind(Intent intent) { return null; }
        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }
    }

    public partial class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
        public void SubscribeToTopic(string topic) { }
        public void UnsubscribeFromTopic(string topic) { }
    }
}

namespace StandIn
{
    public static partial class Host
    {
        /// <summary>Delivers a push: "title" and "body" make its notification part, the rest is data.</summary>
        public static void Push(IDictionary<string, string> values)
        {
            var b = new Bundle();
            foreach (var kv in values)
            {
                b.PutString(kv.Key == "title" || kv.Key == "body" || kv.Key == "icon" ? "gcm.notification." + kv.Key : kv.Key, kv.Value);
            }
            var intent = new Intent("com.google.android.c2dm.intent.RECEIVE").PutExtras(b);
            Broadcast(intent);
            foreach (var t in AppAssembly.GetTypes().Where(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t)))
            {
                var s = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(t);
                s.OnCreate();
                s.OnMessageReceived(new Firebase.Messaging.RemoteMessage(b));
            }
        }
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult { Success = 0, Error = -1, Stopped = -2 }
    public enum QueueMode { Flush = 0, Add = 1 }
    public enum LanguageAvailableResult { Available = 0, MissingData = -1, NotSupported = -2 }

    public partial class TextToSpeech : Java.Lang.Object
    {
        public TextToSpeech(Context context, IOnInitListener listener) : this(context, listener, null) { }

        public TextToSpeech(Context context, IOnInitListener listener, string engine)
        {
            Host.Ui.Post(_ => listener?.OnInit(OperationResult.Success), null);
        }

        public OperationResult Speak(string text, QueueMode mode, Bundle parameters, string utteranceId) { Host.Print("speak: " + text); return OperationResult.Success; }
        public OperationResult Speak(string text, QueueMode mode, IDictionary<string, string> parameters) { return Speak(text, mode, null, null); }
        public LanguageAvailableResult SetLanguage(Java.Util.Locale locale) { return LanguageAvailableResult.Available; }
        public OperationResult SetSpeechRate(float rate) { return OperationResult.Success; }
        public OperationResult SetPitch(float pitch) { return OperationResult.Success; }
        public OperationResult Stop() { return OperationResult.Success; }
        public void Shutdown() { }
        public bool IsSpeaking => false;
        public OperationResult SetOnUtteranceCompletedListener(IOnUtteranceCompletedListener l) { return OperationResult.Success; }

        public interface IOnInitListener { void OnInit(OperationResult status); }
        public interface IOnUtteranceCompletedListener { void OnUtteranceCompleted(string utteranceId); }
    }
}

namespace Java.Lang
{
    public partial class Object
    {
        public Class Class => new Class(GetType());
    }

    public sealed partial class Class : Object
    {
        readonly Type type;
        internal Class(Type t) { type = t; }
        public string Name => type.FullName;
        public string SimpleName => type.Name;
    }
}

// Stand-in for Firebase instance-id token refresh: the device's "token VALUE" gives the device a
// new push token (kept in its data folder) and tells the app's instance-id services, as Firebase
// does when it renews one.
namespace StandIn
{
    public static partial class Host
    {
        static string TokenFile => Path.Combine(DataDir, "fcm_token");

        public static string FcmToken => File.Exists(TokenFile) ? File.ReadAllText(TokenFile) : null;

        public static void RefreshToken(string token)
        {
            File.WriteAllText(TokenFile, token);
            foreach (var t in AppAssembly.GetTypes().Where(t => typeof(Firebase.Iid.FirebaseInstanceIdService).IsAssignableFrom(t)))
            {
                var s = (Firebase.Iid.FirebaseInstanceIdService)Activator.CreateInstance(t);
                s.OnCreate();
                s.OnTokenRefresh();
            }
        }
    }
}
