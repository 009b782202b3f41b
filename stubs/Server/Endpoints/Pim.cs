// Part of the backend replacement: personal inventory (PIM) items, their moves (refill, transfer, use, reject) and photos.
using System.Text.Json.Nodes;

namespace Backend.Endpoints
{
    public class Pim : IEndpointGroup
    {
        const string SP = BackendApp.SP, SPs = BackendApp.SPs;
        const string Inv = "PIMINV://", Emp = "PIMEMP://";

        public void Map(WebApplication app, Store store)
        {
            // Every PIM call is served on both bases: the app lists and adds on SPs, and moves items on SP.
            void Both(string name, Func<HttpContext, IResult> handler)
            {
                app.Serve(store, SP + name, handler);
                app.Serve(store, SPs + name, handler);
            }

            Both("getQREmp.php", ctx => Http.List(Items(store, Http.Field(ctx, "EmpID")).Select(i => Item(store, i, true))));

            Both("getQRCategory.php", ctx =>
            {
                return Http.List(store.Table("pimCategories").OfType<JsonObject>().Select(c => new JsonObject
                {
                    ["mainCategoryName"] = Store.Text(c["mainCategoryName"]), ["subCategory1Name"] = Store.Text(c["subCategory1Name"]),
                    ["subCategory2Name"] = Store.Text(c["subCategory2Name"]), ["mainCategoryID"] = Store.Int(c["mainCategoryID"]),
                    ["subCategory1ID"] = Store.Int(c["subCategory1ID"]), ["subCategory2ID"] = Store.Int(c["subCategory2ID"])
                }));
            });

            Both("getQRLocation.php", ctx =>
            {
                string region = Http.Field(ctx, "region");
                return Http.List(store.Table("pimLocations").OfType<JsonObject>().Where(l => region == "" || Store.Text(l["Region"]) == region)
                    .Select(l => Store.Copy(l, "SHOP_CODE", "SHOP_NAME")));
            });

            Both("getQREmployee.php", ctx =>
            {
                string region = Http.Field(ctx, "region");
                return Http.List(store.Table("employees").OfType<JsonObject>()
                    .Where(e => Store.Text(e["Isactive"]) != "0" && (region == "" || Store.Text(e["Region"]) == region))
                    .Select(e => new JsonObject { ["Empid"] = Store.Text(e["EmployeeNo"]), ["thai_name"] = Store.Text(e["ThaiFullName"]) }));
            });

            // pimid -1 adds an item (with photo, location and count); any other pimid edits the owner's item.
            Both("saveQRAsset.php", ctx =>
            {
                string emp = Http.Field(ctx, "employee_id"), id = Http.Field(ctx, "pimid"), image = Http.Field(ctx, "image");
                string[] cat = Http.Field(ctx, "selCategory").Split('|');
                bool add = id == "-1";
                var item = add ? null : Owned(store, emp, store.Find("pimItems", "pimID", id));
                bool catOk = cat.Length >= 2 && store.Table("pimCategories").OfType<JsonObject>().Any(c => Store.Text(c["mainCategoryID"]) == cat[0]
                    && Store.Text(c["subCategory1ID"]) == cat[1] && Store.Text(c["subCategory2ID"]) == (cat.Length > 2 ? cat[2] : "0"));
                if (store.Employee(emp) == null || Http.Field(ctx, "itemName").Trim() == "" || !catOk || (!add && item == null)) return Http.Text("400");
                if (add)
                {
                    if (!int.TryParse(Http.Field(ctx, "itemCount"), out int count) || count <= 0
                        || store.Find("pimLocations", "SHOP_CODE", Http.Field(ctx, "selLocation")) == null
                        || (image != "" && !Convert.TryFromBase64String(image, new byte[image.Length], out _))) return Http.Text("400");
                    int newId = store.NextId("pimItems", "pimID");
                    item = new JsonObject
                    {
                        ["pimID"] = newId, ["itemTag"] = Inv + newId, ["amount"] = count, ["EmployeeNO"] = emp, ["Region"] = Http.Field(ctx, "region"),
                        ["Location"] = Http.Field(ctx, "selLocation"), ["PrevOwner"] = "", ["Deleted"] = false, ["Image"] = image
                    };
                    store.Table("pimItems").Add(item);
                }
                foreach (string f in new[] { "itemName", "itemDescription", "itemCost", "itemRemark" }) item[f] = Http.Field(ctx, f);
                item["mainCategoryID"] = cat[0];
                item["subCategory1ID"] = cat[1];
                item["subCategory2ID"] = cat.Length > 2 ? cat[2] : "0";
                Log(store, add ? "add" : "edit", emp, item, Store.Int(item["amount"]));
                return Http.Text("200");
            });

            // Adds numRefill[i] to the employee's item TagList[i].
            Both("saveQRRefill.php", ctx =>
            {
                return Moves(store, ctx, "TagList", "numRefill", (item, n) => n > 0, (item, n) => item["amount"] = Store.Int(item["amount"]) + n, "refill");
            });

            // Hands numTransfer[i] of each item to the target employee at the target shop (all of it = the item itself moves).
            Both("saveQRTransfer.php", ctx =>
            {
                string emp = Http.Field(ctx, "EmpID"), target = Http.Field(ctx, "selTargetEmployeeNo"), shop = Http.Field(ctx, "selTargetLocation");
                var to = store.Employee(target);
                if (to == null || Store.Text(to["Isactive"]) == "0" || target == emp || store.Find("pimLocations", "SHOP_CODE", shop) == null) return Http.Text("400");
                return Moves(store, ctx, "transferTagList", "numTransfer", (item, n) => n > 0 && n <= Store.Int(item["amount"]), (item, n) =>
                {
                    var moved = item;
                    if (n < Store.Int(item["amount"]))
                    {
                        item["amount"] = Store.Int(item["amount"]) - n;
                        int newId = store.NextId("pimItems", "pimID");
                        moved = (JsonObject)item.DeepClone();
                        moved["pimID"] = newId;
                        moved["itemTag"] = Inv + newId;
                        moved["amount"] = n;
                        store.Table("pimItems").Add(moved);
                    }
                    moved["EmployeeNO"] = target;
                    moved["Region"] = Store.Text(to["Region"]);
                    moved["Location"] = shop;
                    moved["PrevOwner"] = emp;
                }, "transfer to " + target);
            });

            // NewNum[i] is the quantity used, taken off the item's amount.
            Both("saveQRUseage.php", ctx =>
            {
                return Moves(store, ctx, "Tag", "NewNum", (item, n) => n > 0 && n <= Store.Int(item["amount"]), (item, n) => item["amount"] = Store.Int(item["amount"]) - n, "use");
            });

            // Rejected items go back to the employee who transferred them, else leave the inventory.
            Both("saveQRReject.php", ctx =>
            {
                return Moves(store, ctx, "Tag", "Amount", (item, n) => true, (item, n) =>
                {
                    string prev = Store.Text(item["PrevOwner"]);
                    if (prev == "") item["Deleted"] = true;
                    else
                    {
                        item["EmployeeNO"] = prev;
                        item["Region"] = Store.Text(store.Employee(prev)?["Region"]);
                        item["PrevOwner"] = "";
                    }
                }, "reject");
            });

            Both("getQRAll.php", ctx =>
            {
                string tag = Http.Field(ctx, "tag").Trim();
                return Http.List(Live(store).Where(i => Store.Text(i["itemTag"]) == tag || Store.Text(i["itemTag"]) == Inv + tag).Select(i => Item(store, i, false)));
            });

            // The holder of a scanned employee QR (EmployeeNO "" = none).
            Both("getQRAllEmp.php", ctx =>
            {
                var e = store.Employee(Http.Field(ctx, "tag").Trim().Replace(Emp, ""));
                return Http.Json(Item(store, new JsonObject { ["EmployeeNO"] = Store.Text(e?["EmployeeNo"]) }, false));
            });

            Both("getQREmployeeID.php", ctx => Http.List(Items(store, Http.Field(ctx, "EmpID").Trim().Replace(Emp, "")).Select(i => Item(store, i, false))));

            // Photos the app loads from the company's other hosts (the device points them here).
            app.Serve(store, "/pim/showInventoryPhoto.php", ctx =>
            {
                string tag = Http.Field(ctx, "itemTag");
                return Photo(store.Table("pimItems").OfType<JsonObject>().FirstOrDefault(i => Store.Text(i["itemTag"]) == Inv + tag)?["Image"]);
            });
            app.Serve(store, "/lib/showIntranetPhoto.php", ctx => Photo(store.Employee(Http.Field(ctx, "empID"))?["ImageBase64"]));
        }

