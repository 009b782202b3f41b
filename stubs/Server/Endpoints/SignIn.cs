// Part of the backend replacement: device check, web sign-in and PIN pages, PIN, profile photo, sign-out, error log, usage pings.
using System.Net;
using System.Text.Json.Nodes;

namespace Backend.Endpoints
{
    public class SignIn : IEndpointGroup
    {
        const string SP = BackendApp.SP;

        public void Map(WebApplication app, Store store)
        {
            app.Serve(store, SP + "checkDeviceAuthorized.php", ctx =>
            {
                string min = Store.Text(store.Root["settings"]?["minAppVersion"]);
                if (Version.TryParse(Http.Field(ctx, "Version"), out var v) && Version.TryParse(min, out var m) && v < m)
                {
                    return Status("900", "กรุณาอัพเดทแอปพลิเคชันเป็นเวอร์ชันล่าสุด (ต้องไม่ต่ำกว่า " + min + ")", "");
                }
                var dev = Device(store, Http.Field(ctx, "UUID"));
                if (dev == null)
                {
                    return Status("404", "อุปกรณ์นี้ยังไม่ได้ลงทะเบียน กรุณาลงทะเบียนรหัส PIN", "");
                }
                foreach (string f in new[] { "DeviceModel", "Brand", "DeviceType", "FCMToken", "AndroidVersion" })
                {
                    dev[f] = Http.Field(ctx, f);
                }
                dev["AppVersion"] = Http.Field(ctx, "Version");
                dev["LastSeen"] = Store.Now();
                return Status("200", "อุปกรณ์ได้รับอนุญาต", Store.Text(dev["EmployeeNo"]));
            });

            app.Serve(store, SP + "oauthExist.php", ctx =>
            {
                var emp = store.Employee(Http.Field(ctx, "employeeNo"));
                if (!Store.Bool(emp?["WebSignIn"])) emp = null;
                var reply = Store.Copy(emp, "EmployeeNo", "ThaiFullName", "Email", "Position", "Workplace", "Section", "Division",
                    "Department", "Isactive", "Mobile", "Workphone", "Region", "ImageBase64");
                reply["MobileCompany"] = emp?["Mobile"]?.DeepClone() ?? "";
                reply["Code"] = emp == null ? "404" : "200";
                reply["CodeDescription"] = emp == null ? "ไม่พบข้อมูลการเข้าสู่ระบบ กรุณาเข้าสู่ระบบผ่านเว็บ" : "พบข้อมูลพนักงาน";
                return Http.Json(reply);
            });

            app.Serve(store, SP + "pinCheck.php", ctx =>
            {
                string no = Http.Field(ctx, "employeeNo");
                var emp = store.Employee(no);
                var dev = Device(store, Http.Field(ctx, "uuid"));
                if (emp == null || (dev != null && Store.Text(dev["EmployeeNo"]) != no))
                {
                    return Status("403", "อุปกรณ์นี้ไม่ได้ลงทะเบียนกับรหัสพนักงานนี้", no);
                }
                return Store.Text(emp["Pin"]) == Http.Field(ctx, "pin")
                    ? Status("200", "เข้าสู่ระบบสำเร็จ", no)
                    : Status("401", "รหัส PIN ไม่ถูกต้อง", no);
            });

            app.Serve(store, SP + "pinUpdate.php", ctx =>
            {
                string no = Http.Field(ctx, "employeeID"), pin = Http.Field(ctx, "pin1");
                var emp = store.Employee(no);
                var dev = Device(store, Http.Field(ctx, "UUID"));
                if (emp == null || (dev != null && Store.Text(dev["EmployeeNo"]) != no))
                {
                    return Status("403", "อุปกรณ์นี้ไม่ได้ลงทะเบียนกับรหัสพนักงานนี้", no);
                }
                if (!IsPin(pin))
                {
                    return Status("400", "รหัส PIN ต้องเป็นตัวเลข 6 หลัก", no);
                }
                emp["Pin"] = pin;
                return Status("200", "เปลี่ยนรหัส PIN สำเร็จ", no);
            });

            app.Serve(store, SP + "cmdDeviceSingout.php", ctx =>
            {
                var dev = Device(store, Http.Field(ctx, "UUID"));
                if (dev == null)
                {
                    return Http.Json(new JsonObject { ["statusCode"] = "404" });
                }
                dev["SignedOut"] = true;
                store.Table("signouts").Add(new JsonObject { ["UUID"] = Store.Text(dev["UUID"]), ["EmployeeNo"] = Store.Text(dev["EmployeeNo"]), ["Time"] = Store.Now() });
                return Http.Json(new JsonObject { ["statusCode"] = "200" });
            });

            app.Serve(store, SP + "updateDeviceFCMToken.php", ctx =>
            {
                var dev = store.Find("devices", "UUID", Http.Field(ctx, "UUID"));
                if (dev == null) return Http.Text("404");
                dev["FCMToken"] = Http.Field(ctx, "FCMToken");
                return Http.Text("200");
            });

            app.Serve(store, SP + "SaveImageProfile.php", ctx =>
            {
                var emp = store.Employee(Http.Field(ctx, "employeeNo"));
                string image = Http.Field(ctx, "image");
                if (emp == null || image == "" || !Convert.TryFromBase64String(image, new byte[image.Length], out _)) return Http.Text("400");
                emp["ImageBase64"] = image;
                return Http.Text("200");
            });

            app.Serve(store, SP + "insertMobileDeviceErrorLog.php", ctx =>
            {
                var row = new JsonObject { ["ID"] = store.NextId("errorLogs", "ID"), ["Time"] = Store.Now() };
                foreach (string f in new[] { "UUID", "employeeNo", "pageCode", "errorMessage", "lineNumber", "appVersion" })
                {
                    row[f] = Http.Field(ctx, f);
                }
                store.Table("errorLogs").Add(row);
                return Http.Text("200");
            });

            app.Serve(store, SP + "insertDeviceTracker.php", ctx =>
            {
                var row = new JsonObject { ["ID"] = store.NextId("deviceTrackers", "ID"), ["Time"] = Store.Now() };
                foreach (string f in new[] { "EmployeeNO", "Latitude", "Longitude", "UUID", "FunctionUsedName" })
                {
                    row[f] = Http.Field(ctx, f);
                }
                store.Table("deviceTrackers").Add(row);
                return Http.Text("200");
            });

            // The company sign-in page: the employee's own password records the web sign-in and ends on oauthSuccess.php.
            app.Serve(store, SP + "oauthLogin.php", ctx =>
            {
                string no = Http.Field(ctx, "employeeNo").Trim(), password = Http.Field(ctx, "password");
                if (ctx.Request.Method == "POST")
                {
                    var emp = store.Employee(no);
                    if (emp != null && password != "" && Store.Text(emp["Password"]) == password)
                    {
                        emp["WebSignIn"] = true;
                        return Results.Redirect(Url(ctx, "oauthSuccess.php"));
                    }
                    return LoginForm(ctx, no, "รหัสพนักงานหรือรหัสผ่านไม่ถูกต้อง");
                }
                return LoginForm(ctx, "", "");
            });

            // PIN registration / reset: binds the device to the employee and sets the PIN.
            app.Serve(store, SP + "pinCreate.php", ctx =>
            {
                string uuid = Http.Field(ctx, "UUID"), no = Http.Field(ctx, "employeeNo").Trim(), pin = Http.Field(ctx, "pin");
                if (ctx.Request.Method != "POST") return PinForm(ctx, uuid, "", "");
                var emp = store.Employee(no);
                if (emp == null) return Results.Redirect(Url(ctx, "pinError.php"));
                if (uuid == "") return PinForm(ctx, uuid, no, "ไม่พบรหัสอุปกรณ์ (UUID)");
                if (!IsPin(pin)) return PinForm(ctx, uuid, no, "รหัส PIN ต้องเป็นตัวเลข 6 หลัก");
                if (pin != Http.Field(ctx, "pin2")) return PinForm(ctx, uuid, no, "รหัส PIN ทั้งสองช่องไม่ตรงกัน");
                var dev = store.Find("devices", "UUID", uuid);
                if (dev == null)
                {
                    dev = new JsonObject { ["UUID"] = uuid, ["Latitude"] = 0, ["Longitude"] = 0, ["DeviceModel"] = "", ["Brand"] = "", ["FCMToken"] = "", ["AppVersion"] = "" };
                    store.Table("devices").Add(dev);
                }
                dev["EmployeeNo"] = no;
                dev["SignedOut"] = false;
                emp["Pin"] = pin;
                return Results.Redirect(Url(ctx, "oauthSuccess.php"));
            });

            app.Serve(store, SP + "oauthSuccess.php", ctx => Http.Html("<h3>เข้าสู่ระบบสำเร็จ</h3><p>Login success</p>"));
            app.Serve(store, SP + "pinError.php", ctx => Http.Html("<h3>ไม่พบรหัสพนักงาน</h3><p>กรุณาใช้รหัสพนักงานที่ลงทะเบียนไว้</p>"));
        }

