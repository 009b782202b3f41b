using Android.App;
using Android.Content;

namespace CyviMex.Helpers
{
    /// <summary>
    /// Hands a text to another app through the system's share chooser.
    /// </summary>
    public static class shareToOtherApp
    {
        public static void shareText(Context context, string text, string subject, string title, string chooserTitle)
        {
            Intent intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, text);
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraTitle, title);
            Intent chooser = Intent.CreateChooser(intent, chooserTitle);
            if (!(context is Activity))
            {
                chooser.AddFlags(ActivityFlags.NewTask);
            }
            context.StartActivity(chooser);
        }
    }
}
