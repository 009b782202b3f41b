/*
 * An AsyncTask that posts one bitmap as a base64 JPEG, together with a whiteLabel and a date
 * string, to the oil bill upload service, then reveals the passed ImageButton on success. The
 * background step only returns a fixed string, and the upload itself runs in OnPostExecute on the
 * UI thread. That method shows a horizontal progress dialog, starts a thread that moves it forward
 * on a timer, encodes the image and sends it with WebClient.UploadValuesAsync. The completion
 * handler treats a response body of exactly "200" as success. It closes the dialog right away on
 * success or on an exception, and on failure only when the alert button is pressed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CyviMex
{
    public class uploadMyImageOilBill : AsyncTask<string, string, string>
    {
        /// <summary>
        /// Read once, when the task object is constructed.
        /// </summary>
        string UPLOAD_IMAGE = GlobalVariable.ServicePathOilBillUpload;

        private Bitmap myImage;
        /// <summary>
        /// Holds the _name argument, which is posted as the "date" field.
        /// </summary>
        private string DateOilFill;
        Context context;
        string whiteLabel;
        ImageButton statusImg;
        int picNo;

        ProgressDialog progressDialogLoading;
        int progress;
        int statusComplete;

        public uploadMyImageOilBill(Bitmap _image, string _name, string wLabel, Context context, int param_picNo, ImageButton status)
        {
            myImage = _image;
            DateOilFill = _name;
            whiteLabel = wLabel;
            statusImg = status;
            this.context = context;
            picNo = param_picNo;

            // Hidden until a "200" response, so a visible icon means this image was accepted.
            statusImg.Visibility = ViewStates.Invisible;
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
                // The fixed value is what OnPostExecute receives as its result.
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
            // Not cancelable, so the user cannot close the dialog while the upload is pending.
            progresssbar.SetCancelable(false);

            progress = 0;

            // The bar is timed and does not follow the upload: ten steps of 10, each 1200 ms
            // apart, reach 100 after about 12 seconds.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                while (progress < 100)
                {
                    progress += 10;

                    progresssbar.Progress = progress;
                    System.Threading.Thread.Sleep(1200);

                }

            })).Start();

            // Convert Image to Base64 String
            byte[] bytes = null;
            using (MemoryStream stream = new MemoryStream())
            {
                // Quality 100 gives the largest JPEG. Base64 then adds about a third, so a 300 KB
                // image is posted as roughly 400 KB of text.
                myImage.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                bytes = stream.ToArray();
            }

            System.Net.WebClient client = new System.Net.WebClient();
            System.Uri uri = new System.Uri(UPLOAD_IMAGE);
            // UploadValues sends these three fields as a URL-encoded form POST.
            System.Collections.Specialized.NameValueCollection parms = new System.Collections.Specialized.NameValueCollection();
            parms.Add("whiteLabel", whiteLabel);
            parms.Add("date", DateOilFill);
            parms.Add("image", Convert.ToBase64String(bytes));

            // Upload to Service
            client.UploadValuesAsync(uri, parms);
            client.UploadValuesCompleted += (o, e) =>
            {
                try
                {
                    // e.Result holds the raw response bytes, decoded as UTF-8. A body such as
                    // "200\n" or JSON therefore counts as failure. If the request itself failed,
                    // reading e.Result throws and the catch below runs.
                    if (System.Text.Encoding.UTF8.GetString(e.Result) == "200")
                    {
                        statusComplete = 1;
                        statusImg.Enabled = true;
                        // The same toast, icon and dismissal follow whether or not the timed bar
                        // has reached 100.
                        if (progress < 100)
                        {
                            Toast.MakeText(context, "อัพโหลดรูปสำเร็จ ", ToastLength.Short).Show();
                            statusImg.Visibility = ViewStates.Visible;

                            progresssbar.Dismiss();

                        }
                        else
                        {
                            Toast.MakeText(context, "อัพโหลดรูปสำเร็จ ", ToastLength.Short).Show();
                            statusImg.Visibility = ViewStates.Visible;
                            progresssbar.Dismiss();
                        }

                    }
                    else
                    {
                        AlertDialog error = new AlertDialog.Builder(context).Create();
                        error.SetMessage("อัพโหลดรูปไม่สำเร็จ");
                        // The progress dialog stays open until this button is pressed. The button
                        // then closes it and disables the status icon.
                        error.SetButton("ตกลง", (c, ev) =>
                        {
                            progresssbar.Dismiss();

                            statusImg.Enabled = false;

                        });
                        error.Show();
                    }
                }
                catch (System.Exception)
                {
                    // Any exception, including a failed request, only closes the dialog, with no
                    // message to the user.
                    progresssbar.Dismiss();
                }

            };
        }
    }
}
