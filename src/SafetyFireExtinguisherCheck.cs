using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Newtonsoft.Json;
using CyviMex.DialogFragments;
using CyviMex.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Text;

namespace CyviMex
{
    [Activity(Label = "ตรวจถังดับเพลิง", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    class SafetyFireExtinguisherCheck : AndroidX.AppCompat.App.AppCompatActivity, ILocationListener
    {
        private string pageCode = "M307-1";
        private String checkCode1 = "0";
        private String checkCode2 = "0";
        private String checkCode3 = "0";
        private String checkCode4 = "0";
        private String checkCode5 = "0";
        private String checkCode6 = "0";
        private RadioButton rdoR1, rdoR2, rdoR3, rdoR4, rdoR5, rdoR6;
        private RadioButton rdoW1, rdoW2, rdoW3, rdoW4, rdoW5, rdoW6;
        private EditText txt1, txt2, txt3, txt4, txt5, txt6;
        private EditText txtCode, txtDateCheck, txtTimeCheck, txtUserCheck;
        private Button btnSave, btnCancel;
        System.Collections.Generic.List<String> iEmpName = new System.Collections.Generic.List<String>();
        private string whiteLabel;
        Android.App.ProgressDialog progressDialogLoading;

        Android.Locations.Location device_current_location;
        Android.Locations.Geocoder geocoder;
        String locationProvider;
        Android.Locations.LocationManager myLocationManager2;
        private String tankCode;
        CyviMex.Helpers.newMyloading myprogressBar = new CyviMex.Helpers.newMyloading();
        ImageButton imgView;
        ImageButton imgUp;
        private bool IsCallEmployee;
        System.Collections.Generic.List<TableItem> lstEmployee = new System.Collections.Generic.List<TableItem>();
        string empListJson;
        System.Collections.Generic.List<ParamEmployee> lstEmp;

        private int PICK_IMAGE_MULTIPLE = 1;
        Bitmap resized;
        int ScaledBitmapWidth = 1536;
        int ScaledBitmapHeight = 2048;
        System.Collections.Generic.List<string> imagesEncodedList;
        string imgCheck = "";
        private ImageView goProDialogImage;
        string imageNameUpload;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.safetyFireExtinguisherCheck);

                AndroidX.AppCompat.Widget.Toolbar toolbar = this.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolBarSFEC);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.baseline_arrow_back_white_24);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                tankCode = Intent.GetStringExtra("tankCode") ?? string.Empty;

