using Xunit;
using static CyviMex.Tests.VehicleTests;

namespace CyviMex.Tests
{
    public class AccidentTests
    {
        static Session Open(int row, string device = "DEV-0001", string pin = "123456")
        {
            return Session.SignedIn(device, pin, "tab 3", "item main_viewpager " + row);
        }

        /// <summary>An accident report filled in up to its last field, not yet sent.</summary>
        static Session Report(string remark, bool pickEmployee = true)
        {
            var s = Open(1);
            s.Run("tap btnCVRegister", "tap txtViewCar", "item EmployeeList 1", "type txtViewEmpNo 1000", "tap btnSearch");
            if (pickEmployee) s.Run("item EmployeeList 1");
            else s.Run("tap butClose");
            s.Run("tap txtViewAccidentDate", "type datePicker_dl 12/12/2026", "tap dl_UpdateButton",
                "tap txtViewAccidentTime", "type txtTimePicker 8:05", "tap btnTimeSelect", "type txtViewEmpTel 0812345678", "type txtViewRemark " + remark);
            return s;
        }

        [Fact]
        public void GuidanceAndAPlateGiveTheInsurerToCall()
        {
            using var s = Open(1);
            s.Run("tap btnCVGuideline");
            Assert.Contains("[TextView close] \"ปิด\"", s.Screen);
            s.Run("tap close", "type txtLabel 1กข", "tap btnSearch");
            Assert.Contains("[accident_car_recyclerview: 1 rows]", s.Screen);
            Assert.Contains("[TextView textInsuranceCompany] \"วิริยะประกันภัย\" [TextView textInsuranceID] \"VR-6612001\"", s.Screen);
            s.Run("item accident_car_recyclerview 0 btnPhone");
            Assert.Contains("outside intent: android.intent.action.CALL tel:02-118-8888", s.Screen);
        }

        [Fact]
        public void PlateListPagesWithoutAGapAndSearchesEvenWithNoRows()
        {
            using var s = Open(1);
            var cars = s.Store.Table("cars");
            for (int i = 1; i <= 12; i++)
            {
                var car = cars[0].DeepClone().AsObject();
                car["Whitelabel"] = "9ทด" + i.ToString("0000");
                cars.Add(car);
            }
            s.Run("tap btnCVGuideline", "tap close", "type txtLabel ทด", "tap btnSearch");
            Assert.Contains("[accident_car_recyclerview: 10 rows]", s.Screen);
            s.Run("scroll accident_car_recyclerview", "wait");
            Assert.Contains("[accident_car_recyclerview: 12 rows]", s.Screen);
            Assert.Contains("\"9ทด0011\"", s.Screen);

            s.Run("back", "dialog positive", "type txtLabel 0ฮฮ0000", "tap btnSearch");
            Assert.DoesNotContain("error:", s.Run("search กข"));
        }

        [Fact]
        public void ReportAnAccidentWithItsPlaceAndTwoPhotosThenAlert()
        {
            using var s = Report("ชนท้ายที่แยก");
            Assert.Contains("[EditText txtViewEmpNo] \"100002 สมหญิง รักงาน\"", s.Screen);
            Assert.Contains("[EditText txtViewSection] \"แผนกธุรการ\"", s.Screen);
            s.Run("tap txtMap");
            Assert.Contains("[TextView txtCurrentAddress] \"13.7563, 100.5018", s.Screen);
            s.Run("drag 0 13.7601 100.5102", "check confirmLocation", "dialog positive");
            Assert.Contains("[EditText txtViewLat] \"13.7601\"", s.Screen);
            s.Run("tap btnSubmitInf", "dialog positive", "tap btnImage", "photo " + Session.Photo(255, 0, 0) + " " + Session.Photo(0, 0, 255));
            Assert.Contains("[LinearLayout statusImg2] (tap)", s.Screen);
            s.Run("tap statusImg2");
            Assert.Contains("[ImageView GoProDialogImage] bitmap 8x6", s.Screen);
            s.Run("dialog positive", "tap btnClose", "dialog positive");
            Assert.Contains("ส่งไลน์และอีเมล์สำเร็จ", s.Screen);
            s.Run("dialog positive");
            Assert.Contains("== Accident", s.Screen);
        }

