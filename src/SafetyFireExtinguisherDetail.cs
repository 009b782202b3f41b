using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using CyviMex.DialogFragments;
using CyviMex.Models;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{

    [Activity(Label = "รายละเอียดการตรวจ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SafetyFireExtinguisherDetail : AppCompatActivity, ILocationListener
    {
        private string pageCode = "M307-2";
        List<string> iEmpName = new List<string>();

        private RadioButton rdoR1;
        private RadioButton rdoR2;
        private RadioButton rdoR3;
        private RadioButton rdoR4;
        private RadioButton rdoR5;
        private RadioButton rdoR6;

        private RadioButton rdoW1;
        private RadioButton rdoW2;
        private RadioButton rdoW3;
        private RadioButton rdoW4;
        private RadioButton rdoW5;
        private RadioButton rdoW6;

        private EditText txt1;
        private EditText txt2;
        private EditText txt3;
        private EditText txt4;
        private EditText txt5;
        private EditText txt6;

        private EditText txtCode;
        private EditText txtDateCheck;
        private EditText txtUserCheck;

        private Button btnSave;
        private Button btnCancel;
        private Button btnDelete;
        private string whiteLabel;

        private ProgressDialog progressDialogLoading;

        private Location device_current_location;

        private Geocoder geocoder;
        private string locationProvider;
        private LocationManager myLocationManager2;
        string id;
        string tankCode;
        ImageButton imgView;
        ImageButton imgUp;
        private EditText txtTimeCheck;
        string listJson;

        string imgCheck = "";
        ParamFireExtinguisher infoAct;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.SafetyFireExtinguisherDetail);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back_black_24dp);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                id = Intent.GetStringExtra("id") ?? string.Empty;
                tankCode = Intent.GetStringExtra("tankCode") ?? string.Empty;

                rdoR1 = FindViewById<RadioButton>(Resource.Id.rdoR1);
                rdoW1 = FindViewById<RadioButton>(Resource.Id.rdoW1);
                txt1 = FindViewById<EditText>(Resource.Id.txt1);

                rdoR2 = FindViewById<RadioButton>(Resource.Id.rdoR2);
                rdoW2 = FindViewById<RadioButton>(Resource.Id.rdoW2);
                txt2 = FindViewById<EditText>(Resource.Id.txt2);

                rdoR3 = FindViewById<RadioButton>(Resource.Id.rdoR3);
                rdoW3 = FindViewById<RadioButton>(Resource.Id.rdoW3);
                txt3 = FindViewById<EditText>(Resource.Id.txt3);

                rdoR4 = FindViewById<RadioButton>(Resource.Id.rdoR4);
                rdoW4 = FindViewById<RadioButton>(Resource.Id.rdoW4);
                txt4 = FindViewById<EditText>(Resource.Id.txt4);

                rdoR5 = FindViewById<RadioButton>(Resource.Id.rdoR5);
                rdoW5 = FindViewById<RadioButton>(Resource.Id.rdoW5);
                txt5 = FindViewById<EditText>(Resource.Id.txt5);

                rdoR6 = FindViewById<RadioButton>(Resource.Id.rdoR6);
                rdoW6 = FindViewById<RadioButton>(Resource.Id.rdoW6);
                txt6 = FindViewById<EditText>(Resource.Id.txt6);

                imgView = FindViewById<ImageButton>(Resource.Id.imgView);
                imgView.Click += ImgView_Click;
                imgUp = FindViewById<ImageButton>(Resource.Id.imgUp);
                txtUserCheck = FindViewById<EditText>(Resource.Id.txtUserCheck);
                txtDateCheck = FindViewById<EditText>(Resource.Id.txtDateCheck);
                txtCode = FindViewById<EditText>(Resource.Id.txtCode);
                btnSave = FindViewById<Button>(Resource.Id.btnSave);
                btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
                btnDelete = FindViewById<Button>(Resource.Id.btnDelete);
                txtTimeCheck = FindViewById<EditText>(Resource.Id.txtTimeCheck);

                btnSave.Visibility = ViewStates.Gone;
                btnCancel.Visibility = ViewStates.Gone;
                btnDelete.Click += btnDelete_Click;
                txtTimeCheck.Click += BtnStartTimeCheck_Click;

                imgUp.Visibility = ViewStates.Gone;
                imgView.Visibility = ViewStates.Visible;

                txtCode.Enabled = false;
                txtUserCheck.Enabled = false;
                txtUserCheck.Focusable = false;

                txtDateCheck.Enabled = false;
                txtTimeCheck.Enabled = false;
                btnCancel.Text = "ลบข้อมูล";

                rdoR1.Enabled = false;
                rdoR2.Enabled = false;
                rdoR3.Enabled = false;
                rdoR4.Enabled = false;
                rdoR5.Enabled = false;
                rdoR6.Enabled = false;

                txt1.Enabled = false;
                txt2.Enabled = false;
                txt3.Enabled = false;
                txt4.Enabled = false;
                txt5.Enabled = false;
                txt6.Enabled = false;

                rdoW1.Enabled = false;
                rdoW2.Enabled = false;
                rdoW3.Enabled = false;
                rdoW4.Enabled = false;
                rdoW5.Enabled = false;
                rdoW6.Enabled = false;


                LoadDataInfo();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void dialog_OnSearch_StartTime(object sender,
            TimePickerFragmentNewEventArgs e)
        {
            txtTimeCheck.Text = e.return_time_text;
        }
        private void BtnStartTimeCheck_Click(object sender, EventArgs e)
        {
            var dialog = new DialogFragments.TimePickerFragmentNew();
            var ft = FragmentManager.BeginTransaction();
            dialog.TimeSelected += dialog_OnSearch_StartTime;
            dialog.Cancelable = false;
            dialog.Show(ft, "dialog fragment");
        }
        private void LoadDataInfo()
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getSafetyFireExtingiusherCheckDetail.php");
                var data = new NameValueCollection();
                data.Add("id", id);

                progressDialogLoading = ProgressDialog.Show(this, "", "Data Loading ...", true);
                progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialogLoading.Indeterminate = false;

                client.UploadValuesAsync(uri, data);
                client.UploadValuesCompleted += (sender, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            listJson = System.Text.Encoding.UTF8.GetString(e.Result);
                            infoAct = JsonConvert.DeserializeObject<ParamFireExtinguisher>(listJson);
                            progressDialogLoading.Dismiss();
                            if (infoAct.ID != null)
                            {
                                if (infoAct.lineS == 1)
                                {
                                    rdoW1.Checked = true;
                                    txt1.Text = infoAct.lineR;
                                }
                                else
                                {
                                    rdoR1.Checked = true;
                                }

                                if (infoAct.boltS == 1)
                                {
                                    rdoW2.Checked = true;
                                    txt2.Text = infoAct.boltR;
                                }
                                else
                                {
                                    rdoR2.Checked = true;
                                }

                                if (infoAct.outsideS == 1)
                                {
                                    rdoW3.Checked = true;
                                    txt3.Text = infoAct.outsideR;
                                }
                                else
                                {
                                    rdoR3.Checked = true;
                                }

                                if (infoAct.gaugeS == 1)
                                {
                                    rdoW4.Checked = true;
                                    txt4.Text = infoAct.gaugeR;
                                }
                                else
                                {
                                    rdoR4.Checked = true;
                                }

                                if (infoAct.obstacleS == 1)
                                {
                                    rdoW5.Checked = true;
                                    txt5.Text = infoAct.obstacleR;
                                }
                                else
                                {
                                    rdoR5.Checked = true;
                                }

                                if (infoAct.chemicalS == 1)
                                {
                                    rdoW6.Checked = true;
                                    txt6.Text = infoAct.chemicalR;
                                }
                                else
                                {
                                    rdoR6.Checked = true;
                                }
                                
                                txtDateCheck.Text = infoAct.DateCheck;
                                txtTimeCheck.Text = infoAct.TimeCheck;
                                txtUserCheck.Text = infoAct.UserCheck;
                                txtCode.Text = infoAct.Code;
                                if (infoAct.UserInsert == GlobalVariable.UserEmployeeNo)
                                {
                                    btnDelete.Visibility = ViewStates.Visible;
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้ กรุณาเข้าใหม่อีกครั้ง !!!", ToastLength.Short).Show();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void DismissKeyboard()
        {
            var view = CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

        private void ImgView_Click(object sender, EventArgs e)
        {
            ImagePreview(infoAct.ImagePath);
        }

        ImageView goProDialogImage;
        string imageNameUpload;
        private void ImagePreview(string imageName)
        {
            progressDialogLoading = ProgressDialog.Show(this, "", "Loading Image...", true);
            progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialogLoading.Indeterminate = true;
            progressDialogLoading.SetCancelable(false);

            Bitmap imageBitmap = null;
            View inputView = LayoutInflater.Inflate(Resource.Layout.ImagePreview, null);
            goProDialogImage = inputView.FindViewById<ImageView>(Resource.Id.imagePreView);

            string dowUrlString = GlobalVariable.ServicePathUpload + "Safety/FireExtinguisher/" + imageName;
            WebClient myWebClient = new WebClient();
            myWebClient.DownloadDataCompleted += (s, data) =>
            {
                byte[] bytes = data.Error == null && !data.Cancelled ? data.Result : null;
                if (bytes != null && bytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }
                goProDialogImage.SetImageBitmap(imageBitmap);
                goProDialogImage.Visibility = ViewStates.Visible;


                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetView(inputView);
                progressDialogLoading.Dismiss();
                alert.SetPositiveButton("Close", (sender1, e1) =>
                {
                });
                alert.Show();
            };
            myWebClient.DownloadDataAsync(new Uri(dowUrlString));
        }

        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                alertDialog.SetTitle("ยืนยัน");
                alertDialog.SetMessage("ยืนการลบข้อมูลอีกครั้ง !!");
                alertDialog.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    WebClient client = new WebClient();
                    Uri uri = new Uri(GlobalVariable.ServicePath + "deleteSafetyFireExtinguisher.php");
                    var data = new NameValueCollection();
                    data.Add("id", id);
                    client.UploadValuesAsync(uri, data);
                    client.UploadValuesCompleted += Client_UploadValuesCompleted;
                });
                alertDialog.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });
                var d = alertDialog.Create();
                d.Show();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string resultValue = System.Text.Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();
                    if (resultValue == "success")
                    {
                        AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                        alertDialog.SetMessage("การลบเสร็จสิ้น");
                        alertDialog.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            Finish();
                        });
                        var d = alertDialog.Create();
                        d.Show();
                    }
                    else
                    {
                        AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                        alertDialog.SetMessage("การลบไม่สำเร็จ");
                        alertDialog.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });
                        var d = alertDialog.Create();
                        d.Show();
                    }
                }
                catch (System.Exception ex)
                {
                    SendErrorException(ex);
                }
            });
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        private void SendErrorException(Exception ex)
        {
            try
            {
                int line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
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
