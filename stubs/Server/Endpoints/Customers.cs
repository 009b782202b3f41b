// Part of the backend replacement: customer info (search, general/network/router tabs, line performance, radius, invoices, debt follow-up, contacts).
using System.Text.Json.Nodes;

namespace Backend
{
    public class Customers : IEndpointGroup
    {
        static readonly string[] Fields = { "AccountNo", "AccountName", "Dummy", "RequestNo", "Province", "Address", "CustomerRef", "CustomerType", "Package", "Promotion", "PackageAmount",
            "Cycle", "PaymentMethod", "Insurance", "Mobile", "Tel", "PISDate", "PrePayment", "BBMemberApp", "NoBill", "Monomax", "IsFTTX", "Dslam", "DSP", "Pin", "SubRack", "Slot", "Port",
            "DW", "ADSLProfile", "TrafficTable", "UserName" };

        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "customerInvoices", "customerDebtFollows", "radiusSessions");
            const string sp = BackendApp.SP;

            // By name (byName) or account number (byAcc).
            app.Serve(store, sp + "getCustomerList.php", ctx =>
            {
                string by = Kit.F(ctx, "passCon"), q = Kit.F(ctx, "passVal").ToLowerInvariant();
                var rows = q == "" ? Enumerable.Empty<JsonObject>() : Kit.Rows(store, "customers")
                    .Where(c => Store.Text(c[by == "byAcc" ? "AccountNo" : "AccountName"]).ToLowerInvariant().Contains(q))
                    .Select(c => Store.Copy(c, "AccountNo", "AccountName", "Dummy", "Province", "RequestNo", "Address", "IsFTTX"));
                return Kit.StatusList(rows, "ไม่พบข้อมูลลูกค้า");
            });

            // The general and network tabs.
            app.Serve(store, sp + "getCustomerInfoGeneral.php", ctx =>
            {
                var c = store.Find("customers", "AccountNo", Kit.F(ctx, "AccountNo"));
                return Http.Json(c == null ? Kit.Status("404", "ไม่พบข้อมูลลูกค้า") : General(store, c));
            });

            // The router, with the model's newest firmware.
            app.Serve(store, sp + "getCustomerInfoRouter.php", ctx =>
            {
                var c = store.Find("customers", "AccountNo", Kit.F(ctx, "AccountNo")) ?? store.Find("customers", "UserName", Kit.F(ctx, "UserName"));
                if (c == null || Store.Text(c["RouterModel"]) == "") return Http.Json(Kit.Status("404", "ไม่พบข้อมูล Router"));
                var m = store.Find("routerModels", "RouterModel", Store.Text(c["RouterModel"]));
                var o = Store.Copy(c, "RouterBrand", "RouterSN", "RouterModel", "RouterSoftwareVer", "RouterMAC");
                o["StatusCode"] = "200";
                o["RouterEthernetPort"] = Store.Text(m?["EthernetPort"]);
                o["RouterVoicePort"] = Store.Text(m?["VoicePort"]);
                foreach (var (f, label) in new[] { ("NewFirmwareV", "FirmwareV"), ("NewFirmwareV5", "FirmwareV5"), ("FirmwareGPON", "FirmwareGPON") })
                {
                    string latest = Store.Text(m?[label]);
                    o[f] = latest == "" ? "-" : latest;
                    o[f + "Label"] = latest == "" || latest == "-" ? "ไม่รองรับ" : latest == Store.Text(c["RouterSoftwareVer"]) ? "เป็นเวอร์ชันล่าสุด" : "ควรอัปเดต Firmware";
                }
                return Http.Json(o);
            });

            // Line performance measured on the customer's port.
            app.Serve(store, sp + "linePerformanceCheck.php", ctx =>
            {
                var line = Line(store, Kit.F(ctx, "UserName"), Kit.F(ctx, "account"), Kit.F(ctx, "IP"), Kit.F(ctx, "Slot"), Kit.F(ctx, "Port"));
                return line == null ? Http.Text("error connect") : Http.Json(Measure(store, line));
            });

