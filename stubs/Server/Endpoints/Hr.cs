// Part of the backend replacement: the personal HR dashboard (JPM): its sign-in page, attendance, leave and overtime figures.
using System.Net;
using System.Text.Json.Nodes;

namespace Backend
{
    public class Hr : IEndpointGroup
    {
        public void Map(WebApplication app, Store store)
        {
            Kit.Dates(store, "hrDays", "hrOvertime");
            const string sp = BackendApp.SP;

            // 200 once the employee has signed in on the personal page (oauthPersonalLogin.php below).
            app.Serve(store, sp + "oauthPersonalExist.php", ctx =>
            {
                string emp = Kit.F(ctx, "employeeNo");
                bool ok = store.Find("hrSessions", "EmployeeNo", emp) != null;
                return Http.Json(new JsonObject { ["Code"] = ok ? "200" : "401", ["CodeDescription"] = ok ? "เข้าสู่ระบบบุคคลแล้ว" : "กรุณาเข้าสู่ระบบบุคคล", ["EmployeeNo"] = emp });
            });

            // Sign-in page; the right HR password marks the employee and ends on oauthSuccess.php.
            app.Serve(store, sp + "oauthPersonalLogin.php", ctx =>
            {
                string emp = Kit.F(ctx, "employeeNo"), error = "";
                if (ctx.Request.Method == "POST")
                {
                    var acc = store.Find("hrEmployees", "EmployeeNo", emp);
                    if (acc != null && Store.Text(acc["Password"]) == Http.Field(ctx, "password"))
                    {
                        if (store.Find("hrSessions", "EmployeeNo", emp) == null)
                        {
                            store.Table("hrSessions").Add(new JsonObject { ["EmployeeNo"] = emp, ["Since"] = Store.Now() });
                        }
                        return Results.Redirect(Kit.Base(ctx) + sp + "oauthSuccess.php");
                    }
                    error = "<p>รหัสพนักงานหรือรหัสผ่านไม่ถูกต้อง</p>";
                }
                string e = WebUtility.HtmlEncode(emp);
                return Http.Html("<h3>เข้าสู่ระบบบุคคล (JPM)</h3>" + error
                    + "<form method=\"post\" action=\"oauthPersonalLogin.php?employeeNo=" + WebUtility.UrlEncode(emp) + "\">"
                    + "รหัสพนักงาน <input name=\"employeeNo\" value=\"" + e + "\"> รหัสผ่าน <input type=\"password\" name=\"password\">"
                    + "<input type=\"submit\" value=\"เข้าสู่ระบบ\"></form>");
            });

            // Late / early leave / absence counts over the employee's working days.
            app.Serve(store, sp + "empStat.php", ctx => Reply(store, ctx, (acc, days, o) =>
            {
                var work = days.Where(d => Store.Text(d["Type"]) == "WORKDAY").ToList();
                var late = work.Select(d => Min(d["In"]) - Min(acc["Start"])).Where(m => m > 0).ToList();
                var early = work.Where(d => Min(d["Out"]) >= 0).Select(d => Min(acc["End"]) - Min(d["Out"])).Where(m => m > 0).ToList();
                int absent = work.Count(d => Min(d["In"]) < 0 && Min(d["Out"]) < 0 && Store.Text(d["Leave"]) == "" && Kit.Day(Store.Text(d["Date"])) < DateTime.Today);
                float quota = (float)Kit.Num(acc["LateQuota"]);
                o["sum_late"] = late.Sum();
                o["count_late"] = late.Count;
                o["sum_leave_before_time"] = early.Sum();
                o["count_leave_before_time"] = early.Count;
                o["count_absence"] = absent;
                o["quota_late"] = quota;
                o["quota_use"] = late.Count;
                o["quota_balance"] = quota - late.Count;
            }));

            // Today's clock-in/out (or the latest day on record).
            app.Serve(store, sp + "empWorkingTime.php", ctx => Reply(store, ctx, (acc, days, o) =>
            {
                var d = days.FirstOrDefault(x => Kit.Day(Store.Text(x["Date"])) == DateTime.Today) ?? days.LastOrDefault();
                bool weekend = DateTime.Today.DayOfWeek == DayOfWeek.Saturday || DateTime.Today.DayOfWeek == DayOfWeek.Sunday;
                o["workday_type"] = d == null ? (weekend ? "WEEKEND" : "WORKDAY") : Store.Text(d["Type"]);
                o["startworktime"] = Store.Text(acc["Start"]);
                o["getoffworktime"] = Store.Text(acc["End"]);
                o["time_in"] = Store.Text(d?["In"]);
                o["location_time_in"] = Store.Text(d?["InLoc"]);
                o["time_in_source"] = Store.Text(d?["InSrc"]);
                o["time_leave"] = Store.Text(d?["Out"]);
                o["location_time_out"] = Store.Text(d?["OutLoc"]);
                o["time_out_source"] = Store.Text(d?["OutSrc"]);
            }));

            // Leave days taken, against the quotas.
            app.Serve(store, sp + "empLeaveQuota.php", ctx => Reply(store, ctx, (acc, days, o) =>
            {
                int Used(string kind) => days.Count(d => Store.Text(d["Leave"]) == kind);
                o["usedSick"] = Used("sick");
                o["quotaSick"] = Kit.Num(acc["SickQuota"]);
                o["usedBusiness"] = Used("business");
                o["quotaBusiness"] = Kit.Num(acc["BusinessQuota"]);
                o["usedRelax"] = Used("relax");
                o["usedOTH"] = Used("other");
            }));

            // Overtime hours per rate and their pay as a percentage of the salary.
            app.Serve(store, sp + "empOT.php", ctx => Reply(store, ctx, (acc, days, o) =>
            {
                var ot = store.Where("hrOvertime", "EmployeeNo", Store.Text(acc["EmployeeNo"])).ToList();
                string Hours(double rate) => ot.Where(r => Kit.Num(r["Rate"]) == rate).Sum(r => Kit.Num(r["Hours"])).ToString("0.##", Kit.Inv);
                double salary = Kit.Num(acc["Salary"]), pay = ot.Sum(r => Kit.Num(r["Hours"]) * Kit.Num(r["Rate"])) * salary / 30 / 8;
                o["sumrate_1"] = Hours(1);
                o["sumrate_1_5"] = Hours(1.5);
                o["sumrate_2"] = Hours(2);
                o["sumrate_3"] = Hours(3);
                o["percentot"] = salary > 0 ? (pay / salary * 100).ToString("0.##", Kit.Inv) : "0";
                o["status_ot"] = ot.Count > 0 ? "มี OT" : "ไม่มี OT";
            }));
        }

        /// <summary>A ModelJPM reply for the employee in the query (empNO): code 404 when unknown, else 200 with the filled figures.</summary>
        static IResult Reply(Store store, HttpContext ctx, Action<JsonObject, List<JsonObject>, JsonObject> fill)
        {
            string emp = Kit.F(ctx, "empNO");
            var acc = store.Find("hrEmployees", "EmployeeNo", emp);
            if (acc == null) return Http.Json(new JsonObject { ["code"] = 404, ["employeeNo"] = emp });
            var days = store.Where("hrDays", "EmployeeNo", emp).OrderBy(d => Store.Text(d["Date"])).ToList();
            var o = new JsonObject { ["code"] = 200, ["employeeNo"] = emp, ["employeeName"] = Kit.EmpName(store, emp), ["year"] = DateTime.Today.Year, ["last_update"] = Store.Now() };
            fill(acc, days, o);
            return Http.Json(o);
        }

        /// <summary>Minutes since midnight of an "HH:mm" field, or -1 when empty.</summary>
        static int Min(JsonNode n)
        {
            string[] p = Store.Text(n).Split(':');
            return p.Length >= 2 && int.TryParse(p[0], out int h) && int.TryParse(p[1], out int m) ? h * 60 + m : -1;
        }
    }
}
