// Part of the backend replacement: installation jobs of the user's team, their detail and the network values the installer records.
using System.Text.Json.Nodes;

namespace Backend
{
    public class Install : IEndpointGroup
    {
        // updateInstallNetworkDetail.php field → detail field.
        static readonly (string sent, string kept)[] Edits = { ("NewDP_PIN", "DP_PIN"), ("NewPair", "PRI_PAIR"), ("NewFTTX1", "SPLayer1"), ("NewFTTX2", "SPLayer2"), ("NewFTTX4", "FT"),
            ("NewSUBRACK", "SUBRACK_SLOT"), ("NewPort", "PORT"), ("Power", "Power"), ("DwDistance", "DwDistance"), ("NewLat", "NewLat"), ("NewLong", "NewLong") };

        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "installJobs");
            const string sp = BackendApp.SP;

            // Jobs of the user's teams (else of the user's region), nearest first; DateDiff = days to the appointment.
            app.Serve(store, sp + "getInstallListItem.php", ctx =>
            {
                string emp = Kit.F(ctx, "emp"), region = Store.Text(store.Employee(emp)?["Region"]);
                var teams = Kit.Rows(store, "tpcTeams").Where(t => (t["Members"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Any(m => Store.Text(m["EmployeeNo"]) == emp)).ToList();
                if (teams.Count == 0) teams = Kit.Rows(store, "tpcTeams").Where(t => Store.Text(t["Region"]) == region).ToList();
                var codes = teams.Select(t => Store.Text(t["TeamCode"])).ToList();
                var rows = Kit.Rows(store, "installJobs").Where(j => codes.Contains(Store.Text(j["TeamCode"])))
                    .Select(j => (j, d: Kit.From(ctx, j, "Lat", "Lng"))).OrderBy(x => x.d).Select(x =>
                    {
                        var o = Store.Copy(x.j, "RequestNo", "Dummy", "CustName", "CustTelNo", "CustAppointDate", "CustAppointTime", "Package", "StartTime", "EndTime", "TeamCode", "SubPaid");
                        o["DSLAM"] = Store.Text(x.j["Dslam"]);
                        o["IsFTTx"] = Store.Int(x.j["IsFTTx"]);
                        o["Lat"] = Kit.Num(x.j["Lat"]);
                        o["Lng"] = Kit.Num(x.j["Lng"]);
                        o["distance"] = Math.Round(x.d);
                        o["DateDiff"] = Kit.Day(Store.Text(x.j["CustAppointDate"])) is DateTime d ? (int)(d - DateTime.Today).TotalDays : 0;
                        return o;
                    });
                return Kit.StatusList(rows, "ไม่พบงานติดตั้งของทีม");
            });

            // One job with its network values (edited values included); unknown → RequestNo "".
            app.Serve(store, sp + "getInstallListItemDetail.php", ctx =>
            {
                var j = store.Find("installJobs", "RequestNo", Kit.F(ctx, "RequestNo"));
                if (j == null) return Http.Json(new JsonObject { ["RequestNo"] = "", ["IsFTTx"] = 0 });
                var node = store.Find("networkNodes", "Dslam", Store.Text(j["Dslam"]));
                var o = Store.Copy(j, "RequestNo", "CustName", "CustTelNo", "Dummy", "INSTALLATION_ADDRESS", "Package", "CustAppointDate", "CustAppointTime", "DWLength", "Dslam",
                    "SUBRACK_SLOT", "PORT", "DP_PIN", "PRI_PAIR", "SPLayer1", "SPLayer2", "FT", "Power", "DwDistance", "NewLat", "NewLong", "UserRadius", "StartTime", "EndTime");
                bool fttx = Store.Int(j["IsFTTx"]) == 1;
                o["IsFTTx"] = fttx ? 1 : 0;
                o["NetWork"] = fttx ? "FTTx" : "ADSL";
                o["IpDslam"] = Store.Text(node?["IP"]);
                o["NODE_NAME"] = Store.Text(node?["Location"]);
                o["Lat"] = Kit.Num(j["Lat"]).ToString(Kit.Inv);
                o["Long"] = Kit.Num(j["Lng"]).ToString(Kit.Inv);
                o["FTTX1"] = Store.Text(j["SPLayer1"]);
                o["FTTX2"] = Store.Text(j["SPLayer2"]);
                o["FTTX4"] = Store.Text(j["FT"]);
                o["ProvinceZone"] = Store.Text(store.Find("tpcTeams", "TeamCode", Store.Text(j["TeamCode"]))?["ZoneName"]);
                var st = TimeSpan.TryParse(Store.Text(j["StartTime"]), out var a) ? a : (TimeSpan?)null;
                var en = TimeSpan.TryParse(Store.Text(j["EndTime"]), out var b) ? b : (TimeSpan?)null;
                o["UsedTime"] = st != null && en != null ? (int)(en - st).Value.TotalMinutes + " นาที" : "";
                return Http.Json(o);
            });

            // Network values of a job in progress (started, not ended).
            app.Serve(store, sp + "updateInstallNetworkDetail.php", ctx =>
            {
                var j = store.Find("installJobs", "RequestNo", Kit.F(ctx, "RequestNo"));
                JsonObject Answer(string code, string title, string detail) => new JsonObject { ["StatusCode"] = code, ["StatusTitle"] = title, ["StatusDetail"] = detail };
                if (j == null) return Http.Json(Answer("404", "ไม่พบงาน", "ไม่พบเลขที่คำขอนี้"));
                if (Store.Text(j["StartTime"]) == "" || Store.Text(j["EndTime"]) != "") return Http.Json(Answer("400", "แก้ไขไม่ได้", "แก้ไขได้เฉพาะงานที่เริ่มแล้วและยังไม่ปิด"));
                foreach (string f in new[] { "NewLat", "NewLong", "Power", "DwDistance" })
                {
                    if (Kit.F(ctx, f) != "" && !Kit.IsNum(Kit.F(ctx, f))) return Http.Json(Answer("400", "ข้อมูลไม่ถูกต้อง", f + " ต้องเป็นตัวเลข"));
                }
                foreach (var (sent, kept) in Edits)
                {
                    if (ctx.Request.HasFormContentType && ctx.Request.Form.ContainsKey(sent)) j[kept] = Kit.F(ctx, sent);
                }
                j["LastEdit"] = Store.Now();
                return Http.Json(Answer("200", "สำเร็จ", "บันทึกข้อมูลโครงข่ายเรียบร้อย"));
            });
        }
    }
}
