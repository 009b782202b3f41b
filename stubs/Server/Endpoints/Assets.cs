// Part of the backend replacement: asset verification (AVS) rounds, tag lookups, checks, extra-found tags and filters.
using System.Text.Json.Nodes;

namespace Backend.Endpoints
{
    public class Assets : IEndpointGroup
    {
        const string SP = BackendApp.SP;
        const string Found = "พบ", NotFound = "ไม่พบ";

        public void Map(WebApplication app, Store store)
        {
            // The latest round open to the region, with the employee's AVS permission ("" = none).
            app.Serve(store, SP + "getAVSRoundLastRow.php", ctx =>
            {
                string region = Http.Field(ctx, "region");
                var round = store.Table("avsRounds").OfType<JsonObject>()
                    .Where(r => Store.Text(r["Region"]) == "0" || Store.Text(r["Region"]) == region)
                    .OrderByDescending(r => Store.Int(r["RoundID"])).FirstOrDefault();
                var o = Store.Copy(round, "TermsNo", "RoundYear");
                o["RoundID"] = Store.Int(round?["RoundID"]);
                o["UserPermission"] = Store.Text(store.Find("avsPermissions", "EmployeeNo", Http.Field(ctx, "employee"))?["UserPermission"]);
                return Http.Json(o);
            });

            // An asset of any region by tag or serial (Tag "" = not found).
            app.Serve(store, SP + "getTagAll.php", ctx =>
            {
                string tag = Http.Field(ctx, "tag").Trim();
                var asset = store.Table("assets").OfType<JsonObject>().FirstOrDefault(a => tag != ""
                    && (Store.Text(a["Tag"]).Equals(tag, StringComparison.OrdinalIgnoreCase) || Store.Text(a["Serial"]).Equals(tag, StringComparison.OrdinalIgnoreCase)));
                return Http.Json(Asset(store, asset, null));
            });

            // FoundStatus: 1 = in the region's list (with this round's check), 2 = extra-found already saved,
            // 3 = known asset of another region (prefilled add form), 0 = unknown tag (blank add form).
            app.Serve(store, SP + "getTagAllFromAVS.php", ctx =>
            {
                string tag = Http.Field(ctx, "tag").Trim(), term = Http.Field(ctx, "round"), year = Http.Field(ctx, "year"), region = Http.Field(ctx, "region");
                var asset = store.Find("assets", "Tag", tag);
                JsonObject o;
                if (asset != null && Store.Text(asset["Region"]) == region)
                {
                    o = Asset(store, asset, Check(store, tag, term, year, region, false));
                    o["FoundStatus"] = "1";
                }
                else if (Check(store, tag, term, year, region, true) is JsonObject extra)
                {
                    o = Asset(store, null, extra);
                    foreach (string f in new[] { "Serial", "Brand", "Model", "Category" }) o[f] = Store.Text(extra[f]);
                    o["NewID"] = Store.Text(extra["ID"]);
                    o["FoundStatus"] = "2";
                }
                else
                {
                    o = Asset(store, asset, null);
                    o["FoundStatus"] = asset == null ? "0" : "3";
                }
                o["Tag"] = tag;
                return Http.Json(o);
            });

            app.Serve(store, SP + "getParamCategory.php", ctx =>
            {
                return Http.List(store.Table("avsCategories").OfType<JsonObject>().Select((c, i) => Row(i, Store.Text(c["Category"]), Store.Text(c["Description"]))));
            });

            app.Serve(store, SP + "getParamAssetLocationCode.php", ctx =>
            {
                return Http.List(Locations(store, Http.Field(ctx, "region")).Select((l, i) => Row(i, Store.Text(l["LocationCode"]), Store.Text(l["LocationName"]))));
            });

            // Active employees of the region whose number or name holds the query (or its first word).
            app.Serve(store, SP + "getParamEmployee.php", ctx =>
            {
                string q = Http.Field(ctx, "q").Trim(), region = Http.Field(ctx, "region");
                string first = q.Split(' ')[0];
                var rows = store.Table("employees").OfType<JsonObject>()
                    .Where(e => Store.Text(e["Isactive"]) != "0" && (region == "" || Store.Text(e["Region"]) == region))
                    .Where(e => (Store.Text(e["EmployeeNo"]) + " " + Store.Text(e["ThaiFullName"])) is string hay && (hay.Contains(q) || hay.Contains(first)))
                    .Select((e, i) =>
                    {
                        var r = Row(i, Store.Text(e["EmployeeNo"]), Store.Text(e["ThaiFullName"]));
                        r["SubHeading2"] = Store.Text(e["Province"]);
                        r["SubHeading3"] = Store.Text(e["Position"]);
                        r["SubHeading4"] = Store.Text(e["Division"]);
                        r["SubHeading5"] = Store.Text(e["Section"]);
                        r["Image"] = Store.Text(e["ImageBase64"]);
                        r["ImageBase64"] = Store.Text(e["ImageBase64"]);
                        return r;
                    });
                return Http.List(rows);
            });

            // Check of an asset in the region's list for a round: saved again on each check.
            app.Serve(store, SP + "insertAVSCheck.php", ctx =>
            {
                string tag = Http.Field(ctx, "AssetNo").Trim(), term = Http.Field(ctx, "RTermsNo"), year = Http.Field(ctx, "RoundYear"), region = Http.Field(ctx, "region");
                var asset = store.Find("assets", "Tag", tag);
                if (asset == null || Store.Text(asset["Region"]) != region || !RoundExists(store, term, year)) return Http.Text("unsuccess");
                var check = Check(store, tag, term, year, region, false) ?? NewCheck(store, tag, term, year, region, 0);
                Fill(ctx, check, "IsFound", "FoundCase", "remarks", "Location", "NewOwner", "CheckEmployee");
                check["CheckDate"] = Store.Now();
                return Http.Text("success");
            });

            // An extra asset found in the round (NewID 0 = new record, else the record to update).
            app.Serve(store, SP + "insertAVSNewTag.php", ctx =>
            {
                string tag = Http.Field(ctx, "AssetNo").Trim(), term = Http.Field(ctx, "RTermsNo"), year = Http.Field(ctx, "RoundYear"), region = Http.Field(ctx, "region");
                if (tag == "" || tag.Length > 12 || !RoundExists(store, term, year)) return Http.Text("unsuccess");
                var asset = store.Find("assets", "Tag", tag);
                var same = Check(store, tag, term, year, region, true);
                string id = Http.Field(ctx, "NewID");
                var check = id == "" || id == "0" ? null : store.Find("avsChecks", "ID", id);
                if ((asset != null && Store.Text(asset["Region"]) == region) || (same != null && same != check)) return Http.Text("duplicate");
                if (id != "" && id != "0" && check == null) return Http.Text("unsuccess");
                check ??= NewCheck(store, tag, term, year, region, 1);
                check["AssetNo"] = tag;
                check["IsFound"] = Found;
                Fill(ctx, check, "remarks", "Location", "NewOwner", "CheckEmployee", "Serial", "Brand", "Category", "Model");
                check["CheckDate"] = Store.Now();
                return Http.Text("success");
            });

            app.Serve(store, SP + "getAssetVerificationFilterItem.php", ctx =>
            {
                return Http.List(Filter(store, ctx).Select(x => Asset(store, x.asset, x.check)));
            });

            app.Serve(store, SP + "getAssetVerificationFilterSum.php", ctx =>
            {
                var list = Filter(store, ctx).Select(x => Store.Text(x.check?["IsFound"])).ToList();
                return Http.Json(new JsonObject
                {
                    ["SumAll"] = list.Count.ToString(), ["SumFound"] = list.Count(f => f == Found).ToString(),
                    ["SumNotFound"] = list.Count(f => f == NotFound).ToString(), ["SumNull"] = list.Count(f => f != Found && f != NotFound).ToString()
                });
            });
        }

