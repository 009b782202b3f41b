// Stand-in for the Android.Content / Android.Util / Android.Locations members the network map and
// sales screens call: theme attribute lookup, typed values, clipboard item text, installed apps,
// the search service key and the geocoded street number.
using System.Collections.Generic;

namespace Android.Content.Res
{
    public partial class Resources
    {
        public partial class Theme
        {
            /// <summary>The theme's value of an attribute is the attribute's own resource here.</summary>
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                outValue.ResourceId = resid;
                return true;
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

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string SearchService = "search";
    }

    public partial class ClipData
    {
        public partial class Item
        {
            public string Text { get; set; }
        }
    }
}

namespace Android.Content.PM
{
    public partial class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public partial class PackageManager
    {
        /// <summary>Only this app is installed on the console phone.</summary>
        public IList<ApplicationInfo> GetInstalledApplications(PackageInfoFlags flags)
        {
            return new List<ApplicationInfo> { new ApplicationInfo { PackageName = Android.App.Application.Context.PackageName } };
        }
    }
}

namespace Android.Locations
{
    public partial class Address
    {
        public string SubThoroughfare { get; set; } = "";
    }
}
