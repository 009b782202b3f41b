using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;
using CyviMex.Models;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Tabs;
using Newtonsoft.Json;
using Plugin.DeviceInfo;

namespace CyviMex
{
    /// <summary>
    /// The main menu: the signed-in employee's menu items for the region, grouped into tabs with
    /// the favourites first. An item starts the activity whose Name is its IntentName.
    /// </summary>
    [Activity(Label = "@string/app_name", Name = "CyviMex.MainMenu", Theme = "@style/AppTheme")]
    public class MainMenu : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Usage tracking: the employee, device and position, and the function each screen writes
        /// when it opens.
        /// </summary>
        public static DeviceTrackerItem ThedeiceTracker = new DeviceTrackerItem();

        string pageCode = "M102";
        TabLayout tabLayout;
        ViewPager viewPager;
        SwipeRefreshLayout swipeRefreshLayout;
        List<MainMenuItems> menuItems = new List<MainMenuItems>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.PageMainMenu);
                tabLayout = FindViewById<TabLayout>(Resource.Id.main_tablayout);
                viewPager = FindViewById<ViewPager>(Resource.Id.main_viewpager);
                swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.mainMenuSwipeRefreshLayout);
                tabLayout.SetupWithViewPager(viewPager);
                swipeRefreshLayout.Refresh += (sender, e) => LoadMenu();

                FindViewById<FloatingActionButton>(Resource.Id.fabProfileSetting).Click += (sender, e) => StartByName("CyviMex.UserSetting");
                FindViewById<FloatingActionButton>(Resource.Id.fabFavorite1).Click += (sender, e) => StartByName("CyviMex.FavoriteTool");
                FindViewById<Button>(Resource.Id.action_inbox).Click += (sender, e) => StartByName("CyviMex.PageInboxGroup");

                ThedeiceTracker.FunctionUsedName = "MainMenu";
                if (string.IsNullOrEmpty(GlobalVariable.UserRegion))
                {
                    LoadProfile();
                }
                OpenDeepLink();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Each time the menu shows (opened, or the user back from a tool): the ping and the menu
        /// again, so favourites changed meanwhile show.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                if (!string.IsNullOrEmpty(GlobalVariable.UserRegion))
                {
                    TrackDevice();
                    LoadMenu();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("Confirm !!");
            alert.SetMessage("คุณต้องการออกจากระบบ ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                FinishAffinity();
            });
            alert.SetNegativeButton("ไม่", (senderAlert, args) => {
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }

        /// <summary>
        /// Fills the tracker with the employee, the device and its last known position, which is
        /// also the start point the maps fall back on, and sends it with the function last used.
        /// </summary>
        void TrackDevice()
        {
            ThedeiceTracker.EmployeeNO = GlobalVariable.UserEmployeeNo;
            ThedeiceTracker.UUID = GlobalVariable.UUID;
            LocationManager manager = GetSystemService(Context.LocationService) as LocationManager;
            Location location = manager.GetLastKnownLocation(LocationManager.GpsProvider) ?? manager.GetLastKnownLocation(LocationManager.NetworkProvider);
            if (location != null)
            {
                ThedeiceTracker.Latitude = (float)location.Latitude;
                ThedeiceTracker.Longitude = (float)location.Longitude;
                GlobalVariable.firstLatitude = location.Latitude;
                GlobalVariable.firstLongitude = location.Longitude;
            }
            WebClient client = new WebClient();
            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("EmployeeNO", ThedeiceTracker.EmployeeNO);
            parameters.Add("Latitude", ThedeiceTracker.Latitude.ToString());
            parameters.Add("Longitude", ThedeiceTracker.Longitude.ToString());
            parameters.Add("UUID", ThedeiceTracker.UUID);
            parameters.Add("FunctionUsedName", ThedeiceTracker.FunctionUsedName);
            client.UploadValuesAsync(new Uri(GlobalVariable.ServicePath + "insertDeviceTracker.php"), parameters);
        }

        /// <summary>
        /// The web sign-in and PIN-registration pages open the menu without the profile the PIN
        /// path fills in: the device check names the device's employee, oauthExist the profile.
        /// </summary>
        void LoadProfile()
        {
            WebClient client = new WebClient();
            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("UUID", GlobalVariable.UUID);
            parameters.Add("DeviceModel", CrossDeviceInfo.Current.Model);
            parameters.Add("Brand", CrossDeviceInfo.Current.Manufacturer);
            parameters.Add("DeviceType", CrossDeviceInfo.Current.Idiom.ToString());
            parameters.Add("Version", GlobalVariable.AppVersion);
            parameters.Add("FCMToken", GlobalVariable.DeviceFCMToken);
            parameters.Add("AndroidVersion", GlobalVariable.DeviceAndroidVersion);
            client.UploadValuesAsync(new Uri(GlobalVariable.ServicePath + "checkDeviceAuthorized.php"), parameters);
            client.UploadValuesCompleted += (o, e) => RunOnUiThread(() =>
            {
                try
                {
                    GlobalVariable.UserEmployeeNo = JsonConvert.DeserializeObject<ModelDeviceAuthorized>(Encoding.UTF8.GetString(e.Result)).EmployeeNo;
                    WebClient profileClient = new WebClient();
                    NameValueCollection profileParameters = new NameValueCollection();
                    profileParameters.Add("employeeNo", GlobalVariable.UserEmployeeNo);
                    profileClient.UploadValuesAsync(new Uri(GlobalVariable.ServicePath + "oauthExist.php"), profileParameters);
                    profileClient.UploadValuesCompleted += (o2, e2) => RunOnUiThread(() =>
                    {
                        try
                        {
                            ModelOauthExist profile = JsonConvert.DeserializeObject<ModelOauthExist>(Encoding.UTF8.GetString(e2.Result));
                            GlobalVariable.EmployeeImage = profile.Image;
                            GlobalVariable.UserEmployeeName = profile.ThaiFullName;
                            GlobalVariable.UserWorkPlace = profile.Workplace;
                            GlobalVariable.UserEmployeePosition = profile.Position;
                            GlobalVariable.UserEmployeeDepartment = profile.Department;
                            GlobalVariable.UserEmail = profile.Email;
                            GlobalVariable.UserRegion = profile.Region;
                            TrackDevice();
                            LoadMenu();
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                    });
                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// The extras DeviceLogin passes on: a NET link opens the network map at its point, shared
        /// text opens the customer search with it as the account.
        /// </summary>
        void OpenDeepLink()
        {
            if (Intent.GetStringExtra("xtraSCode") == "NET")
            {
                Intent intent = new Intent();
                intent.SetClassName(this, "CyviMex.NetworkViewer");
                intent.PutExtra("xtraLat", Intent.GetStringExtra("xtraLat"));
                intent.PutExtra("xtralng", Intent.GetStringExtra("xtralng"));
                StartActivity(intent);
            }
            string sharedText = Intent.GetStringExtra("xtraText");
            if (!string.IsNullOrEmpty(sharedText))
            {
                Intent intent = new Intent();
                intent.SetClassName(this, "CyviMex.CustomerInfoSearch");
                intent.PutExtra("shareAccount", sharedText.Trim());
                StartActivity(intent);
            }
        }

        void StartByName(string name)
        {
            try
            {
                Intent intent = new Intent();
                intent.SetClassName(this, name);
                StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                Toast.MakeText(this, "ยังไม่มีหน้านี้: " + name, ToastLength.Short).Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void LoadMenu()
        {
            try
            {
                WebClient client = new WebClient();
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("RegionID", GlobalVariable.UserRegion);
                parameters.Add("emp", GlobalVariable.UserEmployeeNo);
                swipeRefreshLayout.Refreshing = true;
                client.UploadValuesAsync(new Uri(GlobalVariable.ServicePath + "getMainMenuItemsAllGroup.php"), parameters);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            swipeRefreshLayout.Refreshing = false;
                            menuItems = JsonConvert.DeserializeObject<List<MainMenuItems>>(Encoding.UTF8.GetString(e.Result));
                            viewPager.Adapter = new MenuPagerAdapter(this, menuItems);
                        }
                        catch (Exception)
                        {
                            Toast.MakeText(this, "การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้ !!", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void SendErrorException(Exception ex)
        {
            try
            {
                var t = new StackTrace(ex, true);
                int line = t.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// One page of items per group, the favourites on a page of their own in front.
        /// </summary>
        class MenuPagerAdapter : PagerAdapter
        {
            readonly MainMenu menu;
            readonly List<(string title, List<MainMenuItems> items)> pages = new List<(string, List<MainMenuItems>)>();

            public MenuPagerAdapter(MainMenu menu, List<MainMenuItems> items)
            {
                this.menu = menu;
                List<MainMenuItems> enabled = items.Where(i => i.IsEnable == 1).ToList();
                List<MainMenuItems> favorites = enabled.Where(i => i.IsFavorite == 1).OrderBy(i => i.IsSort).ToList();
                if (favorites.Count > 0)
                {
                    pages.Add(("รายการโปรด", favorites));
                }
                foreach (var group in enabled.GroupBy(i => i.GroupID).OrderBy(g => g.Key))
                {
                    pages.Add(("กลุ่ม " + group.Key, group.OrderBy(i => i.OrderNo).ToList()));
                }
            }

            public override int Count => pages.Count;

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(pages[position].title);
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                List<MainMenuItems> items = pages[position].items;
                ListView listView = new ListView(menu);
                listView.Adapter = new ArrayAdapter<string>(menu, Android.Resource.Layout.SimpleListItem1, items.Select(i => i.SystemDescription + " " + i.ButtonTitleTH).ToList());
                listView.ItemClick += (sender, e) =>
                {
                    MainMenuItems item = items[e.Position];
                    if (item.IsDisable == 1)
                    {
                        Toast.MakeText(menu, "ยังไม่เปิดให้ใช้งาน", ToastLength.Short).Show();
                        return;
                    }
                    menu.StartByName(item.IntentName);
                };
                container.AddView(listView);
                return listView;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
            {
                container.RemoveView((View)obj);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object obj)
            {
                return view == obj;
            }
        }
    }
}
