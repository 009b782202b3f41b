using Xunit;

namespace CyviMex.Tests
{
    public class AssetTests
    {
        static Session AssetMenu(string device = "DEV-0001", string pin = "123456", string tab = "tab 1")
        {
            return Session.SignedIn(device, pin, tab, "item main_viewpager 0");
        }

        /// <summary>Sets the filter dialog's result and type boxes (they keep the last filter's state) and searches.</summary>
        static void Search(Session s, string boxes)
        {
            string[] ids = { "Rec1", "Rec2", "Rec3", "Type1", "Type2" };
            for (int i = 0; i < 5; i++)
            {
                string id = "dialog_avs_filter_checkBox" + ids[i];
                if (s.Screen.Contains("[CheckBox " + id + "]") && s.Screen.Split('\n').First(l => l.Contains(id)).Contains("(checked)") != (boxes[i] == '1')) s.Run("check " + id);
            }
            s.Run("tap buttonSave");
        }

        [Fact]
        public void RoundMenuOpensTheCheckOfTheRound()
        {
            using var s = AssetMenu();
            Assert.Contains("== AVSMenu", s.Screen);
            Assert.DoesNotContain("ไม่อนุญาตให้ใช้งาน", s.Screen);
            s.Run("tap btnPart4", "type edtAssetKey 100000012347", "tap ibnSubmit");
            Assert.Contains("[TextView txtViewTagSSerial] \"LG24-0003\"", s.Screen);
        }

        [Fact]
        public void WithoutPermissionCardsFourToSixAreGreyedOut()
        {
            using var s = AssetMenu("DEV-0002", "654321", "tab 0");
            Assert.Contains("[CardView btnPart4] (tap) (disabled)", s.Screen);
            Assert.Contains("[TextView txtSub6] \"ไม่อนุญาตให้ใช้งาน\"", s.Screen);
            Assert.Contains("== AVSTagSearch", s.Run("tap btnPart1"));
        }

        [Fact]
        public void WithoutARoundTheRoundCardsStayOnTheMenu()
        {
            using var s = Session.SignedIn();
            s.Store.Table("avsRounds").Clear();
            s.Run("tab 1", "item main_viewpager 0");
            foreach (var card in new[] { "btnPart4", "btnPart5", "btnPart6" })
                Assert.DoesNotContain("error:", s.Run("tap " + card));
            Assert.Contains("== AVSMenu", s.Screen);
        }

        [Fact]
        public void LookUpAnAssetByTagOrBarcode()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart1", "check rdoSearchAssetTag", "type edtSearchAssetKey 100000012346", "tap btnSearchAssetTag");
            Assert.Contains("[TextView txtViewTagSEmpName] \"สมหญิง รักงาน\"", s.Screen);
            s.Run("type edtSearchAssetKey XYZ", "tap btnSearchAssetTag");
            Assert.Contains("ไม่พบข้อมูล  ' XYZ '", s.Screen);
            s.Run("check rdoSearchAssetBarCode", "tap btnSearchAssetBarcode", "scan DL5420-0001");
            Assert.Contains("[TextView txtViewTagSTag] \"100000012345\"", s.Screen);
        }

