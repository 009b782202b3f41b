// Part of the backend replacement: helpers shared by the field-work groups (Hr, Vehicles, Safety, Sales, Customers, Faults, Install, Network).
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Backend
{
    public static class Kit
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const string Files = "fieldUploads";
        static readonly Regex Rel = new Regex(@"^@([+-]?\d+)([dm])(?:\|(.+))?$");
        static readonly string[] DayFormats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "d/M/yyyy", "dd/MM/yyyy", "d/M/yyyy HH:mm" };

        /// <summary>A posted (or query) field, trimmed.</summary>
        public static string F(HttpContext c, string name)
        {
            return Http.Field(c, name).Trim();
        }

        /// <summary>A number typed in any culture ("13,75" or "13.75"); 0 when it is not one.</summary>
        public static double Num(string s)
        {
            s = (s ?? "").Trim();
            if (!s.Contains('.')) s = s.Replace(',', '.');
            return double.TryParse(s, NumberStyles.Float, Inv, out double d) ? d : 0;
        }

        public static double Num(JsonNode n)
        {
            return Num(Store.Text(n));
        }

        public static bool IsNum(string s)
        {
            return double.TryParse((s ?? "").Replace(',', '.'), NumberStyles.Float, Inv, out _);
        }

        /// <summary>A date from the seed or the app (ISO or d/M/yyyy; Buddhist years are turned back).</summary>
        public static DateTime? Day(string s)
        {
            if (!DateTime.TryParseExact((s ?? "").Trim(), DayFormats, Inv, DateTimeStyles.None, out DateTime d)) return null;
            return d.Year > 2400 ? d.AddYears(-543) : d;
        }

        /// <summary>Great-circle distance in metres.</summary>
        public static double Meters(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLng = (lng2 - lng1) * r;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 6371000 * 2 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>Metres from the posted lat/lng to a row's position.</summary>
        public static double From(HttpContext c, JsonObject row, string lat = "Latitude", string lng = "Longitude")
        {
            return Meters(Num(F(c, "lat")), Num(F(c, "lng")), Num(row[lat]), Num(row[lng]));
        }

        public static IEnumerable<JsonObject> Rows(Store s, string table)
        {
            return s.Table(table).OfType<JsonObject>();
        }

        public static string EmpName(Store s, string no)
        {
            return Store.Text(s.Employee(no)?["ThaiFullName"]);
        }

        /// <summary>This server's own address as the app reached it (for absolute image links).</summary>
        public static string Base(HttpContext c)
        {
            return c.Request.Scheme + "://" + c.Request.Host;
        }

        public static JsonObject Status(string code, string detail)
        {
            return new JsonObject { ["StatusCode"] = code, ["StatusTitle"] = code == "200" ? "สำเร็จ" : "แจ้งเตือน", ["StatusDetail"] = detail };
        }

        /// <summary>A list whose element [0] carries the status: the rows with "200", or one status row when there are none.</summary>
        public static IResult StatusList(IEnumerable<JsonObject> rows, string emptyDetail)
        {
            var list = rows.ToList();
            if (list.Count == 0) return Http.Json(new JsonArray(Status("404", emptyDetail)));
            foreach (var r in list)
            {
                r["StatusCode"] = "200";
                r["StatusDetail"] = "";
            }
            return Http.List(list);
        }

        /// <summary>A picker row (the app's TableItem); its labels follow Heading, SubHeading, SubHeading2, SubHeading4, SubHeading5.</summary>
        public static JsonObject Item(string h, string s, string s2 = "", string s4 = "", string s5 = "", string image = null)
        {
            var o = new JsonObject { ["Heading"] = h, ["SubHeading"] = s, ["SubHeading2"] = s2, ["SubHeading3"] = "", ["SubHeading4"] = s4, ["SubHeading5"] = s5, ["IndexItem"] = "" };
            if (image != null)
            {
                o["Image"] = image;
                o["ImageBase64"] = image;
            }
            return o;
        }

        /// <summary>Turns the seed's relative dates ("@-3d", "@-90m|HH:mm") into real ones counted from now; run once per table.</summary>
        public static void Dates(Store s, params string[] tables)
        {
            foreach (var row in tables.SelectMany(t => Rows(s, t)))
            {
                foreach (string key in row.Select(p => p.Key).ToList())
                {
                    var m = Rel.Match(row[key] is JsonValue v && v.TryGetValue(out string str) ? str : "");
                    if (!m.Success) continue;
                    int n = int.Parse(m.Groups[1].Value, Inv);
                    bool days = m.Groups[2].Value == "d";
                    DateTime d = days ? DateTime.Today.AddDays(n) : DateTime.Now.AddMinutes(n);
                    row[key] = d.ToString(m.Groups[3].Success ? m.Groups[3].Value : days ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm", Inv);
                }
            }
        }

        /// <summary>Keeps an uploaded picture (base64) under its path below the upload folder; false when it is not base64.</summary>
        public static bool Save(Store s, string path, string base64)
        {
            try
            {
                if (string.IsNullOrEmpty(base64) || Convert.FromBase64String(base64).Length == 0) return false;
            }
            catch (FormatException)
            {
                return false;
            }
            var t = s.Table(Files);
            foreach (var old in Rows(s, Files).Where(r => Store.Text(r["Path"]) == path).ToList()) t.Remove(old);
            t.Add(new JsonObject { ["Path"] = path, ["Data"] = base64, ["Saved"] = Store.Now() });
            return true;
        }

        /// <summary>Paths of the kept pictures, oldest first.</summary>
        public static IEnumerable<string> Paths(Store s)
        {
            return Rows(s, Files).Select(r => Store.Text(r["Path"]));
        }

        /// <summary>Serves the kept pictures of one upload folder (an unknown file answers an empty 200).</summary>
        public static void ServeFiles(WebApplication app, Store s, string folder)
        {
            app.Serve(s, BackendApp.UP + folder + "/{**rest}", ctx =>
            {
                string path = folder + "/" + ctx.Request.RouteValues["rest"];
                var row = Rows(s, Files).LastOrDefault(r => Store.Text(r["Path"]) == path);
                if (row == null) return Results.Bytes(Array.Empty<byte>(), "image/jpeg");
                return Results.Bytes(Convert.FromBase64String(Store.Text(row["Data"])), path.EndsWith(".png") ? "image/png" : "image/jpeg");
            });
        }
    }
}
