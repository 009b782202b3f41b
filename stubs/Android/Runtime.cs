// Stand-in for the Android system services around the app: starting and finishing activities
// (by type or by [Activity(Name)]), services, receivers, options menus, action modes, and the
// system services the app asks for. Outside intents (dialer, maps, browser, store) are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;
using System.Runtime.CompilerServices;

namespace StandIn
{
    public static partial class Host
    {
        public static readonly List<(BroadcastReceiver, IntentFilter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();
        public static readonly Dictionary<Type, Service> Services = new Dictionary<Type, Service>();
        public static readonly List<ActionMode> ActionModes = new List<ActionMode>();

        public static void Start(Context from, Intent intent, int requestCode, FragmentCore fragment = null)
        {
            Type type = intent.ComponentType;
            if (type == null && intent.ClassName != null)
            {
                throw new ActivityNotFoundException("Unable to find explicit activity class {" + intent.ClassName + "}; have you declared this activity in your AndroidManifest.xml?");
            }
            if (type == null && AskPicture(from as Activity ?? Top, intent, requestCode, fragment)) return;
            if (type == null)
            {
                OutsideIntents.Add(intent);
                Print("outside intent: " + intent);
                return;
            }
            if (type.GetCustomAttribute<ActivityAttribute>() == null)
            {
                throw new ActivityNotFoundException("Unable to find explicit activity class {" + type.FullName + "}; have you declared this activity in your AndroidManifest.xml?");
            }
            Activity caller = from as Activity ?? Top;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int at = Stack.FindLastIndex(a => a.GetType() == type);
                if (at >= 0)
                {
                    foreach (var a in Stack.Skip(at + 1).Reverse().ToList()) Destroy(a, false);
                    var existing = Stack[at];
                    if ((intent.Flags & ActivityFlags.SingleTop) != 0)
                    {
                        existing.OnNewIntent(intent);
                        Resume(existing);
                        return;
                    }
                    Destroy(existing, false);
                }
            }
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (var a in Stack.AsEnumerable().Reverse().ToList()) Destroy(a, false);
            }
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            if (attr.LaunchMode == Android.Content.PM.LaunchMode.SingleTop && Top?.GetType() == type)
            {
                Top.Intent = intent;
                Top.OnNewIntent(intent);
                return;
            }
            var act = (Activity)Activator.CreateInstance(type);
            act.Intent = intent;
            act.Title = Label(type);
            act.Caller = requestCode >= 0 ? caller : null;
            act.RequestCode = requestCode;
            act.ResultFragment = fragment;
            var prev = Top;
            if (prev != null && prev.State == 3) { prev.OnPause(); prev.State = 2; }
            Stack.Add(act);
            act.State = 1;
            act.OnCreate(null);
            if (act.IsFinishing) return;
            act.OnPostCreate(null);
            act.State = 2;
            act.OnStart();
            BuildOptionsMenu(act);
            act.State = 3;
            act.OnResume();
            if (prev != null && prev.State == 2 && Stack.Contains(prev)) { prev.OnStop(); prev.State = 4; }
        }

        /// <summary>The title an activity starts with: its [Activity(Label)], a @string/ label resolved.</summary>
        static string Label(Type type)
        {
            string label = type.GetCustomAttribute<ActivityAttribute>().Label;
            return label != null && label.StartsWith("@string/") ? Android.Content.Res.Resources.Instance.GetString(ResValue("String", label.Substring(8))) : label;
        }

        static void Resume(Activity a)
        {
            if (a.State == 4) { a.OnRestart(); a.State = 2; a.OnStart(); }
            if (a.State != 3) { a.State = 3; a.OnResume(); }
        }

        static void Destroy(Activity a, bool deliver)
        {
            if (!Stack.Contains(a)) return;
            a.IsFinishing = true;
            bool wasTop = Top == a;
            Stack.Remove(a);
            foreach (var d in Dialogs.Where(d => d.Context == a).ToList()) Dialogs.Remove(d);
            if (a.State == 3) a.OnPause();
            if (a.State >= 2) a.OnStop();
            a.State = 5;
            a.IsDestroyed = true;
            a.OnDestroy();
            if (deliver && a.Caller != null && Stack.Contains(a.Caller))
            {
                if (a.ResultFragment != null) a.ResultFragment.DeliverResult(a.RequestCode, a.ResultCode, a.ResultData);
                else a.Caller.OnActivityResult(a.RequestCode, a.ResultCode, a.ResultData);
            }
            if (wasTop && Top != null) Resume(Top);
        }

        public static void Finish(Activity a)
        {
            if (a.State <= 1 && Stack.Contains(a)) { a.IsFinishing = true; Ui.Post(_ => Destroy(a, true), null); return; }
            Destroy(a, true);
        }