        /// <summary>The region's assets for the round, by holder (queryTypeID 1) or location (3), check result and asset type,
        /// with the extra assets found in the round (by their new holder or location; they have no type).</summary>
        static IEnumerable<(JsonObject asset, JsonObject check)> Filter(Store store, HttpContext ctx)
        {
            string type = Http.Field(ctx, "queryTypeID"), value = Http.Field(ctx, "queryValue").Trim(), region = Http.Field(ctx, "region");
            string key = type == "3" ? value.Split('|')[0].Trim() : value.Split(' ')[0], term = Http.Field(ctx, "round"), year = Http.Field(ctx, "year");
            bool On(string f) => Http.Field(ctx, f).Equals("True", StringComparison.OrdinalIgnoreCase);
            var extra = store.Where("avsChecks", "Region", region)
                .Where(c => Store.Int(c["IsNew"]) == 1 && Store.Text(c["RTermsNo"]) == term && Store.Text(c["RoundYear"]) == year)
                .Select(c => (asset: Extra(c), check: c));
            return store.Where("assets", "Region", region)
                .Where(a => On("type" + Store.Text(a["AssetType"])))
                .Select(a => (asset: a, check: Check(store, Store.Text(a["Tag"]), term, year, region, false)))
                .Concat(extra)
                .Where(x => type == "1" ? Store.Text(x.asset["EmpID"]) == key : type != "3" || Store.Text(x.asset["LocationCode"]) == key)
                .Where(x => Store.Text(x.check?["IsFound"]) switch { Found => On("result1"), NotFound => On("result2"), _ => On("result3") })
                .ToList();
        }

