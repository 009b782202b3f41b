using Xunit;

namespace CyviMex.Tests
{
    public class ProfileTests
    {
        static string Keys(Session s, string digits)
        {
            return s.Run(digits.Select(d => "tap btn_" + d).ToArray());
        }

        [Fact]
        public void NewPhotoIsCroppedSavedAndServedFromThenOn()
        {
            using var s = Session.SignedIn();
            string file = Session.Photo(40, 30, 20);
            s.Run("tap fabProfileSetting", "tap imgCamera", "tap buttonupload", "tap buttonAlbum", "photo " + file);
            Assert.Contains("[ImageView imageuploadsummary] bitmap 500x500", s.Run("tap btncrop"));
            // cropped again from another photo: one save sends one upload
            s.Run("tap buttonupload", "tap buttonAlbum", "photo " + Session.Photo(50, 60, 70), "tap btncrop");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.Run("tap buttonuploadsave"), "toast: UPLOAD SUCCESS"));
            Assert.Contains("[RoundedImageView imgEmployee] bitmap 200x200", s.Screen);
            s.Launch("DEV-0001", 13.7, 100.5);
            Assert.Contains("[RoundedImageView image_employee] bitmap 200x200", s.Screen);
        }

        [Fact]
        public void FavouritesStopAtFourAndTheMenuFollowsTheServer()
        {
            using var s = Session.SignedIn();
            s.Run("tap fabFavorite1", "item recyclerViewMain 3", "item recyclerViewMain 4");
            Assert.Contains("toast: Limit reached ( 4 items max )", s.Run("item recyclerViewMain 5"));
            Assert.Contains("[TextView txtButtonTitleEN] \"Personal Inventory\"", s.Run("search inv"));
            string menu = s.Run("back");
            Assert.Contains("M109 ช่องข่าวสารของฉัน", menu);
            Assert.Contains("M207 แม่แบบหน้าจอ", menu);
            // unstarred during a search: the full list and the backend keep the other favourites
            s.Run("tap fabFavorite1", "search inbox", "item recyclerViewMain 0", "search ");
            Assert.Contains("#0 [ImageView ImIcon] [TextView txtButtonTitleEN] \"Asset Verification\"", s.Screen);
            s.Run("back");
            Assert.DoesNotContain("INB กล่องข้อความ", s.Screen);
            Assert.Contains("M207 แม่แบบหน้าจอ", s.Screen);
        }

        [Fact]
        public void ChangedPinIsTheOnlyOneThatSignsIn()
        {
            using var s = Session.SignedIn();
            s.Run("tap fabProfileSetting", "tap btnChangePassword");
            Assert.Contains("\"New Password\"", Keys(s, "123456"));
            Assert.Contains("ไม่สามารถตั้งเหมือนรหัสเดิมได้", Keys(s, "123456"));
            s.Run("dialog positive");
            Keys(s, "654321");
            Assert.Contains("toast: เปลี่ยนรหัสผ่านใหม่สำเร็จ", Keys(s, "654321"));
            var phone = s.Launch("DEV-0001", 13.7, 100.5);
            Assert.Contains("toast: รหัส PIN ไม่ถูกต้อง", string.Concat("123456".Select(d => phone.Run("tap number" + d))));
            Assert.Contains("== MainMenu", string.Concat("654321".Select(d => phone.Run("tap number" + d))));
        }

        [Fact]
        public void ChangePinRefusesAWrongCurrentPinAndAMismatchedConfirmation()
        {
            using var s = Session.SignedIn();
            s.Run("tap fabProfileSetting", "tap btnChangePassword");
            Assert.Contains("รหัสผ่านไม่ถูกต้อง", Keys(s, "111111"));
            s.Run("dialog positive");
            Keys(s, "123456");
            Keys(s, "654321");
            Assert.Contains("รหัสผ่านไม่ตรงกัน", Keys(s, "654320"));
            Assert.Contains("\"Confirm Password\"", s.Run("dialog positive"));
        }

        [Fact]
        public void InvitationIsAcceptedAndChannelsFollowTheirSwitches()
        {
            using var s = Session.SignedIn();
            s.Run("tap fabProfileSetting", "tap btnSubScribe");
            Assert.Contains("\"ข่าวทีมภาค 1\"", s.Screen);
            Assert.Contains("[Switch mSwitch] \"ติดตาม\" (disabled, checked)", s.Run("tab 1"));
            Assert.Contains("\"ข่าวทีมภาค 2\"", s.Run("tab 2"));
            Assert.DoesNotContain("(checked)", s.Screen);
            Assert.Contains("toast: Subscribe!", s.Run("item viewpager 0 imStar"));
            Assert.Contains("(checked)", s.Run("refresh refreshLayout"));
            s.Run("tab 0", "item viewpager 0 imStar", "refresh refreshLayout");
            Assert.DoesNotContain("(checked)", s.Screen);
        }

        [Fact]
        public void ReadAloudFollowsTheSettingAcrossLaunches()
        {
            using var s = Session.SignedIn();
            Assert.Contains("speak: hello there", s.Run("push message=hello_there"));
            s.Run("tap fabProfileSetting", "tap btnNotificationSetting", "check switch1");
            Assert.DoesNotContain("speak:", s.Run("push message=quiet"));
            var phone = s.Launch("DEV-0001", 13.7, 100.5, StandIn.Host.DataDir);
            Assert.DoesNotContain("speak:", phone.Run("push message=still_quiet"));
        }

        [Fact]
        public void PushedNotificationOpensTheInboxAndARefreshedTokenIsKept()
        {
            using var s = Session.SignedIn();
            Assert.Contains("notification: New notice | Maintenance at 22:00", s.Run("push title=New_notice body=Maintenance_at_22:00"));
            Assert.Contains("== PageInboxGroup", s.Run("notification 0"));
            s.Run("token fcm-renewed-42");
            Assert.Equal("fcm-renewed-42", GlobalVariable.DeviceFCMToken);
        }
    }
}
