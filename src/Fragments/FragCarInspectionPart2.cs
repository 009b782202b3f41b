/*
 * Runs the second page of a car inspection as a pager fragment: eight checklist items, each a pair
 * of radio buttons with a reason box, plus a confirm checkbox. Ticking the checkbox opens a yes/no
 * dialog, and "yes" checks that every item marked with its U radio has a reason, turns each item
 * into a "0"/"1" code and posts the codes, reasons, plate and coordinates to a PHP service. The
 * server's reply is handled in Client_UploadValuesCompleted, which records completion in both the
 * fragment and the shared CarInspectionCheck state, marks tab 1, enables tab 2 and moves the pager
 * forward. Any radio click clears that completion again through reCheck, so a changed answer must
 * be confirmed and sent again.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using CyviMex.SyncWidget;

namespace CyviMex.Fragments
{
    public class FragCarInspectionPart2 : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Item k (1 to 8) is the pair rdoCarInsNk / rdoCarInsUk with its reason box txtCarInsReak;
        /// the same digit links the handlers, the check codes and the posted field names.
        /// </summary>
        RadioButton rdoCarInsN1, rdoCarInsN2, rdoCarInsN3, rdoCarInsN4, rdoCarInsN5, rdoCarInsN6, rdoCarInsN7, rdoCarInsN8, rdoCarInsU1, rdoCarInsU2, rdoCarInsU3, rdoCarInsU4, rdoCarInsU5, rdoCarInsU6, rdoCarInsU7, rdoCarInsU8;
        EditText txtCarInsRea1, txtCarInsRea2, txtCarInsRea3, txtCarInsRea4, txtCarInsRea5, txtCarInsRea6, txtCarInsRea7, txtCarInsRea8;
        Button btnCarInsSave, btnCarInsCancel;
        /// <summary>
        /// Sent with every error log so reports from this page can be told apart.
        /// </summary>
        private string pageCode = "M106-7";
        private string whiteLabel;
        /// <summary>
        /// Used only for the coordinates in the upload; while it is null both are sent as "0".
        /// </summary>
        Android.Locations.Location device_current_location;
        Geocoder geocoder;
        string locationProvider;
        LocationManager myLocationManager2;
        Context mcontext;
        CheckBox chkConfirm;
        /// <summary>
        /// Local copy of CarInspectionCheck.part2_completed; every path that changes one also
        /// changes the other.
        /// </summary>
        bool Iscompleted;
        private SwipeViewPager ThisviewPager;
        /// <summary>
        /// One code per item, "1" when its U radio is checked and a reason was typed, otherwise
        /// "0"; they are filled only inside the confirmation handler.
        /// </summary>
        private string checkCode1 = "0", checkCode2 = "0", checkCode3 = "0", checkCode4 = "0", checkCode5 = "0", checkCode6 = "0", checkCode7 = "0", checkCode8 = "0";
        /// <summary>
        /// Android needs a public parameterless constructor to recreate the fragment; in that case
        /// OnCreate and OnCreateView refill the fields from Arguments and the activity.
        /// </summary>
        public FragCarInspectionPart2()
        {
        }

        /// <summary>
        /// The fragment is built with its context, pager and completion state passed straight in.
        /// The plate and completion state are also kept in Arguments; when the system recreates
        /// the fragment, the context and pager are taken from its activity instead.
        /// </summary>
        public FragCarInspectionPart2(string whiteLabel, Context myConyext, bool completed_stat, SwipeViewPager viewPager)
        {
            this.whiteLabel = whiteLabel;
            this.mcontext = myConyext;
            this.Iscompleted = completed_stat;
            this.ThisviewPager = viewPager;
            // Arguments must be set before the fragment is attached, which is why they are written
            // here rather than later.
            Arguments = new Bundle();
            Arguments.PutString("whiteLabel", whiteLabel);
            Arguments.PutBoolean("Iscompleted", completed_stat);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The saved values take priority; the null-coalescing fallbacks keep the constructor's
            // values if Arguments is missing.
            whiteLabel = Arguments?.GetString("whiteLabel", whiteLabel) ?? whiteLabel;
            Iscompleted = Arguments?.GetBoolean("Iscompleted", Iscompleted) ?? Iscompleted;
            // On recreation no context is passed in, so the hosting activity is used; the dialogs
            // and the close call need it to be an Activity.
            mcontext = mcontext ?? Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Read here, not in OnCreate: a recreated fragment's OnCreate runs before the activity
            // has its views.
            ThisviewPager = ThisviewPager ?? Activity.FindViewById<SwipeViewPager>(Resource.Id.viewPager);
            try
            {
                // The base result is discarded; the inflated layout below is what is returned.
                base.OnCreateView(inflater, container, savedInstanceState);
                // attachToRoot is false because the pager adds the returned view to its container
                // itself.
                View view = inflater.Inflate(Resource.Layout.frag_car_inspection_part2, container, false);

                rdoCarInsN1 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN1);
                rdoCarInsU1 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU1);
                txtCarInsRea1 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea1);

                rdoCarInsN2 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN2);
                rdoCarInsU2 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU2);
                txtCarInsRea2 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea2);

                rdoCarInsN3 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN3);
                rdoCarInsU3 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU3);
                txtCarInsRea3 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea3);

                rdoCarInsN4 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN4);
                rdoCarInsU4 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU4);
                txtCarInsRea4 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea4);

                rdoCarInsN5 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN5);
                rdoCarInsU5 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU5);
                txtCarInsRea5 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea5);

                rdoCarInsN6 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN6);
                rdoCarInsU6 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU6);
                txtCarInsRea6 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea6);

                rdoCarInsN7 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN7);
                rdoCarInsU7 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU7);
                txtCarInsRea7 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea7);

                rdoCarInsN8 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN8);
                rdoCarInsU8 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU8);
                txtCarInsRea8 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea8);

                chkConfirm = view.FindViewById<CheckBox>(Resource.Id.chkConfirm);

                // Every radio click is wired here, and each handler also runs reCheck, so touching
                // any answer clears a saved state.
                rdoCarInsN1.Click += rdoCarInsN1_Click;
                rdoCarInsN2.Click += rdoCarInsN2_Click;
                rdoCarInsN3.Click += rdoCarInsN3_Click;
                rdoCarInsN4.Click += rdoCarInsN4_Click;
                rdoCarInsN5.Click += rdoCarInsN5_Click;
                rdoCarInsN6.Click += rdoCarInsN6_Click;
                rdoCarInsN7.Click += rdoCarInsN7_Click;
                rdoCarInsN8.Click += rdoCarInsN8_Click;

                rdoCarInsU1.Click += rdoCarInsU1_Click;
                rdoCarInsU2.Click += rdoCarInsU2_Click;
                rdoCarInsU3.Click += rdoCarInsU3_Click;
                rdoCarInsU4.Click += rdoCarInsU4_Click;
                rdoCarInsU5.Click += rdoCarInsU5_Click;
                rdoCarInsU6.Click += rdoCarInsU6_Click;
                rdoCarInsU7.Click += rdoCarInsU7_Click;
                rdoCarInsU8.Click += rdoCarInsU8_Click;

                chkConfirm.Click += ChkConfirm_Click;

                // A page already saved shows the box ticked and locked; otherwise it is left open
                // for confirmation.
                if (this.Iscompleted)
                {
                    chkConfirm.Checked = true;
                    chkConfirm.Enabled = false;
                }
                else
                {
                    chkConfirm.Checked = false;
                    chkConfirm.Enabled = true;
                }

                return view;
            }catch(Exception ex)
            {
                SendErrorException(ex);
                return base.OnCreateView(inflater, container, savedInstanceState); ;
            }
        }

        /// <summary>
        /// Clicking the checkbox has already toggled it before this runs; the dialog's buttons
        /// decide whether that tick stays.
        /// </summary>
        private void ChkConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // The dialog is built with mcontext, so it appears only while the fragment is
                    // attached to an activity.
                    AlertDialog.Builder confirm = new AlertDialog.Builder(mcontext);
                    confirm.SetTitle("ยืนยัน");
                    confirm.SetMessage("ยืนยันการบันทึกการตรวจสอบระบบเครื่องยนต์");
                    confirm.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        // Clearing all codes first stops "1"s from an earlier, abandoned attempt
                        // carrying over into this one.
                        checkCode1 = checkCode2 = checkCode3 = checkCode4 = checkCode5 = checkCode6 = checkCode7 = checkCode8 = "0";

                        // Items are checked in order 1 to 8 and the first missing reason stops the
                        // whole submit; for example, with U3 and U5 checked and box 3 empty, focus
                        // goes to box 3, the tick is removed and item 5 is not checked yet.
                        if (rdoCarInsU1.Checked)
                        {
                            // Only an exactly empty box fails this check; the text is trimmed only
                            // when it is posted.
                            if (txtCarInsRea1.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea1.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode1 = "1";
                        }

                        if (rdoCarInsU2.Checked)
                        {
                            if (txtCarInsRea2.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea2.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode2 = "1";
                        }

                        if (rdoCarInsU3.Checked)
                        {
                            if (txtCarInsRea3.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea3.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode3 = "1";
                        }

                        if (rdoCarInsU4.Checked)
                        {
                            if (txtCarInsRea4.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea4.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode4 = "1";
                        }

                        if (rdoCarInsU5.Checked)
                        {
                            if (txtCarInsRea5.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea5.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode5 = "1";
                        }

                        if (rdoCarInsU6.Checked)
                        {
                            if (txtCarInsRea6.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea6.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode6 = "1";
                        }

                        if (rdoCarInsU7.Checked)
                        {
                            if (txtCarInsRea7.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea7.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode7 = "1";

                        }

                        if (rdoCarInsU8.Checked)
                        {
                            if (txtCarInsRea8.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea8.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                                checkCode8 = "1";
                        }

                        // Without an employee number nothing is sent and the user is asked to sign
                        // in again.
                        if (GlobalVariable.UserEmployeeNo.ToString() == "")
                        {
                            Toast.MakeText(mcontext, "รหัสพนักงานไม่ถูกต้อง กรุณาเข้าระบบใหม่อีกครั้ง", ToastLength.Long).Show();
                            return;
                        }

                        WebClient webClient = new WebClient();
                        // ServicePath is joined directly to the script name, so it has to end with
                        // its own separator.
                        System.Uri url = new System.Uri(GlobalVariable.ServicePath.ToString() + "insertCarInspectionPart2.php");
                        var parameters = new System.Collections.Specialized.NameValueCollection();
                        // The field names are the server's contract and must match the PHP script;
                        // status fields end in S and reason fields in R.
                        parameters.Add("whiteLabel", whiteLabel);
                        parameters.Add("userInsert", GlobalVariable.UserEmployeeNo.ToString());
                        parameters.Add("coolantS", checkCode1);
                        parameters.Add("radiatorS", checkCode2);
                        parameters.Add("coolantLeakS", checkCode3);
                        parameters.Add("oilLevelS", checkCode4);
                        parameters.Add("oilLeakS", checkCode5);
                        parameters.Add("beltMachineS", checkCode6);
                        parameters.Add("batterryS", checkCode7);
                        parameters.Add("breakOilS", checkCode8);
                        parameters.Add("type", "2");
                        // All eight reasons are posted, trimmed, whatever the state of their
                        // radios, so text left in a disabled box is still sent.
                        parameters.Add("coolantR", txtCarInsRea1.Text.Trim());
                        parameters.Add("radiatorR", txtCarInsRea2.Text.Trim());
                        parameters.Add("coolantLeakR", txtCarInsRea3.Text.Trim());
                        parameters.Add("oilLevelR", txtCarInsRea4.Text.Trim());
                        parameters.Add("oilLeakR", txtCarInsRea5.Text.Trim());
                        parameters.Add("beltMachineR", txtCarInsRea6.Text.Trim());
                        parameters.Add("batterryR", txtCarInsRea7.Text.Trim());
                        parameters.Add("breakOilR", txtCarInsRea8.Text.Trim());
                        // Coordinates are converted with the current culture's ToString
                        // formatting.
                        if (device_current_location == null)
                        {
                            parameters.Add("latitude", "0");
                            parameters.Add("longitude", "0");
                        }
                        else
                        {
                            parameters.Add("latitude", device_current_location.Latitude.ToString());
                            parameters.Add("longitude", device_current_location.Longitude.ToString());
                        }
                        // A new WebClient is made for each confirmation; the call returns at once
                        // and the reply arrives in Client_UploadValuesCompleted.
                        webClient.UploadValuesAsync(url, parameters);
                        webClient.UploadValuesCompleted += new UploadValuesCompletedEventHandler(Client_UploadValuesCompleted);
                    });

                    // Choosing "no" undoes the tick the click made, leaving the page unsaved.
                    confirm.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                        chkConfirm.Checked = false;
                        return;
                    });
                    confirm.Create().Show();
                }
                catch (Exception ex)
                {
                    Iscompleted = false;
                    CarInspectionCheck.part2_completed = false;
                    SendErrorException(ex);
                }
            }
            catch (Exception ex)
            {
                CarInspectionCheck.Mytabs.GetTabAt(1).SetIcon(null);
                chkConfirm.Checked = false;
                chkConfirm.Enabled = true;
                Iscompleted = false;
                CarInspectionCheck.part2_completed = false;
                SendErrorException(ex);
            }
        }

        void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            // WebClient raises the completion event off the UI thread, so every view and tab
            // change is marshalled back here. If the user has left the fragment by the time the
            // reply arrives, Activity is null and the reply is ignored.
            this.Activity?.RunOnUiThread(() =>
            {
                try
                {
                    // Reading e.Result throws if the upload failed or was cancelled, which sends
                    // network errors to the catch below. Only a body of exactly "success" counts
                    // as saved; any other text, including extra whitespace, counts as a failure.
                    if (System.Text.Encoding.UTF8.GetString(e.Result) == "success")
                    {
                        Toast.MakeText(mcontext, "การบันทึกเสร็จสิ้น!", ToastLength.Short).Show();
                        // Tab 1 gets the check icon and tab 2 is enabled, opening the next
                        // inspection page.
                        CarInspectionCheck.Mytabs.GetTabAt(1).SetIcon(Resource.Drawable.icon_check_c);
                        CarInspectionCheck.Mytabs.GetTabAt(2).View.Enabled = true;

                        // The tick is locked so the same page cannot be sent twice without a radio
                        // change first.
                        chkConfirm.Checked = true;
                        chkConfirm.Enabled = false;
                        Iscompleted = true;
                        CarInspectionCheck.part2_completed = true;

                        // Moves one page forward with an animated scroll.
                        ThisviewPager.SetCurrentItem(ThisviewPager.CurrentItem + 1, true);
                        // mcontext is cast to an Activity here, so it must be the hosting
                        // activity, as set in the constructor or in OnCreate.
                        CarInspectionCheck.CarInspactionClose(new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext), (Android.App.Activity)mcontext);
                    }
                    else
                    {
                        CarInspectionCheck.Mytabs.GetTabAt(1).SetIcon(null);
                        chkConfirm.Checked = false;
                        chkConfirm.Enabled = true;
                        Iscompleted = false;
                        CarInspectionCheck.part2_completed = false;
                        Toast.MakeText(mcontext, "การบันทึกไม่สำเร็จ!", ToastLength.Short).Show();
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(mcontext, "การบันทึกไม่สำเร็จ!", ToastLength.Short).Show();
                    CarInspectionCheck.Mytabs.GetTabAt(1).SetIcon(null);
                    chkConfirm.Checked = false;
                    chkConfirm.Enabled = true;
                    Iscompleted = false;
                    CarInspectionCheck.part2_completed = false;
                    SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Returns the page to "not saved": clears the tab 1 icon, unticks and unlocks the
        /// checkbox, and resets both completion flags. Every radio handler calls it, so any changed
        /// answer after a save needs a new confirmation.
        /// </summary>
        void reCheck()
        {
            CarInspectionCheck.Mytabs.GetTabAt(1).SetIcon(null);
            chkConfirm.Checked = false;
            chkConfirm.Enabled = true;
            Iscompleted = false;
            CarInspectionCheck.part2_completed = false;
        }

        /// <summary>
        /// Reports an exception together with the line number of its top stack frame, which is 0
        /// when no file information is available.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                // The StackTrace is built with file info so GetFileLineNumber can return a real
                // line number.
                int lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(Context, pageCode, ex, lineNumber).Execute();
            }
            catch (Exception sendErrorException) { }
        }

        /// <summary>
        /// Choosing N disables the reason box but keeps its text, which is still posted on the next
        /// save.
        /// </summary>
        void rdoCarInsN1_Click(object sender, EventArgs e)
        {
            txtCarInsRea1.Enabled = false;
            reCheck();
        }

        /// <summary>
        /// Choosing U reopens the reason box; the confirmation handler will then require it to be
        /// filled.
        /// </summary>
        void rdoCarInsU1_Click(object sender, EventArgs e)
        {
            txtCarInsRea1.Enabled = true;
            txtCarInsRea1.Focusable = true;
            reCheck();
        }
        /// <summary>
        /// Items 2 to 8 repeat the pattern of item 1 for their own radios and reason boxes.
        /// </summary>
        void rdoCarInsN2_Click(object sender, EventArgs e)
        {
            txtCarInsRea2.Enabled = false;
            reCheck();
        }

        void rdoCarInsU2_Click(object sender, EventArgs e)
        {
            txtCarInsRea2.Enabled = true;
            txtCarInsRea2.Focusable = true;
            reCheck();
        }
        void rdoCarInsN3_Click(object sender, EventArgs e)
        {
            txtCarInsRea3.Enabled = false;
            reCheck();
        }

        void rdoCarInsU3_Click(object sender, EventArgs e)
        {
            txtCarInsRea3.Enabled = true;
            txtCarInsRea3.Focusable = true;
            reCheck();
        }
        void rdoCarInsN4_Click(object sender, EventArgs e)
        {
            txtCarInsRea4.Enabled = false;
            reCheck();
        }

        void rdoCarInsU4_Click(object sender, EventArgs e)
        {
            txtCarInsRea4.Enabled = true;
            txtCarInsRea4.Focusable = true;
            reCheck();
        }
        void rdoCarInsN5_Click(object sender, EventArgs e)
        {
            txtCarInsRea5.Enabled = false;
            reCheck();
        }

        void rdoCarInsU5_Click(object sender, EventArgs e)
        {
            txtCarInsRea5.Enabled = true;
            txtCarInsRea5.Focusable = true;
            reCheck();
        }
        void rdoCarInsN6_Click(object sender, EventArgs e)
        {
            txtCarInsRea6.Enabled = false;
            reCheck();
        }

        void rdoCarInsU6_Click(object sender, EventArgs e)
        {
            txtCarInsRea6.Enabled = true;
            txtCarInsRea6.Focusable = true;
            reCheck();
        }
        void rdoCarInsN7_Click(object sender, EventArgs e)
        {
            txtCarInsRea7.Enabled = false;
            reCheck();
        }

        void rdoCarInsU7_Click(object sender, EventArgs e)
        {
            txtCarInsRea7.Enabled = true;
            txtCarInsRea7.Focusable = true;
            reCheck();
        }
        void rdoCarInsN8_Click(object sender, EventArgs e)
        {
            txtCarInsRea8.Enabled = false;
            reCheck();
        }

        /// <summary>
        /// The last pair; like the others it calls reCheck, so the checkbox is unlocked again after
        /// a save.
        /// </summary>
        void rdoCarInsU8_Click(object sender, EventArgs e)
        {
            txtCarInsRea8.Enabled = true;
            txtCarInsRea8.Focusable = true;
            reCheck();
        }
    }
}
