// Stand-in for Android.Content / Android.OS / Android.Net of Mono.Android: contexts, intents,
// bundles, shared preferences (files in the device's data folder) and URIs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using StandIn;
using Android.Content;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2 }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, ClearTask = 0x00008000,
        NoHistory = 0x40000000, ReorderToFront = 0x00020000, GrantReadUriPermission = 1, NoAnimation = 0x00010000, ExcludeFromRecents = 0x00800000
    }

    public partial class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public abstract partial class Context : Java.Lang.Object
    {
        public const string LocationService = "location", NotificationService = "notification", InputMethodService = "input_method",
            ConnectivityService = "connectivity", AudioService = "audio", PowerService = "power", TelephonyService = "phone",
            LayoutInflaterService = "layout_inflater", ClipboardService = "clipboard", VibratorService = "vibrator", WifiService = "wifi";

        public virtual Resources Resources => Resources.Instance;
        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => "it.ralsatec.cyvimex";
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Resources.Theme Theme => new Resources.Theme();

        public virtual void StartActivity(Intent intent) { Host.Start(this, intent, -1); }
        public virtual void StartActivity(Type type) { StartActivity(new Intent(this, type)); }

        public virtual ComponentName StartService(Intent service) { return Host.StartService(this, service); }
        public virtual ComponentName StartForegroundService(Intent service) { return Host.StartService(this, service); }
        public virtual bool StopService(Intent service) { return Host.StopService(service); }
        public virtual void SendBroadcast(Intent intent) { Host.Print("broadcast: " + intent); }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Host.Receivers.Add((receiver, filter)); Host.ReceiverOwners.AddOrUpdate(receiver, this); return null; }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, string permission, Handler scheduler) { return RegisterReceiver(receiver, filter); }
        public virtual Java.Lang.ICharSequence GetText(int resId) { return new Java.Lang.String(GetString(resId)); }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) { Host.Receivers.RemoveAll(r => r.Item1 == receiver); }

        public virtual Java.Lang.Object GetSystemService(string name) { return Host.SystemService(this, name); }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return SharedPreferences.Open(name); }
        public virtual string GetString(int resId) { return Resources.GetString(resId); }
        public virtual Java.IO.File FilesDir => new Java.IO.File(Host.DataDir);
        public virtual Java.IO.File CacheDir => new Java.IO.File(Path.Combine(Host.DataDir, "cache"));
        public virtual Java.IO.File GetExternalFilesDir(string type) { return new Java.IO.File(Path.Combine(Host.DataDir, "external", type ?? "")); }
        public virtual Permission CheckSelfPermission(string permission) { return Permission.Granted; }
    }

    public partial class ContextWrapper : Context
    {
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public string ClassName { get; }
        public ComponentName(string package, string className) { ClassName = className; }
    }

    public partial class ContentResolver : Java.Lang.Object
    {
        public static readonly ContentResolver Instance = new ContentResolver();
        public Stream OpenInputStream(Android.Net.Uri uri) { return File.OpenRead(uri.Path); }
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        public List<string> Actions { get; } = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        public void AddAction(string action) { Actions.Add(action); }
        public int Priority { get; set; }
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN", ActionView = "android.intent.action.VIEW", ActionSend = "android.intent.action.SEND",
            ActionSendMultiple = "android.intent.action.SEND_MULTIPLE", ActionSendto = "android.intent.action.SENDTO", ActionCall = "android.intent.action.CALL",
            ActionDial = "android.intent.action.DIAL", ActionPick = "android.intent.action.PICK", ActionGetContent = "android.intent.action.GET_CONTENT",
            ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT", ActionChooser = "android.intent.action.CHOOSER", ActionBootCompleted = "android.intent.action.BOOT_COMPLETED",
            CategoryDefault = "android.intent.category.DEFAULT", CategoryLauncher = "android.intent.category.LAUNCHER", CategoryBrowsable = "android.intent.category.BROWSABLE",
            CategoryOpenable = "android.intent.category.OPENABLE", CategoryHome = "android.intent.category.HOME",
            ExtraText = "android.intent.extra.TEXT", ExtraSubject = "android.intent.extra.SUBJECT", ExtraStream = "android.intent.extra.STREAM",
            ExtraTitle = "android.intent.extra.TITLE", ExtraEmail = "android.intent.extra.EMAIL", ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";

        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public string Package { get; set; }
        public List<string> Categories { get; } = new List<string>();
        Bundle extras;

        public Intent() { }
        public Intent(Context context, Type type) { ComponentType = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Intent other)
        {
            ComponentType = other.ComponentType; Action = other.Action; Data = other.Data; Type = other.Type; Flags = other.Flags;
            if (other.extras != null) PutExtras(other.extras);
        }

        public Bundle Extras => extras;
        internal Bundle Bag => extras ??= new Bundle();

        public Intent PutExtra(string name, string value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, long value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, double value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, float value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, byte[] value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Bag.Put(name, value); return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { Bag.Put(name, value); return this; }
        public Intent PutExtras(Bundle b) { foreach (var k in b.KeySet()) Bag.Put(k, b.Get(k)); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { Bag.Put(name, value); return this; }

        public string GetStringExtra(string name) { return extras?.GetString(name); }
        public int GetIntExtra(string name, int def) { return extras != null ? extras.GetInt(name, def) : def; }
        public long GetLongExtra(string name, long def) { return extras != null && extras.ContainsKey(name) ? Convert.ToInt64(extras.Get(name)) : def; }
        public bool GetBooleanExtra(string name, bool def) { return extras != null ? extras.GetBoolean(name, def) : def; }
        public double GetDoubleExtra(string name, double def) { return extras != null ? extras.GetDouble(name, def) : def; }
        public float GetFloatExtra(string name, float def) { return extras != null && extras.ContainsKey(name) ? Convert.ToSingle(extras.Get(name)) : def; }
        public byte[] GetByteArrayExtra(string name) { return extras?.Get(name) as byte[]; }
        public string[] GetStringArrayExtra(string name) { return extras?.Get(name) as string[]; }
        public IList<string> GetStringArrayListExtra(string name) { return extras?.Get(name) as IList<string>; }
        public Bundle GetBundleExtra(string name) { return extras?.Get(name) as Bundle; }
        public bool HasExtra(string name) { return extras != null && extras.ContainsKey(name); }
        public Intent RemoveExtra(string name) { extras?.Remove(name); return this; }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri uri, string type) { Data = uri; Type = type; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetClass(Context context, Type type) { ComponentType = type; return this; }
        public Intent SetClassName(Context context, string className) { ClassName = className; ComponentType = Host.FindActivityType(className); return this; }
        public Intent SetClassName(string package, string className) { return SetClassName((Context)null, className); }
        public Intent SetComponent(ComponentName component) { return SetClassName((Context)null, component.ClassName); }
        public string ClassName { get; private set; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public static Intent CreateChooser(Intent target, string title) { return target; }
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) { return target; }

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add(Action);
            if (ComponentType != null) parts.Add(ComponentType.FullName);
            if (Data != null) parts.Add(Data.ToString());
            if (Type != null) parts.Add("type=" + Type);
            if (extras != null) parts.AddRange(extras.KeySet().Select(k => k + "=" + extras.Get(k)));
            return string.Join(" ", parts);
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>A preferences file in the device's data folder, one key=value a line.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        SharedPreferences(string name)
        {
            file = Path.Combine(Host.DataDir, "shared_prefs", name + ".txt");
            if (File.Exists(file))
            {
                foreach (var line in File.ReadAllLines(file))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = Uri.UnescapeDataString(line.Substring(i + 1));
                }
            }
        }

        public static SharedPreferences Open(string name) { return new SharedPreferences(name); }
        public string GetString(string key, string defValue) { return values.TryGetValue(key, out var v) ? v : defValue; }
        public int GetInt(string key, int defValue) { return values.TryGetValue(key, out var v) ? int.Parse(v) : defValue; }
        public bool GetBoolean(string key, bool defValue) { return values.TryGetValue(key, out var v) ? bool.Parse(v) : defValue; }
        public bool Contains(string key) { return values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() { return this; }
        public ISharedPreferencesEditor PutString(string key, string value) { values[key] = value; return this; }
        public ISharedPreferencesEditor PutInt(string key, int value) { values[key] = value.ToString(); return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { values[key] = value.ToString(); return this; }
        public ISharedPreferencesEditor Remove(string key) { values.Remove(key); return this; }
        public ISharedPreferencesEditor Clear() { values.Clear(); return this; }
        public void Apply() { Commit(); }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value ?? "")));
            return true;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4, Locked = 14, FullSensor = 10 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ComponentEnabledState { Default = 0, Enabled = 1, Disabled = 2 }
    public enum ComponentEnableOption { DontKillApp = 1 }
    public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, KeyboardHidden = 32, Keyboard = 16, Locale = 4, UiMode = 512, ScreenLayout = 256, SmallestScreenSize = 2048, Density = 4096 }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; } = "1.32";
        public int VersionCode { get; set; } = 132;
    }

    public partial class PackageManager : Java.Lang.Object
    {
        public static readonly PackageManager Instance = new PackageManager();
        public PackageInfo GetPackageInfo(string packageName, int flags) { return new PackageInfo(); }
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) { return new PackageInfo(); }
        public Intent GetLaunchIntentForPackage(string packageName) { return null; }
        public void SetComponentEnabledSetting(ComponentName component, ComponentEnabledState state, ComponentEnableOption option) { }
    }
}