        /// <summary>A registered device that has not signed out, else null.</summary>
        static JsonObject Device(Store store, string uuid)
        {
            var dev = store.Find("devices", "UUID", uuid);
            return dev == null || Store.Bool(dev["SignedOut"]) ? null : dev;
        }

        static IResult Status(string code, string text, string employeeNo)
        {
            return Http.Json(new JsonObject { ["Code"] = code, ["CodeDescription"] = text, ["EmployeeNo"] = employeeNo });
        }

        static bool IsPin(string pin)
        {
            return pin.Length == 6 && pin.All(char.IsAsciiDigit);
        }

        /// <summary>The absolute URL of a service page as the app builds it (ServicePath + name).</summary>
        static string Url(HttpContext ctx, string name)
        {
            return ctx.Request.Scheme + "://" + ctx.Request.Host + SP + name;
        }

        static string Error(string error)
        {
            return error == "" ? "" : "<p class=\"error\">" + WebUtility.HtmlEncode(error) + "</p>";
        }

        static IResult LoginForm(HttpContext ctx, string no, string error)
        {
            return Http.Html("<h3>เข้าสู่ระบบบริษัท</h3>" + Error(error)
                + "<form method=\"post\" action=\"" + Url(ctx, "oauthLogin.php") + "\">"
                + "<label>รหัสพนักงาน <input type=\"text\" name=\"employeeNo\" value=\"" + WebUtility.HtmlEncode(no) + "\"></label>"
                + "<label>รหัสผ่าน <input type=\"password\" name=\"password\"></label>"
                + "<button type=\"submit\">เข้าสู่ระบบ</button></form>");
        }

        static IResult PinForm(HttpContext ctx, string uuid, string no, string error)
        {
            return Http.Html("<h3>ลงทะเบียนรหัส PIN</h3>" + Error(error)
                + "<form method=\"post\" action=\"" + Url(ctx, "pinCreate.php") + "\">"
                + "<input type=\"hidden\" name=\"UUID\" value=\"" + WebUtility.HtmlEncode(uuid) + "\">"
                + "<label>รหัสพนักงาน <input type=\"text\" name=\"employeeNo\" value=\"" + WebUtility.HtmlEncode(no) + "\"></label>"
                + "<label>รหัส PIN 6 หลัก <input type=\"password\" name=\"pin\" maxlength=\"6\"></label>"
                + "<label>ยืนยันรหัส PIN <input type=\"password\" name=\"pin2\" maxlength=\"6\"></label>"
                + "<button type=\"submit\">ลงทะเบียน</button></form>");
        }
    }
}
