// Stand-in for small libraries around the app: Xam.Plugin.DeviceInfo / Connectivity,
// Plugin.Permissions, Xamarin.Essentials (Platform, Geolocation answering the device's position),
// Firebase (app, instance id token, messaging service), Google Play services availability,
// and Mono.Android's runtime attributes, manifest permissions and settings actions.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Android, iOS, Unknown }
    public enum Idiom { Phone, Tablet, Desktop, Unknown }
}

namespace Plugin.DeviceInfo
{
    using Plugin.DeviceInfo.Abstractions;

    public partial class DeviceInfoImplementation
    {
        public string Id => Host.DeviceId;
        public string Model => Host.DeviceModel;
        public string Manufacturer => "StandIn";
        public string DeviceName => Host.DeviceModel;
        public Platform Platform => Platform.Android;
        public string Version => "13";
        public Version VersionNumber => new Version(13, 0);
        public Idiom Idiom => Idiom.Phone;
        public string AppVersion => "1.32";
        public string AppBuild => "132";
        public bool IsDevice => true;
    }

    public static partial class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }
}

namespace Plugin.Connectivity
{
    public partial class ConnectivityImplementation
    {
        public bool IsConnected => true;
    }

    public static partial class CrossConnectivity
    {
        public static ConnectivityImplementation Current { get; } = new ConnectivityImplementation();
    }
}

namespace Plugin.Permissions
{
    public partial class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }
}

namespace Xamarin.Essentials
{
    public static partial class Platform
    {
        public static void Init(Activity activity, Bundle bundle) { }
        public static void Init(Application application) { }
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public static Activity CurrentActivity => Host.Top;
    }

    public enum GeolocationAccuracy { Default = 0, Lowest = 1, Low = 2, Medium = 3, High = 4, Best = 5 }

    public partial class GeolocationRequest
    {
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
        public GeolocationRequest() { }
        public GeolocationRequest(GeolocationAccuracy accuracy) { DesiredAccuracy = accuracy; }
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { DesiredAccuracy = accuracy; Timeout = timeout; }
    }

    public partial class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public double? Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.Now;
        public Location() { }
        public Location(double lat, double lng) { Latitude = lat; Longitude = lng; }
    }

    /// <summary>Answers the device's position (its setting, or the last "gps LAT LNG").</summary>
    public static partial class Geolocation
    {
        public static Task<Location> GetLocationAsync() { return Task.FromResult(new Location(Host.Latitude, Host.Longitude)); }
        public static Task<Location> GetLocationAsync(GeolocationRequest request) { return GetLocationAsync(); }
        public static Task<Location> GetLastKnownLocationAsync() { return GetLocationAsync(); }
    }
}

namespace Firebase
{
    public partial class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp InitializeApp(Context context) { return new FirebaseApp(); }
        public static FirebaseApp Instance { get; } = new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        /// <summary>The device's push token, made from its id.</summary>
        public string Token => Host.FcmToken ?? "fcm-" + Host.DeviceId;
    }

    public partial class FirebaseInstanceIdService : Service
    {
        public override IBinder OnBind(Intent intent) { return null; }
        public virtual void OnTokenRefresh() { }
    }
}

namespace Android.Gms.Common
{
    public partial class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2;
    }

    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) { return ConnectionResult.Success; }
        public bool IsUserResolvableError(int code) { return false; }
        public string GetErrorString(int code) { return ""; }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed partial class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { }
        public RegisterAttribute(string name, string signature, string connector) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed partial class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public static partial class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static partial class JNIEnv
    {
        public static IntPtr Handle => IntPtr.Zero;
    }

    public static partial class Extensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class { return (TResult)(object)instance; }
    }
}

namespace Android
{
    /// <summary>The platform's own resource ids the app names.</summary>
    public static partial class Resource
    {
        public static partial class Id { public const int Home = 16908332, Message = 16908299, Content = 16908290, Text1 = 16908308; }
        public static partial class Attribute { public const int SelectableItemBackground = 16843534, SelectableItemBackgroundBorderless = 16843868, StateChecked = 16842912; }
        public static partial class Color { public const int Black = 17170444, Transparent = 17170445, White = 17170443; }
        public static partial class Drawable { public const int IcMediaPause = 17301539, IcDialogAlert = 17301543, IcMenuSearch = 17301583; }
        public static partial class Style { public const int ThemeBlackNoTitleBarFullscreen = 16973831; }
        public static partial class Layout { public const int SimpleListItem1 = 17367043, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049, SimpleListItemSingleChoice = 17367055; }
    }

    public static partial class Manifest
    {
        public static partial class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION", AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION",
                WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE", ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE",
                CallPhone = "android.permission.CALL_PHONE", Internet = "android.permission.INTERNET", Camera = "android.permission.CAMERA",
                ReceiveBootCompleted = "android.permission.RECEIVE_BOOT_COMPLETED", WakeLock = "android.permission.WAKE_LOCK", Vibrate = "android.permission.VIBRATE",
                ForegroundService = "android.permission.FOREGROUND_SERVICE", InstantAppForegroundService = "android.permission.INSTANT_APP_FOREGROUND_SERVICE",
                AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE", ReadPhoneState = "android.permission.READ_PHONE_STATE", RecordAudio = "android.permission.RECORD_AUDIO",
                AccessBackgroundLocation = "android.permission.ACCESS_BACKGROUND_LOCATION", PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }
}

namespace Android.Provider
{
    public static partial class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS", ActionNetworkOperatorSettings = "android.settings.NETWORK_OPERATOR_SETTINGS",
            ActionSettings = "android.settings.SETTINGS", ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS", ActionWifiSettings = "android.settings.WIFI_SETTINGS",
            ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS", ActionDataRoamingSettings = "android.settings.DATA_ROAMING_SETTINGS";

        public static partial class Secure
        {
            public const string AndroidId = "android_id";
            public static string GetString(ContentResolver resolver, string name) { return Host.DeviceId; }
        }
    }
}
