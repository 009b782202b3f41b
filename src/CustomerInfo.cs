/*
 * Shows one customer's details in tabs. OnCreate reads the account number, name, page type and
 * caller from the intent, then loadData posts the account number to a service script. Only when
 * the reply arrives does it build the ViewPager tabs, whose set and order depend on TypePage and
 * on the reply's IsFTTX flag. Exceptions anywhere are passed to SendErrorException, which sends
 * pageCode and a line number to an error log. Leaving through Back or Home asks for confirmation,
 * and refresh restarts the activity with its original intent.
 */
using System;
using System.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using CyviMex.Fragments;
using CyviMex.Helpers;
using AndroidX.AppCompat.App;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.Widget;
using Debug = System.Diagnostics.Debug;
using System.Diagnostics;
using static Android.Resource;
using System.Collections.Specialized;
using Plugin.Connectivity;
using Android.Views.InputMethods;
using System.Linq;
using Android.Content.Res;

namespace CyviMex
{
    [Android.App.Activity(Label = "รายละเอียดลูกค้า", Name = "CyviMex.CustomerInfo")]
    public class CustomerInfo : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Sent with every error report to identify this screen.
        /// </summary>
        private string pageCode = "M203";
        /// <summary>
        /// Obtained through getInstance; shown while the request runs and hidden only after the
        /// tabs are built.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        private string AccountNo, AccountName;
        TextView txtAccountName;
        TabLayout Mytabs;
        ViewPager viewPager;
        string TypePage;
        string passFlag;
        string fromIntent;
        /// <summary>
        /// Holds the service reply; every tab fragment that takes customer data receives this
        /// object, so it is null until the reply has been parsed.
        /// </summary>
        ModelCustomer itemData;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials must be initialised with the activity before its APIs are
                // used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();
                // Create your application here
                SetContentView(Resource.Layout.myCustomerProfile);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_customerprofile);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.iconclose);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Missing extras become empty strings, so the later comparisons with "byADSL" and
                // "NetworkInfo" fall through to their else branches instead of failing.
                AccountNo = Intent.GetStringExtra("AccountNo") ?? string.Empty;
                AccountName = Intent.GetStringExtra("AccountName") ?? string.Empty;
                TypePage = Intent.GetStringExtra("TypePage") ?? string.Empty;
                fromIntent = Intent.GetStringExtra("from") ?? string.Empty;

                Mytabs = FindViewById<TabLayout>(Resource.Id.tabs);
                viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
                txtAccountName = FindViewById<TextView>(Resource.Id.txtAccountName);
                // The name passed in the intent shows at once and is replaced by the server's name
                // when the reply has status 200.
                txtAccountName.Text = AccountName;

                loadData();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Posts AccountNo as a form field and handles the reply in the completion event.
        /// </summary>
        private void loadData()
        {
            try
            {
                WebClient Client_ = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "getCustomerInfoGeneral.php");
                NameValueCollection parameters = new NameValueCollection();
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                parameters.Add("AccountNo", AccountNo);
                Client_.UploadValuesAsync(uri, parameters);
                Client_.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
                {

                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed, which sends control
                            // to the catch block's not-found text and error report.
                            string Result = System.Text.Encoding.UTF8.GetString(e.Result);
                            itemData = Newtonsoft.Json.JsonConvert.DeserializeObject<ModelCustomer>(Result);
                            // StatusCode is compared as the string "200".
                            if (itemData.StatusCode == "200")
                            {
                                txtAccountName.Text = itemData.AccountName;
                            }
                            else
                            {
                                txtAccountName.Text = "ไม่พบข้อมูลค้า";
                                Toast.MakeText(this, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            txtAccountName.Text = "ไม่พบข้อมูลค้า";
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                            SendErrorException(ex);
                        }

                        // action to be performed on UI thread
                        SetUpViewPager(viewPager);
                        // Tabs are built after the try and catch, so they are set up whether or
                        // not the request succeeded, and the progress dialog is hidden last.
                        Mytabs.SetupWithViewPager(viewPager);
                        my_progressDialogMain.hideProgress();
                    });

                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Both branches add ten tabs in different orders. Example: with TypePage "byADSL" and
        /// IsFTTX "1", the order is general, network, FTTx line performance, radius, address,
        /// contact, debt follow, invoice and two under-construction tabs. Otherwise it is general,
        /// network, address, debt follow, invoice, two under-construction tabs, contact, line
        /// performance and radius.
        /// </summary>
        private void SetUpViewPager(ViewPager viewPager)
        {
            try
            {
                TabAdapter adapter = new TabAdapter(this.SupportFragmentManager);

                adapter.AddFragment(new CustomerInfoGeneralFragment(AccountNo, itemData), "พื้นฐาน");
                adapter.AddFragment(new CustomerInfoNetworkFragment(AccountNo, itemData), "ข่ายสาย");
                if (TypePage == "byADSL")
                {
                    // Any IsFTTX value other than "1" selects the non-FTTx line performance
                    // fragment.
                    if (itemData.IsFTTX == "1")
                    {
                        adapter.AddFragment(new CustomerInfoLinePerformanceFTTxFragment(AccountNo, itemData), "Line Performance");
                    }
                    else
                    {
                        adapter.AddFragment(new CustomerInfoLinePerformanceFragment(AccountNo, itemData), "Line Performance");
                    }
                    adapter.AddFragment(new CustomerInfoRadiusFragment(itemData.UserName), "Radius");
                    adapter.AddFragment(new CustomerInfoAddressFragment(AccountNo, itemData), "ที่อยู่");
                    adapter.AddFragment(new CustomerInfoContactFragment(AccountNo), "การติดต่อ");
                    adapter.AddFragment(new CustomerInfoDebtFollowFragment(AccountNo), "ติดตามหนี้");
                    adapter.AddFragment(new CustomerInfoInvoiceFragment(AccountNo), "ใบแจ้งหนี้");
                    adapter.AddFragment(new UnderConstructionFragment(AccountNo), "ชำระเงิน");
                    adapter.AddFragment(new UnderConstructionFragment(AccountNo), "คำขอ");
                }
                else
                {
                    adapter.AddFragment(new CustomerInfoAddressFragment(AccountNo, itemData), "ที่อยู่");
                    adapter.AddFragment(new CustomerInfoDebtFollowFragment(AccountNo), "ติดตามหนี้");
                    adapter.AddFragment(new CustomerInfoInvoiceFragment(AccountNo), "ใบแจ้งหนี้");
                    adapter.AddFragment(new UnderConstructionFragment(AccountNo), "ชำระเงิน");
                    adapter.AddFragment(new UnderConstructionFragment(AccountNo), "คำขอ");
                    adapter.AddFragment(new CustomerInfoContactFragment(AccountNo), "การติดต่อ");
                    if (itemData.IsFTTX == "1")
                    {
                        adapter.AddFragment(new CustomerInfoLinePerformanceFTTxFragment(AccountNo, itemData), "Line Performance");
                    }
                    else
                    {
                        adapter.AddFragment(new CustomerInfoLinePerformanceFragment(AccountNo, itemData), "Line Performance");
                    }
                    adapter.AddFragment(new CustomerInfoRadiusFragment(itemData.UserName), "Radius");
                }

                // The pager gets the adapter only after every fragment has been added, so an
                // exception earlier leaves the pager without one.
                viewPager.Adapter = adapter;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // The Home button only asks for confirmation; choosing the negative button
                    // closes the dialog and stays on the page.
                    case Android.Resource.Id.Home:
                        var alert = new AlertDialog.Builder(this);
                        alert.SetTitle("คำเตือน");
                        alert.SetMessage("คุณต้องการออกจากหน้านี้");
                        alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            this.Finish();
                        });

                        alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });

                        alert.Show();
                        return true;

                    case Resource.Id.menuRefreshAcc:
                        // Finishing and restarting with the same Intent reruns OnCreate with the
                        // same extras, which reloads the customer data.
                        this.Finish();
                        this.StartActivity(Intent);
                        return true;
                    case Resource.Id.menuSearch_AccessNumberPopup:
                        var alertSearch = new AlertDialog.Builder(this);
                        alertSearch.SetTitle("คำเตือน");
                        alertSearch.SetMessage("คุณต้องการกลับไปหน้าค้นหา");
                        alertSearch.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            // The caller recorded in the "from" extra decides which search screen
                            // to return to. ClearTop removes the activities above that screen when
                            // it is already in the task.
                            if (fromIntent == "NetworkInfo")
                            {
                                StartActivity(new Intent(this, typeof(NetworkInfo)).SetFlags(ActivityFlags.ClearTop));
                            }
                            else
                            {
                                StartActivity(new Intent(this, typeof(CustomerInfoSearch)).SetFlags(ActivityFlags.ClearTop));
                            }


                        });

                        alertSearch.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });

                        alertSearch.Show();
                        return true;
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returning true marks the item as handled even when an exception occurred.
                return true;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.custonerinfo_menu, menu);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// The base method is not called, so Back closes the page only through the dialog's confirm
        /// button.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                var alert = new AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });

                alert.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Frame 0 of the exception's trace is where it was thrown. GetFileLineNumber returns 0
        /// when no debug symbols are available. Errors raised while reporting are caught so that
        /// reporting never throws.
        /// </summary>
        private void SendErrorException(System.Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (System.Exception ex1)
            {

            }
        }
    }
}
