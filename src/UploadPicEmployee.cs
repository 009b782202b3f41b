/*
 * Lets an employee replace their profile photo. On start it shows the current image from
 * GlobalVariable.EmployeeImage and requests storage and camera permissions. The upload button
 * opens a bottom dialog offering camera, album or cancel. Either source goes through Plugin.Media,
 * is copied into the MediaStore and shown in a crop dialog; cropping scales the result to 200 by
 * 200, previews it and arms the save button. Save posts the image as Base64 with the employee
 * number, and a "200" reply stores the bytes in GlobalVariable.EmployeeImage and closes the
 * activity.
 */
using System;
using System.IO;
using System.Net;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Provider;
using Com.Theartofdev.Edmodo.Cropper;
using System.Collections.Specialized;
using System.Text;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Android.Content;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Diagnostics;

namespace CyviMex
{
    /// <summary>
    /// Portrait only. Because the activity handles ScreenSize and Orientation changes itself, it is
    /// not recreated on rotation, so open dialogs and captured handlers survive.
    /// </summary>
    [Activity(Label = "Profile",
              ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize |
                                     Android.Content.PM.ConfigChanges.Orientation,
              ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class UploadPicEmployee : AndroidX.AppCompat.App.AppCompatActivity
    {  
        /// <summary>
        /// Shows the current photo and, after a crop, the cropped bitmap.
        /// </summary>
        ImageView imgUpload;
        /// <summary>
        /// Chooser dialog from the upload button. It is replaced on each tap and cancelled by the
        /// camera, album and cancel handlers.
        /// </summary>
        Dialog dialog;
        private const int PICK_IMAGE = 1;
        Android.Net.Uri picUri;

        /// <summary>
        /// Save and close controls made visible after a crop; these are separate from the upload
        /// and cancel buttons wired in OnCreate.
        /// </summary>
        Button btnSaveUpload, btnCancelUpload;
        /// <summary>
        /// Kept so the previous crop's save handler can be detached before a new one is attached.
        /// </summary>
        EventHandler saveUploadHandler;
        /// <summary>
        /// Sent as the tag of error log entries.
        /// </summary>
        string pageCode = "M301";

        /// <summary>
        /// Requested together at startup with request code 0.
        /// </summary>
        readonly string[] permissionGroup =
    {
        Android.Manifest.Permission.ReadExternalStorage,
        Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.Camera,
    };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            // Xamarin.Essentials must be given the activity before its platform features are used.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.activity_uploadpicemployee);

            imgUpload = FindViewById<ImageView>(Resource.Id.imageuploadsummary);
            byte[] byteEmp = GlobalVariable.EmployeeImage;
            // Requires GlobalVariable.EmployeeImage to be set; a null array throws at its Length.
            Bitmap bmpEmp = BitmapFactory.DecodeByteArray(byteEmp, 0, byteEmp.Length);
            imgUpload.SetImageBitmap(bmpEmp);
            Button btnupload = FindViewById<Button>(Resource.Id.buttonupload);
            Button btncancelupload = FindViewById<Button>(Resource.Id.buttonuploadcancel);

            btnupload.SetTextColor(Android.Graphics.Color.ParseColor("#008B7D"));

            // There are two button pairs. btnupload opens the chooser and btncancelupload closes
            // the page, while btnSaveUpload and btnCancelUpload are wired only after a crop.
            btnSaveUpload = FindViewById<Button>(Resource.Id.buttonuploadsave);
            btnupload.Click += btnupload_Click;
            btnCancelUpload = FindViewById<Button>(Resource.Id.buttonuploadclose);
            btncancelupload.Click += btnCloseupload_Click;

            RequestPermissions(permissionGroup, 0);
        }

        void btnCloseupload_Click(object sender, EventArgs e)
        {
            this.Finish();
        }

        /// <summary>
        /// Builds a new chooser dialog on each tap, anchored to the bottom with a transparent
        /// background.
        /// </summary>
        void btnupload_Click(object sender, EventArgs e)
        {
            dialog = new Dialog(this);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.customdialog);
            dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            dialog.Window.SetGravity(GravityFlags.Bottom);
            var buttonCamera = (Button)dialog.FindViewById(Resource.Id.buttonCamera);
            var buttonAlbum = (Button)dialog.FindViewById(Resource.Id.buttonAlbum);
            var buttonCancel = (Button)dialog.FindViewById(Resource.Id.buttonCancel);

            buttonCamera.Click += BtnCamera_Click;
            buttonAlbum.Click += BtnAlbum_Click;
            buttonCancel.Click += BtnCancel_Click;
            dialog.Show();
        }

        async void BtnCancel_Click(object sender, EventArgs e)
        {
            dialog.Cancel();
        }

        /// <summary>
        /// Camera path: initialize the plugin, capture, decode, then crop. A null file means the
        /// capture was cancelled, and nothing changes.
        /// </summary>
        async void BtnCamera_Click(object sender, EventArgs e)
        {
            try
            {
                await CrossMedia.Current.Initialize();

                // Uses the front camera and full JPEG quality, names the file after the employee
                // number and also saves it to the album. The plugin's own cropping is allowed too.
                var mediaStorageOptions = new StoreCameraMediaOptions
                {
                    CompressionQuality = 100,
                    Name = GlobalVariable.UserEmployeeNo + ".jpg",
                    Directory = "sample",
                    SaveToAlbum = true,
                    AllowCropping = true,
                    DefaultCamera = CameraDevice.Front
                };

                // If no camera activity exists, the ActivityNotFoundException is ignored and the
                // page stays as it is.
                var file = await CrossMedia.Current.TakePhotoAsync(mediaStorageOptions);

                if (file == null)
                    return;

                byte[] imageByte = System.IO.File.ReadAllBytes(file.Path);
                Bitmap bmp = BitmapFactory.DecodeByteArray(imageByte, 0, imageByte.Length);

                // Inserts the decoded bitmap into the MediaStore under the title "Title", which
                // adds a gallery entry on every capture.
                String pathC = MediaStore.Images.Media.InsertImage(ContentResolver,
                bmp, "Title", null);
                Android.Net.Uri imgPath = Android.Net.Uri.Parse(pathC);

                // Full-screen black crop dialog holding the CropImageView with crop and cancel
                // buttons.
                Dialog dialogCrop = new Dialog(this, Android.Resource.Style.ThemeBlackNoTitleBarFullscreen);
                dialogCrop.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialogCrop.SetContentView(Resource.Layout.cropimage);
                dialogCrop.Window.SetBackgroundDrawableResource(Android.Resource.Color.Black);

                Button btnCrop = (Button)dialogCrop.FindViewById(Resource.Id.btncrop);
                Button btnNo = (Button)dialogCrop.FindViewById(Resource.Id.btnno);

                CropImageView cropImage = (CropImageView)dialogCrop.FindViewById(Resource.Id.cropimageview);

                cropImage.SetImageBitmap(bmp);

                btnCrop.Click += (s, args) =>
                {
                    // The crop is requested at 500 by 500 and then scaled to 200 by 200. The
                    // uploaded image is always 200 by 200 pixels, while the preview shows the
                    // larger crop.
                    Bitmap bm = cropImage.GetCroppedImage(500, 500);
                    Bitmap resultBmp = Bitmap.CreateScaledBitmap(bm, 200, 200, true);
                    byte[] bitmapData = null;
                    if (bm != null)
                    {
                        try
                        {
                            using (var stream = new MemoryStream())
                            {
                                // Camera crops are encoded as JPEG at quality 100; the album path
                                // uses PNG.
                                resultBmp.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                                bitmapData = stream.ToArray();
                            }

                            btnSaveUpload.Visibility = ViewStates.Visible;
                            btnCancelUpload.Visibility = ViewStates.Visible;
                            // The close handler is added again on every crop; the save handler
                            // is replaced, so one tap on save sends one upload.
                            btnCancelUpload.Click += (s1, e2) =>
                            {
                                this.Finish();
                            };

                            if (saveUploadHandler != null)
                                btnSaveUpload.Click -= saveUploadHandler;
                            // Captures this crop's bitmapData, so save always uploads the most
                            // recent crop.
                            saveUploadHandler = (s1, e2) =>
                            {
                                WebClient client = new WebClient();
                                // Posts the form fields employeeNo and image (Base64) to
                                // SaveImageProfile.php under GlobalVariable.ServicePath.
                                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + "SaveImageProfile.php");
                                NameValueCollection parameters = new NameValueCollection();
                                parameters.Add("employeeNo", GlobalVariable.UserEmployeeNo.ToString());
                                parameters.Add("image", Convert.ToBase64String(bitmapData));
                                client.UploadValuesAsync(uri, parameters);
                                client.UploadValuesCompleted += (o, eclient) =>
                                {
                                    try
                                    {
                                        // Success means the reply body, read as UTF-8, is exactly
                                        // "200"; any other body shows the failure toast. If the
                                        // request failed, reading Result throws and the catch logs
                                        // it.
                                        if (Encoding.UTF8.GetString(eclient.Result) == "200")
                                        {
                                            // Stores the new bytes globally so the profile image
                                            // reflects the upload, then closes the page.
                                            GlobalVariable.EmployeeImage = bitmapData;
                                            this.Finish();
                                            Toast.MakeText(this, "UPLOAD SUCCESS", ToastLength.Long).Show();
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, "UPLOAD UNSUCCESS", ToastLength.Long).Show();
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        SendErrorException(ex);
                                    }
                                };
                            };
                            btnSaveUpload.Click += saveUploadHandler;
                        } catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                        imgUpload.SetImageBitmap(bm);
                        // Closes the crop dialog after the preview is updated.
                        dialogCrop.Cancel();
                    }
                };
                btnNo.Click += (s, args) =>
                {
                    dialogCrop.Cancel();
                };
                dialogCrop.Show();
                // Closes the chooser once the crop dialog is showing.
                dialog.Cancel();


            }
            catch (Android.Content.ActivityNotFoundException)
            {

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }


        /// <summary>
        /// Album path: the same steps as the camera path, but with a picked photo, a crop dialog
        /// that is not full screen, and PNG encoding.
        /// </summary>
        async void BtnAlbum_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks the plugin for a medium-size copy of the picked photo; a null result means
                // the pick was cancelled.
                var file = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new
                Plugin.Media.Abstractions.PickMediaOptions
                { PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium });

