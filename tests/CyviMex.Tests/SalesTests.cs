using Xunit;

namespace CyviMex.Tests
{
    public class SalesTests
    {
        static Session Menu(string tab, string row, string device = "DEV-0001", string pin = "123456")
        {
            return Session.SignedIn(device, pin, "tab " + tab, "item main_viewpager " + row);
        }

        /// <summary>OCS coordinator search with the province (and zone) picked in the filter dialog.</summary>
        static Session Coordinators(int province, int zone = -1)
        {
            var s = Menu("2", "6");
            s.Run("tap btnPart1CoordinatorSearch", "tap edtProvince", "item EmployeeList " + province);
            if (zone >= 0) s.Run("item EmployeeList " + zone);
            s.Run("tap btnSave");
            return s;
        }

        [Fact]
        public void PackagesAndPromotionsOpenTheirPageOrShareIt()
        {
            using var s = Menu("2", "7");
            Assert.Contains("[RecyclerView: 3 rows]", s.Screen);
            Assert.Contains("[TextView txtPriceP] \"590 บาท/เดือน\"", s.Screen);
            s.Run("item my_viewpager_product 0 imgItem_P");
            Assert.Contains("outside intent: android.intent.action.VIEW https://www.3bb.example/package/500", s.Screen);
            s.Run("longitem my_viewpager_product 1 imgItem_P");
            Assert.Contains("android.intent.action.SEND type=text/plain android.intent.extra.TEXT=https://www.3bb.example/package/1000 android.intent.extra.SUBJECT=3BB Fiber 1000/500 Mbps", s.Screen);
            s.Run("tab 1");
            Assert.Contains("[RecyclerView: 2 rows]", s.Screen);
            Assert.DoesNotContain("ลดครึ่งราคา", s.Screen);
        }

        [Fact]
        public void ProvinceAndZoneGiveTheirCoordinatorWhoseNumberDials()
        {
            using var s = Coordinators(0, 1);
            Assert.Contains("[TextView provinceZone] \"กรุงเทพมหานคร - กรุงเทพฯ ใต้\"", s.Screen);
            Assert.Contains("[Emp_recyclerView: 1 rows]", s.Screen);
            Assert.Contains("[TextView myview_ocsCoordinator_txtName] \"ธนพล ทองดี\"", s.Screen);
            s.Run("item Emp_recyclerView 0 linePhone1");
            Assert.Contains("outside intent: android.intent.action.DIAL tel:089-111-4455", s.Screen);
        }

        [Fact]
        public void OneZoneIsTakenWholeAndAZoneWithoutCoordinatorsIsTold()
        {
            using var s = Coordinators(2);
            Assert.Contains("\"เชียงใหม่ - ALL\"", s.Screen);
            Assert.Contains("[TextView txtSrNo] \"200001\"", s.Screen);
            Assert.Contains("[TextView myview_ocsCoordinator_txtTel2] \"053-000-003\"", s.Screen);
            s.Run("menu actionFilter", "tap btnSave");
            Assert.Contains("toast: กรุณาระบุข้อมูลให้ครบถ้วน", s.Screen);
            s.Run("tap edtProvince", "item EmployeeList 1", "tap btnSave");
            Assert.Contains("message: ไม่พบผู้ประสานงานของโซนนี้", s.Screen);
        }

        [Fact]
        public void EachOrderTabShowsItsCaseAndARowOpensItsDetail()
        {
            using var s = Menu("2", "6");
            s.Run("tap btnPart2MyOrder");
            Assert.Contains("*0:ขาย (2) | 1:คีย์คำขอ (3) | 2:รับงาน (3)", s.Screen);
            Assert.DoesNotContain("RQ6701005", s.Screen);
            s.Run("tab 2");
            Assert.Contains("[TextView txtRequestNo] \"RQ6701004\"", s.Screen);
            Assert.DoesNotContain("RQ6701002", s.Screen);
            s.Run("tab 1");
            Assert.Contains("[TextView txtRequestNo] \"RQ6701002\"", s.Screen);
            s.Run("search RQ6701005");
            Assert.Contains("[RecyclerView: 1 rows]", s.Screen);
            s.Run("item mViewPagerAppRespones 0");
            Assert.Contains("== OCSMyOrderDetail", s.Screen);
            Assert.Contains("[TextView txtOCSMyOrderDetail_RequestNo] \"RQ6701005\"", s.Screen);
            Assert.Contains("[TextView txtOCSMyOrderDetail_RemarkRO3] \"ทีมดุสิตรับงาน\"", s.Screen);
        }

        [Fact]
        public void HospitalsNearestFirstAroundThePhoneWithCallRouteAndMap()
        {
            using var s = new Session();
            s.Pin("123456");
            s.Run("gps 18.7900 98.9800", "tab 3", "item main_viewpager 3");
            Assert.Contains("[recyclerView: 2 rows]", s.Screen);
            Assert.True(s.Screen.IndexOf("มหาราชนครเชียงใหม่") < s.Screen.IndexOf("นครพิงค์"), s.Screen);
            s.Run("item recyclerView 0 img_GoogleMap");
            Assert.Contains("outside intent: android.intent.action.VIEW http://maps.google.com/maps?saddr=18.79,98.98&daddr=18.789,98.974", s.Screen);
            s.Run("item recyclerView 1 img_CallOut");
            Assert.Contains("outside intent: android.intent.action.DIAL tel:053-999-200", s.Screen);
            s.Run("tap navigation_Hospital_Map", "marker 1");
            Assert.Contains("[TextView txt_HospitalName] \"โรงพยาบาลนครพิงค์\"", s.Screen);
            s.Run("longinfo");
            Assert.Contains("outside intent: android.intent.action.DIAL tel:053-999-200", s.Screen);
        }
    }
}
