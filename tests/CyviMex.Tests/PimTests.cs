using Xunit;

namespace CyviMex.Tests
{
    public class PimTests
    {
        static Session Pim()
        {
            return Session.SignedIn("DEV-0001", "123456", "tab 1", "item main_viewpager 1");
        }

        static string Row(string tag, string name, int amount)
        {
            return "[TextView txtPimLvItemTag] \"" + tag + "\" [TextView txtPimLvItemName] \"" + name + "\" [TextView txtPimLvItemCost] \"" + amount + "\"";
        }

        [Fact]
        public void ScannedItemShowsItsHolderWhoseItemsOpenFromIt()
        {
            using var s = Pim();
            s.Run("tap btnPim1", "scan PIMINV://1002");
            Assert.Contains("== PIMMenuSearch", s.Screen);
            Assert.Contains("url https://pim.example/pim/showInventoryPhoto.php?itemTag=1002 [TextView txtViewTagQRTag] \"PIMINV://1002\" [TextView txtViewTagQRName] \"หัวต่อ RJ45\"", s.Screen);
            Assert.Contains("[TextView lblEmpID] \"100001\" [TextView lblEmpName] \"สมชาย ใจดี\"", s.Screen);
            s.Run("item recyclerViewPIM 0 lblEmpName");
            Assert.Contains("== PIMMenuSearchEmployee", s.Screen);
            Assert.Contains("[TextView txtEmpID] \"100001\"", s.Screen);
            Assert.Contains("[recyclerSearchPIM: 2 rows]", s.Screen);
        }

        [Fact]
        public void TransferMovesPartOfMyItemToTheOtherPerson()
        {
            using var s = Pim();
            s.Run("tap btnPim2", "longitem my_recycler_view 1", "item my_recycler_view 1 chkPIMSelect", "tap bn_TransferPIM",
                "pick spnPimTransfer 2", "pick spnPimLocationBack 2", "type edtListPimDesc 4", "tap btnCategory");
            Assert.Contains("toast: Transfer Success", s.Screen);
            Assert.Contains(Row("PIMINV://1002", "หัวต่อ RJ45", 6), s.Screen);
            s.Run("back", "tap btnPim1", "scan PIMEMP://100002");
            Assert.Contains("[TextView textViewPIMDescription] \"หัวต่อ RJ45\" [TextView txtItemAmount] \"4\"", s.Screen);
        }

        [Fact]
        public void ScanOfAnUnknownItemOrAPersonOrNothing()
        {
            using var s = Pim();
            s.Run("tap btnPim1", "scan PIMINV://9999");
            Assert.Contains("message: ไม่พบข้อมูล", s.Screen);
            s.Run("dialog positive", "back", "tap btnPim1", "scan PIMEMP://100002");
            Assert.Contains("[TextView txtEmpName] \"สมหญิง รักงาน\"", s.Screen);
            Assert.Contains("[recyclerSearchPIM: 1 rows]", s.Screen);
            s.Run("back", "tap btnPim1", "back");
            Assert.Contains("== PIMMenu", s.Screen);
            Assert.DoesNotContain("-- dialog", s.Screen);
        }

        [Fact]
        public void SelectModeLocksPullToRefreshUntilItEnds()
        {
            using var s = Pim();
            s.Run("tap btnPim2", "longitem my_recycler_view 0", "refresh swipeRefreshLayout");
            Assert.Contains("nothing to refresh", s.Screen);
            s.Run("menu tagsPIMSelectAll_menu");
            Assert.Contains("action mode: 2 รายการ", s.Screen);
            Assert.Contains("[BottomNavigationView bottomNavigationPIM]", s.Screen);
            s.Run("back");
            Assert.DoesNotContain("action mode", s.Screen);
            Assert.DoesNotContain("chkPIMSelect", s.Screen);
            s.Run("refresh swipeRefreshLayout");
            Assert.DoesNotContain("nothing to refresh", s.Screen);
        }

        [Fact]
        public void EditSavedWithoutRetypingTheNameKeepsIt()
        {
            using var s = Pim();
            s.Run("tap btnPim2", "item my_recycler_view 0 liPIMdetail", "type edtPIMPriceEdit 3600", "tap btnPIMEdit");
            Assert.Contains("toast: แก้ไขข้อมูลสำเร็จ", s.Screen);
            Assert.Contains(Row("PIMINV://1001", "สาย LAN Cat6", 5), s.Screen);
        }

        [Fact]
        public void RefillUseAndRejectChangeMyList()
        {
            using var s = Pim();
            s.Run("tap btnPim2", "longitem my_recycler_view 0", "item my_recycler_view 0 chkPIMSelect", "tap bn_AddOldPIM",
                "type edtListPimRefill 2", "tap btnSetRefill");
            Assert.Contains(Row("PIMINV://1001", "สาย LAN Cat6", 7), s.Screen);
            s.Run("longitem my_recycler_view 0", "item my_recycler_view 0 chkPIMSelect", "tap bn_UsePIM", "type edtListPimDesc 8", "tap btnUse");
            Assert.Contains("message: การเชื่อมต่อล้มเหลว กรุณาลองใหม่1", s.Screen);
            s.Run("dialog positive", "type edtListPimDesc 3", "tap btnUse");
            Assert.Contains(Row("PIMINV://1001", "สาย LAN Cat6", 4), s.Screen);
            s.Run("longitem my_recycler_view 1", "item my_recycler_view 1 chkPIMSelect", "tap bn_DeletePIM", "dialog positive");
            Assert.Contains("toast: Reject Success", s.Screen);
            Assert.Contains("[my_recycler_view: 1 rows]", s.Screen);
        }

        [Fact]
        public void AddedItemNeedsEveryFieldThenShowsInMyList()
        {
            string photo = Session.Photo(1, 1, 1);
            using var s = Pim();
            s.Run("tap btnPim2", "menu action_plus", "pick spnQRCategory 3", "type txtQRAssetName สาย LAN Cat5e", "type txtQRAssetDesc ม้วน 100 เมตร",
                "type txtQRAssetAmount 4", "type txtQRPerPiece 900", "tap imgQRUpload", "tap btnPicImaRO", "photo " + photo, "tap btnQRUpload");
            Assert.Contains("toast: กรุณากรอกข้อมูลให้ครบถ้วน", s.Screen);
            s.Run("pick spnQRLocation 2", "tap btnQRUpload");
            Assert.Contains("toast: เพิ่มข้อมูลสำเร็จ", s.Screen);
            Assert.Contains("[TextView txtPimLvItemName] \"สาย LAN Cat5e\" [TextView txtPimLvItemCost] \"4\"", s.Screen);
        }
    }
}