                if (file == null)
                    return;

                byte[] imageByte = System.IO.File.ReadAllBytes(file.Path);
                Bitmap bmp = BitmapFactory.DecodeByteArray(imageByte, 0, imageByte.Length);

                String path = Android.Provider.MediaStore.Images.Media.InsertImage
     (ContentResolver, bmp, "Title", null);
                Android.Net.Uri imgPath = Android.Net.Uri.Parse(path);

                Dialog dialogCrop = new Dialog(this);
                dialogCrop.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialogCrop.SetContentView(Resource.Layout.cropimage);
                dialogCrop.Window.SetBackgroundDrawableResource(Android.Resource.Color.Black);


                Button btnCrop = (Button)dialogCrop.FindViewById(Resource.Id.btncrop);
                Button btnNo = (Button)dialogCrop.FindViewById(Resource.Id.btnno);



                CropImageView cropImage = (CropImageView)dialogCrop.FindViewById(Resource.Id.cropimageview);

                cropImage.SetImageBitmap(bmp);



                btnCrop.Click += (s, args) =>
                {
                    Bitmap bm = cropImage.GetCroppedImage(500, 500);
                    Bitmap resultBmp = Bitmap.CreateScaledBitmap(bm, 200, 200, true);
                    byte[] bitmapData = null;

                    if (bm != null)
                    {
                        try
                        {
                            using (var stream = new MemoryStream())
                            {
                                resultBmp.Compress(Bitmap.CompressFormat.Png, 100, stream);
                                bitmapData = stream.ToArray();
                            }

                            btnSaveUpload.Visibility = ViewStates.Visible;
                            btnCancelUpload.Visibility = ViewStates.Visible;
                            btnCancelUpload.Click += (s1, e1) =>
                            {
                                this.Finish();
                            };

                            if (saveUploadHandler != null)
                                btnSaveUpload.Click -= saveUploadHandler;
                            // Replaces the previous save handler, so one tap sends one upload of
                            // this crop.
                            saveUploadHandler = (s2, e2) =>
                            {
                                WebClient client = new WebClient();
                                System.Uri uri = new System.Uri(GlobalVariable.ServicePath + "SaveImageProfile.php");
                                NameValueCollection parameters = new NameValueCollection();
                                parameters.Add("employeeNo", GlobalVariable.UserEmployeeNo.ToString());
                                parameters.Add("image", Convert.ToBase64String(bitmapData));
                                client.UploadValuesAsync(uri, parameters);
                                client.UploadValuesCompleted += (o, eclient) =>
                                {
                                    try{ 
                                        // Same "200" reply check as the camera path.
                                        if (Encoding.UTF8.GetString(eclient.Result) == "200")
                                        {
                                            GlobalVariable.EmployeeImage = bitmapData;
                                            this.Finish();
                                            Toast.MakeText(this, "UPLOAD SUCCESS", ToastLength.Long).Show();
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, "UPLOAD UNSUCCESS", ToastLength.Long).Show();
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        SendErrorException(ex);
                                    }
                                };
                            };
                            btnSaveUpload.Click += saveUploadHandler;

                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);

                        }

                        imgUpload.SetImageBitmap(bm);
                        dialogCrop.Cancel();
                    }


                };


                btnNo.Click += (s, args) =>
                {
                    dialogCrop.Cancel();
                };


                dialogCrop.Show();
                dialog.Cancel();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);

            }
        }

        /// <summary>
        /// Back closes the page without saving.
        /// </summary>
        public override void OnBackPressed()
        {
            this.Finish();
        }

        Android.App.AlertDialog mAlertDialog;

        /// <summary>
        /// When Android reports that a rationale is due, a dialog is shown first: OK then requests
        /// the permission and CANCEL does nothing. Otherwise the permission is requested directly.
        /// </summary>
        protected void RequestPermission(string permission, string rationale, int requestCode)
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
            {
                ShowAlertDialog("Permission needed", rationale,
                        delegate (object sender, DialogClickEventArgs args)
                        {
                            ActivityCompat.RequestPermissions(this, new string[] { permission }, requestCode);
                        }, "OK", null, "CANCEL");
            }
            else
            {
                //no explanation needed, request the permission
                ActivityCompat.RequestPermissions(this, new string[] { permission }, requestCode);
            }
        }

        /// <summary>
        /// Shows an alert with the given titles and button handlers and keeps it in mAlertDialog.
        /// </summary>
        protected void ShowAlertDialog(string title, string message, EventHandler<DialogClickEventArgs> onPositiveButtionClicked,
                                 string positiveButtonText, EventHandler<DialogClickEventArgs> onNegativeButtionClicked,
                                 string negativeButtonText)
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetPositiveButton(positiveButtonText, onPositiveButtionClicked);
            builder.SetNegativeButton(negativeButtonText, onNegativeButtionClicked);
            mAlertDialog = builder.Show();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try { 
                switch (item.ItemId)
                {
                    // Home, the action bar up button, closes the page.
                    case Android.Resource.Id.Home:
                        this.Finish();
                        return true;

                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
                // Returns true after an error so the item counts as handled.
                return true;
            }
        }

        /// <summary>
        /// Reports the exception with its top-frame line number (0 if unknown) under pageCode;
        /// failures while reporting are swallowed.
        /// </summary>
        void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();

                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception e2)
            {

            }
        }
    }
}
