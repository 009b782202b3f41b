// Part of the backend replacement: main menu items per region and each employee's favourites.
using System.Text.Json.Nodes;

namespace Backend.Endpoints
{
    public class Menu : IEndpointGroup
    {
        public void Map(WebApplication app, Store store)
        {
            // Items for the region (RegionID 0 = every region); favourites first in their order, then by group and order.
            app.Serve(store, BackendApp.SP + "getMainMenuItemsAllGroup.php", ctx =>
            {
                string emp = Http.Field(ctx, "emp");
                int region = Store.Int(Http.Field(ctx, "RegionID"));
                var favs = store.Where("favorites", "EmployeeNo", emp).OrderBy(f => Store.Int(f["SortNo"])).Select(f => Store.Int(f["SystemID"])).ToList();
                var rows = store.Table("menuItems").OfType<JsonObject>()
                    .Where(m => Store.Int(m["RegionID"]) == 0 || Store.Int(m["RegionID"]) == region)
                    .Select(m =>
                    {
                        var o = (JsonObject)m.DeepClone();
                        int fav = favs.IndexOf(Store.Int(m["SystemID"]));
                        o["EmployeeNO"] = emp;
                        o["IsFavorite"] = fav < 0 ? 0 : 1;
                        o["IsSort"] = fav < 0 ? 999 : fav;
                        o["GroupName"] = Store.Text(store.Find("menuGroups", "GroupID", Store.Text(m["GroupID"]))?["GroupName"]);
                        return o;
                    })
                    .OrderBy(o => Store.Int(o["IsSort"])).ThenBy(o => Store.Int(o["GroupID"])).ThenBy(o => Store.Int(o["OrderNo"]));
                return Http.List(rows);
            });

            // Replaces the employee's favourites with SystemID[0..n-1] in that order (none = clear).
            app.Serve(store, BackendApp.SP + "setFavoriteTool.php", ctx =>
            {
                string emp = Http.Field(ctx, "EmployeeID");
                if (store.Employee(emp) == null) return Http.Text("404");
                var favs = store.Table("favorites");
                foreach (var f in store.Where("favorites", "EmployeeNo", emp).ToList()) favs.Remove(f);
                int sort = 0;
                foreach (string id in Http.Indexed(ctx, "SystemID").Distinct())
                {
                    if (store.Find("menuItems", "SystemID", id) == null) continue;
                    favs.Add(new JsonObject { ["EmployeeNo"] = emp, ["SystemID"] = Store.Int(id), ["SortNo"] = sort++ });
                }
                return Http.Text("200");
            });
        }
    }
}
