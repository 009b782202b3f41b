using Android.Views;
using StandIn;
using Xunit;

namespace CyviMex.Tests
{
    public class VehicleTests
    {
        internal static Session Car(string plate, string device = "DEV-0001", string pin = "123456")
        {
            return Session.SignedIn(device, pin, "tab 3", "item main_viewpager 0", "search " + plate, "item recyclerViewCar 0");
        }

        [Fact]
        public void PickACarOfMyRegionBySearch()
        {
            using var s = new Session();
            s.Pin("123456");
            s.Run("tab 3", "item main_viewpager 0");
            Assert.Contains("[recyclerViewCar: 3 rows]", s.Screen);
            Assert.DoesNotContain("4งจ3456", s.Screen);
            s.Run("search นนทบุรี");
            Assert.Contains("[recyclerViewCar: 1 rows]", s.Screen);
            s.Run("item recyclerViewCar 0");
            Assert.Contains("== CarInspectionMenu | ทะเบียน : 3ขง9012", s.Screen);
            Assert.Contains("[CardView btnBillFuel] (tap)", s.Screen);
            Assert.DoesNotContain("btnGps", s.Screen);
        }

        [Fact]
        public void InspectInThreePartsWithFourPhotosThenSeeItInHistory()
        {
            using var s = Car("2กค");
            s.Run("tap btnCarInspection", "check rdoCarInsU1", "type txtCarInsRea1 กระจกร้าว", "check rdoCarInsU3", "type txtCarInsRea3 ไฟหน้าขวาดับ", "check chkConfirm", "dialog positive");
            Assert.Contains("*1:เครื่องยนต์", s.Screen);
            // the mirror is set back to normal and confirmed again: only the light stays abnormal
            s.Run("tab 0", "check rdoCarInsN1", "check chkConfirm", "dialog positive");
            Assert.Contains("*1:เครื่องยนต์", s.Screen);
            s.Run("check chkConfirm", "dialog positive");
            Assert.Contains("*2:ตัวรถรอบคัน", s.Screen);
            var sides = new[] { ("1", Session.Photo(255, 0, 0)), ("2", Session.Photo(0, 255, 0)), ("3", Session.Photo(0, 0, 255)), ("4", Session.Photo(255, 255, 0)) };
            // front and right abnormal, refused for want of photos, then the front set back to normal
            s.Run("check rdoCarInsU1", "type txtCarInsR1 กันชนบุบ", "check rdoCarInsU3", "type txtCarInsR3 ประตูขวาบุบ", "check chkConfirmPart3", "dialog positive", "check rdoCarInsN1");
            foreach (var (n, file) in sides) s.Run("tap ibtCarInsImag" + n, "photo " + file);
            Assert.Contains("[ImageButton ibtCarInsImagShow4]", s.Screen);
            s.Run("tap ibtCarInsImagShow2");
            Assert.Contains("[ImageView imgGoPro] bitmap 8x6", s.Screen);
            // the preview closed with the back key takes its spinner with it
            Assert.DoesNotContain("Loading Image", s.Run("back"));
            s.Run("check chkConfirmPart3", "dialog positive");
            Assert.Contains("สิ้นสุดการตรวจสอบ", s.Screen);
            s.Run("dialog positive");
            Assert.Contains("== CarInspectionMenu", s.Screen);
            s.Run("tap btnCarInspectionHistory");
            Assert.Contains("[inspection_history_recycler_view: 1 rows]", s.Screen);
            Assert.Contains("\"100001 สมชาย ใจดี\" [TextView title_one_inspection] \"ผิดปกติ 1 รายการ (light)\" [TextView title_two_inspection] \"ปกติ\" [TextView title_three_inspection] \"ผิดปกติ 1 รายการ (right)\"", s.Screen);
        }

        [Fact]
        public void InspectionHistoryOfACarWithSearch()
        {
            using var s = Car("1กข");
            s.Run("tap btnCarInspectionHistory");
            Assert.Contains("[inspection_history_recycler_view: 10 rows]", s.Screen);
            s.Run("search oilLevel");
            Assert.Contains("[inspection_history_recycler_view: 1 rows]", s.Screen);
            Assert.Contains("\"ผิดปกติ 1 รายการ (oilLevel)\"", s.Screen);
            // with the search cleared, the next page shows
            s.Run("search ", "scroll inspection_history_recycler_view", "wait");
            Assert.Contains("[inspection_history_recycler_view: 11 rows]", s.Screen);
            Assert.Matches("#10 .*\"ผิดปกติ 1 รายการ \\(wiper\\)\"", s.Screen);
        }

