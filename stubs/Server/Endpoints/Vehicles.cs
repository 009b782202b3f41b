// Part of the backend replacement: company cars: accident reports, car inspections, live GPS and oil bills.
using System.Text.Json.Nodes;

namespace Backend
{
    public class Vehicles : IEndpointGroup
    {
        static readonly string[] Part1 = { "mirror", "wiperBlade", "light", "tyre", "accessories", "audio", "air", "spareTyre", "signPlate", "firstAidKit" };
        static readonly string[] Part2 = { "coolant", "radiator", "coolantLeak", "oilLevel", "oilLeak", "beltMachine", "batterry", "breakOil" };
        static readonly string[] Part3 = { "front", "behind", "left", "right" };
        static readonly string[] CarFields = { "Province", "Whitelabel", "Company", "Name1", "Code1", "Name2", "Code2", "InsuranceKind", "InsuranceCompany", "InsuranceID", "InsuranceDate", "InsuranceTel", "InsuranceCallCenter" };

        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "cars", "accidents", "carInspections", "oilBills");
            const string sp = BackendApp.SP;
            foreach (string folder in new[] { "Accident", "CarInspection", "OilBill" }) Kit.ServeFiles(app, store, folder);

            // The region's cars (and insurance), optionally by plate text, paged.
            app.Serve(store, sp + "getAccidentCarList.php", ctx => Http.List(Http.Page(ctx, Cars(store, ctx, Kit.F(ctx, "queryVal")))));
            app.Serve(store, sp + "getCarList.php", ctx => Http.List(Http.Page(ctx, Cars(store, ctx, ""))));

            // Car picker.
            app.Serve(store, sp + "getParamCar.php", ctx => Http.List(Cars(store, ctx, "")
                .Select(c => Kit.Item(Store.Text(c["Whitelabel"]), Store.Text(c["Province"]) + " | " + Store.Text(c["Name1"]), Store.Text(c["Company"])))));

            // Employee picker by number or name (first word typed).
            app.Serve(store, sp + "getParamEmployeeOUSearch.php", ctx =>
            {
                string q = Kit.F(ctx, "q").ToLowerInvariant(), region = Kit.F(ctx, "region");
                return Http.List(Kit.Rows(store, "employees")
                    .Where(e => (region == "" || Store.Text(e["Region"]) == region) && q != ""
                        && (Store.Text(e["EmployeeNo"]).Contains(q) || Store.Text(e["ThaiFullName"]).ToLowerInvariant().Contains(q)))
                    .Select(e => Kit.Item(Store.Text(e["EmployeeNo"]), Store.Text(e["ThaiFullName"]), Store.Text(e["Province"]), Store.Text(e["Division"]), Store.Text(e["Section"]), Store.Text(e["ImageBase64"]))));
            });

            // A new accident report; the reply is its id.
            app.Serve(store, sp + "insertAccident.php", ctx =>
            {
                var o = new JsonObject();
                foreach (string f in new[] { "userInsert", "province", "car", "tel", "accidentDate", "accidentTime", "latitude", "longitude", "accidentEmpNo", "clusterID", "division", "section", "remark" })
                {
                    o[f] = Kit.F(ctx, f);
                }
                if (Store.Text(o["userInsert"]) == "" || Store.Text(o["car"]) == "" || Kit.Day(Store.Text(o["accidentDate"])) == null || Store.Text(o["accidentTime"]) == "") return Http.Text("unsuccess");
                string id = store.NextId("accidents", "ID").ToString();
                o["ID"] = id;
                o["Images"] = new JsonArray();
                o["Alerted"] = false;
                o["DateInsert"] = Store.Now();
                store.Table("accidents").Add(o);
                return Http.Text(id);
            });

            // An accident photo; "200" once it is stored, like the other photo uploads.
            app.Serve(store, sp + "SaveImageAccident.php", ctx =>
            {
                var acc = store.Find("accidents", "ID", Kit.F(ctx, "insertID"));
                string path = "Accident/" + DateTime.Today.ToString("yyyy-MM-dd", Kit.Inv) + "/" + Kit.F(ctx, "insertID") + Kit.F(ctx, "imageNo") + "-" + Path.GetFileName(Kit.F(ctx, "filename")) + ".jpg";
                if (acc == null || !Kit.Save(store, path, Http.Field(ctx, "image"))) return Http.Text("fail");
                acc["Images"].AsArray().Add(path);
                return Http.Text("200");
            });

