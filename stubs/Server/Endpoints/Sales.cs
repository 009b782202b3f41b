// Part of the backend replacement: sales work: OCS orders and coordinators, 3BB packages/promotions, hospitals near the user.
using System.Text.Json.Nodes;

namespace Backend
{
    public class Sales : IEndpointGroup
    {
        static readonly string[] OrderFields = { "RequestNo", "AccountNo", "CustomerName", "Address", "Package", "Promotion", "DSLAM", "SlotPort", "DP", "SP", "PaidDate", "Appointment",
            "ProvinceSource", "ProvinceDestination", "WorkStatusOCS", "WorkStatusRO3", "RemarkBCS", "RemarkOCS", "RemarkRO3" };

        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "ocsOrders", "products");
            const string sp = BackendApp.SP;
            var products = Kit.Rows(store, "products").ToList();
            for (int i = 0; i < products.Count; i++) Kit.Save(store, "Product/" + i + ".png", Store.Text(products[i]["ImageBase64"]));
            Kit.ServeFiles(app, store, "Product");

            // Provinces that have OCS zones.
            app.Serve(store, sp + "getParamOCSProvince.php", ctx => Http.List(Kit.Rows(store, "ocsZones").GroupBy(z => Store.Text(z["Province"]))
                .Select(g => Kit.Item("ภาค " + Store.Text(g.First()["Region"]), g.Key, g.Count() + " โซน"))));

            // A province's zones; the id rides in SubHeading and SubHeading2.
            app.Serve(store, sp + "getParamOCSZone.php", ctx => Http.List(store.Where("ocsZones", "Province", Kit.F(ctx, "ProvinceName"))
                .Select(z => Kit.Item(Store.Text(z["Zone"]), Store.Text(z["ProvinceID"]), Store.Text(z["ProvinceID"])))));

            // A zone's coordinators; staff details come from the employee record when there is one.
            app.Serve(store, sp + "getOCSCoordinator.php", ctx => Kit.StatusList(store.Where("ocsCoordinators", "ProvinceID", Kit.F(ctx, "ProvinceID")).Select(c =>
            {
                var e = store.Employee(Store.Text(c["EmployeeNo"]));
                string Pick(string own, string emp) => Store.Text(c[own]) != "" ? Store.Text(c[own]) : Store.Text(e?[emp]);
                string name = Pick("ThaiName", "ThaiFullName");
                return new JsonObject
                {
                    ["EmployeeNo"] = Store.Text(c["EmployeeNo"]), ["ThaiName"] = name, ["TFName"] = name.Split(' ')[0], ["TLName"] = name.Contains(' ') ? name[(name.IndexOf(' ') + 1)..] : "",
                    ["Position"] = Pick("Position", "Position"), ["Email"] = Pick("Email", "Email"), ["WorkPlace"] = Pick("WorkPlace", "Workplace"),
                    ["DivisionName"] = Pick("DivisionName", "Division"), ["SectionName"] = Pick("SectionName", "Section"), ["ClusterID"] = "",
                    ["Contact1"] = Pick("Contact1", "Mobile") is var c1 && c1 != "" ? c1 : "-", ["Contact2"] = Store.Text(c["Contact2"]) == "" ? "-" : Store.Text(c["Contact2"]),
                    ["ImageBase64"] = Pick("ImageBase64", "ImageBase64"),
                };
            }), "ไม่พบผู้ประสานงานของโซนนี้"));

            // Case 1 = my sales, 2 = orders keyed in my region, 3 = orders to be installed in my region.
            app.Serve(store, sp + "getOCSMyOrderSale.php", ctx =>
            {
                string emp = Kit.F(ctx, "EmployeeNo"), region = Kit.F(ctx, "Region"), email = Kit.F(ctx, "Email"), c = Kit.F(ctx, "Case");
                return Http.List(Kit.Rows(store, "ocsOrders").Where(o => c switch
                {
                    "2" => Store.Text(o["RegionSource"]) == region,
                    "3" => Store.Text(o["RegionDestination"]) == region,
                    _ => Store.Text(o["SaleEmployeeNo"]) == emp || (email != "" && string.Equals(Store.Text(o["SaleEmail"]), email, StringComparison.OrdinalIgnoreCase)),
                }).OrderByDescending(o => Store.Text(o["PaidDate"])).Select(Order));
            });

            app.Serve(store, sp + "getOCSMyOrderDetail.php", ctx =>
            {
                var o = store.Find("ocsOrders", "RequestNo", Kit.F(ctx, "RequestNo"));
                return Http.Json(o == null ? new JsonObject { ["RequestNo"] = "" } : Order(o));
            });

            // Hospitals within 50 km, nearest first (distance in metres).
            app.Serve(store, sp + "getHospitalListItem.php", ctx => Http.List(Kit.Rows(store, "hospitals")
                .Select(h => (h, d: Kit.From(ctx, h))).Where(x => x.d <= 50000).OrderBy(x => x.d).Select(x =>
                {
                    var o = Store.Copy(x.h, "HospitalID", "HospitalName", "Province", "HospitalAddress", "GovOwner", "Potential", "Beds", "ContactNo", "WebPage", "Remark");
                    o["Latitude"] = Kit.Num(x.h["Latitude"]);
                    o["Longitude"] = Kit.Num(x.h["Longitude"]);
                    o["distance"] = Math.Round(x.d);
                    return o;
                })));

            // Current packages / promotions (expired promotions drop out).
            foreach (var (path, kind) in new[] { ("getPackage3BB.php", "package"), ("getPromotion3BB.php", "promotion") })
            {
                app.Serve(store, sp + path, ctx => Http.List(products.Select((p, i) => (p, i))
                    .Where(x => Store.Text(x.p["Kind"]) == kind && (Store.Text(x.p["Until"]) == "" || Kit.Day(Store.Text(x.p["Until"])) >= DateTime.Today))
                    .Select(x =>
                    {
                        var o = Store.Copy(x.p, "pName", "price", "target", "desc", "vsType");
                        o["imgType"] = Store.Int(x.p["imgType"]);
                        o["img"] = Kit.Base(ctx) + BackendApp.UP + "Product/" + x.i + ".png";
                        return o;
                    })));
            }
        }

        /// <summary>A ModelOCSMyOrder; CountPending is the days since payment while the order is open.</summary>
        static JsonObject Order(JsonObject o)
        {
            var r = Store.Copy(o, OrderFields);
            bool open = Store.Text(o["WorkStatusOCS"]) != "ปิดงาน";
            r["CountPending"] = open && Kit.Day(Store.Text(o["PaidDate"])) is DateTime paid ? ((int)(DateTime.Today - paid).TotalDays).ToString() : "0";
            return r;
        }
    }
}
