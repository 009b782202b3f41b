using System.Text.RegularExpressions;
using Xunit;

namespace CyviMex.Tests
{
    public class FaultTests
    {
        /// <summary>Signs in and opens the main-menu item with this system code.</summary>
        internal static Session Open(string code, string device = "DEV-0001", string pin = "123456", double lat = 13.7563, double lng = 100.5018)
        {
            var s = new Session(device, lat, lng);
            s.Pin(pin);
            s.Run("tab 2");
            s.Run("item main_viewpager " + Regex.Match(s.Screen, "#(\\d+) \\[TextView\\] \"" + code + " ").Groups[1].Value);
            return s;
        }

        static string Marker(Session s, string title)
        {
            return "marker " + Regex.Match(s.Screen, "marker (\\d+): " + Regex.Escape(title)).Groups[1].Value;
        }

        [Fact]
        public void SearchThenTapOpensTheSearchedTicket()
        {
            using var s = Open("M107");
            Assert.Contains("[recyclerview2: 4 rows]", s.Run("refresh refreshLayout"));
            Assert.Empty(s.Store.Table("errorLogs"));
            s.Run("search ชัยวัฒน์", "item recyclerview2 0");
            Assert.Contains("[TextView txtViewFTicketNo] \"TT6701003\"", s.Screen);
            Assert.Contains("[TextView txtViewFCustName] \"ชัยวัฒน์ ดีมาก\"", s.Screen);
        }

        [Fact]
        public void NodeModeDrawsNodesAndANodeOpensItsTickets()
        {
            using var s = Open("M107");
            s.Run("tap radioButton_node", "tap tab_map");
            Assert.Contains("BKK-PTW01 | 1 @13.7466,100.5347", s.Screen);
            Assert.Contains("circle: 13.7466,100.5347 r=700", s.Screen);
            s.Run(Marker(s, "BKK-PTW01 | 0"));
            Assert.Contains("== PageTUFaultListByLocationCode | XDSL : BKK-PTW01", s.Screen);
            Assert.Contains("[recyclerview2: 1 rows]", s.Screen);
            Assert.Contains("\"TT6701003\"", s.Run("item recyclerview2 0"));
            Assert.DoesNotContain("-- dialog", s.Run("back", "back"));
            Assert.Contains("marker 0: TT6701001", s.Run("tap radioButton_cust"));
        }

        [Fact]
        public void FarFromBangkokOnlyTheNearbyTicketIsListed()
        {
            using var s = Open("M107", "DEV-0003", "111111", 18.7883, 98.9853);
            Assert.Contains("[recyclerview2: 1 rows]", s.Screen);
            Assert.Contains("marker 0: TT6701005 @18.7969,98.9668", s.Run("tap tab_map"));
            Assert.Contains("marker 0: TT6701005", s.Run("tap radioButton_cust"));
            Assert.Empty(s.Store.Table("errorLogs"));
            s.Run("back", "dialog positive");

            using var far = Open("M107", "DEV-0003", "111111", 7.8804, 98.3923);
            Assert.Contains("[recyclerview2: 0 rows]", far.Screen);
            Assert.Contains("toast: ไม่พบข้อมูล\n", far.Run("tap radioButton_node"));
        }

        [Fact]
        public void HistoryShowsTheTicketsAccountAndSearchesIt()
        {
            using var s = Open("M107");
            s.Run("item recyclerview2 3", "tap FaultHistory");
            Assert.Contains("== PageFaultHistory", s.Screen);
            Assert.Contains("[recyclerView: 2 rows]", s.Screen);
            s.Run("search TT6611");
            Assert.Contains("[recyclerView: 1 rows]", s.Screen);
            Assert.Contains("[TextView invest] \"สายดรอปวายร์ชื้น เปลี่ยนสายใหม่\"", s.Screen);
        }

        [Fact]
        public void LinePerformanceOpensTheScreenOfTheLineType()
        {
            using var s = Open("M107");
            s.Run("item recyclerview2 3", "tap img_btn_LinePerformance");
            Assert.Contains("== FaultLinePerformanceActivity", s.Screen);
            Assert.Contains("[TextView txtPortPositionStateFT] \"0/2/14\"", s.Screen);
            s.Run("back", "back", "item recyclerview2 1", "tap img_btn_LinePerformance");
            Assert.Contains("== FaultLinePerformanceFTTxActivity", s.Screen);
            Assert.Contains("[TextView new_linefttx_rxpower_label1] \"ผิดปกติ\"", s.Screen);
        }

        [Fact]
        public void RepairTeamSearchedOpensThatTeamsFaults()
        {
            using var s = Open("801");
            s.Run("item EmployeeList 0", "search BKK02", "item recyclerview_tpc 0");
            Assert.Contains("[TextView txt_team] \"TPC-BKK02\"", s.Screen);
            Assert.Contains("[recyclerview_faultTPC: 2 rows]", s.Screen);
            s.Run("search กนก", "item recyclerview_faultTPC 0");
            Assert.Contains("[TextView txtViewFTicketNo] \"TT6701004\"", s.Screen);
            Assert.Contains("[TextView txtViewFTeamCode] \"TPC-BKK02\"", s.Screen);
        }

        [Fact]
        public void ACarOnTheTeamsMapOpensItsTeamAndAnotherProvinceReloads()
        {
            using var s = Open("801");
            s.Run("item EmployeeList 0", "tap nav_map");
            s.Run(Marker(s, "TU|TPC-BKK01"));
            Assert.Contains("[TextView txt_plate] \"1กข1234\"", s.Screen);
            Assert.Contains("[TextView txt_status] \"จอดตรงจุดจอดหลัก\"", s.Screen);
            Assert.Contains("[recyclerview_faultTPC: 2 rows]", s.Run("info"));
            Assert.Contains("[TextView txt_team] \"TPC-BKK01\"", s.Screen);
            s.Run("back", "menu menu_Province", "item EmployeeList 1");
            Assert.Contains("marker 0: TU|TPC-NBI01", s.Screen);
            Assert.DoesNotContain("Ticket|", s.Screen);
        }
    }
}
