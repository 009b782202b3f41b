/*
 * Acts as the app's launcher screen and gatekeeper. On creation it stores device identity in
 * GlobalVariable, creates a notification channel, gets a Firebase token, asks for runtime
 * permissions, and starts or stops SyncService.SyncNotifyService according to a small settings
 * file. It then runs a chain of checks: CheckNetworkAndLocation needs connectivity and a location
 * provider, CheckDeviceAuthorized posts device details to the server, and on success
 * CheckOauthExist fetches the employee profile. An active user is sent to DeviceLogin along with
 * any shared text or coordinates from the launching intent; otherwise the screen becomes a WebView
 * for oauth login or PIN registration, or shows an update prompt. Failures show toasts or a
 * refresh button, and caught exceptions go to SendErrorException.
 */
using System;
using System.Net;
using System.Collections.Specialized;
using System.IO;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Essentials;
using Android;
using Android.Widget;
using AndroidX.AppCompat.App;
using System.Threading.Tasks;
using Plugin.DeviceInfo;
using Newtonsoft.Json;
using Android.Webkit;
using Android.Content;
using System.Diagnostics;
using Android.Runtime;
using Android.Locations;

namespace CyviMex
{
    // SingleTop means an intent aimed at an instance already on top is delivered to OnNewIntent
    // instead of creating a new activity. The filters below let the app be opened from the
    // launcher, from view links with several schemes and hosts, from geo URIs, and from plain-text
    // shares. CheckOauthExist later reads the data URI and MIME type of such intents.
    [Activity(Label = "@string/app_name", Name = "CyviMex.MainActivity", ShowWhenLocked = true, DirectBootAware = true, MainLauncher = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Intent.ActionMain }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryLauncher })]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryLauncher })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "gps", DataHost = "portal.example", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "portal.example", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "http", DataHost = "portal.example", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "http", DataHost = "maps.google.com", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "maps.google.com", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "www.google.com/maps/dir", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "geo", DataHost = "portal.example", DataPathPrefix = "/", Priority = 0, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "geo", DataHost = "*", Priority = 0, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "PIMINV", DataHost = "*", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable})]
    [IntentFilter(new[] { Intent.ActionSend }, DataMimeType = "text/plain", Categories = new[] { Intent.CategoryDefault,  Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionSendMultiple }, DataMimeType = "text/plain", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionSendto }, DataMimeType = "text/plain", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]

    public class MainActivity : AppCompatActivity
    {
        /*Varriable*/
        public static Intent startServiceIntent;
        // Built in OnCreate with the START and STOP actions for SyncService.SyncNotifyService.
        // Both are static, so they stay reachable without an instance of this activity.
        public static Intent stopServiceIntent;
        // Passed to NotificationChannel as the channel id in CreateNotificationChannel.
        internal static readonly string CHANNEL_ID = "it.ralsatec.cyvimex";
        internal static readonly int NOTIFICATION_ID = 100;
        // Tracks whether this activity believes the sync service is running. It is restored from
        // the saved bundle, set by a sync_started extra in OnNewIntent, flipped by the service
        // start/stop logic in OnCreate, and written back in OnSaveInstanceState.
        bool isStarted;
        private WebView web_view;
        private ProgressBar progressBarLoading;
        private Button mBtnRefresh;
        // Requested as one batch in GetMyPermissionAsync, which checks each of these twelve
        // entries by index. Adding or removing an entry means updating that condition as well.
        private readonly string[] myPermissions = {
            Manifest.Permission.AccessCoarseLocation,
            Manifest.Permission.WriteExternalStorage,
            Manifest.Permission.CallPhone,
            Manifest.Permission.Internet,
            Manifest.Permission.Camera,
            Manifest.Permission.AccessFineLocation,
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.ReceiveBootCompleted,
            Manifest.Permission.WakeLock,
            Manifest.Permission.Vibrate,
            Manifest.Permission.ForegroundService,
            Manifest.Permission.InstantAppForegroundService

        };
        readonly string[] PermissionsWriteExternal =
        {
            Android.Manifest.Permission.WriteExternalStorage,

        };
        // Request code passed to RequestPermissions. OnRequestPermissionsResult does not filter on
        // it.
        const int PERMISSION_ALL = 1;
        const int RequestID = 0;
        const string TAG = "MainActivity";

        /*Initial String*/
        string pageCode = "M101";
        // Holds the raw JSON of the most recent server reply. Both web callbacks overwrite it
        // before deserializing.
        string listJson;

        /*Model Create*/
        ModelDeviceAuthorized authorizedStatus;
        // Parsed reply of oauthExist.php. On success its fields are copied into GlobalVariable and
        // the DeviceLogin intent.
        ModelOauthExist oauthStatus;

        // async void, so anything thrown after the await of GetMyPermissionAsync is not observed
        // by the caller. The outer try/catch is what sends such errors to SendErrorException.
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {

                // Xamarin.Essentials needs this before its APIs or its permission callbacks, which
                // are forwarded in OnRequestPermissionsResult, can be used.
                Platform.Init(this, savedInstanceState);
                // Runs the new-intent handler on the launching intent, so a sync_started extra
                // also sets isStarted on a cold start. The saved-state read further down runs
                // later and overrides it when a bundle exists.
                OnNewIntent(Intent);

                AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
                // Clears WebView cookies, so the oauth and PIN pages loaded later by LoginOauth or
                // RegisterPin start without cookies from an earlier session.
                CookieManager.Instance.RemoveAllCookie();
                RequestedOrientation = ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.activity_main);
                mBtnRefresh = FindViewById<Button>(Resource.Id.btRefresh);
                mBtnRefresh.Visibility = Android.Views.ViewStates.Gone;
                mBtnRefresh.Click += MBtnRefreshClcik;
                progressBarLoading = FindViewById<ProgressBar>(Resource.Id.progressBarloading);
                // Device id and platform/version string are kept globally. RegisterPin appends
                // UUID to its URL.
                GlobalVariable.UUID = CrossDeviceInfo.Current.Id.ToString();
                GlobalVariable.DeviceAndroidVersion = CrossDeviceInfo.Current.Platform.ToString() + " " + CrossDeviceInfo.Current.Version.ToString();

                // On API 26 and higher the channel must exist before notifications can be posted
                // to it.
                CreateNotificationChannel();

                // IsPlayServicesAvailable touches progressBarLoading and mBtnRefresh on a
                // non-resolvable error. Those views must therefore be found, as above, before this
                // call.
                if (IsPlayServicesAvailable() == false)
                {
                    Toast AlertError = Toast.MakeText(this, "ไม่สามารถเชื่อมต่อ google PlayServices", ToastLength.Long);
                    AlertError.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);
                    AlertError.Show();
                }

                // Initializes Firebase before the token is read. GetFirebaseInstanceId initializes
                // it again on its own.
                Firebase.FirebaseApp.InitializeApp(this);
                // Null when there is no token or reading it fails. CheckDeviceAuthorized then
                // sends an empty FCMToken.
                GlobalVariable.DeviceFCMToken = GetFirebaseInstanceId();

                progressBarLoading.Visibility = Android.Views.ViewStates.Gone;

                // Only raises the system permission request and returns; the user's answer arrives
                // later in OnRequestPermissionsResult. That callback also starts
                // CheckNetworkAndLocation.
                await GetMyPermissionAsync();

                try
                {
                    // Iterates the launch extras as strings. GetString on a non-string extra is
                    // caught by the empty catch below.
                    if (Intent.Extras != null)
                    {

                        foreach (string key in Intent.Extras.KeySet())
                        {
                            string value = Intent.Extras.GetString(key);
                        }
                    }
                }
                catch { }
                try
                {
                    // Restores the flag saved by OnSaveInstanceState after a configuration change
                    // or process restore, and defaults to false.
                    if (savedInstanceState != null)
                    {
                        isStarted = savedInstanceState.GetBoolean("sync_started", false);
                    }

                }
                catch { }

                try
                {
                    // Settings file in the app's personal folder. Its full text decides whether
                    // the sync service is started, stopped or toggled.
                    string dir = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), GlobalVariable.settingsIsUserTTL);
                    string IsChecked = "no";
                    // On first run the file is created with "yes", so the service is on by
                    // default. If creation fails, IsChecked stays "no".
                    if (!File.Exists(dir))
                    {

                        try
                        {
                            // The using block disposes the writer, so the extra Close is harmless.
                            using (StreamWriter sw = File.CreateText(dir))
                            {
                                sw.Write("yes");
                                sw.Close();
                            }
                            IsChecked = "yes";
                        }
                        catch
                        {
                            IsChecked = "no";
                        }
                    }
                    else
                    {
                        // The whole file content is taken as-is. The comparisons below are exact
                        // and case-sensitive, so "yes\n" or "Yes" matches neither "yes" nor "no".
                        IsChecked = File.ReadAllText(dir);
                    }

                    // Both intents target the same service class and differ only by action string.
                    startServiceIntent = new Intent(this, typeof(SyncService.SyncNotifyService));
                    startServiceIntent.SetAction("cyvimex.action.START_SERVICE");
                    stopServiceIntent = new Intent(this, typeof(SyncService.SyncNotifyService));
                    stopServiceIntent.SetAction("cyvimex.action.STOP_SERVICE");

                    // Case table: "yes" starts the service if isStarted is false; "no" stops it if
                    // isStarted is true. Any other content toggles it. For example, content
                    // "maybe" with isStarted true stops the service, and with isStarted false
                    // starts it.
                    if (IsChecked.Equals("yes"))
                    {

                        if (!isStarted)
                        {
                            Android.Util.Log.Info(TAG, "User requested that the service be started.");
                            this.StartService(startServiceIntent);
                            Toast.MakeText(this, "service be started", ToastLength.Short).Show();
                            isStarted = true;
                        }

                    }
                    else
                    {
                        // "no" only stops a running service and never starts one.
                        if (IsChecked.Equals("no"))
                        {
                            if (isStarted)
                            {
                                Android.Util.Log.Info(TAG, "User requested that the service be stopped.");
                                this.StopService(stopServiceIntent);
                                Toast.MakeText(this, "service be stopped", ToastLength.Short).Show();
                                isStarted = false;
                            }
                        }
                        else
                        {
                            // Toggle branch for unrecognized content: the current flag decides the
                            // direction.
                            if (isStarted)
                            {
                                Android.Util.Log.Info(TAG, "User requested that the service be stopped.");
                                this.StopService(stopServiceIntent);
                                Toast.MakeText(this, "service be stopped", ToastLength.Short).Show();
                                isStarted = false;
                            }
                            else
                            {
                                Android.Util.Log.Info(TAG, "User requested that the service be started.");
                                this.StartService(startServiceIntent);
                                Toast.MakeText(this, "service be started", ToastLength.Short).Show();
                                isStarted = true;
                            }
                        }
                    }

                    // Starts the network, location and authorization chain from creation.
                    // OnRequestPermissionsResult and the refresh button start it as well.
                    CheckNetworkAndLocation();
                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        // Only the sync_started key is read here. base.OnNewIntent does not replace the activity's
        // Intent property, so CheckOauthExist still reads the intent that created the activity.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            try
            {
                if (intent == null)
                {
                    return;
                }
                // get reference to the event payload, passed as extras on the intent
                Bundle extras = intent.Extras;
                // see if we're being informed of a new sync being started
                if (extras != null && extras.ContainsKey("sync_started"))
                {
                    // Presence of the key is enough; its value is not read.
                    isStarted = true;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // The flag is put into the bundle before base runs, so it is restored in OnCreate under
        // the same "sync_started" key.
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("sync_started", isStarted);
            base.OnSaveInstanceState(outState);
        }

        // Reads the token synchronously from FirebaseInstanceId. It returns null for an empty
        // token or any exception, so callers must handle null.
        private string GetFirebaseInstanceId()
        {
            // Get token from FirebaseIntanceID class

            try
            {
                Firebase.FirebaseApp.InitializeApp(this);
                var token = Firebase.Iid.FirebaseInstanceId.Instance.Token;

                // If its null, return null
                if (string.IsNullOrEmpty(token))
                {
                    return null;
                }

                // TokenId exist return it
                return token;
            }
            catch (Exception)
            {
                return null;
            }
        }

        // Posts device identity, app version, FCM token and platform string to
        // checkDeviceAuthorized.php. The reply code picks the next step: "200" goes to
        // CheckOauthExist, "900" opens an update dialog, and any other code opens the PIN
        // registration page.
        private void CheckDeviceAuthorized()
        {
            try
            {
                // Create new instance of web client and tap in to events
                WebClient wc = new WebClient();

                // GlobalVariable.ServicePath must end with a separator, because the script name is
                // appended directly.
                Uri Url = new Uri(GlobalVariable.ServicePath + "checkDeviceAuthorized.php");

                // Create new connection parameters
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("UUID", CrossDeviceInfo.Current.Id.ToString());
                parameters.Add("DeviceModel", CrossDeviceInfo.Current.Model.ToString());
                parameters.Add("Brand", CrossDeviceInfo.Current.Manufacturer.ToString());
                parameters.Add("DeviceType", CrossDeviceInfo.Current.Idiom.ToString());
                parameters.Add("Version", GlobalVariable.AppVersion.ToString());
                // Null token becomes an empty string, so the form field is always present.
                parameters.Add("FCMToken", GlobalVariable.DeviceFCMToken?.ToString() ?? string.Empty);
                parameters.Add("AndroidVersion", CrossDeviceInfo.Current.Platform.ToString() + " " + CrossDeviceInfo.Current.Version.ToString());

                // The spinner is hidden again in CheckOauthExist's reply or in the error branch
                // below.
                progressBarLoading.Visibility = Android.Views.ViewStates.Visible;

                //Asynchronous call to the Server
                wc.UploadValuesAsync(Url, parameters);

                // The completion callback is where the reply is handled. Reading e.Result throws
                // when the request failed, so network errors land in the catch that shows the
                // refresh button.
                wc.UploadValuesCompleted += (o, e) =>
                {
                    // Runs on the UI thread because it changes view visibility and shows dialogs
                    // and toasts.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            //Retrieve the Status from the executed PHP-Script

                            listJson = System.Text.Encoding.UTF8.GetString(e.Result);
                            authorizedStatus = JsonConvert.DeserializeObject<ModelDeviceAuthorized>(listJson);

                            // Codes are compared as strings. The employee number is stored
                            // globally before the profile lookup uses it.
                            if ((authorizedStatus.Code) == "200")
                            {
                                GlobalVariable.UserEmployeeNo = authorizedStatus.EmployeeNo.ToString();
                                
                                CheckOauthExist(authorizedStatus.EmployeeNo.ToString());
                            }
                            else
                            {
                                // The dialog cannot be cancelled and has only the update button,
                                // so the user cannot continue from here.
                                if ((authorizedStatus.Code) == "900") // show alert need to update apk
                                {
                                    AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                    alert.SetTitle("Warning !!");
                                    alert.SetCancelable(false);
                                    alert.SetMessage(authorizedStatus.CodeDescription.ToString());
                                    // handle positive button
                                    alert.SetPositiveButton("อัพเดท", (sender1, e1) =>
                                    {
                                        try
                                        {
                                            // Tries the store app's market URI first. If no
                                            // activity handles it, StartActivity throws and the
                                            // catch opens the store's web page instead.
                                            var uri = Android.Net.Uri.Parse("market://details?id=it.ralsatec.cyvimex");
                                            var intent = new Intent(Intent.ActionView, uri);
                                            StartActivity(intent);
                                        }
                                        catch
                                        {
                                            var uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=it.ralsatec.cyvimex");
                                            var intent = new Intent(Intent.ActionView, uri);
                                            StartActivity(intent);
                                        }
                                    });
                                    alert.Show();
                                }
                                else
                                {
                                    #region register
                                    // Any code other than 200 or 900 replaces the layout with the
                                    // PIN creation web page.
                                    RegisterPin();
                                    #endregion
                                }
                                // Runs for both the 900 and the register branches, showing the
                                // server's description text.
                                Toast.MakeText(this, authorizedStatus.CodeDescription.ToString(), ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            // Parse or network failure: the spinner stops and the refresh button
                            // appears so the user can rerun CheckNetworkAndLocation.
                            progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                            mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                            Toast AlertError = Toast.MakeText(this, "การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้ !!", ToastLength.Short);
                            AlertError.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);
                            AlertError.Show();
                        }
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Posts the employee number to oauthExist.php. On "200" with an active account it builds
        // the DeviceLogin intent, copies the profile into GlobalVariable and starts DeviceLogin. A
        // non-200 reply falls back to the oauth web login.
        private void CheckOauthExist(string EmployeeNo)
        {
            try
            {
                // Create new instance of web client and tap in to events
                WebClient wc = new WebClient();

                Uri Url = new Uri(GlobalVariable.ServicePath + "oauthExist.php");

                // Create new connection parameters
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("employeeNo", EmployeeNo);

                //Asynchronous call to the Server

                wc.UploadValuesAsync(Url, parameters);
                // Same completion pattern as CheckDeviceAuthorized: the reply is decoded on the UI
                // thread, and any failure shows the refresh button.
                wc.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            //Retrieve the Status from the executed PHP-Script

                            listJson = System.Text.Encoding.UTF8.GetString(e.Result);
                            oauthStatus = JsonConvert.DeserializeObject<ModelOauthExist>(listJson);

                            progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                            // The spinner is hidden before branching, so every outcome leaves it
                            // gone.
                            if ((oauthStatus.Code) == "200")
                            {
                                // Isactive is a string; both "0" and "false" block login with a
                                // toast and no navigation.
                                if (oauthStatus.Isactive == "0" | oauthStatus.Isactive == "false")
                                {
                                    Toast.MakeText(this, "ท่านพ้นสภาพการเป็นพนักงานแล้ว\nไม่สามารถใช้งานได้!!", ToastLength.Long).Show();
                                }
                                else
                                {
                                    // DeviceLogin receives the e-mail, with a fixed domain suffix
                                    // removed and upper-cased, and the employee number, plus the
                                    // optional shared and geo extras added below.
                                    Intent intent = new Intent(this, typeof(DeviceLogin));
                                    intent.PutExtra("Email", oauthStatus.Email.Replace("@company.example","").ToUpper());
                                    intent.PutExtra("EmployeeNo", oauthStatus.EmployeeNo);

                                    //SHARED_TEXT
                                    Intent it = Intent;
                                    // Uses the activity's current Intent: data URI for link and
                                    // geo launches, MIME type for shares.
                                    Android.Net.Uri uri = it.Data;
                                    string type = it.Type;
                                    // Both accepted types forward Intent.ExtraText as xtraShared;
                                    // other types add nothing.
                                    if (type != null)
                                    {
                                        if (type.Equals("text/plain"))
                                        {
                                            intent.PutExtra("xtraShared", it.GetStringExtra(Intent.ExtraText));
                                        }
                                        if (type.Equals("text/*"))
                                        {
                                            intent.PutExtra("xtraShared", it.GetStringExtra(Intent.ExtraText));
                                        }
                                    }
                                    //GEO Action
                                    if (uri != null)
                                    {
                                        // maps.google.com
                                        if (uri.Host.Equals("maps.google.com"))
                                        {
                                            // For Google Maps direction links the destination
                                            // comes from the daddr query value. It is used only
                                            // when it parses as a latitude,longitude pair.
                                            string address = uri.GetQueryParameter("daddr");
                                            if (address != null)
                                            {
                                                // Spaces are removed only for validation. The split
                                                // below uses the original text and trims each part.
                                                string removeSpace = address.Replace(" ", string.Empty);

                                                if (IsValidLatLng(removeSpace))
                                                {
                                                    // Example: daddr "13.75, 100.50" becomes
                                                    // "13.75,100.50", which passes IsValidLatLng. The
                                                    // split gives "13.75" and " 100.50", trimmed to
                                                    // xtraLat "13.75" and xtralng "100.50", with
                                                    // xtraSCode "NET".
                                                    string[] temp = address.Trim().Split(',');
                                                    intent.PutExtra("xtraSCode", "NET");
                                                    intent.PutExtra("xtraLat", temp[0].Trim());
                                                    intent.PutExtra("xtralng", temp[1].Trim());
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // For every other host the scode, lat and lng query
                                            // values are passed through unchecked. A missing
                                            // parameter gives a null extra.
                                            intent.PutExtra("xtraSCode", uri.GetQueryParameter("scode"));
                                            intent.PutExtra("xtraLat", uri.GetQueryParameter("lat"));
                                            intent.PutExtra("xtralng", uri.GetQueryParameter("lng"));
                                        }
                                    }

                                    // Profile fields are stored globally before DeviceLogin
                                    // starts, and IsInfo "Success" marks that they were loaded.
                                    GlobalVariable.EmployeeImage = oauthStatus.Image;
                                    GlobalVariable.UserEmployeeName = oauthStatus.ThaiFullName;
                                    GlobalVariable.UserWorkPlace = oauthStatus.Workplace;
                                    GlobalVariable.UserEmployeePosition = oauthStatus.Position;
                                    GlobalVariable.UserEmployeeDepartment = oauthStatus.Department;
                                    GlobalVariable.UserEmail = oauthStatus.Email;
                                    GlobalVariable.UserRegion = oauthStatus.Region.ToString(); 
                                    GlobalVariable.IsInfo = "Success";

                                    // This activity is not finished here, so it stays in the back
                                    // stack under DeviceLogin.
                                    StartActivity(intent);

                                    Toast.MakeText(this, "กรุณาใส่รหัส 6 หลักเพื่อเข้าสู่ระบบ", ToastLength.Short).Show();
                                }
                            }
                            else // not success from API connection
                            {
                                // Shows the server's reason, then switches this screen to the
                                // oauth login WebView.
                                Toast.MakeText(this, oauthStatus.CodeDescription.ToString(), ToastLength.Short).Show();
                                LoginOauth(); 
                            }
                        }
                        catch (Exception)
                        {
                            // Also reached if a profile field used above is null, for example
                            // Email or Region.
                            Toast AlertError = Toast.MakeText(this, "การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้", ToastLength.Short);
                            AlertError.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);
                            AlertError.Show();
                            progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                            mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                        }
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Returns true only for "lat,lng" where latitude is within −90..90 and longitude within
        // −180..180, each with an optional sign and decimals. Null or empty input gives false.
        public bool IsValidLatLng(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
                return false;

            try
            {
                // Examples: "13.7563, 100.5018" matches, because 100 fits 1[0-7]\d. "91,0" fails,
                // since latitude allows at most 8 followed by a digit, or 90. "90.5,0" fails,
                // because 90 may only be followed by zeros after the point. A match taking longer
                // than 250 ms returns false.
                return System.Text.RegularExpressions.Regex.IsMatch(strIn,
                    @"^[-+]?([1-8]?\d(\.\d+)?|90(\.0+)?),\s*[-+]?(180(\.0+)?|((1[0-7]\d)|([1-9]?\d))(\.\d+)?)$",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase,
                    TimeSpan.FromMilliseconds(250));
            }
            catch (System.Text.RegularExpressions.RegexMatchTimeoutException e)
            {
                // The match exceeded the 250 ms timeout match interval
                return false;
            }
        }
        // Replaces the current layout with a WebView on oauthLogin.php. OpenWebViewClient receives
        // this activity, and JavaScript and DOM storage are turned on for the page. On failure it
        // shows a dialog and reports the exception.
        private void LoginOauth() {
            try
            {
                // After this call, progressBarLoading and mBtnRefresh still refer to views of the
                // earlier layout.
                SetContentView(Resource.Layout.activity_home);
                web_view = FindViewById<WebView>(Resource.Id.webview);
                web_view.Settings.JavaScriptEnabled = true;
                web_view.Settings.DomStorageEnabled = true;
                web_view.SetWebViewClient(new OpenWebViewClient(this));
                string url = GlobalVariable.ServicePath + "oauthLogin.php";
                web_view.LoadUrl(url);
            }
            catch (Exception ex)
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("แจ้งเตือน");
                alert.SetMessage("พบข้อบกพร่องหน้า oauthen\n กรุณาติดต่อผู้ดูแลระบบ");
                alert.SetPositiveButton("ปิด", (senderAlert, args) => {
                });
                alert.Create().Show();
                SendErrorException(ex);
            }
            
        }

        // Same WebView setup as LoginOauth, but it loads pinCreate.php with the device UUID as a
        // query value. Reached when the device is not yet authorized.
        private void RegisterPin()
        {
            try
            {
                SetContentView(Resource.Layout.activity_home);
                web_view = FindViewById<WebView>(Resource.Id.webview);
                web_view.Settings.JavaScriptEnabled = true;
                web_view.Settings.DomStorageEnabled = true;
                web_view.SetWebViewClient(new OpenWebViewClient(this));
                // UUID is inserted as-is, without URL encoding.
                string url = GlobalVariable.ServicePath + "pinCreate.php?UUID=" + GlobalVariable.UUID;
                web_view.LoadUrl(url);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Gate before contacting the server. It needs internet connectivity and at least one
        // location provider, GPS or network; only then is CheckDeviceAuthorized called. Each
        // failing case shows a non-cancelable dialog offering settings or a retry.
        private void CheckNetworkAndLocation()
        {
            try
            {
                // The cast gives null if the service cannot be obtained; the next call then throws
                // into the catch.
                LocationManager manager = GetSystemService(Context.LocationService) as LocationManager;
                Boolean gpsEnable = false;
                Boolean NetworkEnable = false;
                gpsEnable = manager.IsProviderEnabled(LocationManager.GpsProvider);
                NetworkEnable = manager.IsProviderEnabled(LocationManager.NetworkProvider);

                // Connectivity is checked first, so without internet the location state is never
                // reported to the user.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // Either provider being on is enough to continue.
                    if (gpsEnable == false && NetworkEnable == false)
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder alertterms = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alertterms.SetTitle("Warning !!");
                        alertterms.SetCancelable(false);
                        alertterms.SetMessage("ไม่สามารถระบุตำแหน่งได้\nกรุณาเปิดการระบุตำแหน่ง");
                        // Opens location settings as a new task and shows the refresh button,
                        // because returning from settings does not rerun the check by itself.
                        alertterms.SetPositiveButton("ตั้งค่า", (sender1, e1) => {
                            progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                            Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                            intent.SetFlags(ActivityFlags.NewTask);
                            this.StartActivity(intent);
                            progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                            mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                        });
                        // Retry calls this method again and may open the same dialog once more.
                        alertterms.SetNegativeButton("ลองอีกครั้ง", (sender1, e1) => {
                            progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                            CheckNetworkAndLocation();
                            mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                        });
                        alertterms.Show();
                    }
                    else
                    {
                        CheckDeviceAuthorized();
                    }
                }
                else
                {
                    // With no connectivity the dialog opens the network operator settings screen.
                    AndroidX.AppCompat.App.AlertDialog.Builder alertterms = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alertterms.SetTitle("Warning !!");
                    alertterms.SetCancelable(false);
                    alertterms.SetMessage("ไม่สามารถเชื่อมต่อบริการได้\nกรุณาเปิดการเชื่อมต่ออินเตอร์เน็ต");
                    alertterms.SetPositiveButton("ตั้งค่า", (sender1, e1) => {
                        Intent intent = new Intent(Android.Provider.Settings.ActionNetworkOperatorSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        this.StartActivity(intent);
                        progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                        mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                    });
                    alertterms.SetNegativeButton("ลองอีกครั้ง", (sender1, e1) => {
                        progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                        CheckNetworkAndLocation();
                        mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                    });
                    alertterms.Show();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Shows the spinner and restarts the whole check chain from the network and location step.
        private void MBtnRefreshClcik(object sender, EventArgs e)
        {
            try
            {
                progressBarLoading.Visibility = Android.Views.ViewStates.Visible;
                CheckNetworkAndLocation();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        // Calls RequestPermissions only when at least one listed permission is missing, and then
        // asks for all twelve at once. Nothing is awaited inside, so the task completes right
        // after the request is issued.
        private async Task GetMyPermissionAsync()
        {
            try
            {
                // The request is made when any of the twelve permissions is not granted yet.
                if (CheckSelfPermission(myPermissions[0]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[1]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[2]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[3]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[4]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[5]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[6]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[7]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[8]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[9]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[10]) != Android.Content.PM.Permission.Granted
                    || CheckSelfPermission(myPermissions[11]) != Android.Content.PM.Permission.Granted)
                {
                    // The result is delivered asynchronously to OnRequestPermissionsResult.
                    RequestPermissions(myPermissions, PERMISSION_ALL);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Sends the exception to SendMobileDeviceErrorLog with pageCode and a line number. Any
        // exception raised while reporting is caught and discarded, so this never throws to its
        // callers.
        void SendErrorException(Exception ex)
        {
            try
            {
                var t = new StackTrace(ex, true);
                // Frame 0 is the frame where the exception was thrown. GetFileLineNumber returns 0
                // when no debug line information is available.
                int line = t.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }


        // Forwards the result to Xamarin.Essentials and Plugin.Permissions so their pending
        // permission requests can complete. It then continues to CheckNetworkAndLocation whatever
        // the user granted or denied.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Both libraries get the same arrays, so requests made through either library are
            // answered here.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // This is the second place the check chain starts. OnCreate also calls it after the
            // service step.
            CheckNetworkAndLocation();
        }
        // Returns true only for ConnectionResult.Success; any other code or exception gives false.
        // Non-resolvable errors also show a toast and the refresh button.
        public bool IsPlayServicesAvailable()
        {
            try
            {
                // The result code compares against ConnectionResult.Success; other values describe
                // the failure kind.
                int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
                if (resultCode != Android.Gms.Common.ConnectionResult.Success)
                {
                    // Resolvable errors return false without any message here; only OnCreate's
                    // general toast is shown.
                    if (!Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    {
                        Toast AlertError = Toast.MakeText(this, "PlayServices Error", ToastLength.Short);
                        AlertError.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);
                        AlertError.Show();
                        progressBarLoading.Visibility = Android.Views.ViewStates.Gone;
                        mBtnRefresh.Visibility = Android.Views.ViewStates.Visible;
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

        }

        // Creates the default-importance channel on API 26 and higher. Older versions return
        // early, and a failure shows a toast instead of being reported.
        private void CreateNotificationChannel()
        {
            try
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                {

                    // Notification channels are new in API 26 (and not a part of the
                    // support library). There is no need to create a notification
                    // channel on older versions of Android.
                    return;
                }

                // Channel id is CHANNEL_ID, and the description says Firebase Cloud Messages
                // appear in it.
                var channel = new NotificationChannel(CHANNEL_ID,
                                                      "CyviMex",
                                                      NotificationImportance.Default)
                {
                    Description = "Firebase Cloud Messages appear in this channel"
                };

                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
            catch
            {
                Toast AlertError = Toast.MakeText(this, "ไม่สามารถสร้าง Notification Channel ได้", ToastLength.Short);
                AlertError.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);
                AlertError.Show();
            }
        }
    }
}
