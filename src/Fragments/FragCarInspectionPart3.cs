/*
 * Drives the third step of a car inspection, where each of four sides (front, behind, right, left)
 * has a pair of N/U radio buttons, a reason box, an upload button and a preview button. Upload
 * clicks record the pending side in CarInspectionCheck and open an image picker; the resulting
 * filename comes back through setCarfilename. Ticking the confirm box opens a yes/no dialog, and
 * on yes the rows and images are checked and posted as form fields to a PHP service. The reply
 * sets or clears the step's completed state, both here and in CarInspectionCheck. Any radio or
 * preview click calls reCheck, which undoes a completed state so the step must be confirmed again.
 */
namespace CyviMex.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Locations;
    using Android.Media;
    using Android.OS;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.App;
    using AndroidX.Fragment.App;
    using Java.IO;
    using Plugin.Geolocator;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using Activity = Android.App.Activity;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using CyviMex.Helpers;
    using static System.Net.Mime.MediaTypeNames;
    using Stream = System.IO.Stream;

    public class FragCarInspectionPart3 : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Identifies this screen in the error reports sent by SendErrorException.
        /// </summary>
        private string pageCode = "M106-8";
        /// <summary>
        /// Per-side status sent as frontS, behindS, rightS and leftS. It is "1" when that side's U
        /// radio is chosen and a reason is given, otherwise "0"; all four are reset to "0" at the
        /// start of each confirmation.
        /// </summary>
        private string checkCode1 = "0";
        private string checkCode2 = "0";
        private string checkCode3 = "0";
        private string checkCode4 = "0";

        /// <summary>
        /// Sides 1 to 4 map to front, behind, right and left, in the same order as the form fields
        /// sent in ChkConfirm_Click. Choosing U makes the matching reason box mandatory.
        /// </summary>
        private RadioButton rdoCarInsN1, rdoCarInsN2, rdoCarInsN3, rdoCarInsN4;
        private RadioButton rdoCarInsU1, rdoCarInsU2, rdoCarInsU3, rdoCarInsU4;
        /// <summary>
        /// Reason boxes. Their trimmed text is sent for every side, even for sides left on N.
        /// </summary>
        private EditText txtCarInsRea1, txtCarInsRea2, txtCarInsRea3, txtCarInsRea4;
        private Button btnCarInsSave, btnCarInsCancel;

        /// <summary>
        /// whiteLabel is part of every preview filename and is sent with the form. Each Car* field
        /// holds the uploaded filename for its side; an empty string means that side has no image
        /// yet, which blocks confirmation.
        /// </summary>
        private string whiteLabel, CarFront = "", CarBehind = "", CarRight = "", CarLeft = "";
        /// <summary>
        /// Spinner shared between ImagePreview and the preview dialog's close handlers, which
        /// dismiss it.
        /// </summary>
        private ProgressDialog progressDialogLoading;
        /// <summary>
        /// Read when building the confirmation request; while it is null, latitude and longitude
        /// are sent as "0".
        /// </summary>
        private Location device_current_location;
        private Geocoder geocoder;
        private string locationProvider;
        private LocationManager myLocationManager2;
        private ImageButton ibtCarInsImagFront, ibtCarInsImagBehind, ibtCarInsImagRight, ibtCarInsImagLeft;
        /// <summary>
        /// Public preview buttons, also returned by the getters below. OnCreateView assigns them,
        /// so they are null until the view has been created.
        /// </summary>
        public ImageButton ibtCarInsImagFrontAlert, ibtCarInsImagBehindAlert, ibtCarInsImagRightAlert, ibtCarInsImagLeftAlert;
        public ImageButton getibtCarInsImagFrontAlert()
        {
            return ibtCarInsImagFrontAlert;
        }
        public ImageButton getibtCarInsImagBehindAlert()
        {
            return ibtCarInsImagBehindAlert;
        }
        public ImageButton getibtCarInsImagRightAlert()
        {
            return ibtCarInsImagRightAlert;
        }
        public ImageButton getibtCarInsImagLeftAlert()
        {
            return ibtCarInsImagLeftAlert;
        }
        private int designer_height;
        private int designer_width;
        /// <summary>
        /// Request code used by all four upload buttons. The side itself is passed through
        /// CarInspectionCheck.setImageUploadType rather than through this code.
        /// </summary>
        int PICK_IMAGE_MULTIPLE = 1;
        private string ImageType;
        Bitmap resized;

        int ScaledBitmapWidth = 1536;
        int ScaledBitmapHeight = 2048;

        private List<string> imagesEncodedList;
        private Context mcontext;
        private CheckBox chkConfirm;
        /// <summary>
        /// Mirrors CarInspectionCheck.part3_completed; the two flags are always set together in
        /// this class.
        /// </summary>
        private bool Iscompleted;
        private ImageView goProDialogImage;
        /// <summary>
        /// Holds the last filename built by a preview click; it is used only to build the download
        /// path.
        /// </summary>
        private string imageNameUpload;

        /// <summary>
        /// Used when the framework recreates the fragment. whiteLabel and Iscompleted are then
        /// restored from Arguments in OnCreate, and mcontext falls back to the hosting activity.
        /// </summary>
        public FragCarInspectionPart3()
        {
        }

        /// <summary>
        /// Keeps the values in fields and also in Arguments, so a recreated instance can restore
        /// whiteLabel and the completed flag.
        /// </summary>
        public FragCarInspectionPart3(string whiteLabel, Android.Content.Context myConyext, bool completed_stat)
        {
            this.whiteLabel = whiteLabel;
            this.mcontext = myConyext;
            this.Iscompleted = completed_stat;
            Arguments = new Bundle();
            Arguments.PutString("whiteLabel", whiteLabel);
            Arguments.PutBoolean("Iscompleted", completed_stat);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A value in Arguments wins. The current field is the default both when the key is
            // missing and when Arguments is null.
            whiteLabel = Arguments?.GetString("whiteLabel", whiteLabel) ?? whiteLabel;
            Iscompleted = Arguments?.GetBoolean("Iscompleted", Iscompleted) ?? Iscompleted;
            // A passed context is kept; otherwise the hosting activity is used.
            // Client_UploadValuesCompleted later casts this value to Activity.
            mcontext = mcontext ?? Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);

                // The view is inflated without attaching it to the container. Any failure while
                // finding or wiring views falls to the catch, which returns the base view instead.
                View v = inflater.Inflate(Resource.Layout.mobile_carinspection_part3, container, false);

                rdoCarInsN1 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsN1);
                rdoCarInsU1 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsU1);
                txtCarInsRea1 = v.FindViewById<EditText>(Resource.Id.txtCarInsR1);

                rdoCarInsN2 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsN2);
                rdoCarInsU2 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsU2);
                txtCarInsRea2 = v.FindViewById<EditText>(Resource.Id.txtCarInsR2);

                rdoCarInsN3 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsN3);
                rdoCarInsU3 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsU3);
                txtCarInsRea3 = v.FindViewById<EditText>(Resource.Id.txtCarInsR3);

                rdoCarInsN4 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsN4);
                rdoCarInsU4 = v.FindViewById<RadioButton>(Resource.Id.rdoCarInsU4);
                txtCarInsRea4 = v.FindViewById<EditText>(Resource.Id.txtCarInsR4);

                chkConfirm = v.FindViewById<CheckBox>(Resource.Id.chkConfirmPart3);

                // Each radio click enables or disables the matching reason box and then calls
                // reCheck.
                rdoCarInsN1.Click += rdoCarInsN1_Click;
                rdoCarInsN2.Click += rdoCarInsN2_Click;
                rdoCarInsN3.Click += rdoCarInsN3_Click;
                rdoCarInsN4.Click += rdoCarInsN4_Click;

                rdoCarInsU1.Click += rdoCarInsU1_Click;
                rdoCarInsU2.Click += rdoCarInsU2_Click;
                rdoCarInsU3.Click += rdoCarInsU3_Click;
                rdoCarInsU4.Click += rdoCarInsU4_Click;

                //Upload front back left right image
                ibtCarInsImagFront = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImag1); //Button upload image part1            
                ibtCarInsImagBehind = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImag2); //Button upload image part2            
                ibtCarInsImagRight = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImag3); //Button upload image part3            
                ibtCarInsImagLeft = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImag4); //Button upload image part4    
                                                                                              //Preview image
                ibtCarInsImagFrontAlert = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImagShow1);
                ibtCarInsImagBehindAlert = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImagShow2);
                ibtCarInsImagRightAlert = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImagShow3);
                ibtCarInsImagLeftAlert = v.FindViewById<ImageButton>(Resource.Id.ibtCarInsImagShow4);

                // A side's preview button starts visible and enabled only if its filename was set
                // through setCarfilename before this view was built. The same pattern repeats for
                // the other three sides.
                if (this.CarFront == "")
                {
                    ibtCarInsImagFrontAlert.Visibility = ViewStates.Invisible;
                    ibtCarInsImagFrontAlert.Enabled = false;
                }
                else
                {
                    ibtCarInsImagFrontAlert.Visibility = ViewStates.Visible;
                    ibtCarInsImagFrontAlert.Enabled = true;
                }
                ibtCarInsImagFrontAlert.Click += IbtCarInsImagFrontAlert_Click;

                if (this.CarBehind == "")
                {
                    ibtCarInsImagBehindAlert.Visibility = ViewStates.Invisible;
                    ibtCarInsImagBehindAlert.Enabled = false;
                }
                else
                {
                    ibtCarInsImagBehindAlert.Visibility = ViewStates.Visible;
                    ibtCarInsImagBehindAlert.Enabled = true;
                }
                ibtCarInsImagBehindAlert.Click += IbtCarInsImagBehindAlert_Click;

                if (this.CarRight == "")
                {
                    ibtCarInsImagRightAlert.Visibility = ViewStates.Invisible;
                    ibtCarInsImagRightAlert.Enabled = false;
                }
                else
                {
                    ibtCarInsImagRightAlert.Visibility = ViewStates.Visible;
                    ibtCarInsImagRightAlert.Enabled = true;
                }
                ibtCarInsImagRightAlert.Click += IbtCarInsImagRightAlert_Click;

                if (this.CarLeft == "")
                {
                    ibtCarInsImagLeftAlert.Visibility = ViewStates.Invisible;
                    ibtCarInsImagLeftAlert.Enabled = false;
                }
                else
                {
                    ibtCarInsImagLeftAlert.Visibility = ViewStates.Visible;
                    ibtCarInsImagLeftAlert.Enabled = true;
                }
                ibtCarInsImagLeftAlert.Click += IbtCarInsImagLeftAlert_Click;

                // Each upload button records its side in CarInspectionCheck before starting the
                // picker.
                ibtCarInsImagFront.Click += BtnUploadImgFront_Click;
                ibtCarInsImagBehind.Click += BtnUploadImgBehind_Click;
                ibtCarInsImagRight.Click += BtnUploadImgRight_Click;
                ibtCarInsImagLeft.Click += BtnUploadImgLeft_Click;

                chkConfirm.Click += ChkConfirm_Click;

                // An already completed step shows a ticked, disabled box, so it cannot be
                // confirmed again until reCheck re-enables it.
                if (this.Iscompleted == true)
                {
                    chkConfirm.Checked = true;
                    chkConfirm.Enabled = false;
                }
                else
                {
                    chkConfirm.Checked = false;
                    chkConfirm.Enabled = true;
                }
                return v;

            }
            catch
            {

                return base.OnCreateView(inflater, container, savedInstanceState);
            }
        }

        /// <summary>
        /// Comparisons are exact and case-sensitive, so any other ImageType value, including null,
        /// changes nothing. This method does not update the preview buttons; they only reflect the
        /// stored names when OnCreateView runs again.
        /// </summary>
        public void setCarfilename(string filename, String ImageType)
        {
            if ((ImageType == "front")) 
            {
                this.CarFront = filename;
            }
            else if ((ImageType == "behind")) 
            {
                this.CarBehind = filename;
            }
            else if ((ImageType == "right")) 
            {
                this.CarRight = filename;
            }
            else if ((ImageType == "left")) 
            {
                this.CarLeft = filename ;
            }
        }
        /// <summary>
        /// The click has already toggled the box before the dialog appears, so every path that
        /// rejects or declines unticks it again.
        /// </summary>
        private void ChkConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                builder.SetTitle("ยืนยัน");
                builder.SetMessage("ยืนยันการบันทึกตัวรถรอบคัน !!");
                builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    // Reset first, so a side switched back to N since the last attempt is sent as
                    // "0".
                    checkCode1 = checkCode2 = checkCode3 = checkCode4 = "0";
                    // Sides are checked in order from 1 to 4. The first U side with an empty
                    // reason stops the whole confirmation with a toast and moves focus to that
                    // box. Whitespace-only text passes this check and is trimmed to empty when
                    // sent.
                    if (rdoCarInsU1.Checked == true)
                    {
                        if (txtCarInsRea1.Text == "")
                        {
                            Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Short).Show();
                            txtCarInsRea1.RequestFocus();
                            chkConfirm.Checked = false;
                            return;
                        }

                        checkCode1 = "1";
                    }
                    if (rdoCarInsU2.Checked == true)
                    {
                        if (txtCarInsRea2.Text == "")
                        {
                            Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Short).Show();
                            txtCarInsRea2.RequestFocus();
                            chkConfirm.Checked = false;
                            return;
                        }

                        checkCode2 = "1";
                    }
                    if (rdoCarInsU3.Checked == true)
                    {
                        if (txtCarInsRea3.Text == "")
                        {
                            Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Short).Show();
                            txtCarInsRea3.RequestFocus();
                            chkConfirm.Checked = false;
                            return;
                        }

                        checkCode3 = "1";
                    }
                    if (rdoCarInsU4.Checked == true)
                    {
                        if (txtCarInsRea4.Text == "")
                        {
                            Toast.MakeText(mcontext, "กรุณาระบุเหตุผล", ToastLength.Short).Show();
                            txtCarInsRea4.RequestFocus();
                            chkConfirm.Checked = false;
                            return;
                        }

                        checkCode4 = "1";
                    }
                    // All four images are required whatever the radios say. This runs after the
                    // reason checks, so a missing reason is reported before missing images.
                    if (this.CarFront == "" || this.CarBehind == "" || this.CarRight == "" || this.CarLeft == "")
                    {
                        Toast.MakeText(mcontext, "กรุณาอัพโหลลดรูปภาพให้ครบถ้วน", ToastLength.Short).Show();
                        chkConfirm.Checked = false;
                        return;
                    }
                    // An empty employee number stops the request with a toast that asks the user
                    // to sign in again.
                    if ((GlobalVariable.UserEmployeeNo.ToString()) == "")
                    {
                        Toast.MakeText(mcontext, "รหัสพนักงานไม่ถูกต้อง กรุณาเข้าระบบใหม่อีกครั้ง", ToastLength.Short).Show();
                        chkConfirm.Checked = false;
                        return;
                    }

                    // The form is posted asynchronously, and Client_UploadValuesCompleted handles
                    // the reply. Nothing here marks the step complete; only a "success" reply
                    // does.
                    var client = new System.Net.WebClient();
                    var uri = new Uri(GlobalVariable.ServicePath + "insertCarInspectionPart3.php");

                    var parameters = new NameValueCollection();
                    // The whiteLabel and the four image filenames are sent exactly as stored, and
                    // the four reasons are trimmed.
                    parameters.Add("whiteLabel", this.whiteLabel);
                    parameters.Add("userInsert", GlobalVariable.UserEmployeeNo.ToString());
                    parameters.Add("frontS", checkCode1);
                    parameters.Add("behindS", checkCode2);
                    parameters.Add("rightS", checkCode3);
                    parameters.Add("leftS", checkCode4);
                    parameters.Add("type", "1");
                    parameters.Add("frontR", txtCarInsRea1.Text.Trim());
                    parameters.Add("behindR", txtCarInsRea2.Text.Trim());
                    parameters.Add("rightR", txtCarInsRea3.Text.Trim());
                    parameters.Add("leftR", txtCarInsRea4.Text.Trim());
                    parameters.Add("carFrontImg", this.CarFront);
                    parameters.Add("carBehindImg", this.CarBehind);
                    parameters.Add("carRightImg", this.CarRight);
                    parameters.Add("carLeftImg", this.CarLeft);

                    //Add Current GPS postion
                    if (device_current_location == null)
                    {
                        // With no location available, both coordinates are sent as the string "0".
                        parameters.Add("latitude", "0");
                        parameters.Add("longitude", "0");
                    }
                    else
                    {
                        // Coordinates are formatted with the device's current culture.
                        parameters.Add("latitude", device_current_location.Latitude.ToString());
                        parameters.Add("longitude", device_current_location.Longitude.ToString());
                    }

                    client.UploadValuesAsync(uri, parameters);
                    client.UploadValuesCompleted += Client_UploadValuesCompleted;

                });
                // Declining only unticks the box; no flags or tab icon change.
                builder.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    chkConfirm.Checked = false;
                    return;
                });
                var dialog = builder.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                // Any exception while building or showing the dialog resets the step to not
                // completed, clears the icon on tab index 2 and reports the error.
                CarInspectionCheck.Mytabs.GetTabAt(2).SetIcon(null);
                chkConfirm.Checked = false;
                chkConfirm.Enabled = true;
                this.Iscompleted = false;
                CarInspectionCheck.part3_completed = false;

                this.SendErrorException(ex);
            }
        }

        /// <summary>
        /// All view and toast work is posted to the UI thread through mcontext, which must
        /// therefore be an Activity. Reading e.Result throws when the request failed, and the catch
        /// then resets the step.
        /// </summary>
        void Client_UploadValuesCompleted(object sender, System.Net.UploadValuesCompletedEventArgs e)
        {
            ((Activity)this.mcontext).RunOnUiThread(() =>
            {
                try
                {
                    string responseString = UnicodeEncoding.UTF8.GetString(e.Result);
                    // Three outcomes. "success" locks the box, puts a green check on tab index 2,
                    // sets both completion flags and asks CarInspectionCheck to close the
                    // inspection. "imagefail" only shows a toast and leaves the state as it was.
                    // Any other body resets the step.
                    if (responseString == "success")
                    {
                        Toast.MakeText(this.mcontext, "การบันทึกเสร็จสิ้น!", ToastLength.Long).Show();
                        CarInspectionCheck.Mytabs.GetTabAt(2).SetIcon(Resource.Drawable.CheckGreen);
                        chkConfirm.Checked = true;
                        chkConfirm.Enabled = false;
                        this.Iscompleted = true;
                        CarInspectionCheck.part3_completed = true;
                        CarInspectionCheck.CarInspactionClose(new AndroidX.AppCompat.App.AlertDialog.Builder(this.mcontext), (Activity)this.mcontext);
                    }
                    else if (responseString == "imagefail")
                    {
                        Toast.MakeText(this.mcontext, "พบปัญหาระหว่างการอัพโหลดรูป กรุณาอัพโหลดใหม่อีกครั้ง !", ToastLength.Long).Show();
                    }
                    else
                    {
                        CarInspectionCheck.Mytabs.GetTabAt(2).SetIcon(null);
                        chkConfirm.Checked = false;
                        chkConfirm.Enabled = true;
                        this.Iscompleted = false;
                        CarInspectionCheck.part3_completed = false;
                        Toast.MakeText(this.mcontext, "การบันทึกไม่สำเร็จ!", ToastLength.Long).Show();
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this.mcontext, "การบันทึกไม่สำเร็จ!", ToastLength.Long).Show();

                    CarInspectionCheck.Mytabs.GetTabAt(2).SetIcon(null);
                    chkConfirm.Checked = false;
                    chkConfirm.Enabled = true;
                    this.Iscompleted = false;
                    CarInspectionCheck.part3_completed = false;

                    this.SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Clears the icon on tab index 2, unticks and re-enables the box, and clears both
        /// completion flags. It runs on every radio or preview click, even when nothing was
        /// confirmed.
        /// </summary>
        private void reCheck()
        {
            CarInspectionCheck.Mytabs.GetTabAt(2).SetIcon(null);
            chkConfirm.Checked = false;
            chkConfirm.Enabled = true;
            this.Iscompleted = false;
            CarInspectionCheck.part3_completed = false;
        }

        /// <summary>
        /// N needs no reason, so its box is disabled. Any text already typed there is kept and
        /// still sent with the form.
        /// </summary>
        private void rdoCarInsN1_Click(object sender, EventArgs e)
        {
            txtCarInsRea1.Enabled = false;
            this.reCheck();
        }

        /// <summary>
        /// U needs a reason, which ChkConfirm_Click enforces, so the box is enabled and made
        /// focusable.
        /// </summary>
        private void rdoCarInsU1_Click(object sender, EventArgs e)
        {
            txtCarInsRea1.Enabled = true;
            txtCarInsRea1.Focusable = true;
            this.reCheck();
        }
        private void rdoCarInsN2_Click(object sender, EventArgs e)
        {
            txtCarInsRea2.Enabled = false;
            this.reCheck();
        }

        private void rdoCarInsU2_Click(object sender, EventArgs e)
        {
            txtCarInsRea2.Enabled = true;
            txtCarInsRea2.Focusable = true;
            this.reCheck();
        }
        private void rdoCarInsN3_Click(object sender, EventArgs e)
        {
            txtCarInsRea3.Enabled = false;
            this.reCheck();
        }

        private void rdoCarInsU3_Click(object sender, EventArgs e)
        {
            txtCarInsRea3.Enabled = true;
            txtCarInsRea3.Focusable = true;
            this.reCheck();
        }
        private void rdoCarInsN4_Click(object sender, EventArgs e)
        {
            txtCarInsRea4.Enabled = false;
            this.reCheck();
        }

        private void rdoCarInsU4_Click(object sender, EventArgs e)
        {
            txtCarInsRea4.Enabled = true;
            txtCarInsRea4.Focusable = true;
            this.reCheck();
        }

        private void IbtCarInsImagFrontAlert_Click(object sender, EventArgs e)
        {
            // The name is built from the white label and today's date, not from the stored
            // CarFront value. For label "A1" it is "A1_", then eight date digits, then
            // "_front.jpg". The en-US culture keeps those digits Gregorian whatever the device
            // calendar is.
            var now = DateTime.Now;
            var provider = new CultureInfo("en-US");
            var dateCreate = now.ToString("yyyyMMdd", provider);
            imageNameUpload = this.whiteLabel + "_" + dateCreate + "_" + "front.jpg";
            this.ImagePreview(imageNameUpload);
            this.reCheck();
        }
        private void IbtCarInsImagBehindAlert_Click(object sender, EventArgs e)
        {
            // Same as the front preview, with the "behind.jpg" suffix; previewing also resets the
            // confirmed state.
            var now = DateTime.Now;
            var provider = new CultureInfo("en-US");
            var dateCreate = now.ToString("yyyyMMdd", provider);
            imageNameUpload = this.whiteLabel + "_" + dateCreate + "_" + "behind.jpg";
            this.ImagePreview(imageNameUpload);
            this.reCheck();
        }
        private void IbtCarInsImagLeftAlert_Click(object sender, EventArgs e)
        {
            // Same as the front preview, with the "left.jpg" suffix.
            var now = DateTime.Now;
            var provider = new CultureInfo("en-US");
            var dateCreate = now.ToString("yyyyMMdd", provider);
            imageNameUpload = this.whiteLabel + "_" + dateCreate + "_" + "left.jpg";
            this.ImagePreview(imageNameUpload);
            this.reCheck();
        }
        private void IbtCarInsImagRightAlert_Click(object sender, EventArgs e)
        {
            // Same as the front preview, with the "right.jpg" suffix.
            var now = DateTime.Now;
            var provider = new CultureInfo("en-US");
            var dateCreate = now.ToString("yyyyMMdd", provider);
            imageNameUpload = this.whiteLabel + "_" + dateCreate + "_" + "right.jpg";
            this.ImagePreview(imageNameUpload);
            this.reCheck();
        }

        /// <summary>
        /// Shows a spinner, downloads the image from the upload folder, then opens it in a dialog.
        /// The spinner stays up behind the dialog until the dialog is closed.
        /// </summary>
        [Obsolete]
        private void ImagePreview(String imageName)
        {

            // The spinner cannot be cancelled by the user. It closes only through the preview
            // dialog's Close button or that dialog's DismissEvent.
            progressDialogLoading = ProgressDialog.Show(this.Context, new Java.Lang.String(""), new Java.Lang.String("Loading Image..."), true);
            progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialogLoading.Indeterminate = true;
            progressDialogLoading.SetCancelable(false);

            // Stays null when the download fails or returns no bytes. The dialog still opens in
            // that case, just with an empty image.
            Bitmap imageBitmap = null;
            View inputView = LayoutInflater.Inflate(Resource.Layout.mobile_gopropopup, null);
            goProDialogImage = inputView.FindViewById<ImageView>(Resource.Id.imgGoPro);

            // The file is looked up in the CarInspection folder under the upload path.
            var path = GlobalVariable.ServicePathUpload + "CarInspection/" + imageName;
            var imgurl = new System.Net.WebClient();
            imgurl.DownloadDataCompleted += (s, data) =>
            {
                // Error is checked first because reading Result on a failed download throws.
                var bytes = data.Error == null ? data.Result : null;
                if (bytes != null && bytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }
                goProDialogImage.SetImageBitmap(imageBitmap);
                goProDialogImage.Visibility = ViewStates.Visible;
                var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Context);
                builder.SetView(inputView);
                builder.SetPositiveButton("Close", (sender1, e1) =>
                {
                    progressDialogLoading.Dismiss();
                });
                // Dismissing the preview dialog in any way also removes the spinner, not only
                // pressing Close.
                builder.Show().DismissEvent += (sender2, e2) => progressDialogLoading.Dismiss();
            };
            imgurl.DownloadDataAsync(new Uri(path));
        }

        /// <summary>
        /// Blocking download followed by a decode. It returns null for an empty body and lets
        /// network errors propagate to the caller.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;
            using (var webClient = new System.Net.WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }

        /// <summary>
        /// Records "front" as the pending side in CarInspectionCheck, then opens a chooser for
        /// images with multiple selection requested. The call goes through the hosting activity, so
        /// the result arrives there and not in this fragment.
        /// </summary>
        private void BtnUploadImgFront_Click(object sender, EventArgs e)
        {

            Intent intent = new Intent();
            intent.SetAction(Intent.ActionPick);
            CarInspectionCheck.setImageUploadType("front");

            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            this.Activity.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);
        }

        private void BtnUploadImgBehind_Click(object sender, EventArgs e)
        {
            // Same as the front upload, with "behind" as the pending side.
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionPick);
            CarInspectionCheck.setImageUploadType("behind");

            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            this.Activity.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);
        }

        private void BtnUploadImgRight_Click(object sender, EventArgs e)
        {
            // Same as the front upload, with "right" as the pending side.
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionPick);
            CarInspectionCheck.setImageUploadType("right");

            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            this.Activity.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);
        }

        private void BtnUploadImgLeft_Click(object sender, EventArgs e)
        {
            // Same as the front upload, with "left" as the pending side.
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionPick);
            CarInspectionCheck.setImageUploadType("left");

            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            this.Activity.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);
        }

        //error log service
        private void SendErrorException(Exception ex)
        {
            try
            {
                // The top stack frame gives the line, which is 0 when no debug information is
                // present. Any failure while reporting is swallowed, so calling this from a catch
                // block cannot throw again.
                int errorLine = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this.Context, this.pageCode, ex, errorLine).Execute();
            }
            catch (Exception)
            {
            }
        }
    }
}
