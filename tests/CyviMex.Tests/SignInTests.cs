using Xunit;

namespace CyviMex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void UnknownDeviceIsSentToPinRegistration()
        {
            using var s = new Session("DEV-NEW");
            Assert.True(s.Screen.Contains("== MainActivity"), s.Screen);
            Assert.True(s.Screen.Contains("url: " + s.Url + "/Webservices/SyncMobile4/services/pinCreate.php?UUID=DEV-NEW"), s.Screen);
            Assert.Contains("form post", s.Screen);
            // Registering through the page ends on the menu, with the profile of the employee named there.
            Assert.Contains("== MainMenu", s.Run("submit employeeNo=100002 pin=222222 pin2=222222"));
            s.Run("tap fabProfileSetting");
            Assert.True(s.Screen.Contains("\"100002 สมหญิง รักงาน\""), s.Screen);
        }

        [Fact]
        public void DeviceWithoutWebSignInSignsInOnTheWebOnce()
        {
            using var s = new Session("DEV-0005");
            Assert.Contains("oauthLogin.php", s.Screen);
            Assert.Contains("รหัสพนักงานหรือรหัสผ่านไม่ถูกต้อง", s.Run("submit employeeNo=100003 password=web100001"));
            Assert.Contains("M308 เลือกพิกัดจากแผนที่", s.Run("submit employeeNo=100003 password=web100003"));
            Assert.Contains("\"100003 สมศักดิ์ เพียรดี\"", s.Run("tap fabProfileSetting"));
            s.Launch("DEV-0005", 18.79, 98.98);
            Assert.Contains("== DeviceLogin", s.Screen);
        }

        [Fact]
        public void RegisteredDeviceSignsInWithItsPin()
        {
            using var s = new Session("DEV-0001");
            Assert.Contains("[TextView textEmail] \"SOMCHAI\"", s.Screen);
            Assert.Contains("== MainMenu", s.Pin("123456"));
        }

        [Fact]
        public void WrongPinIsRefusedWithTheServersMessageAndForgotOpensRegistration()
        {
            using var s = new Session("DEV-0001");
            s.Pin("999999");
            Assert.Contains("toast: รหัส PIN ไม่ถูกต้อง", s.Screen);
            Assert.Contains("[Button pin_a6] \"\" (disabled)", s.Screen);
            Assert.Contains("pinCreate.php?UUID=DEV-0001", s.Run("tap numberForgot"));
        }

        [Fact]
        public void MenuShowsTheRegionsTabsAndAnItemStartsItsActivity()
        {
            using var s = new Session("DEV-0001");
            s.Pin("123456");
            Assert.Contains("M207 แม่แบบหน้าจอ", s.Run("tab 1"));
            s.Run("item main_viewpager 0", "back", "gps 13.8 100.6", "item main_viewpager 1", "back");
            Assert.Equal(new[] { "MainMenu 13.7563 100.5018 100001 DEV-0001", "AVSMenu 13.7563 100.5018 100001 DEV-0001", "PIMMenu 13.8 100.6 100001 DEV-0001" },
                s.Store.Table("deviceTrackers").Select(p => string.Join(" ", new[] { "FunctionUsedName", "Latitude", "Longitude", "EmployeeNO", "UUID" }.Select(f => Backend.Store.Text(p[f])))));
            Assert.Contains("== PageUserSetting", s.Run("tab 4", "item main_viewpager 1"));
            Assert.Contains("คุณต้องการออกจากระบบ ใช่หรือไม่", s.Run("back", "back"));
            Assert.Contains("(no activity: the app is closed)", s.Run("dialog positive"));
            var other = s.Launch("DEV-0003", 13.7, 100.5);
            "111111".ToList().ForEach(d => other.Run("tap number" + d));
            string tab = other.Run("tab 1");
            Assert.Contains("M308 เลือกพิกัดจากแผนที่", tab);
            Assert.DoesNotContain("M207", tab);
        }

        [Fact]
        public void ProfileHubShowsTheEmployeeAndSignOutIsRecorded()
        {
            using var s = new Session("DEV-0001");
            s.Pin("123456");
            s.Run("tap fabProfileSetting");
            Assert.Contains("[TextView textView59] \"100001 สมชาย ใจดี\"", s.Screen);
            Assert.Contains("[TextView textView61] \"วิศวกรโครงข่าย\"", s.Screen);
            Assert.Contains("-Version : 1.00.37", s.Run("tap btnAboutApp"));
            Assert.Contains("(no activity: the app is closed)", s.Run("dialog positive", "tap btnSingOut", "dialog positive"));
            Assert.Equal("", GlobalVariable.UserEmployeeNo);
            s.Launch("DEV-0001", 13.7, 100.5);
            Assert.Contains("pinCreate.php?UUID=DEV-0001", s.Screen);
        }

        [Fact]
        public void LinkAndSharedTextOpenTheirScreensAfterThePin()
        {
            using var s = new Session(open: "gps://portal.example/?scode=NET&lat=13.7485&lng=100.532");
            Assert.Contains("พิกัด : 13.7485, 100.532", s.Pin("123456"));
            using var t = new Session(share: "110012345");
            t.Pin("123456");
            Assert.Contains("== CustomerInfo", t.Screen);
            Assert.Contains("0810012345", t.Screen);
        }
    }
}
