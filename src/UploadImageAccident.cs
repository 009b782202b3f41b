/*
 * Uploads one accident photo from an AsyncTask whose background step only returns a status string,
 * while all the work happens in OnPostExecute on the UI thread. There it shows a progress dialog
 * advanced by a separate timer thread and compresses the bitmap to JPEG. It then base64-encodes
 * the image and posts it, with the insert id, image number and file name, to SaveImageAccident.php
 * under GlobalVariable.ServicePath. The completion handler treats a "200" reply as success,
 * showing the status view and raising AccidentInsert.imageCount, and reports any other reply or
 * error. AccidentList is an activity that only runs the base OnCreate.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CyviMex
{
    public class UploadImageAccident : AsyncTask<string, string, string>
    {

        private Bitmap myImage;
        private string ImageName;
        private Context context;
        private string insertID;
        private LinearLayout statusImg;
        private int picNo;
        private int progress;
        private int statusComplete;
        private string UPLOAD_IMAGE = GlobalVariable.ServicePath + "SaveImageAccident.php";
        AccidentInsert newAct = new AccidentInsert();
        public UploadImageAccident(Bitmap _image, string _name, string _insertID, Context context, int param_picNo, LinearLayout status)
        {
            myImage = _image;
            ImageName = _name;
            insertID = _insertID;
            this.context = context;
            picNo = param_picNo;
            statusImg = status;
            // The status view starts hidden and is only shown again when the upload reply is
            // "200".
            statusImg.Visibility = ViewStates.Gone;
        }
        protected override void OnPreExecute()
        {
        }
        protected override void OnProgressUpdate(params string[] values)
        {
            base.OnProgressUpdate(values);
        }
        protected override string RunInBackground(params string[] @params)
        {
            try
            {
                // Returns a fixed status string, and OnPostExecute runs the upload whatever this
                // string is.
                return "สำเร็จ";
            }
            catch (Exception)
            {
                return "ไม่สำเร็จ";
            }
        }
        protected override void OnPostExecute(string result)
        {
            base.OnPostExecute(result);
            // The user cannot cancel the dialog. It closes only on the success path, through the
            // failure alert's button, or in the exception handler.
            ProgressDialog progresssbar = new ProgressDialog(context);
            progresssbar.SetMessage("Uploading Image....");
            progresssbar.SetProgressStyle(ProgressDialogStyle.Horizontal);
            progresssbar.Indeterminate = false;
            progresssbar.Progress = 0;
            progresssbar.Max = 100;
            progresssbar.Show();
            progresssbar.SetCancelable(false);

            progress = 0;
            // Advances the bar on a timer rather than from upload progress: 10 steps of 10 every
            // 1.5 s, so it reaches 100 after about 15 s whatever the upload is doing.
            new Thread(new ThreadStart(delegate
            {
                while (progress < 100)
                {
                    progress += 10;
                    progresssbar.Progress = progress;
                    Thread.Sleep(1500);
                }
                return;
            })).Start();
            byte[] imageByte = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Quality 100 keeps full JPEG quality, and the bytes are then sent as a base64
                // string in the image field.
                myImage.Compress(Bitmap.CompressFormat.Jpeg, 100, memoryStream);
                imageByte = memoryStream.ToArray();
            }

            WebClient webClient = new WebClient();

            var uri1 = new System.Uri(UPLOAD_IMAGE);

            NameValueCollection parameters = new NameValueCollection();
            // imageNo is one less than picNo: picNo 1 is sent as "0" and picNo 3 as "2".
            int no = picNo - 1;
            parameters.Add("insertID", insertID);
            parameters.Add("imageNo", no.ToString());
            parameters.Add("filename", ImageName);
            parameters.Add("image", Convert.ToBase64String(imageByte));

            webClient.UploadValuesAsync(uri1, parameters);
            webClient.UploadValuesCompleted += (o, e) =>
            {
                try
                {
                    // e.Result throws if the upload failed or was cancelled; the catch below then
                    // closes the dialog and reports the failure.
                    var str = System.Text.Encoding.UTF8.GetString(e.Result);

                    // A reply of exactly "200" is success; any other reply shows the failure alert.
                    if (str == "200")
                    {
                        statusComplete = 1;
                        statusImg.Enabled = true;
                        statusImg.Visibility = ViewStates.Visible;
                        progresssbar.Dismiss();
                        // Sets the shared static count to one more than what imageCountFn returns
                        // on this task's own AccidentInsert instance.
                        AccidentInsert.imageCount = newAct.imageCountFn() + 1;
                    }
                    else
                    {
                        // On any reply other than "200" the progress dialog stays up until the
                        // alert's button is pressed, and that button also disables the status
                        // view.
                        AlertDialog ac = new AlertDialog.Builder(context).Create();
                        ac.SetMessage("อัพโหลดรูปไม่สำเร็จ");
                        ac.SetButton("ตกลง", (c, ev) =>
                        {
                            progresssbar.Dismiss();
                            statusImg.Enabled = false;
                            return;
                        });
                        ac.Show();
                    }
                }
                catch (Exception)
                {
                    progresssbar.Dismiss();
                    Toast.MakeText(context, "อัพโหลดรูปไม่สำเร็จ", ToastLength.Short).Show();
                }
            };
        }
    }
    [Android.App.Activity(Label = "AccidentList")]
    public class AccidentList : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