        [Fact]
        public void CheckATankWithAPhotoFindItInHistoryAndDeleteIt()
        {
            using var s = Open(2);
            s.Run("tap btnVehicle", "menu action_info");
            Assert.Contains("[TextView textShowPlace]", s.Screen);
            s.Run("tap textShowPlace");
            Assert.Contains("[recyclerViewSafetyFire: 3 rows]", s.Screen);
            s.Run("item recyclerViewSafetyFire 1 ibtnCheck", "type txtSFEC_UserCheck 100002", "longtap txtSFEC_UserCheck", "item EmployeeList 0",
                "check rdoSFEC_W2", "type txtSFEC_R2 สลักหลวม", "tap imgSFEC_Up", "photo " + Session.Photo(0, 255, 0), "tap btnSave", "dialog positive");
            Assert.Contains("การบันทึกเสร็จสิ้น", s.Screen);
            s.Run("dialog positive", "item recyclerViewSafetyFire 1 ibtnHistory");
            Assert.Contains("[recyclerView1: 1 rows]", s.Screen);
            Assert.Contains("[TextView Code] \"FE-BKK-002\" [TextView DateCheck] \"" + DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\" [TextView UserCheck] \"100002 สมหญิง รักงาน\"", s.Screen);
            s.Run("item recyclerView1 0 btnFireHistroy");
            Assert.Contains("[EditText txt2] \"สลักหลวม\"", s.Screen);
            s.Run("tap imgView");
            Assert.Contains("[ImageView imagePreView] bitmap 2048x1536", s.Screen);
            s.Run("dialog positive", "tap btnDelete", "dialog positive", "dialog positive");
            Assert.Contains("== SafetyFireExtinguisherHistory", s.Screen);
            Assert.DoesNotContain("สลักหลวม", s.Screen);
        }

        [Fact]
        public void ReportNeedsAnEmployeeFromTheListAndAlertNeedsAPhoto()
        {
            using var s = Report("ล้มเอง", pickEmployee: false);
            s.Run("tap btnSubmitInf");
            Assert.Contains("ชื่อผู้ได้รับอุบัติเหตุไม่ถูกต้อง", s.Screen);
            s.Run("dialog positive", "tap btnSearch", "item EmployeeList 0", "tap btnSubmitInf", "dialog positive", "tap btnClose");
            Assert.Contains("กรุณาอัพโหลดรูปภาพที่เกิดเหตุ !!", s.Screen);
        }

        [Fact]
        public void TankCheckNeedsAPhotoAPickedInspectorAndReasonsAndOnlyItsAuthorDeletes()
        {
            using var s = Open(2);
            s.Run("tap btnVehicle", "item recyclerViewSafetyFire 2 ibtnCheck", "tap btnSave", "dialog positive");
            Assert.Contains("toast: กรุณาอัพโหลดรูปภาพ", s.Screen);
            s.Run("tap imgSFEC_Up", "photo " + Session.Photo(5, 5, 5), "type txtSFEC_UserCheck 100002", "tap btnSave", "dialog positive");
            Assert.Contains("toast: ผู้ตรวจไม่ถูกต้อง", s.Screen);
            s.Run("longtap txtSFEC_UserCheck", "item EmployeeList 0", "check rdoSFEC_W1", "tap btnSave", "dialog positive");
            Assert.Contains("toast: กรุณาระบุเหตุผล", s.Screen);
            s.Run("back", "dialog positive", "item recyclerViewSafetyFire 0 ibtnHistory", "item recyclerView1 0 btnFireHistroy");
            Assert.Contains("[EditText txtUserCheck] \"100002 สมหญิง รักงาน\"", s.Screen);
            Assert.DoesNotContain("btnDelete", s.Screen);
        }
    }
}
