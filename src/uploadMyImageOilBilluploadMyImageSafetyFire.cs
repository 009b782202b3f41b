using System;
using System.Linq;
using System.Text;
using Android.Graphics;
using Android.Content;
using Android.OS;
using Android.App;
using System.IO;
using System.Net;
using System.Threading;
using Android.Provider;
using Android.Widget;
using Android.Content.PM;
using Android.Views;
using Android.Locations;
using System.Collections.Specialized;

namespace CyviMex
{
    public class uploadMyImageOilBilluploadMyImageSafetyFire : AsyncTask<string, string, string>
    {
        private Bitmap myImage;
        private string filename;
        private Context context;
        private string curDate;
        private ImageButton statusImg;
        private int picNo;
        private ProgressDialog progressDialogLoading;
        private String UPLOAD_IMAGE = GlobalVariable.ServicePath + "SaveImageSafetyExt.php";
        private int progress;
        private int statusComplete;

        public uploadMyImageOilBilluploadMyImageSafetyFire(Bitmap _image, string _name, string wDate, Context context, int param_picNo, ImageButton status)
        {
            this.myImage = _image;
            this.filename = _name;
            this.curDate = wDate;
            this.statusImg = status;
            this.context = context;
            this.picNo = param_picNo;
            statusImg.Visibility = Android.Views.ViewStates.Invisible;
        }
        protected override void OnProgressUpdate(params string[] values)
        {
            base.OnProgressUpdate(values);
            Toast.MakeText(context, "Bar", ToastLength.Short).Show();
        }
        protected override string RunInBackground(params string[] @params)
        {
            try
            {
                return "สำเร็จ";
            }
            catch (System.Exception)
            {
                return "ไม่สำเร็จ";
            }
        }
        protected override void OnPreExecute()
        {
            base.OnPreExecute();
        }
        protected override void OnPostExecute(string result)
        {
            base.OnPostExecute(result);

            ProgressDialog progresssbar = new ProgressDialog(context);
            progresssbar.SetMessage("Uploading Image....");
            progresssbar.SetProgressStyle(ProgressDialogStyle.Horizontal);
            progresssbar.Indeterminate = false;
            progresssbar.Progress = 0;
            progresssbar.Max = 100;
            progresssbar.Show();
            progresssbar.SetCancelable(false);
            progress = 0;
            new Thread(new ThreadStart(delegate
            {
                while (progress < 100)
                {
                    progress += 10;
                    // below code to locate the progress value in dialog box.
                    progresssbar.Progress = progress;
                    Thread.Sleep(1200);
                }
            })).Start();

            byte[] mybytearray = null;
            using (var ms = new MemoryStream())
            {
                myImage.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                mybytearray = ms.ToArray();
            }

            WebClient client = new WebClient();
            Uri uri = new Uri(UPLOAD_IMAGE);

            var data = new NameValueCollection();
            data.Add("date", curDate);
            data.Add("filename", filename);
            data.Add("image", Convert.ToBase64String(mybytearray));

            client.UploadValuesAsync(uri, data);
            client.UploadValuesCompleted += (sender, e) =>
            {
                try
                {
                    if (Encoding.UTF8.GetString(e.Result) == "200")
                    {
                        statusComplete = 1;
                        statusImg.Enabled = true;
                        if (progress >= 100)
                        {
                            Toast.MakeText(context, "อัพโหลดรูปสำเร็จ ", ToastLength.Short).Show();
                            statusImg.Visibility = Android.Views.ViewStates.Visible;
                            progresssbar.Dismiss();
                        }
                        else
                        {
                            Toast.MakeText(context, "อัพโหลดรูปสำเร็จ ", ToastLength.Short).Show();
                            statusImg.Visibility = Android.Views.ViewStates.Visible;
                            progresssbar.Dismiss();
                        }
                    }
                    else
                    {
                        AlertDialog alert = new Android.App.AlertDialog.Builder(context).Create();
                        alert.SetMessage("อัพโหลดรูปไม่สำเร็จ");
                        alert.SetButton("ตกลง", (object_sender, ev) =>
                        {
                            progresssbar.Dismiss();
                            statusImg.Enabled = false;
                        });
                        alert.Show();
                    }
                }
                catch (System.Exception)
                {
                    progresssbar.Dismiss();
                    Toast.MakeText(context, "อัพโหลดรูปไม่สำเร็จ", ToastLength.Short).Show();
                }
            };
        }
    }
}