namespace Android.Content.Res
{
    public partial class Configuration : Java.Lang.Object
    {
    }

    /// <summary>The app's resources: names come from its Resource class, strings and colours from
    /// src/Resources/values.</summary>
    public partial class Resources : Java.Lang.Object
    {
        public static readonly Resources Instance = new Resources();
        Dictionary<string, string> strings, colors;

        public partial class Theme : Java.Lang.Object
        {
        }

        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        static readonly string[] kinds = { "Id", "Layout", "Drawable", "Menu", "String", "Color", "Mipmap", "Style", "Font", "Attribute" };

        public string GetResourceName(int id)
        {
            foreach (var k in kinds)
            {
                string n = Host.ResName(k, id);
                if (n != null) return "it.ralsatec.cyvimex:" + k.ToLowerInvariant() + "/" + n;
            }
            throw new NotFoundException("Unable to find resource ID #0x" + id.ToString("x"));
        }

        public string GetResourceEntryName(int id) { return GetResourceName(id).Split('/')[1]; }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (name.Contains("/")) { defType = name.Split('/')[0]; name = name.Split('/')[1]; }
            if (defPackage == "android") return 0;
            string kind = char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            return Host.ResValue(kind, name);
        }

        static Dictionary<string, string> Values(string file, string tag)
        {
            var d = new Dictionary<string, string>();
            string path = Path.Combine(Host.ResDir ?? "", "values", file);
            if (File.Exists(path))
            {
                foreach (var e in System.Xml.Linq.XDocument.Load(path).Root.Elements(tag)) d[(string)e.Attribute("name")] = e.Value;
            }
            return d;
        }

