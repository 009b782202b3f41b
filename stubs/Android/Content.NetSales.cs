// Stand-in for the installed-apps list (Android.Content.PM) the product list can ask for.
using System.Collections.Generic;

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
