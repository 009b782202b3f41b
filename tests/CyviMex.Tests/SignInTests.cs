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
        }
    }
}