        public string GetString(int id)
        {
            strings ??= Values("strings.xml", "string");
            string n = Host.ResName("String", id);
            return n != null && strings.TryGetValue(n, out var s) ? s : n ?? "";
        }

        public int GetColor(int id) { return GetColor(id, null); }

        public int GetColor(int id, Theme theme)
        {
            colors ??= Values("colors.xml", "color");
            string n = Host.ResName("Color", id);
            return n != null && colors.TryGetValue(n, out var c) ? Android.Graphics.Color.ParseColor(c).ToArgb() : Android.Graphics.Color.Black.ToArgb();
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) { return new Android.Graphics.Drawables.Drawable { ResId = id }; }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) { return GetDrawable(id); }
        public string[] GetStringArray(int id) { return new string[0]; }

        public partial class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.OS
{
    public interface IParcelable { }
    public interface IBinder { }

    public partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal void Put(string key, object value) { values[key] = value; }
        public object Get(string key) { return values.TryGetValue(key, out var v) ? v : null; }
        internal void Remove(string key) { values.Remove(key); }
        public ICollection<string> KeySet() { return values.Keys.ToList(); }
        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public bool IsEmpty => values.Count == 0;
        public int Size() { return values.Count; }
        public void PutString(string key, string value) { values[key] = value; }
        public void PutInt(string key, int value) { values[key] = value; }
        public void PutBoolean(string key, bool value) { values[key] = value; }
        public void PutDouble(string key, double value) { values[key] = value; }
        public void PutLong(string key, long value) { values[key] = value; }
        public string GetString(string key) { return values.TryGetValue(key, out var v) ? v?.ToString() : null; }
        public string GetString(string key, string def) { return GetString(key) ?? def; }
        public int GetInt(string key) { return GetInt(key, 0); }
        public int GetInt(string key, int def) { return values.TryGetValue(key, out var v) ? Convert.ToInt32(v) : def; }
        public bool GetBoolean(string key) { return GetBoolean(key, false); }
        public bool GetBoolean(string key, bool def) { return values.TryGetValue(key, out var v) ? Convert.ToBoolean(v) : def; }
        public double GetDouble(string key) { return GetDouble(key, 0); }
        public double GetDouble(string key, double def) { return values.TryGetValue(key, out var v) ? Convert.ToDouble(v) : def; }
        public long GetLong(string key) { return values.TryGetValue(key, out var v) ? Convert.ToInt64(v) : 0; }
    }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static partial class Build
    {
        public static string Model => Host.DeviceModel;
        public static string Manufacturer => "StandIn";
        public static string Brand => "StandIn";

        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
            public static int Sdk => 33;
        }
    }

    public partial class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() { return MainLooper; }
        public static void Prepare() { }
    }

    /// <summary>Posts to the UI thread's queue; short delays count as pending work for the device's wait.</summary>
    public partial class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        public bool Post(Action action) { Host.Ui.Post(_ => action(), null); return true; }
        public bool Post(Java.Lang.Runnable r) { return Post(r.Run); }

        public bool PostDelayed(Action action, long delayMillis)
        {
            bool counted = delayMillis <= 3000;
            if (counted) System.Threading.Interlocked.Increment(ref Host.PendingTimers);
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(_ => Host.Ui.Post(__ =>
            {
                if (counted) System.Threading.Interlocked.Decrement(ref Host.PendingTimers);
                if (!cancelled.Contains(action)) action();
            }, null));
            return true;
        }

        public bool PostDelayed(Java.Lang.Runnable r, long delayMillis) { return PostDelayed(r.Run, delayMillis); }
        readonly HashSet<Action> cancelled = new HashSet<Action>();
        public void RemoveCallbacks(Action action) { cancelled.Add(action); }
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { }
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string s) { text = s; }
        public static Uri Parse(string s) { return new Uri(s); }
        public static Uri FromFile(Java.IO.File file) { return new Uri("file://" + file.AbsolutePath); }
        System.Uri Sys => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u : null;
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public string Host => Sys?.Host;
        public string Path => text.StartsWith("file://") ? text.Substring(7) : Sys?.AbsolutePath;
        public string Query => Sys?.Query.TrimStart('?');

        public string GetQueryParameter(string key)
        {
            int q = text.IndexOf('?');
            if (q < 0) return null;
            foreach (var part in text.Substring(q + 1).Split('&'))
            {
                var kv = part.Split('=', 2);
                if (System.Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            return null;
        }

        public override string ToString() { return text; }
    }
}

// Stand-in for Android.Content.DialogClickEventArgs (the dialog button click arguments live in
// Android.Content, as the asset filter names them).
namespace Android.Content
{
    public partial class DialogClickEventArgs : System.EventArgs
    {
        public int Which { get; }
        public DialogClickEventArgs(int which) { Which = which; }
    }
}

// Stand-in for Android.Content's search service and an activity's component name (the inbox and channel screens' search boxes).
namespace Android.Content
{
    public abstract partial class Context
    {
        public const string SearchService = "search";
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);
    }
}

// Stand-in for the installed-apps list (Android.Content.PM) the product list can ask for.
namespace Android.Content.PM
{
    public partial class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public partial class PackageManager
    {
        /// <summary>Only this app is installed on the console phone.</summary>
        public IList<ApplicationInfo> GetInstalledApplications(PackageInfoFlags flags)
        {
            return new List<ApplicationInfo> { new ApplicationInfo { PackageName = Android.App.Application.Context.PackageName } };
        }
    }
}
