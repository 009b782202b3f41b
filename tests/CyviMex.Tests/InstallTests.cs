using Xunit;

namespace CyviMex.Tests
{
    public class InstallTests
    {
        [Fact]
        public void CorrectedDpAndPortAreReadBack()
        {
            using var s = FaultTests.Open("M104-2", lat: 13.746, lng: 100.534);
            Assert.Contains("#0 [TextView txtViewFullName] \"วรรณา ศรีสุข\"", s.Screen);
            s.Run("item recyclerViewInstallList 0", "type txtViewInsDP DP-PTW-08/3", "type txtViewInsPAIR P1-0901", "type txtViewInsPort 21", "tap btnEditNetwork", "dialog positive");
            Assert.Contains("title: บันทึกสำเร็จ", s.Screen);
            s.Run("dialog positive", "back", "item recyclerViewInstallList 0");
            Assert.Contains("[EditText txtViewInsDP] \"DP-PTW-08/3\"", s.Screen);
            Assert.Contains("[EditText txtViewInsPAIR] \"P1-0901\"", s.Screen);
            Assert.Contains("[TextView txtPortPositionStateFT] \"0/2/21\"", s.Run("tap img_btnLinePerformance"));
        }

        [Fact]
        public void AJobNotStartedCannotBeSavedAndNavigationGoesToTheJob()
        {
            using var s = FaultTests.Open("M104-2");
            s.Run("search ณัฐ", "item recyclerViewInstallList 0");
            Assert.Contains("[TextView txtViewInsRequestNo] \"RQ6701102\"", s.Screen);
            Assert.Contains("[Button btnEditNetwork] \"บันทึกข้อมูลโครงข่าย\" (disabled)", s.Screen);
            Assert.Contains("outside intent: android.intent.action.VIEW http://maps.google.com/maps?saddr=13.7563,100.5018&daddr=13.7531,100.5262", s.Run("tap img_btnGoogleMap"));
        }

        [Fact]
        public void WithNoJobsTypingInTheSearchBoxDoesNotCrash()
        {
            using var s = new Session();
            s.Store.Table("installJobs").Clear();
            s.Pin("123456");
            s.Run("tab 2", "item main_viewpager 4", "dialog positive", "search ณัฐ");
            Assert.Contains("toast: คุณกำลังค้นหาข้อความ : ณัฐ", s.Screen);
        }

        [Fact]
        public void AMapPinOpensItsJobOnceAndRefreshRedrawsThePins()
        {
            using var s = FaultTests.Open("M104-2");
            s.Run("tap action_map", "marker 0");
            Assert.Contains("== PageInstallDetail | Req : RQ6701102", s.Screen);
            Assert.Contains("== PageInstallation", s.Run("back"));
            s.Run("tap action_list", "refresh swiperefreshlayout", "tap action_map");
            Assert.Contains("marker 2: RQ6701105", s.Screen);
            Assert.DoesNotContain("marker 3:", s.Screen);
        }
    }
}