        /// <summary>An extra-found asset as an asset row: its holder and location taken from the check.</summary>
        static JsonObject Extra(JsonObject check)
        {
            var a = Store.Copy(check, "Serial", "Brand", "Model", "Category");
            a["Tag"] = Store.Text(check["AssetNo"]);
            a["EmpID"] = Store.Text(check["NewOwner"]).Split(' ')[0];
            a["LocationCode"] = Store.Text(check["Location"]).Split('|')[0].Trim();
            return a;
        }

        /// <summary>A ModelTagAll row: the asset's fields with its holder and location names, plus a check's result.</summary>
        static JsonObject Asset(Store store, JsonObject asset, JsonObject check)
        {
            var o = Store.Copy(asset, "Tag", "ClassName", "Serial", "Status", "Category", "Brand", "Model", "LocationCode", "EmpID", "WarrantyDate1", "WarrantyDate2");
            string name = Store.Text(store.Employee(Store.Text(asset?["EmpID"]))?["ThaiFullName"]);
            int cut = name.IndexOf(' ');
            o["EmpFirstname"] = cut < 0 ? name : name[..cut];
            o["EmpLastname"] = cut < 0 ? "" : name[(cut + 1)..];
            o["LocationName"] = Store.Text(store.Find("avsLocations", "LocationCode", Store.Text(asset?["LocationCode"]))?["LocationName"]);
            foreach (string f in new[] { "IsFound", "FoundCase", "remarks", "CheckDate", "NewOwner", "Location" }) o[f] = Store.Text(check?[f]);
            string checker = Store.Text(check?["CheckEmployee"]);
            o["CheckEmployee"] = checker == "" ? "" : (checker + " " + Store.Text(store.Employee(checker)?["ThaiFullName"])).Trim();
            o["FoundStatus"] = "";
            o["NewID"] = "";
            return o;
        }

        static JsonObject Check(Store store, string tag, string term, string year, string region, bool extra)
        {
            return store.Where("avsChecks", "AssetNo", tag).FirstOrDefault(c => Store.Text(c["RTermsNo"]) == term && Store.Text(c["RoundYear"]) == year
                && Store.Text(c["Region"]) == region && Store.Int(c["IsNew"]) == (extra ? 1 : 0));
        }

        static JsonObject NewCheck(Store store, string tag, string term, string year, string region, int isNew)
        {
            var c = new JsonObject { ["ID"] = store.NextId("avsChecks", "ID"), ["AssetNo"] = tag, ["RTermsNo"] = term, ["RoundYear"] = year, ["Region"] = region, ["IsNew"] = isNew };
            foreach (string f in new[] { "CheckEmployee", "CheckDate", "IsFound", "FoundCase", "remarks", "Location", "NewOwner", "Serial", "Brand", "Category", "Model" }) c[f] = "";
            store.Table("avsChecks").Add(c);
            return c;
        }

        static void Fill(HttpContext ctx, JsonObject row, params string[] fields)
        {
            foreach (string f in fields) row[f] = Http.Field(ctx, f);
        }

        static bool RoundExists(Store store, string term, string year)
        {
            return store.Where("avsRounds", "TermsNo", term).Any(r => Store.Text(r["RoundYear"]) == year);
        }

        static IEnumerable<JsonObject> Locations(Store store, string region)
        {
            return store.Table("avsLocations").OfType<JsonObject>().Where(l => region == "" || Store.Text(l["Region"]) == region);
        }

        /// <summary>A TableItem row for the pickers (string fields never null).</summary>
        static JsonObject Row(int index, string heading, string sub)
        {
            return new JsonObject
            {
                ["Heading"] = heading, ["SubHeading"] = sub, ["SubHeading2"] = "", ["SubHeading3"] = "", ["SubHeading4"] = "", ["SubHeading5"] = "",
                ["IndexItem"] = (index + 1).ToString(), ["ImageResourceId"] = 0, ["Image"] = "", ["ImageBase64"] = ""
            };
        }
    }
}
