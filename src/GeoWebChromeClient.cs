/*
 * Handles a WebView's browser-side requests. Geolocation prompts become an Allow/Deny dialog,
 * microphone capture is granted, and file-chooser requests open an activity offering a gallery
 * pick or a camera capture. The constructor's context is both the dialog's parent and the activity
 * that starts the chooser, so file selection needs it to be an AppCompatActivity. The chooser's
 * callback is kept in a field while that activity runs.
 */
using AndroidX.AppCompat.App;
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Webkit;
using Android.Widget;
using Java.IO;
using Square.Picasso;

namespace CyviMex
{
    public class GeoWebChromeClient : WebChromeClient
    {
        public override void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback)
        {
            // The dialog can't be cancelled, so the page always gets an answer. The last false
            // asks WebView not to remember the choice.
            new Android.App.AlertDialog.Builder(mcontext)
                .SetMessage(origin + " wants to use your location.")
                .SetPositiveButton("Allow", (s, e) => callback.Invoke(origin, true, false))
                .SetNegativeButton("Deny", (s, e) => callback.Invoke(origin, false, false))
                .SetCancelable(false)
                .Show();
        }

        public override void OnPermissionRequest(PermissionRequest request)
        {
            // Grants only audio capture, whatever resources the page requested.
            request.Grant(new string[] { PermissionRequest.ResourceAudioCapture });
        }

        public override void OnProgressChanged(WebView view, int newProgress)
        {
        }

        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
        {
            mUploadCallbackBelow = filePathCallback;
            takePhoto();

            // Returning true tells WebView that the app will deliver the chosen files through the
            // stored callback.
            return true;
        }


        System.Uri imageUri;
        Context mcontext;
        int REQUEST_CODE = 1234;
        IValueCallback mUploadCallbackAboveL;
        IValueCallback mUploadCallbackBelow;
        public GeoWebChromeClient(Context context)
        {
            mcontext = context;
        }



        /// <summary>
        /// Camera output goes to a fixed CyviMex.jpg in the app's external Pictures directory,
        /// shared through the package's ".fileprovider" authority. Each capture overwrites the
        /// last.
        /// </summary>
        public void takePhoto()
        {
            //Create Intents.
            Android.Net.Uri imageUrif = AndroidX.Core.Content.FileProvider.GetUriForFile(mcontext, mcontext.PackageName + ".fileprovider", new Java.IO.File(
            mcontext.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures), "CyviMex.jpg"));

            Intent intent = new Intent(MediaStore.ActionImageCapture);
            intent.PutExtra(MediaStore.ExtraOutput, imageUrif);

            Intent pickIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);

            Intent chooserIntent = Intent.CreateChooser(pickIntent, "Image Choo");
            // The chooser shows gallery pick first, with the camera intent added as an extra
            // initial option.
            chooserIntent.PutExtra(Intent.ExtraInitialIntents, new Intent[] { intent });


            ((AppCompatActivity)mcontext).StartActivityForResult(chooserIntent, 101);
        }

        public static string Directorypath
        {
            get => Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "FolderPath");
        }
    }
}
