// Stand-in for AndroidX.Core's ResourcesCompat (fonts the network map and coordinator list set).
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.Content.Resources
{
    public static partial class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id) { return Typeface.Default; }
    }
}
