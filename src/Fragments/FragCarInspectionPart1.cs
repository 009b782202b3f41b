/*
 * Runs the first page of a car inspection checklist: ten items, each with an N and a U radio
 * button and a reason box, plus a confirm checkbox. Clicking any radio button calls reCheck, which
 * clears the saved state of the page. Ticking the checkbox opens a yes/no dialog. On yes, the code
 * requires a reason for every item marked U and builds a form of "0"/"1" codes, trimmed reasons,
 * user number and location, then posts it without waiting for the reply.
 * Client_UploadValuesCompleted then runs on the UI thread. On success it marks tab 0 as done,
 * enables tab 1, moves the pager forward and sets the static CarInspectionCheck.part1_completed
 * flag; on failure it resets that state.
 */
using System;
using System.Collections.Specialized;
using System.Net;

using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;

using Android.Locations;
using Android.Views;
using Android.Widget;

namespace CyviMex.Fragments
{
    /// <summary>
    /// Can be built two ways. The four-argument constructor is used when the program creates the
    /// page. The parameterless one is used when the framework recreates it, and then OnCreate and
    /// OnCreateView rebuild state from Arguments and the host Activity.
    /// </summary>
    public class FragCarInspectionPart1 : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Each item k has rdoCarInsNk, rdoCarInsUk and txtCarInsReak, bound by matching resource
        /// ids in OnCreateView. Clicking rdoCarInsNk disables the reason box for that item.
        /// </summary>
        private RadioButton rdoCarInsN1;
        private RadioButton rdoCarInsN2;
        private RadioButton rdoCarInsN3;
        private RadioButton rdoCarInsN4;
        private RadioButton rdoCarInsN5;
        private RadioButton rdoCarInsN6;
        private RadioButton rdoCarInsN7;
        private RadioButton rdoCarInsN8;
        private RadioButton rdoCarInsN9;
        private RadioButton rdoCarInsN10;
        /// <summary>
        /// When rdoCarInsUk is checked at confirm time, item k is sent with code "1" and must have
        /// a non-empty reason.
        /// </summary>
        private RadioButton rdoCarInsU1;
        private RadioButton rdoCarInsU2;
        private RadioButton rdoCarInsU3;
        private RadioButton rdoCarInsU4;
        private RadioButton rdoCarInsU5;
        private RadioButton rdoCarInsU6;
        private RadioButton rdoCarInsU7;
        private RadioButton rdoCarInsU8;
        private RadioButton rdoCarInsU9;
        private RadioButton rdoCarInsU10;
        /// <summary>
        /// Reason boxes. Every box is sent trimmed on confirm, whether its item is N or U.
        /// </summary>
        private EditText txtCarInsRea1;
        private EditText txtCarInsRea2;
        private EditText txtCarInsRea3;
        private EditText txtCarInsRea4;
        private EditText txtCarInsRea5;
        private EditText txtCarInsRea6;
        private EditText txtCarInsRea7;
        private EditText txtCarInsRea8;
        private EditText txtCarInsRea9;
        private EditText txtCarInsRea10;
        /// <summary>
        /// The checkbox shows and controls the saved state of the page. Checked and disabled means
        /// this page was saved; checked and enabled means a confirm dialog is open.
        /// </summary>
        private CheckBox chkConfirm;
        /// <summary>
        /// Sent as the "whiteLabel" form field and kept in Arguments so it survives recreation.
        /// </summary>
        private string whiteLabel;

