using Xunit;

namespace CyviMex.Tests
{
    public class CustomerTests
    {
        static Session SignedIn()
        {
            return Session.SignedIn("DEV-0001", "123456", "wait", "tab 2");
        }

        [Fact]
        public void CustomerLookupShowsTheAccountsTabs()
        {
            using var s = SignedIn();
            Assert.Contains("[recycler_view: 2 rows]", s.Run("item main_viewpager 0", "type edtName วงศ์", "tap btnName"));
            Assert.Contains("[recycler_view: 1 rows]", s.Run("search 0012345"));
            s.Run("item recycler_view 0");
            Assert.Contains("[TextView txtDebt] \"631.30\"", s.Screen);
            Assert.Contains("[TextView txtRouterSN] \"SN110012345\"", s.Run("tab 1"));
            Assert.Contains("[TextView txtAddressInstall] \"55/2 ซ.จุฬา 5", s.Run("tab 2"));
            Assert.Contains("[RecyclerView: 3 rows]", s.Run("tab 4"));
            Assert.Contains("[TextView txtName] \"วิไล วงศ์ดี\" [TextView txtPhoneNo] \"089-765-4321\"", s.Run("tab 7"));
            Assert.Contains("outside intent: android.intent.action.DIAL tel:081-234-5678", s.Run("tap btnContactPersonCall"));
            Assert.Contains("[TextView txtCause] \"Accept\" [TextView txtTerminateCause] \"Lost-Carrier\"", s.Run("tab 9"));
            Assert.Contains("== CustomerInfoSearch", s.Run("menu menuSearch_AccessNumberPopup", "dialog positive"));
        }

        [Fact]
        public void SearchRefusesShortNamesAndWrongAccounts()
        {
            using var s = SignedIn();
            s.Run("item main_viewpager 0", "type edtName มณี", "tap btnName");
            Assert.Contains("toast: กรุณาระบุอย่างน้อย 4 ตัวอักษร", s.Screen);
            s.Run("tap rdoAcc", "type edtAcc 11002345", "tap btnAcc");
            Assert.Contains("toast: กรุณาระบุตัวเลข 9 หลัก", s.Screen);
            Assert.Contains("message: ไม่พบข้อมูลลูกค้า", s.Run("type edtAcc 119999999", "tap btnAcc"));
            s.Run("dialog positive", "back", "type edtAcc 110023456", "tap btnAcc");
            Assert.Contains("[TextView account_no] \"110023456\"", s.Screen);
        }

        [Fact]
        public void LocationDrillDownEndsOnTheSplittersCustomer()
        {
            using var s = SignedIn();
            s.Run("item main_viewpager 2", "type txtPageNetworkInfoSearchLocation BKK-PTW01", "tap btnPageNetworkInfoSearchLocationSearch");
            Assert.Contains("[TextView txtItemNetworkInfoDSLAMChildGPONName] \"GPON 0/1/1\"", s.Screen);
            Assert.Single(s.Run("refresh refreshLayout", "tap mapNavi").Split('\n'), l => l.Contains("outside intent"));
            Assert.Contains("[TextView gpon] \"0/1/1\"", s.Run("item expandableListView 1"));
            Assert.Contains("[TextView txt_account_num] \"110012345\"", s.Run("item recyclerView 1"));
            Assert.Contains("[my_recycler_view: 0 rows]", s.Run("search 9999"));
            s.Store.Find("customers", "AccountNo", "110012345")["AccountName"] = "สมศักดิ์ ดีใจ";
            Assert.Contains("[TextView txt_pin_acc_name] \"3.สมศักดิ์ ดีใจ\"", s.Run("refresh refreshLayout"));
            Assert.Contains("[TextView txtAccountNo] \"110012345\"", s.Run("item my_recycler_view 0"));
            Assert.StartsWith("== NetworkInfo |", s.Run("menu menuSearch_AccessNumberPopup", "dialog positive"));
        }

        [Fact]
        public void CopperNodeOpensItsDPsAndAFibreNodeDoesNot()
        {
            using var s = SignedIn();
            s.Run("item main_viewpager 2", "tap rdoPageNetworkInfoSearchUserName", "type txtPageNetworkInfoSearchUserName chaiwat.d", "tap btnPageNetworkInfoSearchUserNameSearch");
            Assert.Contains("== NetworkInfoDslam", s.Run("item expandableListView 0"));
            Assert.Contains("[TextView txtDSP] \"DP-PTW-07\"", s.Run("item expandableListView 3"));
            Assert.Contains("daddr=13.7455,100.5365", s.Run("item recyclerView 0 imgNavigation"));
        }
    }
}
