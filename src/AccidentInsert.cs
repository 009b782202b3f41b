using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using AndroidX.CardView.Widget;
using System.Diagnostics;
using CyviMex.DialogFragments;
using CyviMex.Helpers;
using Xamarin.Essentials;
using Newtonsoft.Json;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    [Activity(Label = "อุบัติเหตุ", ScreenOrientation = ScreenOrientation.Portrait
        , Name = "CyviMex.AccidentInsert",
         ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation,
        WindowSoftInputMode = Android.Views.SoftInput.StateHidden)]
    public class AccidentInsert : AndroidX.AppCompat.App.AppCompatActivity
    {
        string pageCode = "M306-2";
        public static int imageCount = 0;
        private List<int> iEmpID = new List<int>();
        public static List<string> iProvinceName = new List<string>();
        public static List<string> iClusterID = new List<string>();
        public static List<string> iEmpNo = new List<string>();
        public static List<string> iSection = new List<string>();
        public static List<string> iDivision = new List<string>();
        private List<string> iEmpName = new List<string>();
        private List<string> iTel = new List<string>();
        private List<string> iWhiteLabel = new List<string>();
        private EditText txtViewProvince, txtViewCar, txtViewAccidentDate, txtViewAccidentTime, txtViewEmpNo, txtViewEmpTel, txtViewSection, txtViewDivision, txtViewRemark;
        private TextView txtMap;
        private EditText txtViewLat, txtViewLong;
        private int lineMail;
        private Button btnSubmitInf, btnCancelInf, btnClosex;
        private ImageButton btnSearch;
        private CardView btnClose;
        private ImageButton btnImage;
        private ImageButton btnAlert;
        private LinearLayout lineDetail, lineSubmit, lineImage, statusImg1, statusImg2, statusImg3, statusImg4, statusImg5, statusImg6, statusImg7, statusImg8, statusImg9, statusImg10, statusImgShow;
        private ProgressDialog progressDialogLoading;
        private string listJson, provinceListJson, empListJson;
        private Bitmap resized;
        private List<string> imagesEncodedList;
        private int PICK_IMAGE_MULTIPLE = 1;
        LinearLayout[] statusImg = new LinearLayout[10];
        string[] filetime = new string[10];
        int designer_height;
        int designer_width;
        int ScaledBitmapWidth = 1024;
        int ScaledBitmapHeight = 1024;
        int lvEmployeeClick = 0;
        string insertID;
        CyviMex.Helpers.newMyloading progressCar = new CyviMex.Helpers.newMyloading();
        CyviMex.Helpers.newMyloading progressEmp = new CyviMex.Helpers.newMyloading();
        CyviMex.Helpers.newMyloading progress = new CyviMex.Helpers.newMyloading();
        ImageView goProDialogImage;
        string imageNameUpload;
        List<TableItem> lstCar = new List<TableItem>();
        List<TableItem> lstEmployee = new List<TableItem>();
        // Get ImageCount

        public int imageCountFn()
        {
            return imageCount;
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = this.LocalClassName.ToString();
                // Create your application here
                SetContentView(Resource.Layout.AccidentInsert);

                // Create your application here
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_center_title);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.back_button);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Create your application here
                txtViewProvince = FindViewById<EditText>(Resource.Id.txtViewProvince);
                txtViewCar = FindViewById<EditText>(Resource.Id.txtViewCar);
                txtViewAccidentDate = FindViewById<EditText>(Resource.Id.txtViewAccidentDate);
                txtViewAccidentTime = FindViewById<EditText>(Resource.Id.txtViewAccidentTime);
                txtViewEmpNo = FindViewById<EditText>(Resource.Id.txtViewEmpNo);
                txtViewEmpTel = FindViewById<EditText>(Resource.Id.txtViewEmpTel);
                txtViewSection = FindViewById<EditText>(Resource.Id.txtViewSection);
                txtViewDivision = FindViewById<EditText>(Resource.Id.txtViewDivision);
                txtViewRemark = FindViewById<EditText>(Resource.Id.txtViewRemark);
                btnImage = FindViewById<ImageButton>(Resource.Id.btnImage);
                txtMap = FindViewById<TextView>(Resource.Id.txtMap);
                txtViewLat = FindViewById<EditText>(Resource.Id.txtViewLat);
                txtViewLong = FindViewById<EditText>(Resource.Id.txtViewLong);


                lineImage = FindViewById<LinearLayout>(Resource.Id.lineUploadRepairImg);
                lineDetail = FindViewById<LinearLayout>(Resource.Id.lineDetail);
                lineSubmit = FindViewById<LinearLayout>(Resource.Id.lineSubmit);
                statusImgShow = FindViewById<LinearLayout>(Resource.Id.statusImgShow);

                statusImg[0] = FindViewById<LinearLayout>(Resource.Id.statusImg1);
                statusImg[1] = FindViewById<LinearLayout>(Resource.Id.statusImg2);
                statusImg[2] = FindViewById<LinearLayout>(Resource.Id.statusImg3);
                statusImg[3] = FindViewById<LinearLayout>(Resource.Id.statusImg4);
                statusImg[4] = FindViewById<LinearLayout>(Resource.Id.statusImg5);
                statusImg[5] = FindViewById<LinearLayout>(Resource.Id.statusImg6);
                statusImg[6] = FindViewById<LinearLayout>(Resource.Id.statusImg7);
                statusImg[7] = FindViewById<LinearLayout>(Resource.Id.statusImg8);
                statusImg[8] = FindViewById<LinearLayout>(Resource.Id.statusImg9);
                statusImg[9] = FindViewById<LinearLayout>(Resource.Id.statusImg10);

                lineSubmit = FindViewById<LinearLayout>(Resource.Id.lineSubmit);
                btnSubmitInf = FindViewById<Button>(Resource.Id.btnSubmitInf);
                btnClose = FindViewById<CardView>(Resource.Id.btnClose);
                btnCancelInf = FindViewById<Button>(Resource.Id.btnCancelInf);

                btnSearch = FindViewById<ImageButton>(Resource.Id.btnSearch);

                txtViewLat.Text = GlobalVariable.firstLatitude.ToString();
                txtViewLong.Text = GlobalVariable.firstLongitude.ToString();

                // on Click
                txtViewCar.Click += DialogCarSearch;
                btnSearch.Click += DialogEmployeeSearch;

                txtViewEmpNo.TextChanged += (c, e) =>
                {
                    lvEmployeeClick = 0;
                    if (txtViewEmpNo.Text.Length >= 4)
                    {
                        btnSearch.Enabled = true;
                    }
                    else
                    {
                        btnSearch.Enabled = false;
                    }
                };

                txtViewEmpNo.KeyPress += (c, e) =>
                {
                    lvEmployeeClick = 0;
                };

                txtMap.Click += openMap;
                txtViewAccidentDate.Click += BtnStartDateFlag_Click;
                txtViewAccidentTime.Click += BtnStartTimeFlag_Click;
                btnImage.Click += BtnUploadImg_Click;
                btnClose.Click += BtnAlert_Click;
                btnSubmitInf.Click += BtnSubmitInf_Click;
                btnCancelInf.Click += BtnCancelInf_Click;
                

                // Set event for click image preview
                for (int j = 0; j < 10; j++)
                {
                    statusImg[j].Click += delegate (object sender, EventArgs e)
                    {
                        int id = ((LinearLayout)sender).Id;
                        String resourceName = Android.App.Application.Context.Resources.GetResourceName(id);
                        var splitText = resourceName.Split('/')[1];
                        string x = splitText.Substring(9, 1);
                        ImagePreview(int.Parse(x) - 1);
                    };
                }

                DismissKeyboard();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void BtnSubmitInf_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtViewCar.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุทะเบียนรถ", ToastLength.Short);
                    toast.Show();
                    txtViewCar.Focusable = true;
                    return;
                }

                if (txtViewEmpNo.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุชื่อผู้ได้รับอุบัติเหตุ", ToastLength.Short);
                    toast.Show();
                    txtViewEmpNo.Focusable = true;
                    return;
                }

                if (txtViewAccidentDate.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุวันที่เกิดเหตุ", ToastLength.Short);
                    toast.Show();
                    txtViewAccidentDate.Focusable = true;
                    return;
                }

                if (txtViewAccidentTime.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุเวลาที่เกิดเหตุ", ToastLength.Short);
                    toast.Show();
                    txtViewAccidentTime.Focusable = true;
                    return;
                }

                if (txtViewEmpTel.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุเบอร์โทรติดต่อ", ToastLength.Short);
                    toast.Show();
                    txtViewEmpTel.Focusable = true;
                    return;
                }

                if (txtViewRemark.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุรายละเอียดเบื้องต้น", ToastLength.Short);
                    toast.Show();
                    txtViewRemark.Focusable = true;
                    return;
                }

                if (txtViewLat.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุละติจูด", ToastLength.Short);
                    toast.Show();
                    txtViewLat.Focusable = true;
                    return;
                }

                if (txtViewLong.Text.ToString().Trim() == "")
                {
                    Toast toast = Toast.MakeText(this, "กรุณาระบุลองจิจูด", ToastLength.Short);
                    toast.Show();
                    txtViewLong.Focusable = true;
                    return;
                }

                if (lvEmployeeClick == 0)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage("ชื่อผู้ได้รับอุบัติเหตุไม่ถูกต้อง\nกรุณาตรวจสอบ!");
                    alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                    { });
                    Dialog dialog = alert.Create();
                    dialog.Show();
                    txtViewEmpNo.Focusable = true;
                    return;
                }

                // Post required data to server
                this.progressDialogLoading = ProgressDialog.Show(this, "", "Uploading Data...", true);
                this.progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                this.progressDialogLoading.Indeterminate = false;

                // insert...
                var client_infeas = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "insertAccident.php");
                var postData = new NameValueCollection();
                postData.Add("userInsert", GlobalVariable.UserEmployeeNo);
                postData.Add("province", txtViewProvince.Text.ToString());
                postData.Add("car", txtViewCar.Text.ToString());
                postData.Add("tel", txtViewEmpTel.Text.ToString());
                postData.Add("accidentDate", txtViewAccidentDate.Text.ToString());
                postData.Add("accidentTime", txtViewAccidentTime.Text.ToString());
                postData.Add("latitude", txtViewLat.Text.ToString());
                postData.Add("longitude", txtViewLong.Text.ToString());

                postData.Add("accidentEmpNo", txtViewEmpNo.Text.ToString());
                postData.Add("clusterID", "0");
                postData.Add("division", txtViewDivision.Text.ToString());
                postData.Add("section", txtViewSection.Text.ToString());
                postData.Add("remark", txtViewRemark.Text.ToString());
                client_infeas.UploadValuesAsync(uri, postData);
                client_infeas.UploadValuesCompleted += new UploadValuesCompletedEventHandler(Client_infeas_UploadValuesCompleted);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Client_infeas_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string readData = System.Text.Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();
                    if (readData != "unsuccess")
                    {
                        insertID = readData;
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetMessage("การบันทึกเสร็จสิ้น");
                        alert.SetCancelable(false);
                        alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            lineDetail.Visibility = ViewStates.Gone;
                            lineSubmit.Visibility = ViewStates.Gone;
                            lineImage.Visibility = ViewStates.Visible;
                            imageCount = 0;

                            DismissKeyboard();
                            lineMail = 1;
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetMessage("การบันทึกไม่สำเร็จ");
                        alert.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }
            });
        }

        private void BtnCancelInf_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("คุณต้องการยกเลิกการป้อนข้อมูล");

                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Email fn...
        private void BtnAlert_Click(object sender, EventArgs e)
        {
            try
            {
                if (imageCount == 0)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage("กรุณาอัพโหลดรูปภาพที่เกิดเหตุ !!");
                    alert.SetNegativeButton("ตกลง", (senderAlert, args) =>
                    {
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
                else
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage("ยืนยันการแจ้งเตือนผ่านไลน์และอีเมล์");

                    alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        this.progressDialogLoading = ProgressDialog.Show(this, "", "อยู่ระหว่างการส่งไลน์และอีเมล์ กรุณารอสักครู่...", true);
                        this.progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                        this.progressDialogLoading.Indeterminate = false;

                        var client_infeas = new WebClient();
                        var uri = new Uri(GlobalVariable.ServicePath + "alertAccident.php");
                        var postData = new NameValueCollection();
                        postData.Add("id", insertID);
                        client_infeas.UploadValuesAsync(uri, postData);
                        client_infeas.UploadValuesCompleted += new UploadValuesCompletedEventHandler(Client_Alert_UploadValuesCompleted);
                    });

                    alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Client_Alert_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string readData = System.Text.Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();
                    if (readData != "unsuccess")
                    {
                        insertID = readData;
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetMessage("ส่งไลน์และอีเมล์สำเร็จ");
                        alert.SetCancelable(false);
                        alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetMessage("ส่งไลน์และอีเมล์ไม่สำเร็จ !!");
                        alert.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }

            });
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("คุณต้องการสิ้นสุดงานนี้ใช่หรือไม่");

                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Preview fn...
        private void ImagePreview(int i)
        {
            try
            {
                DateTime today = DateTime.Now;
                var culture = new CultureInfo("en-US");

                string onlydate = today.ToString("yyyy-MM-dd", culture);

                imageNameUpload = onlydate + "/" + insertID + i + "-" + filetime[i];
                progressDialogLoading = ProgressDialog.Show(this, "", "Loading Image...", true);
                progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialogLoading.Indeterminate = true;
                progressDialogLoading.SetCancelable(false);

                Bitmap imageBitmap = null;
                View inputView = LayoutInflater.Inflate(Resource.Layout.GoProImageLayout, null);
                goProDialogImage = inputView.FindViewById<ImageView>(Resource.Id.GoProDialogImage);

                var image = GlobalVariable.ServicePathUpload + "Accident/" + imageNameUpload + ".jpg";

                // Download image from url
                WebClient client = new WebClient();

                client.DownloadDataCompleted += (s, data) => {
                    byte[] bytes = data.Error == null && !data.Cancelled ? data.Result : null;
                    if (bytes != null && bytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    }


                    goProDialogImage.SetImageBitmap(imageBitmap);
                    goProDialogImage.Visibility = ViewStates.Visible;




                    // Alert
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetView(inputView);
                    alert.SetPositiveButton("Close", (sender1, e1) =>
                    {
                        progressDialogLoading.Dismiss();
                    });
                    alert.Show().DismissEvent += (sender2, e2) => progressDialogLoading.Dismiss();
                };

                client.DownloadDataAsync(new Uri(image));
            }
            catch (Exception ex)
            {
                progressDialogLoading.Dismiss();
                SendErrorException(ex);
            }
        }

        private void DismissKeyboard()
        {
            View view = CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

        // Date selection 
        private void BtnStartDateFlag_Click(object sender, EventArgs e)
        {
            DismissKeyboard();
            // Call dialog
            DialogFragments.DatePickerFragment dialog = new DialogFragments.DatePickerFragment();
            FragmentTransaction fragment = FragmentManager.BeginTransaction();
            // Close activity & return value
            dialog.DateSelected += new EventHandler<DatePickerFragmentEventArgs>(dialog_OnSearch_Date);
            dialog.Cancelable = false;
            dialog.Show(fragment, "dialog fragment");
        }

        void dialog_OnSearch_Date(object sender, CyviMex.DialogFragments.DatePickerFragmentEventArgs e)
        {
            txtViewAccidentDate.Text = e.return_date_text;


        }

        // Time selection 
        private void BtnStartTimeFlag_Click(object sender, EventArgs e)
        {
            // Call dialog
            DialogFragments.TimePickerFragmentNew dialog = new DialogFragments.TimePickerFragmentNew();
            FragmentTransaction fragment = FragmentManager.BeginTransaction();
            // Close activity & return value
            dialog.TimeSelected += new EventHandler<TimePickerFragmentNewEventArgs>(dialog_OnSearch_Time);
            dialog.Cancelable = false;
            dialog.Show(fragment, "dialog fragment");
        }

        void dialog_OnSearch_Time(object sender, CyviMex.DialogFragments.TimePickerFragmentNewEventArgs e)
        {
            txtViewAccidentTime.Text = e.return_time_text;

        }

        // Open Map
        private void openMap(object sender, EventArgs e)
        {
            try
            {
                Intent openMap = new Intent(this, typeof(GetLocationFromMap));
                StartActivityForResult(openMap, 101);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Parameter Car Data...
        private void LoadCarList()
        {
            try
            {
                progressCar.showProgress(this, "Loading Data ...",  false);
                // Get data
                var client_Load = new WebClient();
                var uri_Load = new Uri(GlobalVariable.ServicePath + "getParamCar.php");
                var postData_Load = new NameValueCollection();
                postData_Load.Add("region", GlobalVariable.UserRegion.ToString());
                client_Load.UploadValuesAsync(uri_Load, postData_Load);
                client_Load.UploadValuesCompleted += (o, e) =>
                {

                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Finish loading
                            string readData = System.Text.Encoding.UTF8.GetString(e.Result);

                            lstCar = JsonConvert.DeserializeObject<List<TableItem>>(readData);

                            if (lstCar.Count > 0)
                            {
                                DialogGeneralListView dialog = new DialogGeneralListView(lstCar, "CarList", "ค้นหารถยนต์");
                                FragmentTransaction fragment = FragmentManager.BeginTransaction();
                                dialog.itemSelect += new EventHandler<DialogGeneralListViewEventArgs>(DialogCarSetValue);
                                dialog.Cancelable = false;
                                dialog.Show(fragment, "dialog fragment");
                            }
                            else
                            {
                                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูลรถยนต์");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                });
                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }
                        }
                        catch (Exception)
                        {
                            AlertDialog.Builder alert = new AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }

                        progressCar.hideProgress();
                    });

                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void DialogCarSearch(object sender, EventArgs e)
        {
            if (lstCar.Count > 0)
            {
                DialogGeneralListView dialog = new DialogGeneralListView(lstCar, "CarList", "ค้นหารถยนต์");
                FragmentTransaction fragment = FragmentManager.BeginTransaction();
                dialog.itemSelect += new EventHandler<DialogGeneralListViewEventArgs>(DialogCarSetValue);
                dialog.Cancelable = false;
                dialog.Show(fragment, "dialog fragment");
            }
            else
            {
                LoadCarList();
            }
        }

        private void DialogCarSetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            txtViewCar.Text = e.returnText1;
        }

        private void DialogEmployeeSearch(object sender, EventArgs e)
        {
            if (txtViewEmpNo.Text.Length >= 4)
            {
                LoadEmployeeNo();
            }
            else
            {
                Toast toast = Toast.MakeText(this, "กรุณาระบุชื่อหรือรหัสพนักงานอย่างน้อย 4 ตัวอักษร", ToastLength.Short);
                toast.Show();
            }
        }

        private void LoadEmployeeNo()
        {
            try
            {
                progressEmp.showProgress(this, "Loading Data ...", false);
                // Get data
                var client_Load = new WebClient();
                var uri_Load = new Uri(GlobalVariable.ServicePath + "getParamEmployeeOUSearch.php");
                var postData_Load = new NameValueCollection();
                postData_Load.Add("region", GlobalVariable.UserRegion.ToString());
                string[] searchData = txtViewEmpNo.Text.ToString().Trim().Split(" ");
                postData_Load.Add("q",searchData[0]);
                client_Load.UploadValuesAsync(uri_Load, postData_Load);
                client_Load.UploadValuesCompleted += (o, e) =>
                {

                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // Finish loading
                            string readData = System.Text.Encoding.UTF8.GetString(e.Result);

                            lstEmployee = JsonConvert.DeserializeObject<List<TableItem>>(readData);

                            if (lstEmployee.Count > 0)
                            {
                                DialogEmployeeListView dialog = new DialogEmployeeListView(lstEmployee);
                                FragmentTransaction fragment = FragmentManager.BeginTransaction();
                                dialog.itemSelect += new EventHandler<DialogEmployeeListViewEventArgs>(DialogEmployeeSetValue);
                                dialog.Cancelable = false;
                                dialog.Show(fragment, "dialog fragment");
                            }
                            else
                            {
                                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูลพนักงาน");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                });
                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }
                        }
                        catch (Exception)
                        {
                            AlertDialog.Builder alert = new AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }

                        progressEmp.hideProgress();
                    });

                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void DialogEmployeeSetValue(object sender, DialogEmployeeListViewEventArgs e)
        {
            txtViewEmpNo.Text = e.returnText1 + " " + e.returnText2;
            txtViewEmpNo.SetSelection(txtViewEmpNo.Text.Length);
            txtViewProvince.Text = e.returnText3;
            txtViewDivision.Text = e.returnText4;
            txtViewSection.Text = e.returnText5;
            lvEmployeeClick = 1;
        }

        public string latSet
        {
            get
            {
                return txtViewLat.Text.ToString();
            }
            set
            {
                txtViewLat.Text = value;
            }
        }

        private void BtnUploadImg_Click(object sender, System.EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 101 && resultCode == Result.Ok)
                {
                    txtViewLat.Text = data.GetStringExtra("lat");
                    txtViewLong.Text = data.GetStringExtra("long");
                }
                else if (requestCode == 101 && resultCode == Result.Canceled)
                {
                    Toast.MakeText(this, "ไม่ระบุตำแหน่ง", ToastLength.Short).Show();
                }
                else
                {
                    if (requestCode == PICK_IMAGE_MULTIPLE && resultCode == Result.Ok && null != data)
                    {
                        String[] filePathColumn = { MediaStore.Images.Media.InterfaceConsts.Data };
                        imagesEncodedList = new List<string>();
                        DateTime today1 = DateTime.Now;
                        var culture = new CultureInfo("en-US");

                        if (data.ClipData != null)
                        {
                            ClipData imageClip = data.ClipData;

                            Toast.MakeText(this, "เริ่มอัพโหลด", ToastLength.Short).Show();
                            statusImgShow.Visibility = ViewStates.Visible;
                            int allImage = imageClip.ItemCount + imageCount;
                            if (imageClip.ItemCount != 0 && imageClip.ItemCount <= 10 && allImage <= 10)
                            {



                                int totalImageAccident = imageClip.ItemCount + imageCount;
                                int tmp = 0;
                                for (int i = imageCount; i < totalImageAccident; i++)
                                {
                                    ClipData.Item imageItem1 = imageClip.GetItemAt(tmp);
                                    tmp += 1;
                                    Android.Net.Uri imageUri = imageItem1.Uri;

                                    BitmapFactory.Options options = new BitmapFactory.Options();
                                    options.InSampleSize = 2;

                                    Rect rect = new Rect();

                                    string filetime1 = today1.ToString("yyyyMMdd-HHmmss", culture);

                                    Bitmap bitmap1 = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(imageUri), null, options);

                                    resizeRatio(bitmap1.Width, bitmap1.Height);

                                    resized = Bitmap.CreateScaledBitmap(bitmap1, designer_width, designer_height, false);


                                    filetime[i] = filetime1;
                                    UploadImageAccident up1 = new UploadImageAccident(resized, filetime1, insertID, this, i + 1, statusImg[i]);
                                    up1.Execute(bitmap1, filetime1, insertID, this, i + 1, statusImg[i]);
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "อัพโหลดรูปได้ไม่เกิน 10 รูป กรุณาเลือกใหม่อีกครั้ง", ToastLength.Short).Show();
                            }

                        }
                        else if (data.Data != null)
                        {

                            if (imageCount < 10)
                            {

                                Android.Net.Uri imageUri = data.Data;

                                Bitmap imageBitmap = MediaStore.Images.Media.GetBitmap(this.ContentResolver, imageUri);

                                resizeRatio(imageBitmap.Width, imageBitmap.Height);

                                resized = Bitmap.CreateScaledBitmap(imageBitmap, designer_width, designer_height, false);

                                // current time now using to upload pic
                                string filetime1 = today1.ToString("yyyyMMdd-HHmmss", culture);

                                filetime[imageCount] = filetime1;

                                UploadImageAccident up = new UploadImageAccident(resized, filetime1, insertID, this, imageCount + 1, statusImg[imageCount]);

                                up.Execute(imageBitmap, filetime1, insertID, this, imageCount + 1, statusImg[imageCount]);
                            }
                            else
                            {
                                Toast.MakeText(this, "อัพโหลดรูปได้ไม่เกิน 10 รูป กรุณาเลือกใหม่อีกครั้ง", ToastLength.Short).Show();
                            }
                        }
                    }
                    else
                    {
                        Toast.MakeText(this, "You haven't picked Image", ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Failed to allocate memory. Image oversize.", ToastLength.Long).Show();
                SendErrorException(ex);
            }


            base.OnActivityResult(requestCode, resultCode, data);
        }

        // resize ratio of image by max height and max width 
        private void resizeRatio(int original_width, int original_height)
        {
            int maxWidth = 1500;
            int maxHeight = 1500;
            designer_height = original_height;
            designer_width = original_width;

            if (designer_height > designer_width)
            {
                if (designer_height > maxHeight)
                {
                    int decreasePercent = ((designer_height - maxHeight) * 100) / designer_height;
                    designer_height = maxHeight;
                    designer_width = designer_width - ((designer_width * decreasePercent) / 100);
                }
            }
            else
            {
                if (designer_width > maxWidth)
                {
                    int decreasePercent = ((designer_width - maxWidth) * 100) / designer_width;
                    designer_width = maxWidth;
                    designer_height = designer_height - ((designer_height * decreasePercent) / 100);
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("คำเตือน");
                    alert.SetMessage("คุณต้องการออกจากหน้านี้");

                    alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        this.Finish();
                    });

                    alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();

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

        public override void OnBackPressed()
        {
            try
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");

                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            { }
        }
    }

}