        /// <summary>
        /// Read only when uploading. While null, latitude and longitude are both sent as "0".
        /// </summary>
        private Location device_current_location;
        private Geocoder geocoder;
        private string locationProvider;
        private LocationManager myLocationManager2;
        /// <summary>
        /// Used for the dialog and toasts. The completion handler also casts it to Activity, so it
        /// must be an Activity. OnCreate falls back to the host Activity when the parameterless
        /// constructor left it null.
        /// </summary>
        private Android.Content.Context mcontext;
        /// <summary>
        /// Restores whiteLabel and Iscompleted from Arguments. Each `??` keeps the current field
        /// value when Arguments is null, and the key default keeps it when the key is missing.
        /// </summary>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            whiteLabel = Arguments?.GetString("whiteLabel", whiteLabel) ?? whiteLabel;
            Iscompleted = Arguments?.GetBoolean("Iscompleted", Iscompleted) ?? Iscompleted;
            mcontext = mcontext ?? Activity;
        }

        /// <summary>
        /// Page identifier passed to the device error log by SendErrorException.
        /// </summary>
        string pageCode = "M106-6";
        /// <summary>
        /// Per-item status sent to the server: "0" unless the item is marked U and has a reason.
        /// All ten are reset to "0" at the start of every confirm.
        /// </summary>
        string checkCode1 = "0";
        string checkCode2 = "0";
        string checkCode3 = "0";
        string checkCode4 = "0";
        string checkCode5 = "0";
        string checkCode6 = "0";
        string checkCode7 = "0";
        string checkCode8 = "0";
        string checkCode9 = "0";
        string checkCode10 = "0";
        /// <summary>
        /// Whether this page counts as saved. It decides the checkbox state when the view is built,
        /// and it is kept in step with CarInspectionCheck.part1_completed.
        /// </summary>
        bool Iscompleted;
        /// <summary>
        /// Pager that holds this page. Given by the constructor, or looked up in the Activity by
        /// OnCreateView, and advanced by one after a successful save.
        /// </summary>
        CyviMex.SyncWidget.SwipeViewPager @ThisviewPager;


        /// <summary>
        /// Needed by the framework to recreate the fragment. Every field then starts at its default
        /// until OnCreate and OnCreateView fill it.
        /// </summary>
        public FragCarInspectionPart1()
        {
        }

        /// <summary>
        /// Only whiteLabel and the completed flag go into Arguments. The context and pager cannot
        /// be stored in a Bundle, so after recreation they come from the Activity instead.
        /// </summary>
        public FragCarInspectionPart1(string whiteLabel,Android.Content.Context myContext,bool completed_stat,CyviMex.SyncWidget.SwipeViewPager viewPager)
        {
            this.whiteLabel = whiteLabel;
            this.mcontext = myContext;
            this.Iscompleted = completed_stat;
            this.ThisviewPager = viewPager;
            Arguments = new Android.OS.Bundle();
            Arguments.PutString("whiteLabel", whiteLabel);
            Arguments.PutBoolean("Iscompleted", completed_stat);
        }
        public void LoadNewData()
        {


        }




        // Fires when fragment view is created
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Read here, not in OnCreate: a recreated fragment's OnCreate runs before the activity
            // has its views.
            ThisviewPager = ThisviewPager ?? Activity.FindViewById<CyviMex.SyncWidget.SwipeViewPager>(Resource.Id.viewPager);
            // Any exception while inflating or binding views is sent to the error log, and the
            // base class view is returned in place of the layout.
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);

                // attachToRoot is false because the fragment manager adds the returned view to the
                // container itself.
                Android.Views.View view = inflater.Inflate(Resource.Layout.frag_car_insp_pg1, container, false);

                // Binding assumes the layout has all thirty-one ids; a missing one leaves a null
                // field, and the Click subscription below then throws into the catch block.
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

                rdoCarInsN9 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN9);
                rdoCarInsU9 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU9);
                txtCarInsRea9 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea9);

                rdoCarInsN10 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsN10);
                rdoCarInsU10 = view.FindViewById<RadioButton>(Resource.Id.rdoCarInsU10);
                txtCarInsRea10 = view.FindViewById<EditText>(Resource.Id.txtCarInsRea10);

                chkConfirm = view.FindViewById<CheckBox>(Resource.Id.chkConfirm);

                // Every N and U handler ends in reCheck, so changing any answer after a save
                // reopens the page for confirming again.
                rdoCarInsN1.Click += rdoCarInsN1_Click;
                rdoCarInsN2.Click += rdoCarInsN2_Click;
                rdoCarInsN3.Click += rdoCarInsN3_Click;
                rdoCarInsN4.Click += rdoCarInsN4_Click;
                rdoCarInsN5.Click += rdoCarInsN5_Click;
                rdoCarInsN6.Click += rdoCarInsN6_Click;
                rdoCarInsN7.Click += rdoCarInsN7_Click;
                rdoCarInsN8.Click += rdoCarInsN8_Click;
                rdoCarInsN9.Click += rdoCarInsN9_Click;
                rdoCarInsN10.Click += rdoCarInsN10_Click;
                rdoCarInsU1.Click += rdoCarInsU1_Click;
                rdoCarInsU2.Click += rdoCarInsU2_Click;
                rdoCarInsU3.Click += rdoCarInsU3_Click;
                rdoCarInsU4.Click += rdoCarInsU4_Click;
                rdoCarInsU5.Click += rdoCarInsU5_Click;
                rdoCarInsU6.Click += rdoCarInsU6_Click;
                rdoCarInsU7.Click += rdoCarInsU7_Click;
                rdoCarInsU8.Click += rdoCarInsU8_Click;
                rdoCarInsU9.Click += rdoCarInsU9_Click;
                rdoCarInsU10.Click += rdoCarInsU10_Click;
                this.chkConfirm.Click += ChkConfirm_Click;

                // Restores the saved look: a completed page shows the checkbox ticked and locked,
                // otherwise it is unticked and usable.
                if(Iscompleted == true)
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
            }
            catch (Exception ex)
            {
                SendErrorException(ex);

                return base.OnCreateView(inflater, container, savedInstanceState);
            }

        }
       
        #region Upload check status to server
        /// <summary>
        /// By the time Click fires, the checkbox has already toggled itself to checked. The dialog
        /// then decides: "no" unchecks it, and "yes" either uploads or unchecks it when a reason is
        /// missing.
        /// </summary>
        private void ChkConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                builder.SetTitle("ยืนยัน");
                builder.SetMessage("ยืนยันการบันทึกการตรวจระบบทั่วไป");
                builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                        // Clears codes from an earlier attempt, so an item switched back to N is
                        // not still sent as "1".
                        checkCode1 = checkCode2 = checkCode3 = checkCode4 = checkCode5 = checkCode6 = checkCode7 = checkCode8 = checkCode9 = checkCode10 = "0";
                        // Items are checked in order 1 to 10, and the first U item with an empty
                        // reason stops the whole save. For example, if items 3 and 7 are U and box
                        // 3 is empty: the toast is shown, box 3 gets focus, the checkbox is
                        // unchecked, nothing is sent, and item 7 is not checked.
                        if (rdoCarInsU1.Checked)
                        {
                            if (txtCarInsRea1.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea1.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                            {
                                // "1" marks the item as not normal for the server. Items not
                                // marked stay at the "0" set above.
                                checkCode1 = "1";
                            }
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
                            {
                                checkCode2 = "1";
                            }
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
                            {
                                checkCode3 = "1";
                            }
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
                            {
                                checkCode4 = "1";
                            }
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
                            {
                                checkCode5 = "1";
                            }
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
                            {
                                checkCode6 = "1";
                            }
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
                            {
                                checkCode7 = "1";
                            }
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
                            {
                                checkCode8 = "1";
                            }
                        }
                        if (rdoCarInsU9.Checked)
                        {
                            if (txtCarInsRea9.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea9.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                            {
                                checkCode9 = "1";
                            }
                        }
                        if (rdoCarInsU10.Checked)
                        {
                            if (txtCarInsRea10.Text == "")
                            {
                                Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                                txtCarInsRea10.RequestFocus();
                                chkConfirm.Checked = false;
                                return;
                            }
                            else
                            {
                                checkCode10 = "1";
                            }
                        }
                        
                        // Upload data to server
                        WebClient client1 = new WebClient();
                        // The endpoint is built from GlobalVariable.ServicePath, which must end
                        // with a path separator for this concatenation to form a valid address.
                        Uri url1 = new Uri(GlobalVariable.ServicePath + "insertCarInspectionPart1.php");
                        var values = new NameValueCollection();
                        // The user number is taken from GlobalVariable at the moment of sending,
                        // not when the page was created.
                        values.Add("whiteLabel", whiteLabel);
                        values.Add("userInsert", GlobalVariable.UserEmployeeNo.ToString());
                        // Fields ending in S carry the codes and fields ending in R carry the
                        // reasons, in the same item order 1 to 10. For example, item 4 marked U
                        // with reason " worn " sends tyreS=1 and tyreR=worn.
                        values.Add("mirrorS", checkCode1);
                        values.Add("wiperBladeS", checkCode2);
                        values.Add("lightS", checkCode3);
                        values.Add("tyreS", checkCode4);
                        values.Add("accessoriesS", checkCode5);
                        values.Add("audioS", checkCode6);
                        values.Add("airS", checkCode7);
                        values.Add("spareTyreS", checkCode8);
                        values.Add("signPlateS", checkCode9);
                        values.Add("firstAidKitS", checkCode10);
                        // Constant type value sent with every save from this page.
                        values.Add("type","1");

                        // Clicking N only disables a box and does not clear it, so text typed
                        // while an item was U is still sent with its code "0".
                        values.Add("mirrorR", txtCarInsRea1.Text.Trim());
                        values.Add("wiperBladeR", txtCarInsRea2.Text.Trim());
                        values.Add("lightR", txtCarInsRea3.Text.Trim());
                        values.Add("tyreR", txtCarInsRea4.Text.Trim());
                        values.Add("accessoriesR", txtCarInsRea5.Text.Trim());
                        values.Add("audioR", txtCarInsRea6.Text.Trim());
                        values.Add("airR", txtCarInsRea7.Text.Trim());
                        values.Add("spareTyreR", txtCarInsRea8.Text.Trim());
                        values.Add("signPlateR", txtCarInsRea9.Text.Trim());
                        values.Add("firstAidKitR", txtCarInsRea10.Text.Trim());
                    // Without a location, "0"/"0" is sent. Otherwise the coordinates are formatted
                    // with the current culture's ToString.
                    if (device_current_location == null)
                    {
                        values.Add("latitude", "0");
                        values.Add("longitude", "0");
                        
                    }
                    else
                    {
                        values.Add("latitude", this.device_current_location.Latitude.ToString());
                        values.Add("longitude", this.device_current_location.Longitude.ToString());
                    }
                        
                        // Returns at once; the server reply is handled in
                        // Client_UploadValuesCompleted. The page is only marked completed after
                        // that reply.
                        client1.UploadValuesAsync(url1, values);
                        client1.UploadValuesCompleted += Client_UploadValuesCompleted;
                });
                // Cancelling undoes the toggle the click already made, leaving the page unsaved.
                builder.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    chkConfirm.Checked = false;
                }
                );
                Android.App.Dialog dialog = builder.Create();
                dialog.Show();

            }
            catch (Exception ex)
            {
                // Same reset as reCheck. It covers failures while building or showing the dialog,
                // not failures inside the button callbacks, which run later.
                CarInspectionCheck.Mytabs.GetTabAt(0).SetIcon(null);
                chkConfirm.Checked = false;
                chkConfirm.Enabled = true;
                Iscompleted = false;
                CarInspectionCheck.part1_completed = false;
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Puts the page back into the unsaved state, both locally and in the static flag shared
        /// with CarInspectionCheck. It is called from every radio button handler, so it also clears
        /// the tab 0 done icon.
        /// </summary>
        private void reCheck()
        {
            CarInspectionCheck.Mytabs.GetTabAt(0).SetIcon(null);
            chkConfirm.Checked = false;
            chkConfirm.Enabled = true;
            Iscompleted = false;
            CarInspectionCheck.part1_completed = false;
        }

        /// <summary>
        /// Called when the post finishes. The work is sent to the UI thread with RunOnUiThread
        /// because it changes views, tabs and the pager.
        /// </summary>
        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ((Android.App.Activity)mcontext).RunOnUiThread(delegate
            {

                try
                {
                    // Reading e.Result throws when the request failed or was cancelled, so network
                    // errors end up in the catch block below rather than in the else branch.
                    string str = System.Text.Encoding.UTF8.GetString(e.Result);


                    // Only a body exactly equal to "success" counts as saved. Any other text,
                    // including added whitespace or a newline, is handled as a failure.
                    if (str == "success")
                    {
                        Toast.MakeText(mcontext, "การบันทึกเสร็จสิ้น!", ToastLength.Short).Show();

                        // The done icon on tab 0 and enabling tab 1 let the user move on to the
                        // next part only after this one is stored.
                        CarInspectionCheck.Mytabs.GetTabAt(0).SetIcon(CyviMex.Resource.Drawable.check8);
                        View tabView = CarInspectionCheck.Mytabs.GetTabAt(1).View;
                        tabView.Enabled = true;

                        // Locks the checkbox so the same answers cannot be submitted twice. A
                        // radio click unlocks it again through reCheck.
                        chkConfirm.Checked = true;
                        chkConfirm.Enabled = false;

                        Iscompleted = true;
                        CarInspectionCheck.part1_completed = true;

                        // Moves to the next page with animation, which is the page for tab 1
                        // enabled above.
                        ThisviewPager.SetCurrentItem(ThisviewPager.CurrentItem + 1, true);

                        // Passes a new dialog builder and the Activity to
                        // CarInspectionCheck.CarInspactionClose after every successful save of
                        // this page.
                        CarInspectionCheck.CarInspactionClose(new AlertDialog.Builder(mcontext), (Android.App.Activity)mcontext);
                    }
                    else
                    {
                        // A reply other than "success" resets the same state as reCheck, so the
                        // user can tick the checkbox and try again.
                        CarInspectionCheck.Mytabs.GetTabAt(0).SetIcon(null);
                        chkConfirm.Checked = false;
                        chkConfirm.Enabled = true;
                        Iscompleted = false;
                        CarInspectionCheck.part1_completed = false;

                        Toast.MakeText(mcontext, "การบันทึกไม่สำเร็จ!", ToastLength.Short).Show();
                    }
                    

                }
                catch (Exception ex)
                {
                    // Runs for failed requests and for errors in the success path. It shows the
                    // failure toast, resets the page and logs the exception.
                    Toast.MakeText(mcontext, "การบันทึกไม่สำเร็จ!", ToastLength.Short).Show();
                    CarInspectionCheck.Mytabs.GetTabAt(0).SetIcon(null);
                    chkConfirm.Checked = false;
                    chkConfirm.Enabled = true;
                    Iscompleted = false;
                    CarInspectionCheck.part1_completed = false;

                    SendErrorException(ex);
                }
            });
        }
        #endregion

        /// <summary>
        /// Reports whether the checkbox is ticked. It must not be called before OnCreateView has
        /// bound chkConfirm, or it throws.
        /// </summary>
        public bool getComFirm()
        {
            return chkConfirm.Checked;
        }

        /// <summary>
        /// Sends the exception to the device error log together with pageCode. Frame 0 is where the
        /// exception was thrown; its line number is 0 when no debug symbols are available. Any
        /// error while logging is swallowed so that reporting never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                //Send Mobile Device Error Log
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);
                int exline = st.GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this.Context, this.pageCode, ex, exline).Execute();
            }
            catch (Exception)
            { }
        }



        /// <summary>
        /// N handler for item 1: the reason box becomes unusable, but its text is kept. All ten N
        /// handlers follow this pattern.
        /// </summary>
        private void rdoCarInsN1_Click(object sender, EventArgs e)
        {

            txtCarInsRea1.Enabled = false;
            reCheck();
        }
        /// <summary>
        /// U handler for item 1: the reason box is enabled so a reason can be typed; confirm will
        /// require it. All ten U handlers follow this pattern.
        /// </summary>
        private void rdoCarInsU1_Click(object sender, EventArgs e)
        {

            txtCarInsRea1.Enabled = true;
            txtCarInsRea1.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN2_Click(object sender, EventArgs e)
        {

            txtCarInsRea2.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU2_Click(object sender, EventArgs e)
        {

            txtCarInsRea2.Enabled = true;
            txtCarInsRea2.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN3_Click(object sender, EventArgs e)
        {

            txtCarInsRea3.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU3_Click(object sender, EventArgs e)
        {

            txtCarInsRea3.Enabled = true;
            txtCarInsRea3.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN4_Click(object sender, EventArgs e)
        {

            txtCarInsRea4.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU4_Click(object sender, EventArgs e)
        {

            txtCarInsRea4.Enabled = true;
            txtCarInsRea4.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN5_Click(object sender, EventArgs e)
        {

            txtCarInsRea5.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU5_Click(object sender, EventArgs e)
        {

            txtCarInsRea5.Enabled = true;
            txtCarInsRea5.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN6_Click(object sender, EventArgs e)
        {

            txtCarInsRea6.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU6_Click(object sender, EventArgs e)
        {

            txtCarInsRea6.Enabled = true;
            txtCarInsRea6.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN7_Click(object sender, EventArgs e)
        {

            txtCarInsRea7.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU7_Click(object sender, EventArgs e)
        {

            txtCarInsRea7.Enabled = true;
            txtCarInsRea7.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN8_Click(object sender, EventArgs e)
        {

            txtCarInsRea8.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU8_Click(object sender, EventArgs e)
        {

            txtCarInsRea8.Enabled = true;
            txtCarInsRea8.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN9_Click(object sender, EventArgs e)
        {

            txtCarInsRea9.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU9_Click(object sender, EventArgs e)
        {

            txtCarInsRea9.Enabled = true;
            txtCarInsRea9.Focusable = true;
            reCheck();
        }


        private void rdoCarInsN10_Click(object sender, EventArgs e)
        {

            txtCarInsRea10.Enabled = false;
            reCheck();
        }
        private void rdoCarInsU10_Click(object sender, EventArgs e)
        {

            txtCarInsRea10.Enabled = true;
            txtCarInsRea10.Focusable = true;
            reCheck();
        }
    }
}