        /// <summary>Applies a move to each posted tag[i] with its number count[i]; nothing changes unless every row is valid.</summary>
        static IResult Moves(Store store, HttpContext ctx, string tagKey, string countKey, Func<JsonObject, int, bool> valid, Action<JsonObject, int> apply, string action)
        {
            string emp = Http.Field(ctx, "EmpID");
            var tags = Http.Indexed(ctx, tagKey);
            var counts = Http.Indexed(ctx, countKey);
            if (tags.Count == 0 || counts.Count != tags.Count) return Http.Text("400");
            var rows = tags.Select((t, i) => (item: Owned(store, emp, Live(store).FirstOrDefault(x => Store.Text(x["itemTag"]) == t.Trim())), n: int.TryParse(counts[i], out int n) ? n : -1)).ToList();
            if (rows.Any(r => r.item == null || r.n < 0 || !valid(r.item, r.n))) return Http.Text("400");
            foreach (var (item, n) in rows)
            {
                apply(item, n);
                Log(store, action, emp, item, n);
            }
            return Http.Text("200");
        }

        static IEnumerable<JsonObject> Live(Store store)
        {
            return store.Table("pimItems").OfType<JsonObject>().Where(i => !Store.Bool(i["Deleted"]));
        }

        static IEnumerable<JsonObject> Items(Store store, string emp)
        {
            return Live(store).Where(i => Store.Text(i["EmployeeNO"]) == emp).OrderBy(i => Store.Int(i["pimID"]));
        }