        [Fact]
        public void AddAnOilBillWithItsPhotoViewItThenDeleteIt()
        {
            using var s = Car("2กค");
            s.Run("tap btnBillFuel", "tap fab_add");
            Assert.Contains("[TextView viewOBNameDiv] \"ฝ่ายปฏิบัติการโครงข่าย ภาค 1\"", s.Screen);
            string today = DateTime.Today.ToString("d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            s.Run("tap viewOBDateOilFill", "type datePicker_dl " + today, "tap dl_UpdateButton", "type editOBCarMile 45210",
                "tap iBUpOilBillImage", "photo " + Session.Photo(200, 200, 200), "tap btnCarInsClose", "dialog positive");
            Assert.Contains("การบันทึกเสร็จสิ้น", s.Screen);
            s.Run("dialog positive");
            Assert.Contains("[recyclerView: 1 rows]", s.Screen);
            Assert.Contains("[TextView txtMile_OBT] \"45210\"", s.Screen);
            s.Run("item recyclerView 0 btnView_OBT");
            Assert.Contains("[ImageView image_show] bitmap 2048x1536", s.Screen);
            s.Run("tap textClose", "item recyclerView 0 btndelete_OBT", "dialog positive");
            Assert.Contains("[recyclerView: 0 rows]", s.Screen);
        }

        [Fact]
        public void WhereTheCarIsNowFromTheHiddenGpsCard()
        {
            using var s = Car("1กข");
            // The menu hides its GPS card (CarInspectionMenu.cs:76); shown, its tap starts the screen.
            Host.Top.FindViewById(Resource.Id.btnGps).Visibility = ViewStates.Visible;
            s.Run("tap btnGps");
            Assert.Contains("== CarInsectionGPS | GPS : 1กข1234", s.Screen);
            Assert.Contains("[TextView txtViewGPSDriver] \"สมชาย ใจดี\"", s.Screen);
            Assert.Contains("[TextView txtViewGPSAddress] \"13.7601, 100.5102 ", s.Screen);
        }

        [Fact]
        public void InspectionPartsRefuseMissingReasonsAndPhotosAndLockLaterTabs()
        {
            using var s = Car("1กข");
            s.Run("tap btnCarInspection", "tab 2");
            Assert.Contains("tab 2 is disabled", s.Screen);
            s.Run("check rdoCarInsU1", "check chkConfirm", "dialog positive");
            Assert.Contains("toast: กรุณาระบุเหตุผล", s.Screen);
            Assert.Contains("*0:ระบบทั่วไป", s.Screen);
            s.Run("check rdoCarInsN1", "check chkConfirm", "dialog positive", "check chkConfirm", "dialog positive",
                "tap ibtCarInsImag1", "photo " + Session.Photo(1, 2, 3), "check chkConfirmPart3", "dialog positive");
            Assert.Contains("toast: กรุณาอัพโหลลดรูปภาพให้ครบถ้วน", s.Screen);
            Assert.DoesNotContain("สิ้นสุดการตรวจสอบ", s.Screen);
            s.Run("back", "dialog positive");
        }

        [Fact]
        public void OilBillNeedsItsPhotoAndOnlyItsAuthorMayDelete()
        {
            using var s = Car("3ขง");
            s.Run("tap btnBillFuel", "tap fab_add", "tap viewOBDateOilFill", "tap dl_UpdateButton", "type editOBCarMile 1200", "tap btnCarInsClose", "dialog positive");
            Assert.Contains("toast: กรุณาอัพโหลลดรูปภาพบิลน้ำมัน", s.Screen);
            s.Run("tap iBUpOilBillImage", "photo " + Session.Photo(9, 9, 9), "tap btnCarInsClose", "dialog positive", "dialog positive");
            Assert.Contains("[ImageButton btndelete_OBT]", s.Screen);

            var other = s.Launch("DEV-0002", 13.7563, 100.5018);
            foreach (var d in "654321") other.Run("tap number" + d);
            foreach (var c in new[] { "tab 2", "item main_viewpager 0", "search 3ขง", "item recyclerViewCar 0" }) other.Run(c);
            var screen = other.Run("tap btnBillFuel");
            Assert.Contains("[TextView txtMile_OBT] \"1200\"", screen);
            Assert.DoesNotContain("btndelete_OBT", screen);
        }
    }
}
