// Stand-in for the gallery and camera apps and Android.Provider.MediaStore: an activity that asks
// for a picture (ACTION_PICK / GET_CONTENT / IMAGE_CAPTURE for a result) gets the file(s) of the
// device's "photo FILE [FILE...]" in OnActivityResult; "back" cancels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using StandIn;

namespace StandIn
{
    public static partial class Host
    {
        static readonly string[] pictureActions = { Intent.ActionPick, Intent.ActionGetContent, Intent.ActionOpenDocument, Android.Provider.MediaStore.ActionImageCapture };

        /// <summary>A request for a picture: answered when the device gives one.</summary>
        internal static bool AskPicture(Activity caller, Intent intent, int requestCode, FragmentCore fragment)
        {
            if (requestCode < 0 || !pictureActions.Contains(intent.Action)) return false;
            bool multiple = intent.GetBooleanExtra(Intent.ExtraAllowMultiple, false);
            WaitingDialog.For("gallery: choose a picture (photo FILE" + (multiple ? " [FILE...]" : "") + ", or back)", Photos, a => PhotoArrived = a).ContinueWith(t => Ui.Post(_ =>
            {
                Intent data = null;
                if (t.Result != null)
                {
                    var files = t.Result.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(f => Android.Net.Uri.FromFile(new Java.IO.File(System.IO.Path.GetFullPath(f)))).ToList();
                    data = new Intent();
                    if (multiple && files.Count > 1) data.ClipData = new ClipData(files);
                    else data.Data = files[0];
                }
                var result = data == null ? Result.Canceled : Result.Ok;
                if (fragment != null) fragment.DeliverResult(requestCode, result, data);
                else caller.OnActivityResult(requestCode, result, data);
            }, null), TaskContinuationOptions.ExecuteSynchronously);
            return true;
        }
    }
}

namespace Android.Content
{
    public partial class Intent
    {
        public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";
        public ClipData ClipData { get; set; }
        public Intent PutExtra(string name, Intent[] value) { Bag.Put(name, value); return this; }
    }

    public partial class ClipData
    {
        readonly List<Item> items = new List<Item>();
        public ClipData() { }
        internal ClipData(IEnumerable<Android.Net.Uri> uris) { items.AddRange(uris.Select(u => new Item { Uri = u })); }
    }
}

namespace Android.Provider
{
    public static partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ExtraOutput = "output";

        public static partial class Images
        {
            public static partial class ImageColumns
            {
                public const string Data = "_data";
            }

            public static partial class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
                public static Bitmap GetBitmap(ContentResolver resolver, Android.Net.Uri uri) { return BitmapFactory.DecodeFile(uri.Path); }

                /// <summary>Saves the picture in the device's Pictures folder and answers its address.</summary>
                public static string InsertImage(ContentResolver resolver, Bitmap bitmap, string title, string description)
                {
                    string dir = System.IO.Path.Combine(Host.DataDir, "Pictures");
                    Directory.CreateDirectory(dir);
                    string file = System.IO.Path.Combine(dir, Guid.NewGuid().ToString("N") + ".png");
                    using (var s = File.Create(file)) bitmap.Compress(Bitmap.CompressFormat.Png, 100, s);
                    return "file://" + file;
                }

                public static partial class InterfaceConsts
                {
                    public const string Data = "_data";
                }
            }
        }
    }
}

namespace Android.OS
{
    public static partial class Environment
    {
        public static string DirectoryPictures => "Pictures";
        public static string DirectoryDcim => "DCIM";
        public static string DirectoryDownloads => "Download";
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Host.DataDir, "sdcard"));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) { return new Java.IO.File(System.IO.Path.Combine(Host.DataDir, "sdcard", type)); }
        public static string ExternalStorageState => "mounted";
        public const string MediaMounted = "mounted";
    }
}

namespace Android.Graphics
{
    public partial class BitmapFactory
    {
        public static Bitmap DecodeStream(Stream s, Rect outPadding, Options opts) { return DecodeStream(s); }
    }
}
