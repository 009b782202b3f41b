using System.Text.RegularExpressions;
using Xunit;

namespace CyviMex.Tests
{
    public class NetworkViewerTests
    {
        /// <summary>The network map (M206) with its pin moved to a point through the coordinate dialog.</summary>
        static Session MapAt(string lat, string lng)
        {
            return Session.SignedIn("DEV-0001", "123456", "tab 2", "item main_viewpager 1", "menu mapSearchPlace", "type cSearch_Address_Lat " + lat, "type cSearch_Address_Lng " + lng, "tap cSearchAddressSubmit");
        }

        /// <summary>Taps the marker with this title (the three searches finish in any order).</summary>
        static void Tap(Session s, string title)
        {
            s.Run("marker " + Regex.Match(s.Screen, @"marker (\d+): " + Regex.Escape(title) + " ").Groups[1].Value);
        }

        [Fact]
        public void EquipmentWithinTheRadiusAroundTheChosenPointAndItsRoute()
        {
            using var s = MapAt("13.7485", "100.5320");
            s.Run("tap btnSubmitFideDP");
            Assert.Contains("SP|0 @13.7478,100.5331 [fttx_0percent]", s.Screen);
            Assert.Contains("SP|1 @13.7491,100.5302 [fttx_0percent]", s.Screen);
            Assert.DoesNotContain("SP|2", s.Screen);
            Assert.Contains("SHOP|SH101", s.Screen);
            s.Run("tap rad_Distance_700_m", "tap btnSubmitFideDP");
            Assert.Contains("SP|2 @13.752,100.528", s.Screen);
            Tap(s, "SP|0");
            Assert.Contains("[TextView text_EQ] \"BKK-PTW01 : ตู้ FDP หน้าสยามสแควร์\"", s.Screen);
            Assert.Contains("[TextView txt_Route] \"196\"", s.Screen);
            Assert.Contains("polyline: 3 points", s.Screen);
            s.Run("check chkSatelliteMode");
            Assert.Contains("[Map] camera 13.7485,100.532 satellite", s.Screen);
        }

        [Fact]
        public void TypeChoiceNarrowsTheEquipmentAndNoneFoundIsToldAtAnotherPoint()
        {
            using var s = MapAt("13.7460", "100.5360");
            s.Run("tap rad_adsl_vdsl", "tap btnSubmitFideDP");
            Assert.Contains("SP|0 @13.7455,100.5365 [adsl_0percent]", s.Screen);
            Assert.DoesNotContain("SP|1", s.Screen);
            s.Run("tap rad_isfttx_all", "tap rad_Distance_1_km", "tap btnSubmitFideDP");
            Assert.Contains("SP|2 @13.7491,100.5302 [fttx_0percent]", s.Screen);
            s.Run("menu mapSearchPlace", "type cSearch_Address_Lat 18.7960", "type cSearch_Address_Lng 98.9690", "tap cSearchAddressSubmit", "tap rad_adsl_vdsl", "tap btnSubmitFideDP");
            Assert.Contains("toast: ไม่พบข้อมูลข่ายสาย", s.Screen);
            s.Run("tap rad_fttx", "tap btnSubmitFideDP");
            Assert.Contains("SP|0 @18.7972,98.9671", s.Screen);
        }

        [Fact]
        public void ShopWindowReadsItsDetailAndEquipmentWindowIsShared()
        {
            using var s = MapAt("13.7485", "100.5320");
            s.Run("tap btnSubmitFideDP");
            Tap(s, "SHOP|SH101");
            Assert.Contains("[TextView txtShopName] \"SH101 3BB Shop สยามสแควร์\"", s.Screen);
            Tap(s, "SP|1");
            s.Run("longinfo");
            Assert.Contains("outside intent: android.intent.action.SEND type=text/plain android.intent.extra.TEXT=BKK-PTW01 เสาไฟ ซ.จุฬา 5", s.Screen);
            Assert.Contains("Pin ที่ใช้งานอยู่: 1", s.Screen);
        }

        [Fact]
        public void LongPressMovesTheRouteEndAndAnUnreachableDirectionsServiceGivesNoRoute()
        {
            using var s = MapAt("13.7485", "100.5320");
            s.Run("tap btnSubmitFideDP", "maplong 13.7500 100.5300");
            Tap(s, "SP|1");
            Assert.Contains("[TextView txt_Route] \"121\"", s.Screen);
            string url = Helpers.MapFunctionHelper.DirectionsUrl;
            try
            {
                Helpers.MapFunctionHelper.DirectionsUrl = "http://127.0.0.1:1/maps/api/directions/json";
                Tap(s, "SP|0");
                Assert.Contains("[TextView txt_Route] \"0\"", s.Screen);
                Assert.DoesNotContain("polyline", s.Screen);
            }
            finally
            {
                Helpers.MapFunctionHelper.DirectionsUrl = url;
            }
        }
    }
}
