// In-memory data of the backend replacement: a fresh copy of data.json per server, changed by the app's writes.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend
{
    public class Store
    {
        public JsonObject Root { get; private set; }
        public object Sync { get; } = new object();

        public static Store Load(string file)
        {
            return new Store { Root = JsonNode.Parse(File.ReadAllText(file)).AsObject() };
        }

        /// <summary>The seed table of this name (a JSON array), created empty when missing.</summary>
        public JsonArray Table(string name)
        {
            if (Root[name] is not JsonArray a)
            {
                a = new JsonArray();
                Root[name] = a;
            }
            return a;
        }

        /// <summary>Rows of a table whose field equals the value (compared as text).</summary>
        public IEnumerable<JsonObject> Where(string table, string field, string value)
        {
            return Table(table).OfType<JsonObject>().Where(r => Text(r[field]) == (value ?? ""));
        }

        public static string Text(JsonNode node)
        {
            if (node == null) return "";
            return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        }

        /// <summary>The first row of a table whose field equals the value, else null.</summary>
        public JsonObject Find(string table, string field, string value)
        {
            return Where(table, field, value).FirstOrDefault();
        }

        public JsonObject Employee(string employeeNo)
        {
            return Find("employees", "EmployeeNo", employeeNo);
        }

        /// <summary>One past the largest value of a numeric field (1 for an empty table).</summary>
        public int NextId(string table, string field)
        {
            return Table(table).OfType<JsonObject>().Select(r => Int(r[field])).DefaultIfEmpty(0).Max() + 1;
        }

        public static int Int(JsonNode node)
        {
            return int.TryParse(Text(node), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        }

        public static bool Bool(JsonNode node)
        {
            string t = Text(node);
            return t == "true" || t == "1";
        }

        /// <summary>A new object with copies of the row's fields (a missing field becomes "").</summary>
        public static JsonObject Copy(JsonObject row, params string[] fields)
        {
            var o = new JsonObject();
            foreach (string f in fields) o[f] = row?[f]?.DeepClone() ?? "";
            return o;
        }

        public static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public static class Http
    {
        /// <summary>A posted form field, else the query string's, else "".</summary>
        public static string Field(HttpContext ctx, string name)
        {
            if (ctx.Request.HasFormContentType && ctx.Request.Form.TryGetValue(name, out var v)) return v.ToString();
            if (ctx.Request.Query.TryGetValue(name, out var q)) return q.ToString();
            return "";
        }

        /// <summary>The values of indexed fields name[0], name[1], ... in order.</summary>
        public static List<string> Indexed(HttpContext ctx, string name)
        {
            var list = new List<string>();
            if (!ctx.Request.HasFormContentType) return list;
            for (int i = 0; ctx.Request.Form.TryGetValue(name + "[" + i + "]", out var v); i++) list.Add(v.ToString());
            return list;
        }

        static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static IResult Json(JsonNode node)
        {
            return Results.Text(node == null ? "[]" : node.ToJsonString(Plain), "application/json; charset=utf-8");
        }

        /// <summary>A JSON list of the rows.</summary>
        public static IResult List(IEnumerable<JsonNode> rows)
        {
            return Json(new JsonArray(rows.ToArray()));
        }

        /// <summary>The rows st..en (1-based, inclusive) of a list; all rows when st/en are not sent.</summary>
        public static IEnumerable<T> Page<T>(HttpContext ctx, IEnumerable<T> rows)
        {
            int st = Math.Max(1, int.TryParse(Field(ctx, "st"), out int s) ? s : 1);
            int en = int.TryParse(Field(ctx, "en"), out int e) ? e : int.MaxValue;
            return rows.Skip(st - 1).Take(Math.Max(0, en - st + 1));
        }

        public static IResult Text(string body)
        {
            return Results.Text(body, "text/plain; charset=utf-8");
        }

        public static IResult Html(string body)
        {
            return Results.Text("<!DOCTYPE html><html><body>" + body + "</body></html>", "text/html; charset=utf-8");
        }
    }
}
