// Part of the backend replacement: network viewer (free ports/pins near a point, 7-Eleven, shops, route) and network info (site → OLT/DSLAM → GPON → splitter → customers).
using System.Text;
using System.Text.Json.Nodes;

namespace Backend
{
    public class Network : IEndpointGroup
    {
        public void Map(WebApplication app, Store store)
        {
            const string sp = BackendApp.SP;
            foreach (var s in Kit.Rows(store, "shops").ToList()) Kit.Save(store, "Shop/" + Store.Text(s["ShopCode"]) + ".png", Store.Text(s["ImageBase64"]));
            Kit.ServeFiles(app, store, "Shop");

            // Splitters / DPs within dist metres (isfttx 1, 0 or all) with pins and node ports in use.
            app.Serve(store, sp + "getNetworkAvability.php", ctx =>
            {
                string kind = Kit.F(ctx, "isfttx");
                double dist = Kit.F(ctx, "dist") == "" ? 500 : Kit.Num(Kit.F(ctx, "dist"));
                return Http.List(Kit.Rows(store, "networkPoints").Where(p => kind != "0" && kind != "1" || Store.Text(p["IsFTTX"]) == kind)
                    .Select(p => (p, d: Kit.From(ctx, p))).Where(x => x.d <= dist).OrderBy(x => x.d).Select(x =>
                    {
                        var p = x.p;
                        var node = store.Find("networkNodes", "Dslam", Store.Text(p["Dslam"]));
                        int pins = Store.Int(p["PinAll"]), pinsUsed = store.Where("customers", "DSP", Store.Text(p["DSP"])).Count();
                        int ports = Store.Int(node?["PortAll"]), portsUsed = store.Where("customers", "Dslam", Store.Text(p["Dslam"])).Count();
                        return new JsonObject
                        {
                            ["Latitude"] = Kit.Num(p["Latitude"]), ["Longitude"] = Kit.Num(p["Longitude"]), ["IsFTTX"] = Store.Int(p["IsFTTX"]),
                            ["PinAll"] = pins, ["PinInService"] = pinsUsed, ["PinAvai"] = pins - pinsUsed, ["PortAll"] = ports, ["PortInService"] = portsUsed, ["PortAvai"] = ports - portsUsed,
                            ["CardType"] = Store.Text(p["CardType"]), ["DP"] = Store.Text(p["DSP"]), ["DSP"] = Store.Text(p["DSP"]), ["EQDetail"] = Store.Text(p["EQDetail"]), ["LocationCode"] = Store.Text(p["Location"]),
                            ["Dslam"] = Store.Text(p["Dslam"]), ["Primary"] = Store.Text(p["Primary"]), ["distance"] = Math.Round(x.d),
                        };
                    }));
            });

            // 7-Eleven shops within 5 km.
            app.Serve(store, sp + "seven.php", ctx => Http.List(Kit.Rows(store, "sevenEleven").Select(s => (s, d: Kit.From(ctx, s, "lat", "lon"))).Where(x => x.d <= 5000)
                .OrderBy(x => x.d).Select(x => new JsonObject
                {
                    ["name"] = Store.Text(x.s["name"]), ["lat"] = Kit.Num(x.s["lat"]), ["lon"] = Kit.Num(x.s["lon"]), ["address"] = Store.Text(x.s["address"]),
                    ["distance"] = x.d < 1000 ? Math.Round(x.d) + " ม." : (x.d / 1000).ToString("0.00", Kit.Inv) + " กม.",
                })));

            // Company shops within 10 km and one shop's card.
            app.Serve(store, sp + "shopInArea.php", ctx => Http.List(Kit.Rows(store, "shops").Where(s => Kit.From(ctx, s, "ShopLatitude", "ShopLongitude") <= 10000)
                .Select(s => new JsonObject { ["ShopCode"] = Store.Text(s["ShopCode"]), ["ShopLatitude"] = Kit.Num(s["ShopLatitude"]), ["ShopLongitude"] = Kit.Num(s["ShopLongitude"]) })));
            app.Serve(store, sp + "shopDetail.php", ctx =>
            {
                var s = store.Find("shops", "ShopCode", Kit.F(ctx, "shopCode"));
                var o = Store.Copy(s, "ShopCode", "ShopName", "ShopAddress", "timeOpen", "ShopPhone", "ShopLocation");
                o["ShopIMG"] = s == null ? "" : Kit.Base(ctx) + BackendApp.UP + "Shop/" + Store.Text(s["ShopCode"]) + ".png";
                return Http.Json(o);
            });

            // Site header for a node (dslam) or the site's first node of that kind; unknown → Location "".
            app.Serve(store, sp + "getNetworkInfoDSPTitle.php", ctx =>
            {
                var site = store.Find("networkLocations", "Location", Kit.F(ctx, "location"));
                string dslam = Kit.F(ctx, "dslam"), kind = Kit.F(ctx, "isFTTX");
                var node = Nodes(store, Kit.F(ctx, "location")).FirstOrDefault(n => dslam != "" ? Store.Text(n["Dslam"]) == dslam : kind == "" || Store.Text(n["IsFTTX"]) == kind);
                return Http.Json(site == null ? new JsonObject { ["Location"] = "", ["Latitude"] = 0, ["Longitude"] = 0 } : Dslam(store, site, node));
            });

            // Splitters (FTTx, of a GPON port) or DPs (copper) of a site, with pins in use.
            app.Serve(store, sp + "getNetworkInfoDSP.php", ctx => Kit.StatusList(Points(store, ctx).Select(p =>
            {
                int used = store.Where("customers", "DSP", Store.Text(p["DSP"])).Count();
                var o = Store.Copy(p, "SP_MAIN", "DSP", "Location", "Dslam", "Primary");
                o["dspLat"] = Kit.Num(p["Latitude"]).ToString(Kit.Inv);
                o["dspLng"] = Kit.Num(p["Longitude"]).ToString(Kit.Inv);
                o["PinAll"] = Store.Int(p["PinAll"]);
                o["PinInService"] = used;
                o["CountCustomer"] = used;
                o["IsFTTX"] = Store.Int(p["IsFTTX"]);
                return o;
            }), "ไม่พบข้อมูลจุดกระจายสาย"));

            // GPON ports of the site's OLTs; CountCustomer = splitters on the port.
            app.Serve(store, sp + "getNetworkInfoGPON.php", ctx =>
            {
                string dslam = Kit.F(ctx, "dslam");
                return Kit.StatusList(Nodes(store, Kit.F(ctx, "location")).Where(n => Store.Text(n["IsFTTX"]) == "1" && (dslam == "" || Store.Text(n["Dslam"]) == dslam))
                    .SelectMany(n => Ports(n).Select(g => new JsonObject
                    {
                        ["Location"] = Store.Text(n["Location"]), ["Dslam"] = Store.Text(n["Dslam"]), ["Primary"] = g, ["IsFTTX"] = 1,
                        ["CountCustomer"] = Kit.Rows(store, "networkPoints").Count(p => Store.Text(p["Dslam"]) == Store.Text(n["Dslam"]) && Store.Text(p["Primary"]) == g),
                    })), "ไม่พบข้อมูล GPON");
            });

            // Customers on a splitter / DP (or on the site's points), by pin; powerOlt "Down" when the line is off.
            app.Serve(store, sp + "getNetworkInfoCustomer.php", ctx =>
            {
                string dsp = Kit.F(ctx, "dsp");
                var points = dsp != "" ? new List<string> { dsp } : Points(store, ctx).Select(p => Store.Text(p["DSP"])).ToList();
                return Kit.StatusList(Kit.Rows(store, "customers").Where(c => points.Contains(Store.Text(c["DSP"]))).OrderBy(c => Store.Int(c["Pin"])).Select(c =>
                {
                    var o = Store.Copy(c, "AccountNo", "AccountName", "Dummy", "RequestNo", "Pin", "Port", "IsFTTX", "UserName", "DSP");
                    bool up = Customers.Sessions(store, Store.Text(c["UserName"])).Any(s => Store.Text(s["Endtime"]) == "");
                    o["powerOlt"] = !up ? "Down" : Store.Text(c["IsFTTX"]) == "1" ? (Kit.Num(c["RxPower"]) - 1.6).ToString("0.00", Kit.Inv) + " dBm" : "-";
                    return o;
                }), "ไม่พบลูกค้าบนจุดกระจายสายนี้");
            });

            // The nodes of the site found by code (or by a customer's user name / account) with their GPON ports.
            app.Serve(store, sp + "getNetworkInfoDslam.php", ctx =>
            {
                var site = Site(store, Kit.F(ctx, "passVal"));
                return Http.List(site == null ? Enumerable.Empty<JsonObject>() : Nodes(store, Store.Text(site["Location"])).Select(n => Dslam(store, site, n)));
            });

            // The site header; "[]" when not found.
            app.Serve(store, sp + "getNetworkInfoDslamTitle.php", ctx =>
            {
                var site = Site(store, Kit.F(ctx, "passVal"));
                return Http.Json(site == null ? new JsonArray() : Dslam(store, site, null));
            });

            // Google directions (stand-in): an L-shaped route along the latitude then the longitude.
            app.Serve(store, "/maps/api/directions/json", ctx =>
            {
                double[] a = Kit.F(ctx, "origin").Split(',').Select(Kit.Num).ToArray(), b = Kit.F(ctx, "destination").Split(',').Select(Kit.Num).ToArray();
                if (a.Length != 2 || b.Length != 2) return Http.Json(new JsonObject { ["status"] = "INVALID_REQUEST", ["routes"] = new JsonArray() });
                int metres = (int)Math.Round(Kit.Meters(a[0], a[1], b[0], a[1]) + Kit.Meters(b[0], a[1], b[0], b[1]));
                var leg = new JsonObject
                {
                    ["distance"] = new JsonObject { ["value"] = metres, ["text"] = (metres / 1000.0).ToString("0.0", Kit.Inv) + " km" },
                    ["duration"] = new JsonObject { ["value"] = metres / 8, ["text"] = metres / 8 / 60 + " mins" },
                    ["start_location"] = new JsonObject { ["lat"] = a[0], ["lng"] = a[1] }, ["end_location"] = new JsonObject { ["lat"] = b[0], ["lng"] = b[1] },
                };
                var route = new JsonObject { ["overview_polyline"] = new JsonObject { ["points"] = Polyline(a[0], a[1], b[0], a[1], b[0], b[1]) }, ["legs"] = new JsonArray(leg) };
                return Http.Json(new JsonObject { ["status"] = "OK", ["routes"] = new JsonArray(route) });
            });
        }

