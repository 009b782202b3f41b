// Part of the backend replacement: fault tickets near the user (by customer and by node), ticket detail and history, line performance, TPC teams.
using System.Text.Json.Nodes;

namespace Backend
{
    public class Faults : IEndpointGroup
    {
        const double Near = 50000;

        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "faults");
            const string sp = BackendApp.SP;

            // Open tickets within 50 km (or one team's tickets, tu=team), nearest first.
            app.Serve(store, sp + "getFaultListItem1.22.php", ctx => Http.List(Nearby(store, ctx).OrderBy(f => f.d).Select(f => Item(store, f.t, f.d))));

            // The same tickets grouped node by node.
            app.Serve(store, sp + "getFaultListItemByNode1.22.php", ctx => Http.List(Nearby(store, ctx)
                .OrderBy(f => Store.Text(Loc(store, f.t)?["Location"])).ThenBy(f => f.d).Select(f => Item(store, f.t, f.d))));

            // Ticket markers with appointment and KPI state.
            app.Serve(store, sp + "getFaultMarkerItem1.22.php", ctx => Http.List(Nearby(store, ctx).Select(f => Marker(store, f.t))));

            // One marker per node and line type (FTTx or copper): count, oldest ticket age.
            app.Serve(store, sp + "getFaultMarkerItemByNode1.22.php", ctx => Http.List(Nearby(store, ctx).GroupBy(f => (code: Store.Text(Loc(store, f.t)?["Location"]), fttx: Fttx(store, f.t))).Where(g => g.Key.code != "").Select(g =>
            {
                var loc = store.Find("networkLocations", "Location", g.Key.code);
                return new JsonObject
                {
                    ["LocationCode"] = g.Key.code, ["Latitude"] = Kit.Num(loc?["Latitude"]), ["Longitude"] = Kit.Num(loc?["Longitude"]),
                    ["IsFTTX"] = g.Key.fttx, ["UserTime"] = g.Max(f => Age(f.t)), ["countFault"] = g.Count(),
                };
            })));

            // Open tickets of one node.
            app.Serve(store, sp + "getFaultListItemByLocationCode.php", ctx =>
            {
                string code = Kit.F(ctx, "lcode"), fttx = Kit.F(ctx, "isfttx");
                return Http.List(Open(store).Where(t => Store.Text(Loc(store, t)?["Location"]) == code && (fttx == "" || Fttx(store, t).ToString() == fttx))
                    .Select(t => (t, d: Kit.From(ctx, Cust(store, t) ?? new JsonObject()))).OrderBy(f => f.d).Select(f => Item(store, f.t, f.d)));
            });

            // Ticket with customer and port details; unknown ticket → TicketNo "".
            app.Serve(store, sp + "getFaultCustDetail.php", ctx =>
            {
                var t = store.Find("faults", "TicketNo", Kit.F(ctx, "No"));
                if (t == null) return Http.Json(new JsonObject { ["TicketNo"] = "", ["UserTime"] = 0, ["IsFTTx"] = 0 });
                var c = Cust(store, t) ?? new JsonObject();
                var node = store.Find("networkNodes", "Dslam", Store.Text(c["Dslam"]));
                var o = Store.Copy(t, "TicketNo", "CONTACT_NAME", "SYMPTOM_DETAIL", "OPEN_DTM", "LAST_WG", "RECEIVE", "TeamCode", "APPOINT_START", "APPOINT_END", "PROCESS");
                o["ACCOUNT_NUM"] = Store.Text(c["AccountNo"]);
                o["CONTACT_TEL"] = Store.Text(c["Mobile"]);
                o["PROVINCE"] = Store.Text(c["Province"]);
                o["UserTime"] = Age(t);
                o["IsFTTx"] = Fttx(store, t);
                o["IP"] = Store.Text(node?["IP"]);
                o["account_name"] = Store.Text(c["UserName"]);
                o["slot"] = Store.Text(c["Slot"]);
                o["sRack"] = Store.Text(c["SubRack"]);
                o["PORT"] = Store.Text(c["Port"]);
                o["ADSL"] = Store.Text(c["ADSLProfile"]);
                o["TRAFFIC"] = Store.Text(c["TrafficTable"]);
                o["DummyNo"] = Store.Text(c["Dummy"]);
                o["CUSR_NAME"] = Store.Text(c["AccountName"]);
                o["CUST_TYPE"] = Store.Text(c["CustomerType"]);
                o["MOBILE"] = Store.Text(c["Mobile"]);
                o["PACKAGE_NAME"] = Store.Text(c["Package"]);
                o["LOCATION_CODE"] = Store.Text(node?["Location"]);
                o["DOWN_EQUIP"] = Store.Text(c["Dslam"]) + " " + Store.Text(c["DSP"]);
                o["DROP_WIRE"] = Store.Text(c["DW"]);
                o["custAddress"] = Store.Text(c["Address"]);
                return Http.Json(o);
            });