        public static void Back()
        {
            if (ShownDialogs.Count > 0)
            {
                var d = ShownDialogs.Last();
                if (d.Cancelable) d.Cancel();
                return;
            }
            if (ActionModes.Count > 0) { ActionModes[ActionModes.Count - 1].Finish(); return; }
            var top = Top;
            if (top == null) return;
            var fm = (top as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager;
            if (fm != null && fm.BackStackEntryCount > 0) { fm.PopBackStackCore(); return; }
            top.OnBackPressed();
        }

        public static ComponentName StartService(Context from, Intent intent)
        {
            Type t = intent.ComponentType;
            if (t == null) return null;
            if (!Services.TryGetValue(t, out var s))
            {
                s = (Service)Activator.CreateInstance(t);
                Services[t] = s;
                s.OnCreate();
            }
            s.OnStartCommand(intent, 0, 1);
            return new ComponentName("it.ralsatec.cyvimex", t.FullName);
        }

        public static bool StopService(Intent intent)
        {
            return intent.ComponentType != null && Services.TryGetValue(intent.ComponentType, out var s) && StopService(s);
        }

        public static bool StopService(Service s)
        {
            if (!Services.Remove(s.GetType())) return false;
            s.OnDestroy();
            Receivers.RemoveAll(r => ReceiverOwners.TryGetValue(r.Item1, out var owner) && owner == s);
            return true;
        }

        /// <summary>Delivers a broadcast to the receivers registered for its action.</summary>
        public static void Broadcast(Intent intent)
        {
            foreach (var (r, f) in Receivers.ToList()) if (f.Actions.Contains(intent.Action)) r.OnReceive(Application.Context, intent);
        }

        public static Java.Lang.Object SystemService(Context c, string name)
        {
            switch (name)
            {
                case Context.LocationService: return Android.Locations.LocationManager.Instance;
                case Context.NotificationService: return NotificationManager.Instance;
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                case Context.AudioService: return new Android.Media.AudioManager();
                case Context.PowerService: return new PowerManager();
                case Context.LayoutInflaterService: return LayoutInflater.From(c);
                case Context.ClipboardService: return new ClipboardManager();
                case Context.VibratorService: return new Vibrator();
                case Context.SearchService: return new SearchManager();
            }
            return null;
        }

        public static void BuildOptionsMenu(Activity a)
        {
            // As on Android, the menu's action views join the activity's views (FindViewById) only
            // once the menu is built and prepared.
            var menu = new MenuImpl();
            a.OnCreateOptionsMenu(menu);
            foreach (var f in Fragments(a).Where(f => f.HasOptionsMenu && f.IsAdded)) f.OnCreateOptionsMenu(menu, a.MenuInflater);
            a.OnPrepareOptionsMenu(menu);
            a.OptionsMenu = menu;
        }

        public static IEnumerable<FragmentCore> Fragments(Activity a)
        {
            var list = new List<FragmentCore>(a.FragmentManager.Fragments);
            if (a is AndroidX.Fragment.App.FragmentActivity fa) list.AddRange(fa.SupportFragmentManager.Fragments);
            return list;
        }

        /// <summary>The device's "menu ID": the activity, then its fragments, handle the item.</summary>
        public static bool SelectMenuItem(Activity a, IMenuItem item)
        {
            if (a.OnOptionsItemSelected(item)) return true;
            foreach (var f in Fragments(a).ToList()) if (f.HasOptionsMenu && f.OnOptionsItemSelected(item)) return true;
            return false;
        }

        public static ActionMode StartActionMode(Activity a, ActionMode.ICallback callback)
        {
            var mode = new ActionMode { Callback = callback, Owner = a };
            if (!callback.OnCreateActionMode(mode, mode.Menu)) return null;
            callback.OnPrepareActionMode(mode, mode.Menu);
            ActionModes.Add(mode);
            return mode;
        }

        public static void AttachXmlFragment(Context context, string className, int id, Android.Views.ViewGroup container)
        {
            if (!(context is Activity a) || className == null) return;
            Type t = typeof(Host).Assembly.GetTypes().Concat(AppAssembly.GetTypes()).FirstOrDefault(x => string.Equals(x.FullName, className, StringComparison.OrdinalIgnoreCase))
                ?? typeof(Host).Assembly.GetTypes().FirstOrDefault(x => x.Name == className.Substring(className.LastIndexOf('.') + 1) && typeof(FragmentCore).IsAssignableFrom(x));
            if (t == null) return;
            var f = (FragmentCore)Activator.CreateInstance(t);
            f.ContainerId = id;
            if (f is Android.App.Fragment) a.FragmentManager.Add(f, 0, null);
            else if (a is AndroidX.Fragment.App.FragmentActivity fa) fa.SupportFragmentManager.Add(f, 0, null);
            f.ContainerId = id;
            if (f.View != null) container.AddView(f.View);
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        internal FragmentCore ResultFragment;
    }

    public enum NotificationImportance { Default = 3, High = 4, Low = 2, Max = 5, Min = 1, None = 0 }
    public enum NotificationPriority { Default = 0, High = 1, Low = -1, Max = 2, Min = -2 }
    [Flags]
    public enum NotificationDefaults { All = -1, Sound = 1, Vibrate = 2, Lights = 4 }
    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728, OneShot = 1073741824, Immutable = 67108864, CancelCurrent = 268435456, Mutable = 33554432 }
    public enum NotificationVisibility { Public = 1, Private = 0, Secret = -1 }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
        public NotificationImportance Importance { get; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) : this(id, name?.ToString(), importance) { }
        public int LightColor { get; set; }
        public void EnableVibration(bool b) { }
        public void EnableLights(bool b) { }
        public void SetSound(Android.Net.Uri uri, Android.Media.AudioAttributes a) { }
        public void SetShowBadge(bool b) { }
        public void SetVibrationPattern(long[] p) { }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        public static readonly NotificationManager Instance = new NotificationManager();
        public static NotificationManager FromContext(Context context) { return Instance; }
        public readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
        public void CreateNotificationChannel(NotificationChannel channel) { Channels[channel.Id] = channel; }
        public void Notify(int id, Notification notification) { StandIn.Host.Notify(id, notification); }
        public void Cancel(int id) { }
        public void CancelAll() { }
    }

    public partial class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; private set; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent { Intent = intent }; }
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent { Intent = intent }; }
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent { Intent = intent }; }
    }

    public partial class Notification : Java.Lang.Object
    {
        public string ContentTitle;
        public string ContentText;
        public PendingIntent ContentIntent;
        public NotificationDefaults Defaults { get; set; }
        public NotificationFlags Flags { get; set; }

        public partial class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string s) { n.ContentTitle = s; return this; }
            public Builder SetContentText(string s) { n.ContentText = s; return this; }
            public Builder SetSmallIcon(int id) { return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap b) { return this; }
            public Builder SetContentIntent(PendingIntent p) { n.ContentIntent = p; return this; }
            public Builder SetAutoCancel(bool b) { return this; }
            public Builder SetOngoing(bool b) { return this; }
            public Builder SetPriority(int p) { return this; }
            public Builder SetStyle(Style s) { return this; }
            public Builder SetChannelId(string id) { return this; }
            public Builder SetDefaults(NotificationDefaults d) { return this; }
            public Builder SetSound(Android.Net.Uri uri) { return this; }
            public Builder SetVibrate(long[] p) { return this; }
            public Builder SetWhen(long w) { return this; }
            public Builder SetShowWhen(bool b) { return this; }
            public Builder AddAction(Action a) { return this; }
            public Builder AddAction(int icon, string title, PendingIntent p) { return this; }
            public Notification Build() { return n; }
        }

        public partial class Style : Java.Lang.Object { }

        public partial class BigTextStyle : Style
        {
            public BigTextStyle BigText(string s) { return this; }
            public BigTextStyle SetBigContentTitle(string s) { return this; }
        }

        public partial class BigPictureStyle : Style
        {
            public BigPictureStyle BigPicture(Android.Graphics.Bitmap b) { return this; }
            public BigPictureStyle SetBigContentTitle(string s) { return this; }
            public BigPictureStyle SetSummaryText(string s) { return this; }
        }

        public partial class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent) { }
        }
    }

    [Flags]
    public enum NotificationFlags { AutoCancel = 16, OngoingEvent = 2, NoClear = 32 }
}