        static IEnumerable<JsonObject> Nodes(Store store, string location)
        {
            return store.Where("networkNodes", "Location", location);
        }

        static IEnumerable<string> Ports(JsonObject node)
        {
            return (node["GPON"] as JsonArray ?? new JsonArray()).Select(Store.Text);
        }

        /// <summary>The site's points narrowed by the posted dslam, gpon and isFTTX.</summary>
        static IEnumerable<JsonObject> Points(Store store, HttpContext ctx)
        {
            string dslam = Kit.F(ctx, "dslam"), gpon = Kit.F(ctx, "gpon"), kind = Kit.F(ctx, "isFTTX");
            return store.Where("networkPoints", "Location", Kit.F(ctx, "location")).Where(p => (dslam == "" || Store.Text(p["Dslam"]) == dslam)
                && (gpon == "" || Store.Text(p["Primary"]) == gpon) && (kind == "" || Store.Text(p["IsFTTX"]) == kind));
        }

        /// <summary>A site by code (exact, then partly), else the site of a customer's line by user name or account.</summary>
        static JsonObject Site(Store store, string q)
        {
            q = q.Trim();
            if (q == "") return null;
            var sites = Kit.Rows(store, "networkLocations").ToList();
            var c = store.Find("customers", "UserName", q) ?? store.Find("customers", "AccountNo", q);
            return sites.FirstOrDefault(s => string.Equals(Store.Text(s["Location"]), q, StringComparison.OrdinalIgnoreCase))
                ?? sites.FirstOrDefault(s => Store.Text(s["Location"]).Contains(q, StringComparison.OrdinalIgnoreCase))
                ?? (c == null ? null : store.Find("networkLocations", "Location", Store.Text(store.Find("networkNodes", "Dslam", Store.Text(c["Dslam"]))?["Location"])));
        }