            // All tickets of an account, newest first.
            app.Serve(store, sp + "getFaultHistory.php", ctx => Http.List(store.Where("faults", "ACCOUNT_NUM", Kit.F(ctx, "account")).OrderByDescending(t => Store.Text(t["OPEN_DTM"])).Select(t =>
            {
                var o = Store.Copy(t, "TicketNo", "Invest", "CloseDate", "Status");
                o["TicketNum"] = Store.Text(t["TicketNo"]);
                o["TicketDetail"] = Store.Text(t["SYMPTOM_DETAIL"]);
                o["CreateDate"] = Store.Text(t["OPEN_DTM"]);
                o["WorkGroup"] = Store.Text(t["LAST_WG"]);
                o["ReceiveBy"] = Store.Text(t["RECEIVE"]) == "" ? "-" : Store.Text(t["RECEIVE"]);
                int min = Kit.Day(Store.Text(t["CloseDate"])) is DateTime end ? (int)(end - Opened(t)).TotalMinutes : Age(t);
                o["DurationTime"] = min / 60 + " ชม. " + min % 60 + " นาที";
                return o;
            })));

            // Line performance of the ticket's / install job's port.
            app.Serve(store, sp + "linePerformance.php", ctx =>
            {
                var line = Customers.Line(store, Kit.F(ctx, "account"), "", Kit.F(ctx, "ip"), Kit.F(ctx, "slot"), Kit.F(ctx, "port"));
                return line == null ? Http.Text("error connect") : Http.Json(Customers.Measure(store, line));
            });

            // Provinces with TPC teams in the user's region.
            app.Serve(store, sp + "getParamTPCProvince.php", ctx =>
            {
                string region = Store.Text(store.Employee(Kit.F(ctx, "emp"))?["Region"]);
                return Http.List(Kit.Rows(store, "tpcTeams").Where(t => region == "" || Store.Text(t["Region"]) == region).GroupBy(t => Store.Text(t["Province"]))
                    .Select(g => Kit.Item(g.Key, g.Count() + " ทีม", "ภาค " + Store.Text(g.First()["Region"]))));
            });

