/*
 * Uploads one inspection photo as a base64 JPEG form field and reflects the result on a status
 * button. The constructor hides that button. RunInBackground only returns a status string, so the
 * compression, the post and a timed progress bar all start in OnPostExecute. A reply of exactly
 * "200" shows and enables the button; anything else leaves it hidden.
 */
namespace CyviMex.Fragments
{
    using System;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Media;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    public class uploadMyImageInsDetailPart3 : AsyncTask<string, string, string>
    {
        Bitmap myImage;
        private string ImageName;
        private readonly Context context;
        private readonly string whiteLabel;
        /// <summary>
        /// The endpoint is built from GlobalVariable.ServicePath when each task instance is
        /// created.
        /// </summary>
        private string UPLOAD_IMAGE = GlobalVariable.ServicePath + "SaveImageCarInspection.php";
        ImageButton statusImg;
        int picNo;
        int progress;

        public uploadMyImageInsDetailPart3(Bitmap _image, string _name, string wLabel, Context context, int param_picNo, ImageButton status)
        {
            this.myImage = _image;
            this.ImageName = _name;
            this.whiteLabel = wLabel;
            this.context = context;
            this.picNo = param_picNo;
            this.statusImg = status;

            // The button stays hidden until a "200" reply; a failed upload leaves it hidden.
            this.statusImg.Visibility = ViewStates.Invisible;
        }

        int statusComplete;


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
            ProgressDialog progresssbar = new ProgressDialog(this.context);
            progresssbar.SetMessage("Uploading Image....");
            progresssbar.SetProgressStyle(ProgressDialogStyle.Horizontal);
            progresssbar.Indeterminate = false;
            progresssbar.Progress = 0;
            progresssbar.Max = 100;
            progresssbar.Show();
            progresssbar.SetCancelable(false);

            progress = 0;
            // The bar advances on a timer rather than from bytes sent: 10 points every 1.5
            // seconds, reaching 100 after ten steps, about 15 seconds. The thread then ends,
            // whether or not the reply has arrived.
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                while (progress < 100)
                {
                    progress += 10;
                    progresssbar.Progress = progress;
                    System.Threading.Thread.Sleep(1500);
                }
            })).Start();

            //internet request////////////
            byte[] myByte = null;
            using (var stream = new MemoryStream())
            {
                // Quality 100 keeps the JPEG at full quality. Base64 encoding then grows the
                // payload by about a third.
                myImage.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                myByte = stream.ToArray();
            }
            var client = new System.Net.WebClient();
            var uri = new Uri(UPLOAD_IMAGE);
            var parameters = new NameValueCollection();
            parameters.Add("whiteLabel", this.whiteLabel);
            parameters.Add("filename", this.ImageName);
            parameters.Add("image", Convert.ToBase64String(myByte));
            client.UploadValuesAsync(uri, parameters);
            client.UploadValuesCompleted += (o, e) =>
            {
                try
                {
                    // Only the exact body "200" counts as success. Reading e.Result throws on a
                    // failed request, and the catch then closes the bar and shows a toast.
                    if (UnicodeEncoding.UTF8.GetString(e.Result) == "200")
                    {
                        statusComplete = 1;

                        ImageButton noteComfirm = this.statusImg;
                        noteComfirm.Enabled = true;

                        Toast.MakeText(this.context, "อัพโหลดรูปสำเร็จ ", ToastLength.Short).Show();
                        this.statusImg.Visibility = ViewStates.Visible;

                        progresssbar.Dismiss();
                    }
                    else
                    {
                        // After a non-200 reply, the progress bar stays up behind this alert until
                        // its button is pressed, which also disables the status button.
                        var alert = new AlertDialog.Builder(this.context).Create();
                        alert.SetMessage("อัพโหลดรูปไม่สำเร็จ");
                        alert.SetButton("ตกลง", (c, ev) =>
                        {
                            progresssbar.Dismiss();
                            this.statusImg.Enabled = false;
                        });
                        alert.Show();
                    }
                }
                catch (Exception)
                {
                    progresssbar.Dismiss();
                    Toast.MakeText(this.context, "อัพโหลดรูปไม่สำเร็จ", ToastLength.Short).Show();
                }
            };
        }
    }
}
