// Stand-in for the Android pieces the profile and settings screens call (profile hub, photo,
// favourites, change PIN, subscriptions, read-aloud service): theme attributes, fonts, the media
// store, and which context registered a receiver (a stopped service's receivers go with it).
using System.Runtime.CompilerServices;
using System.IO;
using Android.Content;
using Android.Graphics;
using StandIn;

namespace StandIn
{
    public static partial class Host
    {
        public static readonly ConditionalWeakTable<BroadcastReceiver, Context> ReceiverOwners = new ConditionalWeakTable<BroadcastReceiver, Context>();
    }
}

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string SearchService = "search";
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        public int ImeOptions { get; set; }
    }
}

namespace Android.Provider
{
    public static partial class MediaStore
    {
        public static partial class Images
        {
            public static partial class Media
            {
                /// <summary>Saves the picture in the device's gallery folder and returns its address.</summary>
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    string dir = Path.Combine(Host.DataDir, "Pictures");
                    Directory.CreateDirectory(dir);
                    string file = Path.Combine(dir, title + "-" + Directory.GetFiles(dir).Length + ".jpg");
                    using (var stream = File.Create(file)) source.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                    return "file://" + file;
                }
            }
        }
    }
}

namespace Android.Util
{
    public partial class TypedValue
    {
        public int ResourceId { get; set; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public partial class Theme
        {
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs) { outValue.ResourceId = resid; return true; }
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static partial class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id) { return Typeface.Default; }
    }
}