            // Radius sessions, newest first; an open session is online.
            app.Serve(store, sp + "radiusCheck.php", ctx => Http.List(Sessions(store, Kit.F(ctx, "UserName")).Select(s =>
            {
                var o = Session(s);
                o["Status"] = Store.Text(s["Endtime"]) == "" ? "Online" : "Offline";
                return o;
            })));

            // The customer's invoices, debt follow-up and contacts.
            app.Serve(store, sp + "getCustomerInfoDebtFollow.php", ctx => Http.List(store.Where("customerDebtFollows", "AccountNo", Kit.F(ctx, "AccountNo"))
                .OrderByDescending(r => Store.Text(r["DateFollow"])).Select(r => Store.Copy(r, "DateFollow", "Method", "Operator", "Remark"))));
            app.Serve(store, sp + "getCustomerInfoInvoice.php", ctx => Http.List(store.Where("customerInvoices", "AccountNo", Kit.F(ctx, "AccountNo"))
                .OrderByDescending(r => Store.Text(r["DueDate"])).Select(r => Store.Copy(r, "Invoice", "MonthYear", "BillTotal", "BillPaid", "BillValue", "PaidDate", "DueDate"))));
            app.Serve(store, sp + "getCustomerInfoContact.php", ctx => Http.List(store.Where("customerContacts", "AccountNo", Kit.F(ctx, "AccountNo"))
                .Select(r => Store.Copy(r, "ContactName", "ContactTel", "ContactEmail", "ContactType"))));
        }

        /// <summary>A full ModelCustomer: the row, its network node, debt from unpaid invoices, membership time and line state from radius.</summary>
        public static JsonObject General(Store store, JsonObject c)
        {
            var o = Store.Copy(c, Fields);
            var node = store.Find("networkNodes", "Dslam", Store.Text(c["Dslam"]));
            var point = store.Find("networkPoints", "DSP", Store.Text(c["DSP"]));
            o["StatusCode"] = "200";
            o["StatusDetail"] = "";
            o["Location"] = Store.Text(node?["Location"]);
            o["IP"] = Store.Text(node?["IP"]);
            o["Model"] = Store.Text(node?["Model"]);
            o["Module"] = Store.Text(node?["Module"]);
            o["GPON"] = Store.Text(point?["Primary"]);
            o["SubRackSlot"] = Store.Text(c["SubRack"]) + "/" + Store.Text(c["Slot"]);
            o["IsFTTXText"] = Store.Text(c["IsFTTX"]) == "1" ? "FTTx (ไฟเบอร์)" : "ADSL (ทองแดง)";
            var unpaid = store.Where("customerInvoices", "AccountNo", Store.Text(c["AccountNo"])).Sum(i => Kit.Num(i["BillTotal"]) - Kit.Num(i["BillPaid"]));
            o["Debt"] = unpaid.ToString("0.00", Kit.Inv);
            int months = Kit.Day(Store.Text(c["PISDate"])) is DateTime pis ? (DateTime.Today.Year - pis.Year) * 12 + DateTime.Today.Month - pis.Month : 0;
            o["MemberPeriod"] = months / 12 + " ปี " + months % 12 + " เดือน";
            o["Status"] = Sessions(store, Store.Text(c["UserName"])).Any(s => Store.Text(s["Endtime"]) == "") ? "UP" : "Down";
            foreach (string a in new[] { "AddressContact", "AddressBill", "AddressInstall", "AddressTaxInvoice", "AddressIDCard" }) o[a] = Store.Text(c[a]) != "" ? Store.Text(c[a]) : Store.Text(c["Address"]);
            o["CustomerStatus"] = Store.Text(c["CustomerStatus"]);
            return o;
        }

        public static IEnumerable<JsonObject> Sessions(Store store, string user)
        {
            return user == "" ? Enumerable.Empty<JsonObject>() : store.Where("radiusSessions", "UserName", user).OrderByDescending(s => Store.Text(s["Starttime"]));
        }

        /// <summary>The radius fields of a session; Sessiontime is its length in seconds (to now while open).</summary>
        static JsonObject Session(JsonObject s)
        {
            var o = Store.Copy(s, "Starttime", "Endtime", "FramIp", "Ipv6", "Auth", "CallingStationID", "MacAddr", "Upload", "Download", "Uploadv6", "Downloadv6", "TerminateCause");
            var st = Kit.Day(Store.Text(s["Starttime"]));
            var en = Kit.Day(Store.Text(s["Endtime"])) ?? DateTime.Now;
            o["Sessiontime"] = st == null ? "0" : Math.Max(0, (int)(en - st.Value).TotalSeconds).ToString();
            return o;
        }

        /// <summary>The line behind a port: a customer (by user name or account) or an install job (by radius user), else by node IP/slot/port.</summary>
        public static JsonObject Line(Store store, string user, string account, string ip, string slot, string port)
        {
            var ids = new[] { user, account }.Where(s => s != "").ToList();
            return Kit.Rows(store, "customers").FirstOrDefault(c => ids.Contains(Store.Text(c["UserName"])) || ids.Contains(Store.Text(c["AccountNo"])))
                ?? Kit.Rows(store, "installJobs").FirstOrDefault(j => ids.Contains(Store.Text(j["UserRadius"])))
                ?? Kit.Rows(store, "customers").FirstOrDefault(c => Store.Text(store.Find("networkNodes", "Dslam", Store.Text(c["Dslam"]))?["IP"]) == ip && ip != ""
                    && Store.Text(c["Slot"]) == slot && Store.Text(c["Port"]) == port);
        }

        /// <summary>
        /// Line performance of a line, as the app's L1 (copper) / L2 (FTTx) items with the radius set.
        /// Suffix 3 = state, 5 = measured value, 7 = the standard. Copper rates follow the loop length, fibre ones the ONU receive power;
        /// the line's own seed holds its transmit powers, laser, temperature, voltage, module, port standard and admin state.
        /// </summary>
        public static JsonObject Measure(Store store, JsonObject line)
        {
            string S(double v) => v.ToString("0.0", Kit.Inv);
            string Ok(bool good) => good ? "ปกติ" : "ผิดปกติ";
            string dslam = Store.Text(line["Dslam"]), user = Store.Text(line["UserName"]) != "" ? Store.Text(line["UserName"]) : Store.Text(line["UserRadius"]);
            var node = store.Find("networkNodes", "Dslam", dslam);
            var sessions = Sessions(store, user).ToList();
            bool online = sessions.Any(s => Store.Text(s["Endtime"]) == "");
            bool fttx = Store.Text(line["IsFTTX"]) == "1" || Store.Text(line["IsFTTx"]) == "1";
            string slot = Store.Text(line["Slot"]) != "" ? Store.Text(line["SubRack"]) + "/" + Store.Text(line["Slot"]) : Store.Text(line["SUBRACK_SLOT"]);
            string port = Store.Text(line["Port"]) != "" ? Store.Text(line["Port"]) : Store.Text(line["PORT"]);
            var drops = sessions.Where(s => Store.Text(s["TerminateCause"]) == "Lost-Carrier").ToList();
            var o = new JsonObject
            {
                ["NodeUp3"] = Store.Text(node?["Status"]) == "" ? "DOWN" : Store.Text(node?["Status"]), ["NodeUp5"] = dslam + " (" + Store.Text(node?["IP"]) + ")",
                ["Port3"] = slot + "/" + port, ["Port5"] = Store.Text(node?["Model"]),
                ["Profile3"] = Store.Text(line["ADSLProfile"]) != "" ? Store.Text(line["ADSLProfile"]) : "Install", ["Profile5"] = Store.Text(line["TrafficTable"]),
                ["Quality4"] = Store.Now(), ["RadiusTimeOut5"] = drops.Count.ToString(), ["RadiusTimeOut6"] = Store.Text(drops.FirstOrDefault()?["Endtime"]),
            };
            if (fttx)
            {
                double rx = Kit.Num(line["RxPower"]), olt = rx - 1.6, tx = Kit.Num(line["TxPower"]), oltTx = Kit.Num(line["OltTxPower"]);
                double bias = Kit.Num(line["LaserBias"]), temp = Kit.Num(line["Temperature"]), volt = Kit.Num(line["Voltage"]);
                var values = new (string f, string v, bool ok, string std)[]
                {
                    ("Rxstreampower", S(rx), rx <= -8 && rx >= -27, "-8 ถึง -27 dBm"), ("Txstreampower", S(tx), tx >= 0.5 && tx <= 5, "0.5 ถึง 5 dBm"),
                    ("OLTpowerRx", S(olt), olt <= -8 && olt >= -30, "-8 ถึง -30 dBm"), ("OLTpowerTx", S(oltTx), oltTx >= 1.5 && oltTx <= 5, "1.5 ถึง 5 dBm"),
                    ("Laserbias", S(bias), bias >= 0 && bias <= 90, "0 ถึง 90 mA"), ("Temperature", S(temp), temp >= -10 && temp <= 85, "-10 ถึง 85 C"),
                    ("Voltage", S(volt), volt >= 3 && volt <= 3.6, "3.0 ถึง 3.6 V"),
                };
                foreach (var (f, v, ok, std) in values)
                {
                    o[f + "3"] = Ok(ok);
                    o[f + "5"] = v;
                    o[f + "7"] = std;
                }
                o["Vendorname5"] = Store.Text(line["RouterBrand"]);
                o["Vendorname7"] = Store.Text(line["RouterModel"]);
                o["Moduletype5"] = Store.Text(line["ModuleType"]);
                o["Moduletype7"] = Store.Text(node?["Module"]);
                o["Modulesubtype5"] = Store.Text(line["ModuleSubtype"]);
                o["Modulesubtype7"] = "";
            }
            else
            {
                double km = (Kit.Num(line["LineLength"]) + Kit.Num(line["DW"])) / 1000, atDown = km * 13.8, atUp = km * 7.5;
                double maxDown = Math.Max(512, 24000 - atDown * 420), maxUp = Math.Max(256, 1400 - atUp * 40);
                string digits = new string(Store.Text(line["ADSLProfile"]).Where(char.IsDigit).ToArray());
                double plan = digits == "" ? 30000 : double.Parse(digits, Kit.Inv) * 1000, down = Math.Min(plan, maxDown), up = Math.Min(plan / 10, maxUp);
                double downPower = Kit.Num(line["DownPower"]), upPower = Kit.Num(line["UpPower"]);
                var values = new (string f, string v, bool ok, string std)[]
                {
                    ("Downstreamrate", S(down), down >= plan * 0.8, "≥ " + S(plan * 0.8) + " kbps"), ("Downstreammaxrate", S(maxDown), maxDown >= plan, "≥ " + S(plan) + " kbps"),
                    ("Downstreamatten", S(atDown), atDown <= 45, "≤ 45 dB"), ("DownstreamSNR", S(6 + (maxDown - down) / 500), maxDown - down >= 0, "≥ 6 dB"),
                    ("Downstreampower", S(downPower), downPower <= 20.5, "≤ 20.5 dBm"),
                    ("Upstreamrate", S(up), up >= plan / 10 * 0.8, "≥ " + S(plan / 10 * 0.8) + " kbps"), ("Upstreammaxrate", S(maxUp), maxUp >= plan / 10, "≥ " + S(plan / 10) + " kbps"),
                    ("Upstreamatten", S(atUp), atUp <= 30, "≤ 30 dB"), ("UpstreamSNR", S(6 + (maxUp - up) / 100), maxUp - up >= 0, "≥ 6 dB"), ("Upstreampower", S(upPower), upPower <= 13, "≤ 13 dBm"),
                };
                foreach (var (f, v, ok, std) in values)
                {
                    o[f + "3"] = Ok(ok);
                    o[f + "5"] = v;
                    o[f + "7"] = std;
                }
                o["Standardport3"] = "ปกติ";
                o["Standardport5"] = Store.Text(line["PortStandard"]);
                o["Adminstatus3"] = Store.Text(line["AdminStatus"]);
                o["Adminstatus5"] = Store.Text(line["AdminLock"]);
                o["Operationstatus3"] = online ? "up" : "down";
                o["Operationstatus5"] = online ? "showtime" : "no signal";
            }
            foreach (var p in sessions.Select(Session).FirstOrDefault() ?? Session(new JsonObject())) o[p.Key] = p.Value?.DeepClone();
            return o;
        }
    }
}