            // A province's teams with their work counts, car position and members.
            app.Serve(store, sp + "getTPCTeam.php", ctx => Http.List(store.Where("tpcTeams", "Province", Kit.F(ctx, "province")).Select(t =>
            {
                string code = Store.Text(t["TeamCode"]);
                var car = store.Find("cars", "Whitelabel", Store.Text(t["LicensePlate"]));
                var o = Store.Copy(t, "TeamCode", "Province", "ZoneName", "WorkType", "LicensePlate");
                o["TotalRun"] = Open(store).Count(f => Store.Text(f["TeamCode"]) == code);
                o["TotalClosed"] = store.Where("faults", "TeamCode", code).Count(f => Store.Text(f["Status"]) == "closed");
                o["lat"] = Kit.Num(car?["GpsLat"]);
                o["lng"] = Kit.Num(car?["GpsLng"]);
                o["empMembers"] = new JsonArray((t["Members"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Select(m =>
                {
                    var r = Store.Copy(m, "EmployeeNo", "EmployeeName", "OwnerType");
                    r["picUrl"] = Kit.Base(ctx) + "/lib/showIntranetPhoto.php?empID=" + Store.Text(m["EmployeeNo"]);
                    return (JsonNode)r;
                }).ToArray());
                return o;
            })));

            // Live car position of each team in the province.
            app.Serve(store, sp + "team_gps_realtime_now.php", ctx => Http.List(store.Where("tpcTeams", "Province", Kit.F(ctx, "province")).Select(t =>
            {
                var car = store.Find("cars", "Whitelabel", Store.Text(t["LicensePlate"]));
                var o = car == null ? new JsonObject { ["name"] = "", ["activity"] = "error", ["chkstatus"] = "", ["latitude"] = 0, ["longitude"] = 0, ["rotation"] = "0" } : Vehicles.Gps(store, car);
                foreach (string f in new[] { "TeamCode", "LicensePlate", "WorkType" }) o[f] = Store.Text(t[f]);
                o["countWork"] = Open(store).Count(f => Store.Text(f["TeamCode"]) == Store.Text(t["TeamCode"]));
                return o;
            })));

            // Open tickets assigned to the province's teams.
            app.Serve(store, sp + "getFaultTPCMarkerItem.php", ctx =>
            {
                var teams = store.Where("tpcTeams", "Province", Kit.F(ctx, "prv")).Select(t => Store.Text(t["TeamCode"])).ToList();
                return Http.List(Open(store).Where(f => teams.Contains(Store.Text(f["TeamCode"]))).Select(f => Marker(store, f)));
            });
        }

        static IEnumerable<JsonObject> Open(Store store)
        {
            return Kit.Rows(store, "faults").Where(f => Store.Text(f["Status"]) != "closed");
        }

        static JsonObject Cust(Store store, JsonObject t)
        {
            return store.Find("customers", "AccountNo", Store.Text(t["ACCOUNT_NUM"]));
        }

        static JsonObject Loc(Store store, JsonObject t)
        {
            return store.Find("networkNodes", "Dslam", Store.Text(Cust(store, t)?["Dslam"]));
        }

        static int Fttx(Store store, JsonObject t)
        {
            return Store.Text(Cust(store, t)?["IsFTTX"]) == "1" ? 1 : 0;
        }

        static DateTime Opened(JsonObject t)
        {
            return Kit.Day(Store.Text(t["OPEN_DTM"])) ?? DateTime.Now;
        }

        /// <summary>Minutes since the ticket was opened.</summary>
        static int Age(JsonObject t)
        {
            return Math.Max(0, (int)(DateTime.Now - Opened(t)).TotalMinutes);
        }

        /// <summary>Open tickets with their distance (m) from the posted position: a team's (tu) all, otherwise those within 50 km.</summary>
        static IEnumerable<(JsonObject t, double d)> Nearby(Store store, HttpContext ctx)
        {
            string team = Kit.F(ctx, "tu");
            return Open(store).Where(t => team == "" || Store.Text(t["TeamCode"]) == team)
                .Select(t => (t, d: Kit.From(ctx, Cust(store, t) ?? new JsonObject()))).Where(f => team != "" || f.d <= Near);
        }

        /// <summary>A FaultItem row.</summary>
        static JsonObject Item(Store store, JsonObject t, double d)
        {
            var c = Cust(store, t);
            return new JsonObject
            {
                ["TicketNo"] = Store.Text(t["TicketNo"]), ["CUSR_NAME"] = Store.Text(c?["AccountName"]), ["ACCOUNTNUM"] = Store.Text(t["ACCOUNT_NUM"]), ["LOCATION_CODE"] = Store.Text(Loc(store, t)?["Location"]),
                ["PACKAGE"] = Store.Text(c?["Package"]), ["CONTACT_TEL"] = Store.Text(c?["Mobile"]), ["SYMPTOM_DETAIL"] = Store.Text(t["SYMPTOM_DETAIL"]), ["LAST_WG"] = Store.Text(t["LAST_WG"]),
                ["IsFTTx"] = Fttx(store, t), ["distance"] = Math.Round(d), ["UserTime"] = Age(t),
            };
        }

        /// <summary>A TUFaultMarker: appoint 0 booked, 1 due now, 2 no appointment, 3 missed; kpi 0/1/2 under 18 h / under 24 h / older.</summary>
        static JsonObject Marker(Store store, JsonObject t)
        {
            var c = Cust(store, t);
            DateTime? start = Kit.Day(Store.Text(t["APPOINT_START"])), end = Kit.Day(Store.Text(t["APPOINT_END"]));
            int appoint = start == null ? 2 : DateTime.Now < start ? 0 : end != null && DateTime.Now > end ? 3 : 1;
            int age = Age(t);
            return new JsonObject
            {
                ["TicketNo"] = Store.Text(t["TicketNo"]), ["TeamCode"] = Store.Text(t["TeamCode"]), ["Latitude"] = Kit.Num(c?["Latitude"]), ["Longitude"] = Kit.Num(c?["Longitude"]),
                ["IsFTTx"] = Fttx(store, t), ["appoint"] = appoint, ["kpi"] = age < 1080 ? 0 : age < 1440 ? 1 : 2,
            };
        }
    }
}
