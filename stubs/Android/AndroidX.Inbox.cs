// Stand-in for AndroidX.Core.Content.Resources: fonts from the app's resources (the inbox rows' font).
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.Content.Resources
{
    public static partial class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id) { return Typeface.Default; }
    }
}