namespace StandIn
{
    public static partial class Host
    {
        public static readonly List<Android.App.Notification> Notifications = new List<Android.App.Notification>();

        public static void Notify(int id, Android.App.Notification n)
        {
            Notifications.Add(n);
            Print("notification: " + n.ContentTitle + " | " + n.ContentText);
        }
    }
}

namespace Android.Content
{
    public partial class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
        public string Text { get; set; }
    }

    public partial class ClipData : Java.Lang.Object
    {
        public string Text { get; private set; }
        public static ClipData NewPlainText(string label, string text) { var c = new ClipData { Text = text }; c.items.Add(new Item { Text = text }); return c; }
        public int ItemCount => items.Count;
        public Item GetItemAt(int i) { return items[i]; }

        public partial class Item : Java.Lang.Object
        {
            public Android.Net.Uri Uri { get; set; }
            public string Text { get; set; }
        }
    }
}

namespace Android.OS
{
    public partial class PowerManager : Java.Lang.Object
    {
        public WakeLock NewWakeLock(WakeLockFlags flags, string tag) { return new WakeLock(); }
        public bool IsInteractive => true;
        public bool IsIgnoringBatteryOptimizations(string package) { return true; }

        public partial class WakeLock : Java.Lang.Object
        {
            public void Acquire() { }
            public void Acquire(long ms) { }
            public void Release() { }
            public bool IsHeld => false;
        }
    }

