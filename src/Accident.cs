/*
 * Serves the accident menu screen: a plate-number field with a search button, a card that opens
 * the accident registration screen, and a card that shows the guideline panel as a dialog. A
 * search with a non-blank plate starts AccidentCar, passing the trimmed text as queryValue and "1"
 * as queryTypeID; a blank field shows an error dialog instead. Leaving by the Up arrow or the back
 * key asks for confirmation first, and the activity finishes only when the user agrees. Exceptions
 * in the handlers are reported through SendErrorException, tagged with pageCode.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.CardView.Widget;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Timers;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    /// <summary>
    /// The screen is fixed to portrait and handles size and orientation changes itself rather than
    /// being recreated; AdjustResize shrinks the window when the keyboard opens.
    /// </summary>
    [Activity(Label = "อุบัติเหตุ", Name = "CyviMex.Accident", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class Accident : AppCompatActivity
    {

        /// <summary>
        /// Sent with each error report from this activity so logged failures identify this screen.
        /// </summary>
        string pageCode = "M306";
        /// <summary>
        /// Search type sent to AccidentCar; BtnSearch_Click sets it to "1" before each use.
        /// </summary>
        private string queryTypeID = "1";
        private string queryValue = "";
        private CardView btnCVRegister;
        private CardView btnCVGuideline;
        private EditText txtLabel;
        private ProgressBar pgbLoading;
        private Button btnSearch;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials needs this initialisation with the current activity before
                // its APIs are used on Android.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                // Records this screen's class name as the function in use on the shared tracker.
                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();
                SetContentView(Resource.Layout.AccidentMenu);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbarAccidentViewBill);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                pgbLoading = FindViewById<ProgressBar>(Resource.Id.pgbSearching_activity_accident_menu);
                btnCVRegister = FindViewById<CardView>(Resource.Id.btnCVRegister);
                btnCVGuideline = FindViewById<CardView>(Resource.Id.btnCVGuideline);
                txtLabel = FindViewById<EditText>(Resource.Id.txtLabel);
                btnSearch = FindViewById<Button>(Resource.Id.btnSearch);

                btnCVRegister.Click += btnCVRegister_Click;
                btnCVGuideline.Click += btnCVGuideline_Click;
                btnSearch.Click += BtnSearch_Click;

                pgbLoading.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Hides the soft keyboard that belongs to the window of the given field.
        /// </summary>
        private void DismissKeyboard(EditText edt)
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(edt.WindowToken, 0);
        }

        private void rdoLabel_Click(object sender, EventArgs e)
        {
            txtLabel.Enabled = true;
        }

        private void rdoAdd_Click(object sender, EventArgs e)
        {
            txtLabel.Enabled = false;
        }

        private void rdoMap_Click(object sender, EventArgs e)
        {
            txtLabel.Enabled = false;
        }

        private void BtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only input counts as blank; the dialog asks for a plate number, and
                // its OK button returns focus to the field.
                if (txtLabel.Text.Trim() == "")
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("ข้อมูลไม่ถูกต้อง");
                    alert.SetMessage("กรุณาระบุป้ายทะเบียนรถยนต์ !!!");
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {
                        txtLabel.RequestFocus();
                        return;
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();

                    // Stops here so no search starts while the dialog is open.
                    return;
                }
                queryTypeID = "1";
                queryValue = txtLabel.Text.Trim();

                // AccidentCar reads queryValue from this Intent as its search text.
                var transaction = new Intent(this, typeof(AccidentCar));
                transaction.PutExtra("queryTypeID", queryTypeID);
                transaction.PutExtra("queryValue", queryValue);
                StartActivity(transaction);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void btnCVRegister_Click(object sender, EventArgs e)
        {
            var transaction = new Intent(this, typeof(AccidentInsert));
            StartActivity(transaction);
        }

        private void btnCVGuideline_Click(object sender, EventArgs e)
        {
            // The guideline panel is shown as a dialog through the framework FragmentManager, with
            // an empty tag.
            PanelAccidentRecommend fragment = new PanelAccidentRecommend();
            var trans = FragmentManager.BeginTransaction();
            fragment.Show(trans, "");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                // For the Up arrow, a confirmation dialog is shown and true is returned to consume
                // the event, so the activity finishes only from the dialog's yes button.
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("คำเตือน");
                    alert.SetMessage("คุณต้องการออกจากหน้านี้");
                    alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        Finish();
                        return;
                    });
                    alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                        return;
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                // Returns true even on failure so the event is treated as handled.
                SendErrorException(ex);
                return true;
            }
        }

        /// <summary>
        /// Replaces the default back behaviour with the same leave confirmation as the Up arrow;
        /// the base method is not called, so back alone does not close the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    Finish();
                    return;
                });
                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    return;
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Takes the innermost frame of the exception's trace, where it was thrown, and sends its
        /// source line (0 when no line information is available) with pageCode to the error log.
        /// Any exception raised while reporting is swallowed, so a caller's catch block cannot
        /// throw from here.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                int line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {

            }
        }
    }
}
