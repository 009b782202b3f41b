// Part of the backend replacement: fire extinguisher tanks and their checks (Safety menu).
using System.Text.Json.Nodes;

namespace Backend
{
    public class Safety : IEndpointGroup
    {
        static readonly string[] Items = { "line", "bolt", "outside", "gauge", "obstacle", "chemical" };
        static readonly string[] TankFields = { "Code", "Place", "TankPosition", "TankType", "TankSize" };

        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "fireChecks");
            const string sp = BackendApp.SP;
            Kit.ServeFiles(app, store, "Safety/FireExtinguisher");

            // The region's tanks with their last check.
            app.Serve(store, sp + "getFireExtinguisherList.php", ctx =>
            {
                string region = Kit.F(ctx, "region");
                return Http.List(Kit.Rows(store, "fireTanks").Where(t => region == "" || Store.Text(t["Region"]) == region)
                    .Select(t => Shape(Checks(store, Store.Text(t["Code"])).FirstOrDefault() ?? new JsonObject(), t)));
            });

            // The check photo, Safety/FireExtinguisher/{yyyyMMdd}/{code}_{yyyyMMdd}.jpg.
            app.Serve(store, sp + "SaveImageSafetyExt.php", ctx =>
            {
                string date = Path.GetFileName(Kit.F(ctx, "date")), file = Path.GetFileName(Kit.F(ctx, "filename"));
                bool ok = date != "" && file != "" && Kit.Save(store, "Safety/FireExtinguisher/" + date + "/" + file + ".jpg", Http.Field(ctx, "image"));
                return Http.Text(ok ? "200" : "fail");
            });

            // A check of a known tank whose photo was uploaded.
            app.Serve(store, sp + "insertSafetyFireExtinguisher.php", ctx =>
            {
                string code = Kit.F(ctx, "code"), image = Kit.F(ctx, "imagePath");
                if (store.Find("fireTanks", "Code", code) == null || Kit.F(ctx, "userInsert") == "" || !Kit.Paths(store).Contains(PhotoPath(image))) return Http.Text("unsuccess");
                var o = new JsonObject { ["ID"] = store.NextId("fireChecks", "ID").ToString(), ["Code"] = code, ["ImagePath"] = image, ["UserInsert"] = Kit.F(ctx, "userInsert"),
                    ["UserCheck"] = Kit.F(ctx, "userCheck"), ["DateCheck"] = Kit.F(ctx, "dateCheck"), ["TimeCheck"] = Kit.F(ctx, "timeCheck"), ["DateInsert"] = Store.Now() };
                foreach (string i in Items)
                {
                    string s = Kit.F(ctx, i + "S");
                    if (s != "0" && s != "1") return Http.Text("unsuccess");
                    o[i + "S"] = int.Parse(s);
                    o[i + "R"] = Kit.F(ctx, i + "R");
                }
                store.Table("fireChecks").Add(o);
                return Http.Text("success");
            });

            // A tank's checks, newest first.
            app.Serve(store, sp + "getFireExtinguisherCheckList.php", ctx =>
            {
                string code = Kit.F(ctx, "code");
                var tank = store.Find("fireTanks", "Code", code);
                return Http.List(tank == null ? Enumerable.Empty<JsonObject>() : Checks(store, code).Select(c => Shape(c, tank)));
            });

            // One check; ImagePath is the photo's path under Safety/FireExtinguisher/. Unknown id → no ID.
            app.Serve(store, sp + "getSafetyFireExtingiusherCheckDetail.php", ctx =>
            {
                var c = store.Find("fireChecks", "ID", Kit.F(ctx, "id"));
                return Http.Json(c == null ? new JsonObject() : Shape(c, store.Find("fireTanks", "Code", Store.Text(c["Code"]))));
            });

            app.Serve(store, sp + "deleteSafetyFireExtinguisher.php", ctx =>
            {
                var c = store.Find("fireChecks", "ID", Kit.F(ctx, "id"));
                if (c == null) return Http.Text("unsuccess");
                store.Table("fireChecks").Remove(c);
                return Http.Text("success");
            });
        }

        static IEnumerable<JsonObject> Checks(Store store, string code)
        {
            return store.Where("fireChecks", "Code", code).OrderByDescending(c => Store.Int(c["ID"]));
        }

        /// <summary>"{code}_{yyyyMMdd}" as sent at insert → "{yyyyMMdd}/{code}_{yyyyMMdd}.jpg".</summary>
        static string PhotoPath(string image)
        {
            return image == "" ? "" : "Safety/FireExtinguisher/" + image.Substring(image.LastIndexOf('_') + 1) + "/" + image + ".jpg";
        }

        /// <summary>A ParamFireExtinguisher of a check (or none) on a tank.</summary>
        static JsonObject Shape(JsonObject c, JsonObject tank)
        {
            var o = Store.Copy(c, "ID", "UserCheck", "DateCheck", "TimeCheck", "UserInsert", "DateInsert");
            foreach (string f in TankFields) o[f] = Store.Text(tank?[f]);
            o["UserInsertCode"] = Store.Text(c["UserInsert"]);
            foreach (string i in Items)
            {
                o[i + "S"] = Store.Int(c[i + "S"]);
                o[i + "R"] = Store.Text(c[i + "R"]);
            }
            o["ImagePath"] = PhotoPath(Store.Text(c["ImagePath"])).Replace("Safety/FireExtinguisher/", "");
            return o;
        }
    }
}
