/*
 * Shows a fuel-bill image in a dialog. The image name travels through the fragment's arguments.
 * The view starts a loading indicator and an asynchronous download from the upload service, and
 * the download callback decodes the bytes, shows the image and close link, and hides the
 * indicator. The name must be set through the one-argument constructor, because OnCreate reads it
 * back from Arguments, which survive fragment recreation while the field does not.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using System.Net;
using CyviMex.Helpers;

namespace CyviMex.Panel
{
    public class PanelOilBillImage : DialogFragment
    {
        TextView close;
        /// <summary>
        /// Obtained from getInstance. It is shown in OnCreateView and hidden only in the download
        /// callback.
        /// </summary>
        private newMyloading progressDialog = newMyloading.getInstance();
        ImageView imageShow;
        string imagePath;
        /// <summary>
        /// Needed so the framework can recreate the fragment; the name then comes from Arguments in
        /// OnCreate.
        /// </summary>
        public PanelOilBillImage()
        {
        }
        public PanelOilBillImage(String imagePathP)
        {
            this.imagePath = imagePathP;
            Bundle args = new Bundle();
            args.PutString("imagePath", imagePathP);
            Arguments = args;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Arguments != null)
            {
                // Restores the name after recreation, when the constructor that set the field did
                // not run.
                imagePath = Arguments.GetString("imagePath");
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            progressDialog.showProgress(Activity, "กำลังโหลดภาพ...",false);
            View view = inflater.Inflate(Resource.Layout.panel_oil_bill_image_layout, container, false);
            close = view.FindViewById<TextView>(Resource.Id.textClose);
            imageShow = view.FindViewById<ImageView>(Resource.Id.image_show);

            // The loading indicator stays up until the download completes, whether it succeeds or
            // fails.
            ImagePreview(imagePath);

            close.Click += delegate
            {
                this.Dismiss();
            };

            return view;
        }




        void ImagePreview(String imageName)
        {
            Android.Graphics.Bitmap imageBitmap = null;
            // Joins the upload base path, then OilBill/, then the name; for example, a.jpg gives
            // <base>OilBill/a.jpg.
            String url = GlobalVariable.ServicePathUpload + "OilBill/" + imageName;
            WebClient client = new WebClient();
            client.DownloadDataCompleted += new DownloadDataCompletedEventHandler((s, data) =>
            {
                // An error or cancellation gives null bytes, so the bitmap stays null and
                // SetImageBitmap clears the view. The close link is still shown and the indicator
                // still hidden.
                byte[] bytes = (data.Error == null && !data.Cancelled) ? data.Result : null;
                if (bytes != null && bytes.Length > 0)
                {
                    imageBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);

                }
                imageShow.SetImageBitmap(imageBitmap);
                close.Visibility = ViewStates.Visible;
                imageShow.Visibility = ViewStates.Visible;
                progressDialog.hideProgress();
            });
            client.DownloadDataAsync(new System.Uri(url));
        }


        /// <summary>
        /// Synchronous counterpart to ImagePreview. It blocks until DownloadData returns, gives
        /// null for empty data, and lets errors from DownloadData reach the caller.
        /// </summary>
        private Android.Graphics.Bitmap GetImageBitmapFromUrl(string url)
        {
            Android.Graphics.Bitmap imageBitmap = null;
            using (var webClient = new System.Net.WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // Placed before the base call, which sets the dialog's content, because window
            // features must be requested before content is added.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);

            Dialog.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation_2;
        }


    }
}
