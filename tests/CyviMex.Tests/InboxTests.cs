using Xunit;

namespace CyviMex.Tests
{
    public class InboxTests
    {
        [Fact]
        public void ReadPageAndDeleteInboxMessages()
        {
            using var s = Session.SignedIn();
            var screen = s.Run("tap action_inbox");
            Assert.Contains("[TextView txtchannelName] \"ประกาศบริษัท\" [TextView txt_ChannelDescription] \"ข่าวประกาศจากสำนักงานใหญ่\" [TextView txtItemCountTotal] \"11\"", screen);

            screen = s.Run("item exListViewInboxGroup 1");
            Assert.Contains("== PageInbox | 11 ข้อความ", screen);
            Assert.Contains("[recyclerView: 10 rows]", screen);
            screen = s.Run("scroll recyclerView", "wait");
            Assert.Contains("[recyclerView: 12 rows]", screen);
            Assert.Contains("ข่าวประจำสัปดาห์ที่ 2\"", screen);

            screen = s.Run("item recyclerView 0");
            Assert.Contains("== PageInbox | 10 ข้อความ", screen);

            s.Run("longitem recyclerView 0", "item recyclerView 0 mCheckSelect", "item recyclerView 2 mCheckSelect");
            Assert.Contains("action mode: 2 รายการ", s.Screen);
            screen = s.Run("tap action_delete", "wait", "refresh swipeRefreshTreelist", "wait");
            Assert.Contains("[recyclerView: 10 rows]", screen);
            Assert.DoesNotContain("ตรวจสุขภาพประจำปี", screen);
            Assert.DoesNotContain("ข่าวประจำสัปดาห์ที่ 10\"", screen);

            screen = s.Run("back");
            Assert.Contains("\"ประกาศบริษัท\" [TextView txt_ChannelDescription] \"ข่าวประกาศจากสำนักงานใหญ่\" [TextView txtItemCountTotal] \"9\"", screen);
        }

        [Fact]
        public void PostToMyChannelShowsInLogAndSubscriberInbox()
        {
            using var s = Session.SignedIn();
            s.Run("tab 1", "item main_viewpager 2");
            Assert.Contains("[TextView txtChanel] \"ข่าวทีมภาค 1\"", s.Screen);
            s.Run("item My_recycler_view 0", "type edtMessage ประชุมด่วนบ่ายนี้", "tap imgSend");
            Assert.Contains("#0 [TextView txtSender] \"สมชาย ใจดี\" [TextView txtMessage] \"ประชุมด่วนบ่ายนี้\"", s.Screen);
            s.Run("back", "dialog positive");
            Assert.Contains("== CMChanelList", s.Screen);

            var subscriber = s.Launch("DEV-0002", 13.7563, 100.5018);
            foreach (var d in "654321") subscriber.Run("tap number" + d);
            subscriber.Run("tap action_inbox");
            var screen = subscriber.Run("item exListViewInboxGroup 4");
            Assert.Contains("[TextView txtViewTitle] \"แจ้งข่าวสาร\" [TextView txtViewMessage] \"ประชุมด่วนบ่ายนี้\"", screen);
        }

        [Fact]
        public void SentLogPagesEveryMessageOnce()
        {
            using var s = Session.SignedIn("DEV-0002", "654321", "item main_viewpager 2", "item My_recycler_view 0");
            var screen = s.Run("search สรุป", "search ", "scroll recyclerViewIncidentWorklist", "wait");
            Assert.Contains("[recyclerViewIncidentWorklist: 12 rows]", screen);
            Assert.Contains("#7 [TextView txtSender] \"สมหญิง รักงาน\" [TextView txtMessage] \"สรุปข่าวบริษัทประจำสัปดาห์ที่ 5 ", screen);
            s.Run("scroll recyclerViewIncidentWorklist", "wait", "type edtMessage ทดสอบ", "tap imgSend");
            Assert.Contains("[recyclerViewIncidentWorklist: 13 rows]", s.Run("scroll recyclerViewIncidentWorklist", "wait"));
        }

        [Fact]
        public void SelectAllThenBackLeavesSelectMode()
        {
            using var s = Session.SignedIn();
            s.Run("tap action_inbox", "item exListViewInboxGroup 1", "search สุขภาพ", "longitem recyclerView 0");
            Assert.Contains("action mode: กรุณาเลือกรายการ", s.Screen);
            Assert.DoesNotContain("bottomNavigationInbox", s.Screen);

            var screen = s.Run("menu tagsSelectAll_menu");
            Assert.Contains("action mode: 1 รายการ", screen);
            Assert.Contains("[CheckBox mCheckSelect] \"เลือก\" (checked)", screen);
            Assert.Contains("[BottomNavigationView bottomNavigationInbox]", screen);

            screen = s.Run("menu tagsSelectAll_menu");
            Assert.Contains("action mode: กรุณาเลือกรายการ", screen);
            Assert.DoesNotContain("bottomNavigationInbox", screen);

            screen = s.Run("back");
            Assert.DoesNotContain("action mode", screen);
            Assert.DoesNotContain("mCheckSelect", screen);
            Assert.Contains("== PageInbox", screen);
        }
    }
}