    [Flags]
    public enum WakeLockFlags { Partial = 1, Full = 26, ScreenBright = 10, AcquireCausesWakeup = 268435456, OnAfterRelease = 536870912, ScreenDim = 6 }

    public partial class Vibrator : Java.Lang.Object
    {
        public void Vibrate(long ms) { }
        public void Vibrate(VibrationEffect e) { }
        public bool HasVibrator => true;
    }

    public partial class VibrationEffect : Java.Lang.Object
    {
        public static VibrationEffect CreateOneShot(long ms, int amplitude) { return new VibrationEffect(); }
        public const int DefaultAmplitude = -1;
    }
}

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
    }
}

namespace Android.Media
{
    public partial class AudioAttributes : Java.Lang.Object { }

    public enum Stream { Notification = 5, Music = 3, Ring = 2, Alarm = 4, System = 1 }
    [Flags]
    public enum VolumeNotificationFlags { ShowUi = 1, PlaySound = 4, None = 0 }

    public partial class AudioManager : Java.Lang.Object
    {
        readonly Dictionary<Stream, int> volumes = new Dictionary<Stream, int>();
        public int GetStreamMaxVolume(Stream s) { return 15; }
        public int GetStreamVolume(Stream s) { return volumes.TryGetValue(s, out var v) ? v : 7; }
        public void SetStreamVolume(Stream s, int index, VolumeNotificationFlags flags) { volumes[s] = index; }
        public RingerMode RingerMode { get; set; } = RingerMode.Normal;
        public bool SpeakerphoneOn { get; set; }
    }

    public enum RingerMode { Silent = 0, Vibrate = 1, Normal = 2 }

    public partial class RingtoneManager : Java.Lang.Object
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) { return Android.Net.Uri.Parse("content://settings/system/notification_sound"); }
    }

    public enum RingtoneType { Notification = 2, Ringtone = 1, Alarm = 4 }
}

// Stand-in for the notification channel settings the push-notification service sets (badge, do
// not disturb): a console phone has neither.
namespace Android.App
{
    public partial class NotificationChannel
    {
        public bool CanShowBadge() { return true; }
        public void SetBypassDnd(bool bypass) { }
    }
}

// Stand-in for Activity.recreate(): after the current message the activity is torn down (its
// dialogs and action modes go with it) and a new instance of it is created with the same intent.
namespace StandIn
{
    public static partial class Host
    {
        public static void Recreate(Activity a)
        {
            Ui.Post(_ =>
            {
                int at = Stack.IndexOf(a);
                if (at < 0) return;
                Dialogs.RemoveAll(d => d.Context == a);
                ActionModes.RemoveAll(m => m.Owner == a);
                if (a.State == 3) a.OnPause();
                if (a.State >= 2) a.OnStop();
                a.State = 5;
                a.IsDestroyed = true;
                a.OnDestroy();
                var fresh = (Activity)Activator.CreateInstance(a.GetType());
                fresh.Intent = a.Intent;
                fresh.Title = Label(a.GetType());
                fresh.Caller = a.Caller;
                fresh.RequestCode = a.RequestCode;
                fresh.ResultFragment = a.ResultFragment;
                Stack[at] = fresh;
                fresh.State = 1;
                fresh.OnCreate(null);
                if (fresh.IsFinishing) return;
                fresh.OnPostCreate(null);
                fresh.State = 2;
                fresh.OnStart();
                BuildOptionsMenu(fresh);
                if (Top != fresh) { fresh.OnStop(); fresh.State = 4; return; }
                fresh.State = 3;
                fresh.OnResume();
            }, null);
        }
    }
}

// Stand-in for which context registered a broadcast receiver: as on Android, a stopped service's
// receivers are unregistered with it (the read-aloud service's push receiver).
namespace StandIn
{
    public static partial class Host
    {
        public static readonly ConditionalWeakTable<BroadcastReceiver, Context> ReceiverOwners = new ConditionalWeakTable<BroadcastReceiver, Context>();
    }
}