        [Fact]
        public void CheckWithWrongOwnerNotifiesTheNewOwner()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart4", "scan 100000012345", "check radioFound", "tap txtViewAssetFoundCase", "item EmployeeList 1",
                "type txtViewAssetNewOwner 1000", "tap btnSearch", "item EmployeeList 1", "check checkBoxRec10", "tap btnSave", "dialog positive");
            Assert.Contains("== AVSCheck", s.Screen);
            s.Run("type edtAssetKey 100000012345", "tap ibnSubmit");
            Assert.Contains("[EditText txtViewAssetNewOwner] \"100002 สมหญิง รักงาน\"", s.Screen);
            Assert.Contains("[TextView txtViewTagSUserAV] \"100001 สมชาย ใจดี\"", s.Screen);

            var owner = s.Launch("DEV-0002", 13.7563, 100.5018);
            foreach (var d in "654321") owner.Run("tap number" + d);
            Assert.Contains("\"แจ้งเตือนจากระบบ\"", owner.Run("tap action_inbox"));
        }

        [Fact]
        public void RegisterAnExtraAssetThenEditIt()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart4", "type edtAssetKey NEWTAG000002", "tap ibnSubmit", "type txtViewAssetSerialAdd SN-1",
                "tap txtViewAssetCategoryAdd", "item EmployeeList 2", "tap txtViewAssetLocationAdd", "item EmployeeList 1",
                "type txtViewAssetNewOwnerAdd 1000", "tap btnSearchAdd", "item EmployeeList 0", "tap btnSaveAdd", "dialog positive");
            s.Run("scan NEWTAG000002");
            Assert.Contains("มีข้อมูลในรายการ 'พบเพิ่ม' แล้ว", s.Screen);
            Assert.Contains("[EditText txtViewAssetCategoryAdd] \"จอภาพ\"", s.Screen);
            Assert.Contains("[EditText txtViewAssetLocationAdd] \"BKK-LKB | ชุมสายลาดกระบัง\"", s.Screen);
        }

        [Fact]
        public void SaveRulesOfTheCheckAndExtraForms()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart4", "type edtAssetKey 100000012347", "tap ibnSubmit", "check radioNotFound", "tap btnSave", "dialog positive");
            Assert.Contains("toast: กรุณาระบุหมายเหตุ", s.Screen);
            s.Run("check radioFound", "tap txtViewAssetFoundCase", "item EmployeeList 2", "tap btnSave", "dialog positive");
            Assert.Contains("toast: กรุณาระบุสถานที่ตั้ง", s.Screen);

            s.Run("back", "dialog positive", "type edtAssetKey NEW000000099", "tap ibnSubmit", "type txtViewAssetTagAdd 100000012346",
                "tap txtViewAssetCategoryAdd", "item EmployeeList 0", "tap txtViewAssetLocationAdd", "item EmployeeList 0",
                "type txtViewAssetNewOwnerAdd 1000", "tap btnSearchAdd", "item EmployeeList 0", "tap btnSaveAdd", "dialog positive");
            Assert.Contains("พบข้อมูล Tag นี้แล้วในระบบตรวจทรัพย์สินไม่สามารถเพิ่มได้", s.Screen);
        }

        [Fact]
        public void AFailedCheckSaveLetsTheUserRetry()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart4", "type edtAssetKey 100000012347", "tap ibnSubmit", "check radioNotFound", "type txtViewRemark ไม่พบที่โต๊ะ");
            s.Dispose(); // the backend goes away, so the save request fails
            s.Run("tap btnSave", "dialog positive");
            Assert.Contains("toast: การบันทึกไม่สำเร็จ", s.Screen);
            Assert.DoesNotContain("Uploading Data...", s.Screen);
        }

        [Fact]
        public void FilterConfirmReloadsTotalsAndEditStillOpens()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart5", "type edtEmployee 1000", "tap image_search", "item EmployeeList 1");
            Search(s, "11011");
            Assert.Contains("[TextView sumFound] \"1\"", s.Screen);
            Assert.Contains("[TextView sumNotFound] \"1\"", s.Screen);
            s.Run("item recyclerView 1", "item recyclerView 1 btnOK", "dialog positive");
            Assert.Contains("[TextView sumFound] \"2\"", s.Screen);
            Assert.Contains("[TextView sumNotFound] \"0\"", s.Screen);
            s.Run("item recyclerView 0", "item recyclerView 0 btnEdit");
            Assert.Contains("== AVSCheckFound", s.Screen);
            Assert.Contains("[TextView txtViewTagSTag] \"100000012346\"", s.Screen);
        }

        [Fact]
        public void AFailedConfirmInTheFilterListLetsTheUserRetry()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart5", "type edtEmployee 1000", "tap image_search", "item EmployeeList 1");
            Search(s, "11011");
            s.Run("item recyclerView 1");
            s.Dispose(); // the backend goes away, so the save request fails
            s.Run("item recyclerView 1 btnOK", "dialog positive");
            Assert.Contains("toast: การบันทึกไม่สำเร็จ", s.Screen);
            Assert.DoesNotContain("-- dialog", s.Screen);
        }

        [Fact]
        public void FilterDialogRefusesAnUnpickedEmployee()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart5", "type edtEmployee 100002", "tap buttonSave");
            Assert.Contains("toast: กรุณากดค้นหาพนักงงาน", s.Screen);
            s.Run("check rdoLocation", "tap edtLocationCode", "item EmployeeList 0");
            Search(s, "10110");
            Assert.Contains("[recyclerView: 3 rows]", s.Screen);
            Assert.Contains("[TextView sumAll] \"3\"", s.Screen);
        }

        [Fact]
        public void MyAssetsListTotalsAndSearch()
        {
            using var s = AssetMenu();
            s.Run("tap btnPart6");
            Assert.Contains("[TextView txtSumAll] \"3\"", s.Screen);
            Assert.Contains("[TextView txtSumFound] \"1\"", s.Screen);
            Assert.Contains("[TextView txtSumNull] \"2\"", s.Screen);
            s.Run("search LKB");
            Assert.Contains("[recyclerView: 1 rows]", s.Screen);
            Assert.Contains("\"LG24-0003\"", s.Screen);
        }
    }
}