            // Sends the report out once it has a photo; the reply is the id again.
            app.Serve(store, sp + "alertAccident.php", ctx =>
            {
                var acc = store.Find("accidents", "ID", Kit.F(ctx, "id"));
                if (acc == null || acc["Images"] is not JsonArray { Count: > 0 }) return Http.Text("unsuccess");
                acc["Alerted"] = true;
                acc["AlertTime"] = Store.Now();
                return Http.Text(Store.Text(acc["ID"]));
            });

            // The three inspection parts, kept per car until closeCarInspection.php closes the inspection.
            app.Serve(store, sp + "insertCarInspectionPart1.php", ctx => Part(store, ctx, 1, Part1));
            app.Serve(store, sp + "insertCarInspectionPart2.php", ctx => Part(store, ctx, 2, Part2));
            app.Serve(store, sp + "insertCarInspectionPart3.php", ctx => Part(store, ctx, 3, Part3));

            // A side photo of the car, served back from the CarInspection folder.
            app.Serve(store, sp + "SaveImageCarInspection.php", ctx =>
                Http.Text(Kit.F(ctx, "whiteLabel") != "" && Kit.Save(store, "CarInspection/" + Path.GetFileName(Kit.F(ctx, "filename")), Http.Field(ctx, "image")) ? "200" : "fail"));

