/*
 * Records a fuel fill for one vehicle, identified by the whiteLabel extra passed in the starting
 * Intent. On start the screen asks the service for the vehicle's details and shows them. The user
 * must pick a fill date first, then a bill image; the image is resized and handed to
 * uploadMyImageOilBill, and the date text is kept in ImgOilBill. Saving posts whiteLabel, employee
 * number, mileage, date and ImgOilBill to the service, and Client_UploadValuesCompleted acts on
 * the reply text. The spinner in progressDialogLoading is shared by the save flow and the image
 * preview.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Plugin.Geolocator;
using CyviMex.Models;
using CyviMex.DialogFragments;
using Exception = System.Exception;

namespace CyviMex
{
    /// <summary>
    /// The activity handles orientation and screen-size changes itself, so rotation does not
    /// recreate it and the state in its fields is kept.
    /// </summary>
    [Activity(Label = "บันทึกการเติมน้ำมัน", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CarOilBill : AndroidX.AppCompat.App.AppCompatActivity, ILocationListener
    {
        /// <summary>
        /// Page identifier passed with every exception to SendMobileDeviceErrorLog.
        /// </summary>
        string pageCode = "M106-5";
        #region Initial Element
        TextView txtViewOBWhitelabel, txtViewOBNameDiv, txtViewOBProvince, txtViewOBOwner;
        EditText txtViewOBDateOilFill, txtEditOBCarMile;
        Button btnOBSave, btnOBCancel;
        /// <summary>
        /// Vehicle key from the Intent; it is sent to both getCarDetail.php and insertOilBill.php
        /// and passed to the image upload task.
        /// </summary>
        string whiteLabel = "";
        /// <summary>
        /// Shared by btnCarInsSave_Click and ImagePreview, so only the most recently shown spinner
        /// is dismissed by their callbacks.
        /// </summary>
        ProgressDialog progressDialogLoading;
        Location device_current_location;
        Geocoder geocoder;
        String locationProvider;
        LocationManager myLocationManager2;
        ImageButton ibtOilBill, ibtOilBillStatus;
        ImageView goProDialogImage;
        /// <summary>
        /// Set to the fill-date text when an image is picked; btnCarInsSave_Click refuses to save
        /// while it is empty and sends it as the bill field.
        /// </summary>
        string ImgOilBill = "";
        #endregion
        #region Local Var
        /// <summary>
        /// Request code given to StartActivityForResult and matched in OnActivityResult.
        /// </summary>
        int PICK_IMAGE_MULTIPLE = 1;
        string ImageType;
        Bitmap resized;
        List<string> imagesEncodedList;
        CarDetail _Item_Detail;
        /// <summary>
        /// Target size for picked images: 1536 on the short side and 2048 on the long side, swapped
        /// for landscape images in OnActivityResult.
        /// </summary>
        int ScaledBitmapWidth = 1536;
        int ScaledBitmapHeight = 2048;
        #endregion
        /// <summary>
        /// The listener members stay empty; location is read once in OnCreate through
        /// GetLastKnownLocation and not through updates.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            // Not Used
        }

        public void OnProviderDisabled(string provider)
        {
            // Not Used
        }

        public void OnProviderEnabled(string provider)
        {
            // Not Used
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
            // Not Used
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();
                SetContentView(Resource.Layout.CarOilBill);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.card_view_toolbar_car_oil_bill);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_material);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // An absent extra becomes an empty string, which is then posted to the service
                // as-is.
                whiteLabel = Intent.GetStringExtra("whiteLabel") ?? string.Empty;

                SupportActionBar.Title = "บันทึกการเติมน้ำมัน";

                // start get current location
                if (!CrossGeolocator.Current.IsGeolocationEnabled)
                {
                    // Not Enable Location
                    AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    alert.SetTitle("Warning");
                    alert.SetMessage("โทรศัพท์ของคุณปิดการระบุตำแหน่งไว้\nกรุณาเปิดโปรแกรมใหม่อีกครั้ง");
                    // Close ends the whole app: FinishAffinity closes this task's activities and
                    // Environment.Exit stops the process. Show does not block, so the rest of
                    // OnCreate still runs while the alert is up.
                    alert.SetPositiveButton("Close", (senderAlert, args) =>
                    {
                        Toast.MakeText(this, "Exit!", ToastLength.Short).Show();
                        FinishAffinity();
                        System.Environment.Exit(0);
                    });
                    alert.Show();
                }

                geocoder = new Geocoder(this);
                myLocationManager2 = (LocationManager)GetSystemService(Context.LocationService);
                locationProvider = myLocationManager2.GetBestProvider(new Criteria(), false);
                Criteria criteria = new Criteria
                {
                    Accuracy = Accuracy.Coarse,
                    PowerRequirement = Power.NoRequirement
                };
                // The second lookup uses coarse accuracy and enabled providers only; when none is
                // enabled it falls back to the network provider.
                locationProvider = myLocationManager2.GetBestProvider(criteria, true);
                if (locationProvider == null)
                {
                    locationProvider = LocationManager.NetworkProvider;
                }
                // GetLastKnownLocation can return null when the provider has no cached fix.
                device_current_location = myLocationManager2.GetLastKnownLocation(locationProvider);
                locationProvider = myLocationManager2.GetBestProvider(criteria, true);
                if (locationProvider == null)
                {
                    locationProvider = LocationManager.NetworkProvider;
                }
                device_current_location = myLocationManager2.GetLastKnownLocation(locationProvider);

                txtViewOBWhitelabel = FindViewById<TextView>(Resource.Id.viewOBWhitelabel);
                txtViewOBNameDiv = FindViewById<TextView>(Resource.Id.viewOBNameDiv);
                txtViewOBProvince = FindViewById<TextView>(Resource.Id.viewOBProvince);
                txtViewOBOwner = FindViewById<TextView>(Resource.Id.viewOBOwner);
                txtViewOBDateOilFill = FindViewById<EditText>(Resource.Id.viewOBDateOilFill);
                txtEditOBCarMile = FindViewById<EditText>(Resource.Id.editOBCarMile);

                btnOBSave = FindViewById<Button>(Resource.Id.btnCarInsClose);
                btnOBCancel = FindViewById<Button>(Resource.Id.btnCarInsCancel);
                btnOBSave.Click += btnCarInsSave_Click;
                btnOBCancel.Click += btnCarInsCancel_Click;

                ibtOilBill = FindViewById<ImageButton>(Resource.Id.iBUpOilBillImage);
                ibtOilBillStatus = FindViewById<ImageButton>(Resource.Id.iBUpOilBillImageSuccess);
                // The preview button starts hidden and disabled; save checks its Enabled flag, so
                // a bill must be uploaded before saving.
                ibtOilBillStatus.Visibility = ViewStates.Invisible;
                ibtOilBillStatus.Enabled = false;
                ibtOilBillStatus.Click += ImagePreview_Click;
                ibtOilBill.Click += BtnUploadImg_Click;
                

                txtViewOBDateOilFill.Click += BtnPicDateInf_Click;

                // Runs after the views are bound because its completion handler writes into the
                // vehicle-detail TextViews.
                loadData();
            }
            catch (Exception ex)
            {
                // Logs
                SendErrorException(ex);
            }
        }
        private void BtnPicDateInf_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = new DatePickerFragment();
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            // The chosen date text goes into the date field; ImagePreview_Click parses that text
            // with the pattern d/M/yyyy.
            frag.DateSelected += dialog_OnSearch_Location;
            // Not cancelable, so the picker closes only through its own buttons.
            frag.Cancelable = false;
            frag.Show(transaction, "dialog fragment");
        }
        private void dialog_OnSearch_Location(object sender, DatePickerFragmentEventArgs e)
        {
            txtViewOBDateOilFill.Text = e.return_date_text;
        }
        private void BtnUploadImg_Click(object sender, EventArgs e)
        {
            // A date is required before picking, because OnActivityResult copies the date text
            // into ImgOilBill and passes it to the upload task.
            if(txtViewOBDateOilFill.Text == "" || txtViewOBDateOilFill.Text == null)
            {
                Toast.MakeText(this, "กรุณาเลือกวันที่เติมน้ำมัน ก่อนอัพโหลดบิล !!", ToastLength.Long).Show();
                return;
            }
            Intent intent = new Intent();
            intent.SetType("image/*");
            ImageType = "ob";
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            intent.SetAction(Intent.ActionPick);
            // Allows multiple selection, but OnActivityResult keeps only the first picked image.
            StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PICK_IMAGE_MULTIPLE);
        }
        #region On_Click
        private void btnCarInsSave_Click(object sender, EventArgs e)
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("ยืนยัน");

                alert.SetMessage("ยืนการบันทึกอีกครั้ง !!");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    // These checks run only after the user confirms. They are tested in order
                    // (date, mileage, uploaded bill, employee number), and only the first failing
                    // one is reported.
                    if (txtViewOBDateOilFill.Text == "")
                    {
                        Toast.MakeText(this, "กรุณาวันที่เติมน้ำมัน", ToastLength.Long).Show();
                        txtViewOBDateOilFill.RequestFocus();
                        return;
                    }
                    else if (txtEditOBCarMile.Text == "")
                    {
                        Toast.MakeText(this, "กรุณาระบุเลขไมล์", ToastLength.Long).Show();
                        txtEditOBCarMile.RequestFocus();
                        return;
                    }
                    else if (!ibtOilBillStatus.Enabled || ImgOilBill == "")
                    {
                        Toast.MakeText(this, "กรุณาอัพโหลลดรูปภาพบิลน้ำมัน", ToastLength.Long).Show();
                        return;
                    }
                    else if ((GlobalVariable.UserEmployeeNo).ToString() == "")
                    {
                        // Check Employee Number
                        Toast.MakeText(this, "รหัสพนักงานไม่ถูกต้อง กรุณาเข้าระบบใหม่อีกครั้ง", ToastLength.Long).Show();
                        return;
                    }
                    else
                    {
                        // This spinner is dismissed in Client_UploadValuesCompleted whatever the
                        // reply.
                        progressDialogLoading = ProgressDialog.Show(this, "", "Uploading Data...", true);
                        progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progressDialogLoading.Indeterminate = false;

                        WebClient client = new WebClient();
                        // UploadValuesAsync sends the collection as a form POST and returns at
                        // once; the reply arrives in Client_UploadValuesCompleted.
                        Uri uri = new Uri(GlobalVariable.ServicePath.ToString() + "insertOilBill.php");
                        NameValueCollection valuePair = new NameValueCollection();
                        valuePair.Add("whiteLabel", whiteLabel);
                        valuePair.Add("userInsert", (GlobalVariable.UserEmployeeNo).ToString());
                        valuePair.Add("mile", (txtEditOBCarMile.Text).ToString());
                        valuePair.Add("dateOilFill", (txtViewOBDateOilFill.Text).ToString());
                        valuePair.Add("bill", ImgOilBill);
                        client.UploadValuesAsync(uri, valuePair);

                        client.UploadValuesCompleted += new UploadValuesCompletedEventHandler(Client_UploadValuesCompleted);
                    }
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    // Cancel.......
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                // Logs
                SendErrorException(ex);
            }
        }
        #endregion
        #region Class_Function
        /// <summary>
        /// Posts the vehicle key under the field name WhiteLabel and fills the header views when
        /// the reply arrives.
        /// </summary>
        private void loadData()
        {
            try
            {
                WebClient clientDetail = new WebClient();
                Uri uriDetail = new Uri(GlobalVariable.ServicePath.ToString() + "getCarDetail.php");
                NameValueCollection valuePairDetail = new NameValueCollection();
                valuePairDetail.Add("WhiteLabel", whiteLabel);
                clientDetail.UploadValuesAsync(uriDetail, valuePairDetail);

                clientDetail.UploadValuesCompleted += new UploadValuesCompletedEventHandler(clientDetail_UploadValuesCompleted);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        private void clientDetail_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            try
            {
                // The view updates run on the UI thread. The inner catch covers a failed request
                // (reading e.Result throws), bad JSON and a null result such as a literal null
                // reply, and shows a toast instead.
                RunOnUiThread(() =>
                {
                    try
                    {
                        String resultClient = System.Text.Encoding.UTF8.GetString(e.Result);
                        _Item_Detail = JsonConvert.DeserializeObject<CarDetail>(resultClient);

                        // An empty WhiteLabel in the reply leaves all four views as they were.
                        if (_Item_Detail.WhiteLabel != "")
                        {
                            txtViewOBWhitelabel.Text = _Item_Detail.WhiteLabel;
                            txtViewOBProvince.Text = _Item_Detail.Province;
                            txtViewOBNameDiv.Text = _Item_Detail.NameDiv;
                            txtViewOBOwner.Text = _Item_Detail.Name1;
                        }
                    }
                    catch (Exception)
                    {
                        Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                    }
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the uploaded bill's server path: a folder named after today's date (yyyyMMdd)
        /// plus whiteLabel, underscore and the fill date. For example, fill-date text 5/3/YYYY
        /// gives month "03" and day "05", so the name is today/whiteLabel_YYYY0305.jpg.
        /// </summary>
        private void ImagePreview_Click(object sender, EventArgs e)
        {
            DateTime myDateTime = DateTime.Now;
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
            String currentDate = myDateTime.ToString("yyyyMMdd", provider);
            String DateInp = (txtViewOBDateOilFill.Text).ToString();
            String Whitelabel = (txtViewOBWhitelabel.Text).ToString();
            // ParseExact throws FormatException when the text does not match d/M/yyyy, and this
            // handler has no try/catch.
            DateTime enUS = DateTime.ParseExact(DateInp, "d/M/yyyy", new System.Globalization.CultureInfo("en-US"));
            String yearDate = enUS.Year.ToString();
            String monthDate = enUS.Month.ToString();
            String dayDate = enUS.Day.ToString();
            // Pads single-digit month and day to two digits so the name always has the form
            // yyyyMMdd.
            if (monthDate.Length == 1)
            {
                monthDate = "0" + monthDate;
            }
            if (dayDate.Length == 1)
            {
                dayDate = "0" + dayDate;
            }
            String dateInpCheck = yearDate + monthDate + dayDate;
            imageNameUpload = currentDate + "/" + Whitelabel + "_" + dateInpCheck + ".jpg";


            ImagePreview(imageNameUpload);
        }

        private string imageNameUpload = "";
        /// <summary>
        /// Downloads the image from the OilBill folder under ServicePathUpload without blocking,
        /// then shows it in a dialog built from RDialogPicFullScreen. The spinner cannot be
        /// cancelled by the user; it is dismissed on a failed download, on Close, or when the
        /// dialog is dismissed.
        /// </summary>
        private void ImagePreview(string imageName)
        {
            progressDialogLoading = ProgressDialog.Show(this, "", "Loading Image...", true);
            progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialogLoading.Indeterminate = true;
            progressDialogLoading.SetCancelable(false);

            Bitmap imageBitmap = null;
            View inputView = LayoutInflater.Inflate(Resource.Layout.RDialogPicFullScreen, null);
            goProDialogImage = inputView.FindViewById<ImageView>(Resource.Id.RImgView);
            var uri = GlobalVariable.ServicePathUpload.ToString() + "OilBill/" + imageName;
            WebClient wCli = new WebClient();
            wCli.DownloadDataCompleted += new DownloadDataCompletedEventHandler((s, data) =>
            {
                // Error or Cancelled must be checked before reading Result, because Result throws
                // when either is set.
                if (data.Error != null || data.Cancelled)
                {
                    progressDialogLoading.Dismiss();
                    Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show();
                    return;
                }
                var bytes = data.Result; // get the downloaded data
                // An empty or missing body leaves imageBitmap null, so the dialog opens with an
                // empty ImageView.
                if (bytes != null && bytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }
                goProDialogImage.SetImageBitmap(imageBitmap);
                goProDialogImage.Visibility = ViewStates.Visible;
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetView(inputView);
                alert.SetPositiveButton("Close", (sender1, e1) =>
                {
                    progressDialogLoading.Dismiss();
                });
                alert.Show().DismissEvent += (sender2, e2) => progressDialogLoading.Dismiss();
            });
            wCli.DownloadDataAsync(new Uri(uri));//url is a string containing the Picture URL
        }

        /// <summary>
        /// Downloads synchronously, blocking the calling thread until the data arrives, and returns
        /// null for an empty body.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var wc = new WebClient())
            {
                var imageBytes = wc.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }

        private void btnCarInsCancel_Click(object sender, EventArgs e)
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);

                alert.SetMessage("คุณต้องการยกเลิกการป้อนข้อมูล !!");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    // Resets the tracker name, which OnCreate set to this activity's class name,
                    // before closing.
                    MainMenu.ThedeiceTracker.FunctionUsedName = "Car";
                    Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    // Cancel.......
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                // Logs
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Compares the whole reply text exactly. "success" closes the screen after OK. "imagefail"
        /// hides the preview icon after OK. Any other text shows a dialog whose button only closes
        /// it, so the form stays filled for another try.
        /// </summary>
        private void Client_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    // The spinner shown at submit time is dismissed before the reply is read, so
                    // it closes on every outcome.
                    progressDialogLoading.Dismiss();
                    string resultRequest = System.Text.Encoding.UTF8.GetString(e.Result);
                    if (resultRequest == "success")
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetMessage("การบันทึกเสร็จสิ้น");
                        alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            Finish();
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else if (resultRequest == "imagefail")
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetMessage("พบปัญหาระหว่างการอัพโหลดรูป กรุณาอัพโหลดใหม่อีกครั้ง");
                        alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            ibtOilBillStatus.Visibility = ViewStates.Invisible;
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else 
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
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
                    // Logs
                    Toast.MakeText(this, "การบันทึกไม่สำเร็จ", ToastLength.Long).Show();
                    // A failed request also ends here, because reading e.Result throws when the
                    // upload had an error.
                    SendErrorException(ex);
                }
            });
        }

        /// <summary>
        /// Does not call the base method, so Back leaves the screen only through Finish after the
        /// user confirms.
        /// </summary>
        public override void OnBackPressed()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            alert.SetTitle("กลับ");
            alert.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
            alert.SetPositiveButton("ใช่", (senderAlert, args) =>
            {
                Finish();
            });

            alert.SetNegativeButton("ไม่", (senderAlert, args) =>
            {
                // Cancel.......
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow asks for the same confirmation as Back; returning true marks
            // the item as handled.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("กลับ");
                alert.SetMessage("คุณต้องการออกจากหน้านี้ ใช่หรือไม่");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    Finish();
                });

                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                    // Cancel.......
                });
                Dialog dialog = alert.Create();
                dialog.Show();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // Anything other than an OK result with data for this request code, including a
                // cancelled picker, shows the toast below.
                if (requestCode == PICK_IMAGE_MULTIPLE && resultCode == Result.Ok && null != data)
                {
                    string[] filePath = { MediaStore.Images.Media.InterfaceConsts.Data };

                    imagesEncodedList = new List<string>();
                    DateTime myDateTime = DateTime.Now;
                    System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                    // Despite its name this holds the fill-date text from the form, not today's
                    // date; it becomes ImgOilBill and is passed to the upload task.
                    String currentDate = txtViewOBDateOilFill.Text.ToString();
                    ImgOilBill = currentDate;

                    // Pickers return several images in ClipData and a single image in Data; both
                    // paths are handled.
                    if (data.ClipData != null)
                    {
                        ClipData mClipData = data.ClipData;
                        Toast.MakeText(this, "เริ่มอัพโหลด", ToastLength.Short).Show();
                        if (mClipData.ItemCount == 0)
                        {
                            // Dont Select Image

                        }
                        else 
                        {
                            for (int i = 0; i < mClipData.ItemCount; i++)
                            {
                                // Only index 0 is decoded and uploaded. Reaching index 1 sets i to
                                // ItemCount, which ends the loop, so the one-image warning appears
                                // once however many were picked.
                                if (i == 0)
                                {
                                    Android.Net.Uri imageUri = mClipData.GetItemAt(i).Uri;
                                    Bitmap realImage = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(imageUri));
                                    // Orientation picks the target size: a 4000x3000 landscape
                                    // image becomes 2048x1536, while a portrait or square image
                                    // becomes 1536x2048.
                                    if (realImage.Width > realImage.Height)
                                    {
                                        resized = Bitmap.CreateScaledBitmap(realImage, ScaledBitmapHeight, ScaledBitmapWidth, true);
                                    }
                                    else
                                    {
                                        resized = Bitmap.CreateScaledBitmap(realImage, ScaledBitmapWidth, ScaledBitmapHeight, true);
                                    }
                                    // The task gets the date text, whiteLabel, this activity, a
                                    // 1-based image index and the status button, so it can update
                                    // the preview icon.
                                    uploadMyImageOilBill uI = new uploadMyImageOilBill(resized, currentDate, whiteLabel, this, i + 1, ibtOilBillStatus);
                                    uI.Execute(realImage, currentDate, whiteLabel, this, i + 1, ibtOilBillStatus);
                                }
                                else
                                {
                                    i = mClipData.ItemCount;
                                    AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                    alert.SetTitle("แจ้งเตือน");
                                    alert.SetMessage("สามารถอัพโหลดรูปได้หัวข้อละ 1 รูป !! \n\r** ระบบจะบันทึกรูปล่าสุดเท่านั้น **");
                                    alert.SetPositiveButton("รับทราบ", (senderAlert, args) =>
                                    {
                                        // Nothing ......
                                    });
                                    Dialog dialog = alert.Create();
                                    dialog.Show();
                                }
                            }
                        }
                    }
                    else if (data.Data != null)
                    {
                        Android.Net.Uri imageUri = data.Data;
                        // The single-image path decodes through MediaStore instead of the content
                        // stream used above, then applies the same resize rule.
                        Bitmap realImage = MediaStore.Images.Media.GetBitmap(ContentResolver, imageUri);
                        if (realImage.Width > realImage.Height)
                        {
                            resized = Bitmap.CreateScaledBitmap(realImage, ScaledBitmapHeight, ScaledBitmapWidth, true);
                        }
                        else
                        {
                            resized = Bitmap.CreateScaledBitmap(realImage, ScaledBitmapWidth, ScaledBitmapHeight, true);
                        }
                        uploadMyImageOilBill uI = new uploadMyImageOilBill(resized, currentDate, whiteLabel, this, 1, ibtOilBillStatus);
                        uI.Execute(resized, currentDate, whiteLabel, this, 1, ibtOilBillStatus);
                    }
                }
                else
                {
                    Toast.MakeText(this, "You haven't picked Image", ToastLength.Short).Show();
                }
            }
            catch (Exception e)
            {
                Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show();
            }
            // The base implementation runs after our handling in every case, including after a
            // caught exception.
            base.OnActivityResult(requestCode, resultCode, data);
        }
        /// <summary>
        /// Sends the exception with the line number of its innermost frame (zero when no line
        /// information is available). Any failure while logging is swallowed, so callers' catch
        /// blocks never throw from here.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(ex, true);
                int lineNumberException = stackTrace.GetFrame(0).GetFileLineNumber();
                SendMobileDeviceErrorLog sendMobileDeviceErrorLog = new SendMobileDeviceErrorLog(this, pageCode, ex, lineNumberException);
                sendMobileDeviceErrorLog.Execute();
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