                rdoR1 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_R1);
                rdoW1 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_W1);
                txt1 = FindViewById<EditText>(Resource.Id.txtSFEC_R1);

                rdoR2 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_R2);
                rdoW2 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_W2);
                txt2 = FindViewById<EditText>(Resource.Id.txtSFEC_R2);

                rdoR3 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_R3);
                rdoW3 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_W3);
                txt3 = FindViewById<EditText>(Resource.Id.txtSFEC_R3);

                rdoR4 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_R4);
                rdoW4 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_W4);
                txt4 = FindViewById<EditText>(Resource.Id.txtSFEC_R4);

                rdoR5 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_R5);
                rdoW5 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_W5);
                txt5 = FindViewById<EditText>(Resource.Id.txtSFEC_R5);

                rdoR6 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_R6);
                rdoW6 = FindViewById<RadioButton>(Resource.Id.rdoSFEC_W6);
                txt6 = FindViewById<EditText>(Resource.Id.txtSFEC_R6);

                btnSave = FindViewById<Button>(Resource.Id.btnSave);
                btnCancel = FindViewById<Button>(Resource.Id.btnCancel);

                imgView = FindViewById<ImageButton>(Resource.Id.imgSFEC_View);
                imgUp = FindViewById<ImageButton>(Resource.Id.imgSFEC_Up);

                txtUserCheck = FindViewById<EditText>(Resource.Id.txtSFEC_UserCheck);
                txtDateCheck = FindViewById<EditText>(Resource.Id.txtSFEC_DateCheck);
                txtTimeCheck = FindViewById<EditText>(Resource.Id.txtSFEC_TimeCheck);
                txtCode = FindViewById<EditText>(Resource.Id.txtSFEC_Code);

                rdoR1.Click += rdoR1_Click;
                rdoR2.Click += rdoR2_Click;
                rdoR3.Click += rdoR3_Click;
                rdoR4.Click += rdoR4_Click;
                rdoR5.Click += rdoR5_Click;
                rdoR6.Click += rdoR6_Click;
                rdoW1.Click += rdoW1_Click;
                rdoW2.Click += rdoW2_Click;
                rdoW3.Click += rdoW3_Click;
                rdoW4.Click += rdoW4_Click;
                rdoW5.Click += rdoW5_Click;
                rdoW6.Click += rdoW6_Click;
                imgUp.Click += ImgUpload_Click;
                imgView.Click += ImgView_Click;

                txtUserCheck.Text = GlobalVariable.UserEmployeeNo + " " + GlobalVariable.UserEmployeeName;

                IsCallEmployee = true;

                CultureInfo cultureinfo = new CultureInfo("en-US");
                DateTime localDate = DateTime.Now;
                String dateNow = localDate.ToString("dd/MM/yyyy", cultureinfo);
                String timeNow = localDate.ToString("H:mm", cultureinfo);
                txtDateCheck.Text = dateNow;
                txtTimeCheck.Text = timeNow;
                txtTimeCheck.Click += BtnStartTimeCheck_Click;
                txtCode.Text = tankCode;
                txtDateCheck.Click += BtnDate_Click;
                txtUserCheck.LongClick += TxtUserCheck_LongClick;
                txtUserCheck.TextChanged += TxtUserCheck_TextChanged;


                btnSave.Click += btnSave_Click;
                btnCancel.Click += btnCancel_Click;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void TxtUserCheck_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                IsCallEmployee = false;
            }
            catch
            {

            }
        }

        private void TxtUserCheck_LongClick(object sender, View.LongClickEventArgs e)
        {
            LoadEmployeeNo();
        }
        private void TxtUserCheck_Click(object sender, EventArgs e)
        {
        }
        void dialog_OnSearch_StartTime(object sender, DialogFragments.TimePickerFragmentNewEventArgs e)
        {
            try
            {
                txtTimeCheck.Text = e.return_time_text;
            }
            catch
            {

            }
        }
        private void BtnStartTimeCheck_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogFragments.TimePickerFragmentNew frag = new DialogFragments.TimePickerFragmentNew();
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                frag.TimeSelected += dialog_OnSearch_StartTime;
                frag.Cancelable = false;
                frag.Show(transaction, "dialog fragment");
            }
            catch
            {

            }
        }
        
        private void LoadEmployeeNo()
        {
            try
            {
                myprogressBar.showProgress(this, "โหลดข้อมูลพนักงาน ...", false);
                WebClient client = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getParamEmployeeOUSearch.php");

                var postData = new System.Collections.Specialized.NameValueCollection();
                postData.Add("region", GlobalVariable.UserRegion);
                string[] q = txtUserCheck.Text.Split(" ");
                postData.Add("q", q[0]);

                client.UploadValuesAsync(uri, postData);
                client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
                {
                    RunOnUiThread(() => {
                        try
                        {
                            string empResultJson1 = System.Text.Encoding.UTF8.GetString(e.Result);
                            lstEmployee = JsonConvert.DeserializeObject<System.Collections.Generic.List<TableItem>>(empResultJson1);
                            if (lstEmployee.Count > 0)
                            {
                                DialogEmployeeListView frag = new DialogEmployeeListView(lstEmployee);
                                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                                frag.itemSelect += DialogEmployeeSetValue;
                                frag.Cancelable = false;
                                frag.Show(transaction, "dialog fragment");
                            }
                            else
                            {
                                AlertDialog.Builder dialog_notint = new AlertDialog.Builder(this);
                                dialog_notint.SetTitle("แจ้งเตือน");
                                dialog_notint.SetMessage("ไม่พบข้อมูลพนักงาน");
                                dialog_notint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    IsCallEmployee = false;
                                });
                                dialog_notint.Create().Show();
                            }
                        }
                        catch (System.Exception)
                        {
                            AlertDialog.Builder dialog_connectFailed = new AlertDialog.Builder(this);
                            dialog_connectFailed.SetTitle("แจ้งเตือน");
                            dialog_connectFailed.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่");
                            dialog_connectFailed.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                IsCallEmployee = false;
                                txtUserCheck.Text = "";
                            });
                            dialog_connectFailed.Create().Show();
                        }
                        myprogressBar.hideProgress();
                    });
                };
            }
            catch (System.Exception ex)
            {
                IsCallEmployee = false;
                SendErrorException(ex);
            }
        }
        private void DialogEmployeeSetValue(object sender, DialogEmployeeListViewEventArgs e)
        {
            txtUserCheck.Text = e.returnText1 + " " + e.returnText2;
            IsCallEmployee = true;
        }
        private void DismissKeyboard()
        {
            var view = CurrentFocus;
            if (view != null)
            {
                var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }
        void dialog_OnSearch_Date(object sender, DialogFragments.DatePickerFragmentEventArgs e)
        {
            txtDateCheck.Text = e.return_date_text;
        }
        private void BtnDate_Click(object sender, EventArgs e)
        {
            DismissKeyboard();
            DialogFragments.DatePickerFragment frag = new DialogFragments.DatePickerFragment();
            Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
            frag.DateSelected += dialog_OnSearch_Date;
            frag.Cancelable = false;
            frag.Show(transaction, "dialog fragment");
        }

        //Upload Image
        private void ImgUpload_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);

        }

        private void ImgView_Click(object sender, EventArgs e)
        {
            CultureInfo cultureinfo = new CultureInfo("en-US");
            DateTime localDate = DateTime.Now;
            String uploadDate = localDate.ToString("yyyyMMdd", cultureinfo);

            imageNameUpload = uploadDate + "/" + tankCode + "_" + uploadDate + ".jpg";
            ImagePreview(imageNameUpload);
        }
        
        private void DialogEmployeeSearch(object sender, EventArgs e)
        {

            if (txtUserCheck.Text.Length >= 4)
            {
                LoadEmployeeNo();
            }
            else
            {
                Toast.MakeText(this, "กรุณาระบุชื่อหรือรหัสพนักงานอย่างน้อย 4 ตัวอักษร", ToastLength.Short).Show();
            }
        }

        private void ImagePreview(String imageName)
        {
            progressDialogLoading = ProgressDialog.Show(this, "", "Loading Image...", true);
            progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialogLoading.Indeterminate = true;
            progressDialogLoading.SetCancelable(false);

            Bitmap imageBitmap = null;

            // Create a dialog.
            View inputView = LayoutInflater.Inflate(Resource.Layout.goProPreviewImage, null);
            goProDialogImage = (ImageView)inputView.FindViewById(Resource.Id.imageView1);


            String imageLocation = GlobalVariable.ServicePathUpload + "Safety/FireExtinguisher/" + imageName;
            WebClient webClient = new WebClient();
            webClient.DownloadDataCompleted += (s, data) => {
                byte[] bytes = data.Error == null && !data.Cancelled ? data.Result : null;

                if (bytes != null && bytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }
                goProDialogImage.SetImageBitmap(imageBitmap);
                goProDialogImage.Visibility = ViewStates.Visible;

                AlertDialog.Builder inputAlert = new AlertDialog.Builder(this);
                inputAlert.SetView(inputView);
                inputAlert.SetPositiveButton("Close", (sender1, e1) =>
                {
                    progressDialogLoading.Dismiss();
                });
                inputAlert.Show().DismissEvent += (sender2, e2) => progressDialogLoading.Dismiss();
            };
            webClient.DownloadDataAsync(new Uri(imageLocation));
        }
        //Get Bitmap From Url
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (WebClient webClient = new WebClient())
            {
                byte[] bytes = webClient.DownloadData(url);
                if (bytes != null && bytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }

            }

            return imageBitmap;
        }

        private void rdoR1_Click(object sender, EventArgs e)
        {
            txt1.Enabled = false;
        }

        private void rdoW1_Click(object sender, EventArgs e)
        {
            txt1.Enabled = true;
            txt1.Focusable = true;
        }

        private void rdoR2_Click(object sender, EventArgs e)
        {
            txt2.Enabled = false;
        }

        private void rdoW2_Click(object sender, EventArgs e)
        {
            txt2.Enabled = true;
            txt2.Focusable = true;
        }

        private void rdoR3_Click(object sender, EventArgs e)
        {
            txt3.Enabled = false;
        }

        private void rdoW3_Click(object sender, EventArgs e)
        {
            txt3.Enabled = true;
            txt3.Focusable = true;
        }

        private void rdoR4_Click(object sender, EventArgs e)
        {
            txt4.Enabled = false;
        }

        private void rdoW4_Click(object sender, EventArgs e)
        {
            txt4.Enabled = true;
            txt4.Focusable = true;
        }

        private void rdoR5_Click(object sender, EventArgs e)
        {
            txt5.Enabled = false;
        }

        private void rdoW5_Click(object sender, EventArgs e)
        {
            txt5.Enabled = true;
            txt5.Focusable = true;
        }

        private void rdoR6_Click(object sender, EventArgs e)
        {
            txt6.Enabled = false;
        }

        private void rdoW6_Click(object sender, EventArgs e)
        {
            txt6.Enabled = true;
            txt6.Focusable = true;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == PICK_IMAGE_MULTIPLE && resultCode == Result.Ok && data != null)
                {
                    string[] filePathColumn = { MediaStore.Images.Media.InterfaceConsts.Data };
                    imagesEncodedList = new System.Collections.Generic.List<string>();

                    DateTime localDate = DateTime.Now;
                    CultureInfo cultureinfo = new CultureInfo("en-US");
                    String uploadDate = localDate.ToString("yyyyMMdd", cultureinfo);
                    String genImgName = tankCode + "_" + uploadDate;
                    imgCheck = genImgName;

                    if (data.ClipData != null)
                    {
                        ClipData mClipData = data.ClipData;
                        Toast.MakeText(this, "เริ่มอัพโหลด", ToastLength.Short).Show();
                        if (mClipData.ItemCount > 0)
                        {
                                for (int i = 0; i < mClipData.ItemCount; i++)
                            {
                                if (i == 0)
                                {
                                    ClipData.Item item = mClipData.GetItemAt(i);
                                    Android.Net.Uri uri = item.Uri;
                                    Bitmap bitmap = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(uri));

                                    if (bitmap.Width > bitmap.Height)
                                    {
                                        resized = Bitmap.CreateScaledBitmap(bitmap, ScaledBitmapHeight, ScaledBitmapWidth, true);
                                    }
                                    else
                                    {
                                        resized = Bitmap.CreateScaledBitmap(bitmap, ScaledBitmapWidth, ScaledBitmapHeight, true);
                                    }

                                    uploadMyImageOilBilluploadMyImageSafetyFire ulIMG = new uploadMyImageOilBilluploadMyImageSafetyFire(resized,
                                        genImgName, uploadDate, this, i + 1, imgView);

                                    ulIMG.Execute(bitmap, genImgName, uploadDate, this, i + 1, imgView);
                                }
                                else
                                {
                                    i = mClipData.ItemCount;
                                    AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                                    dialog.SetTitle("แจ้งเตือน");
                                    dialog.SetMessage("สามารถอัพโหลดรูปได้หัวข้อละ 1 รูป !! \n\r" + "** ระบบจะบันทึกรูปล่าสุดเท่านั้น **");
                                    dialog.SetPositiveButton("รับทราบ", (senderAlert, args) => { });
                                    dialog.Create().Show();
                                }
                            }
                        }
                    }
                    else if (data.Data != null)
                    {
                        Android.Net.Uri uri = data.Data;
                        Bitmap bitmap = MediaStore.Images.Media.GetBitmap(this.ContentResolver, uri);
                        if (bitmap.Width > bitmap.Height)
                        {
                            resized = Bitmap.CreateScaledBitmap(bitmap, ScaledBitmapHeight, ScaledBitmapWidth, true);
                        }
                        else
                        {
                            resized = Bitmap.CreateScaledBitmap(bitmap, ScaledBitmapWidth, ScaledBitmapHeight, true);
                        }

                        uploadMyImageOilBilluploadMyImageSafetyFire ulIMG = new uploadMyImageOilBilluploadMyImageSafetyFire(resized,
                                        genImgName, uploadDate, this, 1, imgView);

                        ulIMG.Execute(resized, genImgName, uploadDate, this, 1, imgView);
                    }
                }
                else
                {
                    Toast.MakeText(this, "You haven't picked Image", ToastLength.Short).Show();
                }
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show();
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder dialog1 = new AlertDialog.Builder(this);
                dialog1.SetTitle("ยืนยัน");
                dialog1.SetMessage("ยืนการบันทึกอีกครั้ง !!");
                dialog1.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    if (imgCheck == "")
                    {
                        Toast.MakeText(this, "กรุณาอัพโหลดรูปภาพ", ToastLength.Long).Show();
                        return;
                    }

                    if (txtDateCheck.Text == "")
                    {
                        Toast.MakeText(this, "กรุณาระบุวันตรวจ", ToastLength.Long).Show();
                        txt1.RequestFocus();
                        return;
                    }
                    if (txtUserCheck.Text == "")
                    {
                        Toast.MakeText(this, "กรุณาระบุผู้ตรวจ", ToastLength.Long).Show();
                        txt1.RequestFocus();
                        return;
                    }
                    if (IsCallEmployee == false)
                    {
                        Toast.MakeText(this, "ผู้ตรวจไม่ถูกต้อง กรุณาตรวจสอบอีกครั้ง", ToastLength.Long).Show();
                        return;
                    }

                    if (rdoW1.Checked)
                    {
                        if (txt1.Text == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                            txt1.RequestFocus();
                            return;
                        }
                        checkCode1 = "1";
                    }

                    if (rdoW2.Checked)
                    {
                        if (txt2.Text == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                            txt2.RequestFocus();
                            return;
                        }
                        checkCode2 = "1";
                    }

                    if (rdoW3.Checked)
                    {
                        if (txt3.Text == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                            txt3.RequestFocus();
                            return;
                        }
                        checkCode3 = "1";
                    }

                    if (rdoW4.Checked)
                    {
                        if (txt4.Text == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                            txt4.RequestFocus();
                            return;
                        }
                        checkCode4 = "1";
                    }

                    if (rdoW5.Checked)
                    {
                        if (txt5.Text == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                            txt5.RequestFocus();
                            return;
                        }
                        checkCode5 = "1";
                    }

                    if (rdoW6.Checked)
                    {
                        if (txt6.Text == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุเหตุผล", ToastLength.Long).Show();
                            txt6.RequestFocus();
                            return;
                        }
                        checkCode6 = "1";
                    }

                    if (GlobalVariable.UserEmployeeNo.ToString() == "")
                    {
                        Toast.MakeText(this, "รหัสพนักงานไม่ถูกต้อง กรุณาเข้าระบบใหม่อีกครั้ง", ToastLength.Long).Show();
                        return;
                    }

                    progressDialogLoading = ProgressDialog.Show(this, "", "Uploading Data...", true);
                    progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressDialogLoading.Indeterminate = false;

                    WebClient client = new WebClient();
                    var uri = new Uri(GlobalVariable.ServicePath + "insertSafetyFireExtinguisher.php");

                    var postData = new System.Collections.Specialized.NameValueCollection();
                    postData.Add("code", tankCode);
                    postData.Add("imagePath", imgCheck);
                    postData.Add("userInsert", GlobalVariable.UserEmployeeNo.ToString());
                    postData.Add("userCheck", txtUserCheck.Text.ToString());
                    postData.Add("dateCheck", txtDateCheck.Text.ToString());
                    postData.Add("timeCheck", txtTimeCheck.Text.ToString());
                    postData.Add("lineS", checkCode1);
                    postData.Add("boltS", checkCode2);
                    postData.Add("outsideS", checkCode3);
                    postData.Add("gaugeS", checkCode4);
                    postData.Add("obstacleS", checkCode5);
                    postData.Add("chemicalS", checkCode6);
                    postData.Add("lineR", txt1.Text.Trim());
                    postData.Add("boltR", txt2.Text.Trim());
                    postData.Add("outsideR", txt3.Text.Trim());
                    postData.Add("gaugeR", txt4.Text.Trim());
                    postData.Add("obstacleR", txt5.Text.Trim());
                    postData.Add("chemicalR", txt6.Text.Trim());
                    client.UploadValuesAsync(uri, postData);
                    client.UploadValuesCompleted += Client_UploadValuesCompleted;
                });
                dialog1.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    return;
                });
                dialog1.Create().Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                dialog.SetMessage("คุณต้องการยกเลิกการป้อนข้อมูล !!");
                dialog.SetPositiveButton("ใช่", (senderAlert, args) => 
                {
                    this.Finish();
                });
                dialog.SetNegativeButton("ไม่", (senderAlert, args) => { });
                dialog.Create().Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() => {
                try
                {
                    String result = System.Text.Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();

                    if (result == "success")
                    {
                        AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                        dialog.SetMessage("การบันทึกเสร็จสิ้น");
                        dialog.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            Finish();
                        });
                        dialog.Create().Show();
                    }
                    else
                    {
                        AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                        dialog.SetMessage("การบันทึกไม่สำเร็จ");
                        dialog.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });
                        dialog.Create().Show();
                    }

                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }
            });

        }
        public override void OnBackPressed()
        {
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                dialog.SetTitle("กลับ");
                dialog.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
                dialog.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });

                dialog.SetNegativeButton("ไม่", (senderAlert, args) => { });

                dialog.Create().Show();
            }


        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                dialog.SetTitle("กลับ");
                dialog.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
                dialog.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });

                dialog.SetNegativeButton("ไม่", (senderAlert, args) => { });

                dialog.Create().Show();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();
                SendMobileDeviceErrorLog sendError = new SendMobileDeviceErrorLog(this, pageCode, ex, line);
                sendError.Execute();
            }
            catch (Exception)
            {

            }
        }



        public void OnLocationChanged(Location location)
        {
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }
    }
}
