/*
 * Shows the asset-check menu screen: it sets up the toolbar, asks the web service for the latest
 * check round for the signed-in employee and region, and wires four cards to open the tag search,
 * check, filter and my-asset screens. The round lookup runs asynchronously. Its completion handler
 * stores TermsNo and RoundYear, which the check, filter and my-asset handlers pass on as intent
 * extras. It also greys out those three cards when the reply carries no user permission.
 * Exceptions in the lifecycle and menu methods go to SendErrorException, which reports them with
 * this page's code. CS0168 is silenced because several catch blocks declare exception variables
 * they never use.
 */
#pragma warning disable CS0168

using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.CardView.Widget;
using Newtonsoft.Json;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace CyviMex
{
    [Activity(Label = "ตรวจทรัพย์สิน", Name = "CyviMex.AVSMenu")]
    public class AVSMenu : AppCompatActivity
    {
        /// <summary>
        /// Page code sent with every error report from this screen.
        /// </summary>
        private string pageCode = "M201";
        /// <summary>
        /// Shared loading dialog obtained from getInstance. checkAVSActive shows it before the
        /// request, and the completion handler hides it on both the success and the failure path.
        /// </summary>
        private Helpers.newMyloading my_progressDialogMain = Helpers.newMyloading.getInstance();
        private CardView btnPart1;
        private CardView btnPart2;
        private CardView btnPart3;
        private CardView btnPart4;
        private CardView btnPart5;
        private CardView btnPart6;
        private ProgressBar pgbLoading;
        private LinearLayout lineLayout4;
        private LinearLayout lineLayout5;
        private LinearLayout lineLayout6;
        private ImageView imgView4;
        private ImageView imgView5;
        private ImageView imgView6;
        private TextView txtHead4;
        private TextView txtHead5;
        private TextView txtHead6;
        private TextView txtSub4;
        private TextView txtSub5;
        private TextView txtSub6;
        /// <summary>
        /// Assigned only in the round lookup's completion handler, so it stays null until a reply
        /// with a non-empty TermsNo has been handled.
        /// </summary>
        private string TermsNo;
        private string RoundYear;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // Xamarin.Essentials must be initialised with this activity before any of its APIs
                // are used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.activity_avs_menu);

                //------------- Toolbar
                Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                // The up button shows the menu icon. Pressing it reaches OnOptionsItemSelected as
                // Android.Resource.Id.Home, which closes this screen.
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.menuIcon);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                //-------------Tracker
                MainMenu.ThedeiceTracker.FunctionUsedName = nameof(AVSMenu);

                //--------- check ก่อนว่าเข้าได้ไหม
                checkAVSActive();

                // checkAVSActive is called before these lookups. Its completion handler only
                // touches cards 4–6 and their views once the response arrives and runs on the UI
                // thread. Only cards 1, 4, 5 and 6 are looked up and wired here.
                btnPart1 = FindViewById<CardView>(Resource.Id.btnPart1);
                btnPart4 = FindViewById<CardView>(Resource.Id.btnPart4);
                btnPart5 = FindViewById<CardView>(Resource.Id.btnPart5);
                btnPart6 = FindViewById<CardView>(Resource.Id.btnPart6);
                lineLayout4 = FindViewById<LinearLayout>(Resource.Id.lineLayout4);
                imgView4 = FindViewById<ImageView>(Resource.Id.imgView4);
                txtHead4 = FindViewById<TextView>(Resource.Id.txtHead4);
                txtSub4 = FindViewById<TextView>(Resource.Id.txtSub4);
                lineLayout5 = FindViewById<LinearLayout>(Resource.Id.lineLayout5);
                imgView5 = FindViewById<ImageView>(Resource.Id.imgView5);
                txtHead5 = FindViewById<TextView>(Resource.Id.txtHead5);
                txtSub5 = FindViewById<TextView>(Resource.Id.txtSub5);
                lineLayout6 = FindViewById<LinearLayout>(Resource.Id.lineLayout6);
                imgView6 = FindViewById<ImageView>(Resource.Id.imgView6);
                txtHead6 = FindViewById<TextView>(Resource.Id.txtHead6);
                txtSub6 = FindViewById<TextView>(Resource.Id.txtSub6);

                // Card 1 opens tag search without round data, so it stays usable whatever the
                // lookup returns.
                btnPart1.Click += BtnPart1Click;
                btnPart4.Click += BtnPart4Click;
                btnPart5.Click += BtnPart5Click;
                btnPart6.Click += BtnPart6Click;
            }
            catch (Exception ex)
            {
                // Any failure while building the screen is reported rather than crashing the
                // activity.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Posts employee and region as form values to getAVSRoundLastRow.php under
        /// GlobalVariable.ServicePath and handles the JSON reply in the completion event. The outer
        /// catch covers only building and starting the request. Failures while reading or applying
        /// the reply are caught by the inner block instead.
        /// </summary>
        public void checkAVSActive()
        {
            try
            {
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getAVSRoundLastRow.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("employee", GlobalVariable.UserEmployeeNo);
                parameters.Add("region", GlobalVariable.UserRegion);

                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                webClient.UploadValuesAsync(uri, parameters);

                webClient.UploadValuesCompleted += (o, e) =>
                {
                    // Android views may only be changed on the UI thread, so the view updates and
                    // dialog calls are run through RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result throws when the request failed. A network error
                            // therefore ends in the catch below with a toast, just like
                            // unparseable JSON, rather than going to SendErrorException.
                            AVSRoundLastRow objData = JsonConvert.DeserializeObject<AVSRoundLastRow>(Encoding.UTF8.GetString(e.Result));
                            my_progressDialogMain.hideProgress();

                            // Only a non-empty TermsNo sets RoundYear and TermsNo. If it is empty,
                            // both fields stay null, and the click handlers for options 4–6 then
                            // do nothing.
                            if (objData.TermsNo != "")
                            {
                                RoundYear = objData.RoundYear.ToString();
                                TermsNo = objData.TermsNo.ToString();
                            }
                            // A null or empty UserPermission disables cards 4, 5 and 6. Each gets
                            // Enabled false, the disabled background and icon, grey text (RGB 131,
                            // 131, 131) and a subtitle meaning "not permitted to use". Nothing on
                            // this screen re-enables them afterwards.
                            if (objData.UserPermission == null || objData.UserPermission == "")
                            {
                                btnPart5.Enabled = false;
                                lineLayout5.SetBackgroundResource(Resource.Drawable.btn_bgdEndCorner_dis);
                                imgView5.SetImageResource(Resource.Drawable.imgViewFilter_dis);
                                txtHead5.SetTextColor(Color.Rgb(131, 131, 131));
                                txtSub5.SetTextColor(Color.Rgb(131, 131, 131));
                                txtSub5.Text = "ไม่อนุญาตให้ใช้งาน";

                                btnPart4.Enabled = false;
                                lineLayout4.SetBackgroundResource(Resource.Drawable.btn_bgdEndCorner_dis);
                                imgView4.SetImageResource(Resource.Drawable.imgViewCheck_dis);
                                txtHead4.SetTextColor(Color.Rgb(131, 131, 131));
                                txtSub4.SetTextColor(Color.Rgb(131, 131, 131));
                                txtSub4.Text = "ไม่อนุญาตให้ใช้งาน";

                                btnPart6.Enabled = false;
                                lineLayout6.SetBackgroundResource(Resource.Drawable.btn_bgdEndCorner_dis);
                                imgView6.SetImageResource(Resource.Drawable.imgViewCheck_dis);
                                txtHead6.SetTextColor(Color.Rgb(131, 131, 131));
                                txtSub6.SetTextColor(Color.Rgb(131, 131, 131));
                                txtSub6.Text = "ไม่อนุญาตให้ใช้งาน";
                            }
                        }
                        catch (Exception ex)
                        {
                            // The toast says the check round could not be retrieved. The dialog is
                            // hidden here as well, so it does not stay on screen after a failure.
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลรอบการตรวจได้", ToastLength.Short).Show();
                            my_progressDialogMain.hideProgress();
                        }
                    }); // onUinThread
                }; // uploadCompleted
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Opens the tag search screen, which is started with no extras.
        /// </summary>
        private void BtnPart1Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(AVSTagSearch));
            StartActivity(intent);
        }

        private void BtnPart4Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(AVSCheck));
            // Does nothing if the round lookup has not finished yet or returned an empty TermsNo,
            // because TermsNo is still null.
            if (TermsNo == null) return;
            // RoundYear is expected to be set whenever TermsNo is, because the completion handler
            // assigns both in the same branch.
            intent.PutExtra("TermsNo", TermsNo.ToString());
            intent.PutExtra("RoundYear", RoundYear.ToString());
            StartActivity(intent);
        }

        private void BtnPart5Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(AVSFilter));
            // Same null handling as the check option: TermsNo and RoundYear must already be
            // set by checkAVSActive.
            if (TermsNo == null) return;
            intent.PutExtra("TermsNo", TermsNo.ToString());
            intent.PutExtra("RoundYear", RoundYear.ToString());
            StartActivity(intent);
        }

        private void BtnPart6Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(AVSMyAsset));
            // Same null handling as the check option: TermsNo and RoundYear must already be
            // set by checkAVSActive.
            if (TermsNo == null) return;
            intent.PutExtra("TermsNo", TermsNo.ToString());
            intent.PutExtra("RoundYear", RoundYear.ToString());
            StartActivity(intent);
        }

        /// <summary>
        /// The up button finishes this screen instead of navigating up. Other items go to the base
        /// class. Returning true after an exception marks the item as handled once it has been
        /// reported.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    Finish();
                    return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return true;
            }
        }

        /// <summary>
        /// Back simply finishes this activity, the same as the up button.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                Finish();

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reports an exception to the error log with pageCode and the file line of the top stack
        /// frame, then runs SendMobileDeviceErrorLog.Execute. GetFileLineNumber gives 0 when no
        /// line information is available. Any failure while reporting is caught and dropped, so
        /// reporting never throws back into the caller.
        /// </summary>
        void SendErrorException(Exception ex)
        {
            try
            {
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);
                int Line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, Line).Execute();
            }
            catch (Exception e1)
            {
            }
        }
    }
}