            // All three parts in → one history row with each part's result.
            app.Serve(store, sp + "closeCarInspection.php", ctx =>
            {
                string wl = Kit.F(ctx, "whiteLabel");
                var parts = store.Where("carInspectionParts", "WhiteLabel", wl).ToList();
                var missing = new[] { 1, 2, 3 }.Where(n => !parts.Any(p => Store.Int(p["Part"]) == n)).ToList();
                if (wl == "" || missing.Count > 0)
                {
                    return Http.Json(new JsonObject { ["StatusCode"] = "400", ["StatusTitle"] = "ตรวจสภาพรถไม่ครบ", ["StatusDetail"] = "ยังไม่ได้บันทึกส่วนที่ " + string.Join(", ", missing) });
                }
                var row = new JsonObject { ["WhiteLabel"] = wl, ["DateCheck"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm", Kit.Inv), ["UserInsert"] = Store.Text(parts[0]["userInsert"]) };
                foreach (var p in parts)
                {
                    var bad = (Store.Int(p["Part"]) switch { 1 => Part1, 2 => Part2, _ => Part3 }).Where(i => Store.Text(p[i + "S"]) == "1").ToList();
                    row["Status" + Store.Text(p["Part"])] = bad.Count == 0 ? "ปกติ" : "ผิดปกติ " + bad.Count + " รายการ (" + string.Join(", ", bad) + ")";
                    store.Table("carInspectionParts").Remove(p);
                }
                store.Table("carInspections").Add(row);
                return Http.Json(new JsonObject { ["StatusCode"] = "200", ["StatusTitle"] = "สำเร็จ", ["StatusDetail"] = "บันทึกผลตรวจสภาพรถเรียบร้อย" });
            });

            // Inspections of a car, newest first.
            app.Serve(store, sp + "getCarInspectionHistory.php", ctx => Http.List(Http.Page(ctx, store.Where("carInspections", "WhiteLabel", Kit.F(ctx, "whitelabel"))
                .OrderByDescending(r => Store.Text(r["DateCheck"]))
                .Select(r =>
                {
                    var o = Store.Copy(r, "DateCheck", "Status1", "Status2", "Status3");
                    string emp = Store.Text(r["UserInsert"]), name = Kit.EmpName(store, emp);
                    o["NameCheck"] = name == "" ? emp : emp + " " + name;
                    return o;
                }))));

            // The car's GPS box; parked within 150 m of its parking spot counts as "park".
            app.Serve(store, sp + "gps_realtime_now.php", ctx =>
            {
                var c = store.Find("cars", "Whitelabel", Kit.F(ctx, "carchk"));
                if (c == null) return Http.Json(new JsonObject { ["name"] = "", ["activity"] = "", ["chkstatus"] = "", ["package"] = "", ["latitude"] = 0, ["longitude"] = 0, ["Ime"] = "", ["Sim"] = "" });
                return Http.Json(Gps(store, c));
            });

            // Car header of the oil bill screen.
            app.Serve(store, sp + "getCarDetail.php", ctx =>
            {
                var c = store.Find("cars", "Whitelabel", Kit.F(ctx, "WhiteLabel"));
                return Http.Json(new JsonObject { ["WhiteLabel"] = Store.Text(c?["Whitelabel"]), ["Province"] = Store.Text(c?["Province"]), ["NameDiv"] = Store.Text(c?["NameDiv"]), ["Name1"] = Store.Text(c?["Name1"]) });
            });

            // Oil bill host: the bill photo, kept as OilBill/{today}/{WL}_{fill date}.jpg.
            app.Serve(store, "/Webservices/SyncMobile/services/SaveImageOilBillTemp.php", ctx =>
            {
                var fill = Kit.Day(Kit.F(ctx, "date"));
                string wl = Kit.F(ctx, "whiteLabel");
                if (fill == null || wl == "") return Http.Text("fail");
                string path = "OilBill/" + DateTime.Today.ToString("yyyyMMdd", Kit.Inv) + "/" + wl + "_" + fill.Value.ToString("yyyyMMdd", Kit.Inv) + ".jpg";
                return Http.Text(Kit.Save(store, path, Http.Field(ctx, "image")) ? "200" : "fail");
            });

            // A bill needs the car, a fill date, a mile number and the uploaded photo of that date.
            app.Serve(store, sp + "insertOilBill.php", ctx =>
            {
                string wl = Kit.F(ctx, "whiteLabel"), mile = Kit.F(ctx, "mile");
                var fill = Kit.Day(Kit.F(ctx, "dateOilFill"));
                if (store.Find("cars", "Whitelabel", wl) == null || fill == null || !Kit.IsNum(mile)) return Http.Text("unsuccess");
                string photo = Kit.Paths(store).LastOrDefault(p => p.StartsWith("OilBill/") && p.EndsWith("/" + wl + "_" + fill.Value.ToString("yyyyMMdd", Kit.Inv) + ".jpg"));
                if (photo == null) return Http.Text("imagefail");
                store.Table("oilBills").Add(new JsonObject
                {
                    ["ID"] = store.NextId("oilBills", "ID"), ["WhiteLabel"] = wl, ["DateOilFill"] = fill.Value.ToString("d/M/yyyy", Kit.Inv), ["Mile"] = mile,
                    ["DateInsert"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm", Kit.Inv), ["UserInsert"] = Kit.F(ctx, "userInsert"), ["Bill"] = photo.Substring("OilBill/".Length), ["CheckStatus"] = "0",
                });
                return Http.Text("success");
            });

            // A car's bills filled this month (1) or last month (2).
            app.Serve(store, sp + "getOilBillListItem.php", ctx =>
            {
                DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(Kit.F(ctx, "month") == "2" ? -1 : 0);
                return Http.List(store.Where("oilBills", "WhiteLabel", Kit.F(ctx, "whitelabel"))
                    .Where(b => Kit.Day(Store.Text(b["DateOilFill"])) is DateTime d && d.Year == month.Year && d.Month == month.Month)
                    .OrderByDescending(b => Store.Int(b["ID"]))
                    .Select(b =>
                    {
                        var o = Store.Copy(b, "WhiteLabel", "DateOilFill", "Mile", "DateInsert", "UserInsert", "Bill", "CheckStatus");
                        o["ID"] = Store.Int(b["ID"]);
                        o["UserInsertName"] = Kit.EmpName(store, Store.Text(b["UserInsert"]));
                        o["CheckStatusText"] = Store.Text(b["CheckStatus"]) == "1" ? "ตรวจสอบแล้ว" : "รอตรวจสอบ";
                        return o;
                    }));
            });

            // Only bills not yet checked can go.
            app.Serve(store, sp + "deleteOilBill.php", ctx =>
            {
                var b = store.Find("oilBills", "ID", Kit.F(ctx, "id"));
                if (b == null || Store.Text(b["CheckStatus"]) == "1") return Http.Text("unsuccess");
                store.Table("oilBills").Remove(b);
                return Http.Text("success");
            });
        }

        /// <summary>The region's cars whose plate holds the text (spaces and dashes ignored), by plate.</summary>
        static IEnumerable<JsonObject> Cars(Store store, HttpContext ctx, string plate)
        {
            string region = Kit.F(ctx, "region");
            static string Bare(string s) => s.Replace(" ", "").Replace("-", "").ToLowerInvariant();
            return Kit.Rows(store, "cars")
                .Where(c => (region == "" || Store.Text(c["Region"]) == region) && Bare(Store.Text(c["Whitelabel"])).Contains(Bare(plate)))
                .OrderBy(c => Store.Text(c["Whitelabel"]), StringComparer.Ordinal)
                .Select(c => Store.Copy(c, CarFields));
        }

        /// <summary>Keeps one inspection part of a car (a second send replaces it); part 3 needs its four photos.</summary>
        static IResult Part(Store store, HttpContext ctx, int part, string[] items)
        {
            string wl = Kit.F(ctx, "whiteLabel");
            if (store.Find("cars", "Whitelabel", wl) == null || Kit.F(ctx, "userInsert") == "") return Http.Text("unsuccess");
            var o = new JsonObject { ["WhiteLabel"] = wl, ["Part"] = part, ["userInsert"] = Kit.F(ctx, "userInsert"), ["latitude"] = Kit.F(ctx, "latitude"), ["longitude"] = Kit.F(ctx, "longitude"), ["Time"] = Store.Now() };
            foreach (string i in items)
            {
                string s = Kit.F(ctx, i + "S");
                if (s != "0" && s != "1") return Http.Text("unsuccess");
                o[i + "S"] = s;
                o[i + "R"] = Kit.F(ctx, i + "R");
            }
            if (part == 3)
            {
                foreach (string img in new[] { "carFrontImg", "carBehindImg", "carRightImg", "carLeftImg" })
                {
                    if (!Kit.Paths(store).Contains("CarInspection/" + Kit.F(ctx, img))) return Http.Text("unsuccess");
                    o[img] = Kit.F(ctx, img);
                }
            }
            var table = store.Table("carInspectionParts");
            foreach (var old in store.Where("carInspectionParts", "WhiteLabel", wl).Where(p => Store.Int(p["Part"]) == part).ToList()) table.Remove(old);
            table.Add(o);
            return Http.Text("success");
        }

        /// <summary>A ModelCarGPS of the car (also used by the team map).</summary>
        public static JsonObject Gps(Store store, JsonObject c)
        {
            string act = Store.Text(c["GpsActivity"]);
            bool parked = act == "park" || act == "engine off";
            double fromSpot = Kit.Meters(Kit.Num(c["GpsLat"]), Kit.Num(c["GpsLng"]), Kit.Num(c["ParkLat"]), Kit.Num(c["ParkLng"]));
            var team = Kit.Rows(store, "tpcTeams").FirstOrDefault(t => Store.Text(t["LicensePlate"]) == Store.Text(c["Whitelabel"]));
            return new JsonObject
            {
                ["name"] = Store.Text(c["GpsTime"]) + ", " + Kit.Num(c["GpsSpeed"]).ToString(Kit.Inv) + " km/h, " + Store.Text(c["Whitelabel"]),
                ["activity"] = act, ["chkstatus"] = parked ? (fromSpot <= 150 ? "park" : "nopark") : "", ["package"] = Store.Text(c["Name1"]),
                ["latitude"] = Kit.Num(c["GpsLat"]), ["longitude"] = Kit.Num(c["GpsLng"]), ["rotation"] = "0", ["teamname"] = Store.Text(team?["TeamCode"]),
                ["car_id"] = Store.Text(c["Whitelabel"]), ["Ime"] = Store.Text(c["Ime"]), ["Sim"] = Store.Text(c["Sim"]),
            };
        }
    }
}