        /// <summary>A NetworkDslam: site header, plus the node and its GPON ports (children) when given.</summary>
        static JsonObject Dslam(Store store, JsonObject site, JsonObject node)
        {
            var o = Store.Copy(site, "Location", "RON", "Area", "Amphur", "Province");
            o["Latitude"] = Kit.Num(site["Latitude"]);
            o["Longitude"] = Kit.Num(site["Longitude"]);
            foreach (string f in new[] { "Dslam", "Model", "IP", "IsFTTX", "Status", "Cluster" }) o[f] = Store.Text(node?[f]);
            o["Detail"] = node == null ? "" : Store.Text(node["Model"]) + " " + Store.Text(node["Module"]);
            o["Inservice"] = store.Where("customers", "Dslam", Store.Text(node?["Dslam"])).Count().ToString();
            o["Item"] = new JsonArray((node == null ? Enumerable.Empty<string>() : Ports(node)).Select(g =>
            {
                var sps = Kit.Rows(store, "networkPoints").Where(p => Store.Text(p["Dslam"]) == Store.Text(node["Dslam"]) && Store.Text(p["Primary"]) == g).Select(p => Store.Text(p["DSP"])).ToList();
                int users = Kit.Rows(store, "customers").Count(c => sps.Contains(Store.Text(c["DSP"])));
                return (JsonNode)new JsonObject { ["GPON"] = g, ["Detail"] = users + " ลูกค้า", ["CountItem"] = sps.Count };
            }).ToArray());
            return o;
        }

        /// <summary>Google's encoded polyline of the points (lat, lng, lat, lng, ...).</summary>
        static string Polyline(params double[] v)
        {
            var sb = new StringBuilder();
            long last0 = 0, last1 = 0;
            for (int i = 0; i + 1 < v.Length; i += 2)
            {
                long a = (long)Math.Round(v[i] * 1e5), b = (long)Math.Round(v[i + 1] * 1e5);
                foreach (long d in new[] { a - last0, b - last1 })
                {
                    long x = d < 0 ? ~(d << 1) : d << 1;
                    for (; x >= 0x20; x >>= 5) sb.Append((char)((0x20 | (x & 0x1f)) + 63));
                    sb.Append((char)(x + 63));
                }
                last0 = a;
                last1 = b;
            }
            return sb.ToString();
        }
    }
}