        static JsonObject Owned(Store store, string emp, JsonObject item)
        {
            return item != null && !Store.Bool(item["Deleted"]) && Store.Text(item["EmployeeNO"]) == emp ? item : null;
        }

        /// <summary>A ModelPim row (ModelPimMy with the pimID and category IDs) with the holder's name, e-mail and department.</summary>
        static JsonObject Item(Store store, JsonObject item, bool my)
        {
            var o = Store.Copy(item, "itemTag", "EmployeeNO", "itemCost", "itemDescription", "itemName", "Location", "itemRemark");
            var e = store.Employee(Store.Text(item["EmployeeNO"]));
            o["amount"] = Store.Int(item["amount"]);
            o["EmpName"] = Store.Text(e?["ThaiFullName"]);
            o["Email"] = Store.Text(e?["Email"]);
            o["Department"] = Store.Text(e?["Department"]);
            if (my)
            {
                o["pimID"] = Store.Int(item["pimID"]);
                foreach (string f in new[] { "mainCategoryID", "subCategory1ID", "subCategory2ID" }) o[f] = Store.Text(item[f]);
            }
            return o;
        }

        static void Log(Store store, string action, string emp, JsonObject item, int amount)
        {
            store.Table("pimLogs").Add(new JsonObject
            {
                ["ID"] = store.NextId("pimLogs", "ID"), ["Time"] = Store.Now(), ["Action"] = action, ["EmpID"] = emp,
                ["itemTag"] = Store.Text(item["itemTag"]), ["Amount"] = amount
            });
        }

        static IResult Photo(JsonNode base64)
        {
            string text = Store.Text(base64);
            var bytes = new byte[text.Length];
            if (text == "" || !Convert.TryFromBase64String(text, bytes, out int n)) return Results.NotFound();
            return Results.Bytes(bytes[..n], n > 3 && bytes[1] == 'P' && bytes[2] == 'N' ? "image/png" : "image/jpeg");
        }
    }
}
