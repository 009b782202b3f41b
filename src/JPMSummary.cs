/*
 * Shows an employee attendance dashboard: late and early-leave totals, today's clock-in and
 * clock-out, leave quotas and overtime. On create the activity binds every view, then asks the
 * service whether the employee already has a personal OAuth record. Only when that answer carries
 * code "200" does it start four independent requests. Each request fills its own section, or swaps
 * that section to its error panel. Otherwise the screen is replaced by a WebView login page. All
 * requests build their address from GlobalVariable.ServicePath and GlobalVariable.UserEmployeeNo,
 * and unexpected exceptions are reported through SendErrorException under pageCode.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.App;
using AndroidX.CoordinatorLayout.Widget;
using MikePhil.Charting.Animation;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Data;
using MikePhil.Charting.Highlight;
using MikePhil.Charting.Util;
using Newtonsoft.Json;
using Plugin.Geolocator;
using CyviMex.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using ZXing.Mobile;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Console = System.Console;
using Exception = System.Exception;
using Math = Java.Lang.Math;
using Path = System.IO.Path;
using RelativeLayout = Android.Widget.RelativeLayout;
using Uri = System.Uri;

namespace CyviMex
{
    /// <summary>
    /// Declaring ScreenSize and Orientation as handled configuration changes means a rotation or
    /// resize does not recreate the activity. OnCreate, and with it the whole request chain,
    /// therefore does not run again. Name fixes the Java class name that other code or the manifest
    /// can refer to.
    /// </summary>
    [Activity(Label = "JPM", ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        Name = "CyviMex.JPMSummary")]
    public class JPMSummary : AppCompatActivity
    {
        /// <summary>
        /// The late chart shows used versus remaining late quota; the two leave charts show sick
        /// and personal leave used versus remaining.
        /// </summary>
        private PieChart chartLate;
        private PieChart chartSickLeave, chartPersonalLeave;
        private BarChart chartOT;
        /// <summary>
        /// Absence, vacation and other-leave buttons carry a label plus a count on a second line;
        /// no click handlers are attached here.
        /// </summary>
        private Button btnAbsence, btnVacationLeave, btnOtherLeave;

        /// <summary>
        /// Text views for the late and early-leave summary and for today's timesheet section, bound
        /// once in OnCreate.
        /// </summary>
        private TextView txtLateSecIn, txtLateTermsIn, txtLateSecOut, txtLateTermsOut, txtCurDate, txtTimeIn, txtShopIn,
            txtTimeOut, txtShopOut, txtOTSummary, txtWorkDay;

        private ProgressBar pgOTSummary;
        /// <summary>
        /// Four overtime slots whose indices 0 to 3 line up with the order of numArray in LoadOT:
        /// rates 1, 1.5, 2 and 3.
        /// </summary>
        private TextView[] txtOTVal = new TextView[4];
        private ProgressBar[] pgOT = new ProgressBar[4];
        /// <summary>
        /// imvIn and imvOut sit inside the normal punch panels; the Error variants sit inside the
        /// panels shown when a punch is missing or the day is not worked.
        /// </summary>
        private ImageView imvIn, imvOut, imvInError, imvOutError;

        /// <summary>
        /// Each section has a Normal and an Error layout, and every load path sets exactly one of
        /// the pair Visible and the other Gone.
        /// </summary>
        private LinearLayout lnrWorktimeNormal, lnrWorktimeError, lnrTimesheetNormal, lnrTimesheetError,
            lnrLeaveNormal, lnrLeaveError, lnrOTNormal, lnrOTError, lnInNormal, lnInError, lnOutNormal,
            lnOutError;

        /// <summary>
        /// One loading helper per request, so each section can hide its own indicator whenever its
        /// response arrives, in any order.
        /// </summary>
        private CyviMex.Helpers.newMyloading progressWorktime = new CyviMex.Helpers.newMyloading();
        private CyviMex.Helpers.newMyloading progressTimeLate = new CyviMex.Helpers.newMyloading();
        private CyviMex.Helpers.newMyloading progressLave = new CyviMex.Helpers.newMyloading();
        private CyviMex.Helpers.newMyloading progressOT = new CyviMex.Helpers.newMyloading();
        private CyviMex.Helpers.newMyloading progressOauth = new CyviMex.Helpers.newMyloading();

        /// <summary>
        /// Each field holds the last deserialized response for its section. All four use ModelJPM,
        /// and each section reads only the fields its own endpoint fills.
        /// </summary>
        private CyviMex.Models.ModelJPM dataTimeLate, dataWorktime, dataLeave, dataOT;
        private ModelOauthExist oauthStatus;

        /// <summary>
        /// Sent with every error report so the log can tell which screen raised it.
        /// </summary>
        private String pageCode = "M701";
        /// <summary>
        /// Only assigned once LoginOauthPersonal swaps in the login layout.
        /// </summary>
        private WebView web_view;

        /// <summary>
        /// Every view lookup must finish before CheckOauthPersonalExist, because its callbacks, and
        /// the loads they start, write straight into these fields.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // RemoveAllCookie clears the WebView cookie store, so a later login page in
                // LoginOauthPersonal loads with no stored cookies.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                CookieManager.Instance.RemoveAllCookie();

                RequestedOrientation = ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.JPMSummary);

                // The toolbar becomes the action bar, with its home indicator replaced by a
                // log-out icon; taps on it reach OnOptionsItemSelected.
                AndroidX.AppCompat.Widget.Toolbar toolbarCheck = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbarCheck);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.log_out_icon);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                chartLate = FindViewById<PieChart>(Resource.Id.pcLate);
                chartSickLeave = FindViewById<PieChart>(Resource.Id.pcSickLeave);
                chartPersonalLeave = FindViewById<PieChart>(Resource.Id.pcPersonalLeave);

                btnAbsence = FindViewById<Button>(Resource.Id.btnAbsence);
                btnVacationLeave = FindViewById<Button>(Resource.Id.btnVacationLeave);
                btnOtherLeave = FindViewById<Button>(Resource.Id.btnOtherLeave);

                imvIn = FindViewById<ImageView>(Resource.Id.imvIn);
                imvOut = FindViewById<ImageView>(Resource.Id.imvOut);

                imvInError = FindViewById<ImageView>(Resource.Id.imvInError);
                imvOutError = FindViewById<ImageView>(Resource.Id.imvOutError);

                // The four bars are filled in LoadOT as a percentage of the largest overtime
                // value.
                pgOT[0] = FindViewById<ProgressBar>(Resource.Id.pgOT1);
                pgOT[1] = FindViewById<ProgressBar>(Resource.Id.pgOT2);
                pgOT[2] = FindViewById<ProgressBar>(Resource.Id.pgOT3);
                pgOT[3] = FindViewById<ProgressBar>(Resource.Id.pgOT4);
                // The summary bar is looked up by the id txtVal7 and its label by txt7; both are
                // set from percentot in LoadOT.
                pgOTSummary = FindViewById<ProgressBar>(Resource.Id.txtVal7);

                txtOTSummary = FindViewById<TextView>(Resource.Id.txt7);

                txtOTVal[0] = FindViewById<TextView>(Resource.Id.txtVal1);
                txtOTVal[1] = FindViewById<TextView>(Resource.Id.txtVal2);
                txtOTVal[2] = FindViewById<TextView>(Resource.Id.txtVal3);
                txtOTVal[3] = FindViewById<TextView>(Resource.Id.txtVal4);

                // แสดงเวลาเข้าสาย
                txtLateSecIn = FindViewById<TextView>(Resource.Id.txtLateTimeSecIn);
                txtLateTermsIn = FindViewById<TextView>(Resource.Id.txtLateTimeTerms);
                txtLateSecOut = FindViewById<TextView>(Resource.Id.txtLateTimeSecOut);
                txtLateTermsOut = FindViewById<TextView>(Resource.Id.txtLateTimeTermsOut);


                //แสดงเวลาเข้าออก
                txtCurDate = FindViewById<TextView>(Resource.Id.txtCurDate);
                txtTimeIn = FindViewById<TextView>(Resource.Id.txtTimeIn);
                txtShopIn = FindViewById<TextView>(Resource.Id.txtShopIn);
                txtTimeOut = FindViewById<TextView>(Resource.Id.txtTimeOut);
                txtShopOut = FindViewById<TextView>(Resource.Id.txtShopOut);
                txtWorkDay = FindViewById<TextView>(Resource.Id.txtWorkDay);

                lnrWorktimeNormal = FindViewById<LinearLayout>(Resource.Id.lnrWorktimeNormal);
                lnrWorktimeError = FindViewById<LinearLayout>(Resource.Id.lnrWorktimeError);

                lnrTimesheetNormal = FindViewById<LinearLayout>(Resource.Id.lnrTimesheetNormal);
                lnrTimesheetError = FindViewById<LinearLayout>(Resource.Id.lnrTimesheetError);

                lnrLeaveNormal = FindViewById<LinearLayout>(Resource.Id.lnrLeaveNormal);
                lnrLeaveError = FindViewById<LinearLayout>(Resource.Id.lnrLeaveError);

                lnrOTNormal = FindViewById<LinearLayout>(Resource.Id.lnrOTNormal);
                lnrOTError = FindViewById<LinearLayout>(Resource.Id.lnrOTError);

                lnInNormal = FindViewById<LinearLayout>(Resource.Id.lnInNormal);
                lnInError = FindViewById<LinearLayout>(Resource.Id.lnInError);

                lnOutNormal = FindViewById<LinearLayout>(Resource.Id.lnOutNormal);
                lnOutError = FindViewById<LinearLayout>(Resource.Id.lnOutError);


                // This is the only request started here; the four section loads wait for its
                // result.
                CheckOauthPersonalExist();
            }
            catch (Exception ex)
            {
                // A failure while binding is reported instead of crashing, and the activity stays
                // on whatever layout was set.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Fetches late and early-leave statistics from empStat.php, with the employee number in
        /// the query string and an empty form body. It fills the summary texts, the absence button
        /// and the late-quota pie.
        /// </summary>
        private void LoadTimeLate()
        {
            try
            {
                progressTimeLate.showProgress(this, "Loading Data ...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "empStat.php?empNO=" +
                                  GlobalVariable.UserEmployeeNo);
                NameValueCollection parameters = new NameValueCollection();

                client.UploadValuesAsync(uri, parameters);
                // The handler wraps its work in RunOnUiThread because it touches views.
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Reading e.Result rethrows any error from the request. A network
                            // failure therefore lands in the catch below, just like malformed JSON
                            // or a null model.
                            string urlString = System.Text.Encoding.UTF8.GetString(e.Result);
                            dataTimeLate = JsonConvert.DeserializeObject<CyviMex.Models.ModelJPM>(urlString);

                            // Compares the code field inside the JSON body, not the HTTP status;
                            // any other value shows the error panel.
                            if (dataTimeLate.code ==200)
                            {
                                lnrWorktimeNormal.Visibility = ViewStates.Visible;
                                lnrWorktimeError.Visibility = ViewStates.Gone;
                                // "N0" adds group separators and drops decimals in the current
                                // culture, for example 12345 becomes "12,345".
                                txtLateSecIn.Text =
                                    convertToString(dataTimeLate.sum_late.ToString("N0"));
                                txtLateTermsIn.Text =
                                    convertToString(dataTimeLate.count_late.ToString());
                                txtLateSecOut.Text = convertToString(dataTimeLate.sum_leave_before_time.ToString("N0"));
                                txtLateTermsOut.Text =
                                    convertToString(dataTimeLate.count_leave_before_time.ToString());

                                btnAbsence.Text =
                                    "ขาดงาน\n" + convertToString(dataTimeLate.count_absence.ToString());


                                var entries = new List<PieEntry>();
                                var colors = new List<int>();
                                // The second slice is the quota not yet used. For example
                                // quota_late 10 and quota_use 3 give slices of 3 and 7.
                                float lateQuotaLeft = dataTimeLate.quota_late - dataTimeLate.quota_use;
                                entries.Add(new PieEntry((dataTimeLate.quota_use), "สาย"));
                                entries.Add(new PieEntry(lateQuotaLeft, "โควต้า"));
                                colors.Add(Resource.Color.FlashRed);
                                colors.Add(Resource.Color.FlashGreen);

                                var dataSet = new PieDataSet(entries, "");
                                var myColors = new int[]
                                {
                                    Resource.Color.FlashGreen, Resource.Color.FlashPink
                                };
                                var myColors_center_txt = new int[]
                                {
                                    Resource.Color.FlashWhite
                                };
                                // These are the colors actually applied. They are resolved through
                                // GetColor because SetColors expects color values, not resource
                                // ids. They apply in entry order, so the used slice gets FlashRed
                                // and the remaining slice gets FlashBlue2.
                                int[] colors_ar = new int[]
                                {
                                    this.Resources.GetColor(Resource.Color.FlashRed),
                                    this.Resources.GetColor(Resource.Color.FlashBlue2),
                                };
                                dataSet.SetColors(colors_ar);

                                // Slice values and icons are hidden; the numbers appear only in
                                // the center text.
                                dataSet.SetDrawValues(false);
                                dataSet.SetDrawIcons(false);
                                dataSet.SelectionShift = 5f;
                                dataSet.HighlightEnabled = true;
                                dataSet.YValuePosition = PieDataSet.ValuePosition.OutsideSlice;


                                var piedata = new PieData(dataSet);
                                chartLate.Data = piedata;

                                // With 3 used of 10 the center reads "3", "of", "10" on three
                                // lines.
                                chartLate.CenterText = dataTimeLate.quota_use.ToString("N0") + "\nof\n" +
                                                       dataTimeLate.quota_late.ToString("N0");
                                chartLate.SetCenterTextSize(9);
                                chartLate.SetCenterTextColor(this.Resources.GetColor(Resource.Color.FlashYellow));
                                chartLate.SetDrawCenterText(true);
                                chartLate.SetHoleColor(this.Resources.GetColor(Resource.Color.WhiteSmoke));
                                chartLate.Legend.Enabled = false;
                                chartLate.SetDrawSliceText(false);
                                chartLate.Data.SetDrawValues(false);
                                chartLate.Description.Enabled = false;
                                // A hole of 70 percent of the radius leaves a thin ring around the
                                // center text.
                                chartLate.HoleRadius = 70f;

                                chartLate.SetTransparentCircleColor(this.Resources.GetColor(Resource.Color.Transparent));
                                // Capping both scales at 1 and disabling touch keeps the pie fixed
                                // at its laid-out size.
                                chartLate.ViewPortHandler.SetMaximumScaleX(1f);
                                chartLate.ViewPortHandler.SetMaximumScaleY(1f);

                                chartLate.SetTouchEnabled(false);
                                chartLate.SetPadding(0, 0, 0, 0);
                                // Negative extra offsets pull the drawing area past the chart's
                                // default margins, so the ring fills more of a small view.
                                chartLate.SetExtraOffsets(-15, -5, -15, -5);
                                // Invalidate redraws the chart with the data just assigned.
                                chartLate.Invalidate();
                                chartLate.SetNoDataText("");
                            }
                            else
                            {
                                // A code other than 200 keeps the section's old contents hidden
                                // behind its error panel.
                                lnrWorktimeNormal.Visibility = ViewStates.Gone;
                                lnrWorktimeError.Visibility = ViewStates.Visible;
                            }
                        }
                        catch (Exception exc)
                        {
                            // A network, parse or null-field failure shows the same error panel as
                            // a non-200 code.
                            lnrWorktimeNormal.Visibility = ViewStates.Gone;
                            lnrWorktimeError.Visibility = ViewStates.Visible;
                        }

                        // Sits outside the try, so the loading indicator is hidden on success and
                        // on failure alike.
                        progressTimeLate.hideProgress();
                    });
                };
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Fetches today's work status from empWorkingTime.php and fills the date, the day type and
        /// the clock-in and clock-out panels.
        /// </summary>
        private void LoadWorkTime()
        {
            try
            {
                progressWorktime.showProgress(this, "Loading Data ...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "empWorkingTime.php?empNO=" +
                                  GlobalVariable.UserEmployeeNo);
                NameValueCollection parameters = new NameValueCollection();

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string urlString = System.Text.Encoding.UTF8.GetString(e.Result);
                            dataWorktime = JsonConvert.DeserializeObject<CyviMex.Models.ModelJPM>(urlString);

                            if (dataWorktime.code == 200)
                            {
                                lnrTimesheetNormal.Visibility = ViewStates.Visible;
                                lnrTimesheetError.Visibility = ViewStates.Gone;
                                // The date comes from the device clock, not the response. It is
                                // written in English as weekday name, day without a leading zero,
                                // full month name and four-digit year.
                                DateTime dn = DateTime.Now;
                                txtCurDate.Text =
                                    dn.ToString("dddd d MMMM yyyy", new CultureInfo("en-US"));

                                // The day gets per-punch panels if it is a WORKDAY or if either
                                // punch exists. Otherwise both panels show a single day-status
                                // icon.
                                if (convertToString(dataWorktime.workday_type) == "WORKDAY" ||
                                    convertToString(dataWorktime.time_in) != "" ||
                                    convertToString(dataWorktime.time_leave) != "")
                                {
                                    // Only a WORKDAY shows its shift window, for example "WORKDAY
                                    // (08:00-17:00)" if the service sends those two times.
                                    if (convertToString(dataWorktime.workday_type) == "WORKDAY")
                                    {
                                        txtWorkDay.Text = convertToString(dataWorktime.workday_type) + " (" +
                                                          convertToString(dataWorktime.startworktime) + "-" +
                                                          convertToString(dataWorktime.getoffworktime) + ")";
                                    }
                                    else
                                    {
                                        txtWorkDay.Text = convertToString(dataWorktime.workday_type);
                                    }

                                    // A non-empty time_in shows the time, the location and an icon
                                    // for how it was recorded. An empty one shows the error panel
                                    // with the error icon.
                                    if (convertToString(dataWorktime.time_in) != "")
                                    {
                                        txtTimeIn.Text = convertToString(dataWorktime.time_in);
                                        txtShopIn.Text = convertToString(dataWorktime.location_time_in);
                                        setTimeSheetIcon(convertToString(dataWorktime.time_in_source), imvIn);
                                        lnInError.Visibility = ViewStates.Gone;
                                        lnInNormal.Visibility = ViewStates.Visible;
                                    }
                                    else
                                    {
                                        lnInError.Visibility = ViewStates.Visible;
                                        lnInNormal.Visibility = ViewStates.Gone;
                                        setTimeSheetIcon("ERROR", imvInError);
                                    }

                                    // Same rule for the clock-out side, using time_leave,
                                    // location_time_out and time_out_source.
                                    if (convertToString(dataWorktime.time_leave) != "")
                                    {
                                        txtTimeOut.Text = convertToString(dataWorktime.time_leave);
                                        txtShopOut.Text = convertToString(dataWorktime.location_time_out);
                                        setTimeSheetIcon(convertToString(dataWorktime.time_out_source), imvOut);
                                        lnOutError.Visibility = ViewStates.Gone;
                                        lnOutNormal.Visibility = ViewStates.Visible;
                                    }
                                    else
                                    {
                                        lnOutError.Visibility = ViewStates.Visible;
                                        lnOutNormal.Visibility = ViewStates.Gone;
                                        setTimeSheetIcon("ERROR", imvOutError);
                                    }
                                }
                                else
                                {
                                    // No punches on a day that is not a WORKDAY. Both error panels
                                    // are shown, and the icon depends on the day type.
                                    txtWorkDay.Text = convertToString(dataWorktime.workday_type);
                                    lnOutError.Visibility = ViewStates.Visible;
                                    lnOutNormal.Visibility = ViewStates.Gone;
                                    lnInError.Visibility = ViewStates.Visible;
                                    lnInNormal.Visibility = ViewStates.Gone;

                                    // WEEKEND and HOLIDAY both map to the same calendar drawable
                                    // in setTimeSheetIcon; any other type shows the error icon.
                                    if (convertToString(dataWorktime.workday_type) == "WEEKEND")
                                    {
                                        setTimeSheetIcon("WEEKEND", imvInError);
                                        setTimeSheetIcon("WEEKEND", imvOutError);
                                    }
                                    else if (convertToString(dataWorktime.workday_type) == "HOLIDAY")
                                    {
                                        setTimeSheetIcon("HOLIDAY", imvInError);
                                        setTimeSheetIcon("HOLIDAY", imvOutError);
                                    }
                                    else
                                    {
                                        setTimeSheetIcon("ERROR", imvInError);
                                        setTimeSheetIcon("ERROR", imvOutError);
                                    }
                                }
                            }
                            else
                            {
                                // A non-200 code hides the whole timesheet section behind its
                                // error panel.
                                lnrTimesheetNormal.Visibility = ViewStates.Gone;
                                lnrTimesheetError.Visibility = ViewStates.Visible;
                            }
                        }
                        catch (Exception exc)
                        {
                            lnrTimesheetNormal.Visibility = ViewStates.Gone;
                            lnrTimesheetError.Visibility = ViewStates.Visible;
                        }

                        progressWorktime.hideProgress();
                    });
                };
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Fetches leave usage from empLeaveQuota.php. It sets the other and vacation counts on
        /// their buttons and draws the sick and personal leave pies.
        /// </summary>
        private void LoadDayLeave()
        {
            try
            {
                progressLave.showProgress(this, "Loading Data ...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "empLeaveQuota.php?empNO=" +
                                  GlobalVariable.UserEmployeeNo);
                NameValueCollection parameters = new NameValueCollection();

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string urlString = System.Text.Encoding.UTF8.GetString(e.Result);
                            dataLeave = JsonConvert.DeserializeObject<CyviMex.Models.ModelJPM>(urlString);

                            if (dataLeave.code == 200)
                            {
                                lnrLeaveNormal.Visibility = ViewStates.Visible;
                                lnrLeaveError.Visibility = ViewStates.Gone;
                                // The count is appended on a second line under the Thai label.
                                btnOtherLeave.Text =
                                    "อื่นๆ\n" + convertToString(dataLeave.usedOTH.ToString());
                                btnVacationLeave.Text =
                                    "พักร้อน\n" + convertToString(dataLeave.usedRelax.ToString());

                                //Chart left
                                var colors_ar = new int[]
                                {
                                    this.Resources.GetColor(Resource.Color.FlashYellow),
                                    this.Resources.GetColor(Resource.Color.FlashBlue2),
                                };

                                var entry_s = new List<PieEntry>();

                                // Remaining sick quota, for example quotaSick 30 and usedSick 2
                                // give slices of 2 and 28.
                                float sickQuotaLeft = dataLeave.quotaSick - dataLeave.usedSick;
                                entry_s.Add(new PieEntry((dataLeave.usedSick), "ป่วย"));
                                entry_s.Add(new PieEntry(sickQuotaLeft,
                                    "โควต้า"));

                                var dataset = new PieDataSet(entry_s, "");
                                dataset.SetColors(colors_ar);
                                dataset.SelectionShift = 5f;
                                dataset.HighlightEnabled = true;
                                dataset.YValuePosition = PieDataSet.ValuePosition.OutsideSlice;

                                var piedata = new PieData(dataset);
                                chartSickLeave.Data = piedata;

                                // The center shows the label and "used/quota", for example "2/30".
                                chartSickLeave.CenterText = "ป่วย\n" + dataLeave.usedSick.ToString() + "/" +
                                                            dataLeave.quotaSick.ToString();
                                chartSickLeave.SetCenterTextSize(9);
                                chartSickLeave.SetCenterTextColor(this.Resources.GetColor(Resource.Color.FlashYellow));
                                chartSickLeave.SetDrawCenterText(true);
                                chartSickLeave.SetHoleColor(this.Resources.GetColor(Resource.Color.WhiteSmoke));
                                chartSickLeave.Legend.Enabled = false;
                                chartSickLeave.SetDrawSliceText(false);
                                chartSickLeave.Data.SetDrawValues(false);
                                chartSickLeave.Description.Enabled = false;
                                chartSickLeave.HoleRadius = 70f;
                                // The left chart turns its hole on explicitly; the right chart
                                // instead turns off drawing slices under the hole. Otherwise both
                                // get the same styling.
                                chartSickLeave.DrawHoleEnabled = true;
                                chartSickLeave.SetTransparentCircleColor(this.Resources.GetColor(Resource.Color
                                    .Transparent));
                                chartSickLeave.ViewPortHandler.SetMaximumScaleX(1f);
                                chartSickLeave.ViewPortHandler.SetMaximumScaleY(1f);

                                chartSickLeave.SetTouchEnabled(false);
                                chartSickLeave.SetPadding(0, 0, 0, 0);
                                chartSickLeave.SetExtraOffsets(-15, -5, -15, -5);
                                chartSickLeave.Invalidate();


                                //Chart right
                                var entry_p = new List<PieEntry>();

                                // Remaining personal quota, worked the same way as the sick chart,
                                // for example 3 of 6 used gives slices of 3 and 3.
                                float businessQuotaLeft = dataLeave.quotaBusiness - dataLeave.usedBusiness;
                                entry_p.Add(new PieEntry((dataLeave.usedBusiness), "กิจ"));
                                entry_p.Add(new PieEntry(businessQuotaLeft,
                                    "โควต้า"));

                                var dataset2 = new PieDataSet(entry_p, "");
                                dataset2.SetColors(colors_ar);
                                dataset2.SelectionShift = 5f;
                                dataset2.HighlightEnabled = true;
                                dataset2.YValuePosition = PieDataSet.ValuePosition.OutsideSlice;

                                var piedata2 = new PieData(dataset2);
                                chartPersonalLeave.Data = piedata2;

                                chartPersonalLeave.CenterText = "กิจ\n" + dataLeave.usedBusiness.ToString() +
                                                                "/" + dataLeave.quotaBusiness.ToString();
                                chartPersonalLeave.SetCenterTextSize(9);
                                chartPersonalLeave.SetCenterTextColor(this.Resources.GetColor(Resource.Color
                                    .FlashYellow));
                                chartPersonalLeave.SetDrawCenterText(true);
                                chartPersonalLeave.SetHoleColor(this.Resources.GetColor(Resource.Color.WhiteSmoke));
                                chartPersonalLeave.Legend.Enabled = false;
                                chartPersonalLeave.SetDrawSliceText(false);
                                chartPersonalLeave.Data.SetDrawValues(false);
                                chartPersonalLeave.Description.Enabled = false;
                                chartPersonalLeave.HoleRadius = 70f;
                                chartPersonalLeave.SetDrawSlicesUnderHole(false);
                                chartPersonalLeave.SetTransparentCircleColor(this.Resources.GetColor(Resource.Color
                                    .Transparent));
                                chartPersonalLeave.ViewPortHandler.SetMaximumScaleX(1f);
                                chartPersonalLeave.ViewPortHandler.SetMaximumScaleY(1f);

                                chartPersonalLeave.SetTouchEnabled(false);
                                chartPersonalLeave.SetPadding(0, 0, 0, 0);
                                chartPersonalLeave.SetExtraOffsets(-15, -5, -15, -5);
                                chartPersonalLeave.Invalidate();
                            }
                            else
                            {
                                // A non-200 code or a failure below leaves both pies and buttons
                                // hidden behind the leave error panel.
                                lnrLeaveNormal.Visibility = ViewStates.Gone;
                                lnrLeaveError.Visibility = ViewStates.Visible;
                            }
                        }
                        catch (Exception exc)
                        {
                            lnrLeaveNormal.Visibility = ViewStates.Gone;
                            lnrLeaveError.Visibility = ViewStates.Visible;
                        }

                        progressLave.hideProgress();
                    });
                };
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Fetches overtime totals from empOT.php. It draws four bars scaled to the largest rate
        /// total and a summary bar for overtime as a percentage of salary.
        /// </summary>
        private void LoadOT()
        {
            try
            {
                progressOT.showProgress(this, "Loading Data ...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "empOT.php?empNO=" +
                                  GlobalVariable.UserEmployeeNo);
                NameValueCollection parameters = new NameValueCollection();

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string urlString = System.Text.Encoding.UTF8.GetString(e.Result);
                            dataOT = JsonConvert.DeserializeObject<CyviMex.Models.ModelJPM>(urlString);

                            if (dataOT.code == 200)
                            {
                                lnrOTNormal.Visibility = ViewStates.Visible;
                                lnrOTError.Visibility = ViewStates.Gone;

                                // The order fixes which bar shows which rate. A null field becomes
                                // 0, while a non-numeric string throws and ends in the error
                                // panel.
                                float[] numArray = new float[]
                                {
                                    convertToNumFloat(dataOT.sumrate_1),convertToNumFloat(dataOT.sumrate_1_5),
                                    convertToNumFloat(dataOT.sumrate_2),convertToNumFloat(dataOT.sumrate_3)
                                };
                                // The largest total sets the 100 percent mark for every bar.
                                float max = numArray.Max();
                                // When every total is 0, a max of 5 avoids dividing by zero; all
                                // bars then show 0.
                                if (max == 0)
                                {
                                    max = 5;
                                }

                                int countTxtOT = 0;
                                foreach (float val in numArray)
                                {
                                    // Totals 2, 4, 0 and 1 give max 4 and progress 50, 100, 0 and
                                    // 25. The int cast truncates, so 1 of 3 gives 33.
                                    pgOT[countTxtOT].Progress = (int)((val / max) * 100);
                                    // The float's own text is shown, for example 4 prints as "4"
                                    // and 1.5 as "1.5".
                                    txtOTVal[countTxtOT].Text = convertToString(val.ToString());
                                    countTxtOT++;
                                }

                                // A null or blank percentot leaves the bar at 0. Otherwise the
                                // value is parsed as a double in the current culture and
                                // truncated, so "12.7" gives 12.
                                int pg = 0;
                                if (convertToString(dataOT.percentot)!="") {
                                    pg = (int)System.Double.Parse(dataOT.percentot);
                                }
                                pgOTSummary.Progress =pg;
                                // The label shows the raw trimmed string followed by the
                                // salary-comparison suffix.
                                txtOTSummary.Text = convertToString(dataOT.percentot) + "% (เทียบกับเงินเดือน)";
                            }
                            else
                            {
                                lnrOTNormal.Visibility = ViewStates.Gone;
                                lnrOTError.Visibility = ViewStates.Visible;
                            }
                        }
                        catch (Exception exc)
                        {
                            lnrOTNormal.Visibility = ViewStates.Gone;
                            lnrOTError.Visibility = ViewStates.Visible;
                        }

                        progressOT.hideProgress();
                    });
                };
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Turns null into an empty string and trims anything else. Callers can then compare
        /// against "" without a null check.
        /// </summary>
        private string convertToString(string txt)
        {
            if (txt != null)
            {
                return txt.ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns 0 for null; any other text goes to int.Parse, which throws for values such as ""
        /// or "1.5".
        /// </summary>
        private int convertToNum(string num)
        {
            if (num != null)
            {
                return int.Parse(num);
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 for null; any other text goes to float.Parse in the current culture, so an
        /// empty or non-numeric string throws.
        /// </summary>
        private float convertToNumFloat(string num)
        {
            if (num != null)
            {
                return float.Parse(num);
            }

            return 0;
        }

        /// <summary>
        /// Maps a punch source or day status to an icon by exact, case-sensitive match. Any
        /// unrecognized value falls through to the same error icon as "ERROR".
        /// </summary>
        private void setTimeSheetIcon(string source, ImageView view)
        {
            switch (source)
            {
                case "ONLINETIME":
                    view.SetImageResource(Resource.Drawable.icon_device);
                    break;
                case "QRCODE":
                    view.SetImageResource(Resource.Drawable.qr_code_color);
                    break;
                case "FINGERSCAN":
                    view.SetImageResource(Resource.Drawable.icon_fingerprint_color);
                    break;
                case "ERROR":
                    view.SetImageResource(Resource.Drawable.error);
                    break;
                case "WEEKEND":
                    view.SetImageResource(Resource.Drawable.date_today);
                    break;
                case "HOLIDAY":
                    view.SetImageResource(Resource.Drawable.date_today);
                    break;
                default:
                    view.SetImageResource(Resource.Drawable.error);
                    break;
            }
        }

        /// <summary>
        /// Asks oauthPersonalExist.php whether the employee has a personal OAuth record. The
        /// employee number goes as the form field employeeNo, unlike the section loads, which put
        /// it in the query string.
        /// </summary>
        private void CheckOauthPersonalExist()
        {
            try
            {
                progressOauth.showProgress(this, "Loading Data ...", false);
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "oauthPersonalExist.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("employeeNo", GlobalVariable.UserEmployeeNo);

                client.UploadValuesAsync(uri, parameters);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string urlString = System.Text.Encoding.UTF8.GetString(e.Result);
                            oauthStatus = JsonConvert.DeserializeObject<ModelOauthExist>(urlString);
                            // Code is compared as the string "200" here, while the section models
                            // compare a number.
                            if(oauthStatus.Code == "200")
                            {                               
                                // The four loads run at the same time. Each has its own loader,
                                // model field and panels, so the order of their replies does not
                                // matter.
                                LoadOT();                          
                                LoadTimeLate();
                                LoadWorkTime();
                                LoadDayLeave();
                            }
                            else
                            {
                                // Any other code replaces the dashboard with the login page
                                // instead of loading data.
                                LoginOauthPersonal();
                            }
                        }
                        catch (Exception exc)
                        {
                            // If the reply cannot be read or parsed, the screen closes and a short
                            // toast reports that the service connection failed.
                            this.Finish();
                            Toast.MakeText(this, "การเชื่อมต่อบริการล้มเหลว\nไม่สามารถดึงข้อมูลได้", ToastLength.Short)
                                .Show();
                        }

                        progressOauth.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Swaps the whole layout for a WebView page that loads oauthPersonalLogin.php with the
        /// employee number. After this the dashboard fields still point at views that are no longer
        /// shown.
        /// </summary>
        private void LoginOauthPersonal()
        {
            try
            {
                SetContentView(Resource.Layout.ToEmpCheckLogin_WVbackup);
                web_view = FindViewById<WebView>(Resource.Id.myWebvie_frmToEmpCheckLogin_WVbackup_ws);

                // JavaScript and DOM storage are enabled for the login page; page navigation is
                // handed to JPMOpenWebViewClient, which receives this activity.
                web_view.Settings.JavaScriptEnabled = true;
                web_view.Settings.DomStorageEnabled = true;


                web_view.SetWebViewClient(new JPMOpenWebViewClient(this));

                web_view.LoadUrl(GlobalVariable.ServicePath + "oauthPersonalLogin.php?employeeNo=" +
                                 GlobalVariable.UserEmployeeNo);
            }
            catch (Exception ex)
            {
                // If the WebView cannot be set up, an alert with a single close button is shown
                // and the exception is reported.
                AlertDialog.Builder builder_v = new AlertDialog.Builder(this);
                builder_v.SetTitle("แจ้งเตือน");
                builder_v.SetMessage("พบข้อบกพร่องหน้า oauthen\n" + " กรุณาติดต่อผู้ดูแลระบบ");
                builder_v.SetPositiveButton("ปิด", (senderAlert, args) => { });
                builder_v.Create().Show();
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// For the item id checked here, a confirmation dialog is shown and only its positive
        /// answer closes the activity. Other items go to the base class. Returning true marks the
        /// item as handled, and the catch also returns true after reporting.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == 16908332)
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle("คำเตือน");
                    builder.SetMessage("คุณต้องการออกจากหน้านี้");
                    builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        this.Finish();
                        this.Finish();
                    });
                    builder.SetNegativeButton("ไม่", (senderAlert, args) => { });
                    builder.Create().Show();
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                return true;
            }
        }

        /// <summary>
        /// Back never calls the base method. The activity closes only when the user confirms in the
        /// dialog, and the negative button just dismisses it.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("คำเตือน");
                builder.SetMessage("คุณต้องการออกจากหน้านี้");
                builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });
                builder.SetNegativeButton("ไม่", (senderAlert, args) => { });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Reports an exception together with the line number of the top frame of its stack trace.
        /// GetFileLineNumber gives 0 when no file information is available.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                // SendMobileDeviceErrorLog receives this activity, the page code, the exception
                // and that line, and Execute starts it. Any failure while building or sending the
                // report is swallowed, so reporting never throws back into the caller.
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception ex2)
            {
            }
        }
    }
}
