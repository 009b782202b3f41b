using Xunit;

namespace CyviMex.Tests
{
    public class HrTests
    {
        [Fact]
        public void HrSummaryOfTwoEmployeesThroughThePersonalSignIn()
        {
            using var s = new Session();
            s.Pin("123456");
            s.Run("tab 4", "item main_viewpager 0");
            Assert.Contains("oauthPersonalLogin.php?employeeNo=100001", s.Screen);
            s.Run("submit password=hr100001");
            Assert.Contains("toast: login success", s.Screen);
            Assert.Contains("[PieChart pcLate] \"3 of 10\"\n    : สาย=3, โควต้า=7", s.Screen);
            Assert.Contains("[PieChart pcSickLeave] \"ป่วย 1/30\"", s.Screen);
            Assert.Contains("[TextView txt7] \"10.42% (เทียบกับเงินเดือน)\"", s.Screen);
            s.Run("back", "dialog positive", "item main_viewpager 0");
            Assert.Contains("[PieChart pcLate] \"3 of 10\"", s.Screen);

            var other = s.Launch("DEV-0003", 18.7883, 98.9853);
            foreach (var c in "111111".Select(d => "tap number" + d).Concat(new[] { "tab 4", "item main_viewpager 0", "submit password=hr200001" })) other.Run(c);
            var screen = other.Run("screen");
            Assert.Contains("[PieChart pcLate] \"1 of 8\"", screen);
            Assert.Contains("[TextView txtWorkDay] \"WORKDAY (08:00-17:00)\"", screen);
            Assert.Contains("[TextView txtVal1] \"4\"", screen);
        }

        [Fact]
        public void WrongHrPasswordStaysOnThePersonalSignIn()
        {
            using var s = new Session("DEV-0003");
            s.Pin("111111");
            s.Run("tab 4", "item main_viewpager 0", "submit password=hr100001");
            Assert.Contains("รหัสพนักงานหรือรหัสผ่านไม่ถูกต้อง", s.Screen);
            Assert.DoesNotContain("pcLate", s.Screen);
        }
    }
}
