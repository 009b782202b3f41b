/*
 * Holds static values the whole app shares: admin contact details, app version strings, web
 * service base addresses, the signed-in user's details, network-equipment filter settings and a
 * shared location list. All fields are public and can be changed, so any screen that assigns one
 * changes it for every screen that reads it later.
 */
using System;
using System.Collections.Generic;

namespace CyviMex
{
    public static class GlobalVariable
    {
        /// <summary>
        /// Null until some code assigns an image.
        /// </summary>
        public static byte[] EmployeeImage;
        /// <summary>
        /// Starting coordinates for the map picker; at 0 they stay only until a device fix or valid
        /// extras replace them.
        /// </summary>
        public static double firstLatitude = 0;
        public static double firstLongitude = 0;

        public static string AdminName = "OHR";
        public static string AdminEmail = "admin@company.example";
        public static string AdminTel = "000-000000";

        public static string AppVersion = "1.32";
        public static string AppVersionStore = "1.00.37";

        /// <summary>
        /// Base addresses for web service calls; the other paths are separate roots for downloads,
        /// uploads and other services.
        /// </summary>
        public static string ServicePath = "https://service.example/Webservices/SyncMobile4/services/";
        public static string ServicePathDownload = "https://service.example/";

        public static string ServicePathUpload = "https://service.example/Webservices/SyncMobile/upload/";

        public static string ServicePaths = "https://service.example/pim/WebService/SyncRO/";

        public static string ServicePathOilBillUpload = "https://oilbill.example/Webservices/SyncMobile/services/SaveImageOilBillTemp.php";


        // Global variable User Login
        public static string UUID = "";
        /// <summary>
        /// Empty until filled in for the signed-in user.
        /// </summary>
        public static string UserEmployeeNo = "";
        public static string UserEmployeeName = "";
        public static string UserEmployeePosition = "";
        public static string UserEmployeeDepartment = "";
        public static string UserEmail = "";
        public static string UserRegion = "";
        public static string UserWorkPlace = "";
        public static string DeviceAndroidVersion = "";
        public static string DeviceFCMToken = "";

        public static string UserLang = "en";

        public static string IsInfo = "";

        // NetworkEQ Filter
        public static string settingsIsUserTTL = "settingsIsUserTTL.txt";
        /// <summary>
        /// Default filter state: case "1", no value, the first type and the third status on.
        /// </summary>
        public static string AssetFilterCase = "1";
        public static string AssetFilterValue = "";
        public static bool AssetFilterType1 = true;
        public static bool AssetFilterType2 = false;
        public static bool AssetFilterRst1 = false;
        public static bool AssetFilterRst2 = false;
        public static bool AssetFilterRst3 = true;

        public static bool IntentIEventOnRecycleView = false;
        public static bool DialogIEventOnRecycleView = false;

        #region Feeder Type
        /// <summary>
        /// Created once when the class is first used, so every reader shares this one list
        /// instance.
        /// </summary>
        public static List<TableItem> lstLocationGlob = new List<TableItem>();
        #endregion
    }


}
