// Part of the backend replacement: channel subscriptions, the inbox, channel owners' messages and direct notices.
using System.Text.Json.Nodes;

namespace Backend.Endpoints
{
    public class Inbox : IEndpointGroup
    {
        const string SP = BackendApp.SP;

        public void Map(WebApplication app, Store store)
        {
            // "My" channels are the user channels, the "Application" tab lists the system channels.
            app.Serve(store, SP + "getSubscribeItems.php", ctx => Http.List(Subscribe(store, ctx, "user")));
            app.Serve(store, SP + "getsysSubscribeItems.php", ctx => Http.List(Subscribe(store, ctx, "system")));
            // Channels the employee has been invited to (any region); accepting is setSubscribeTool.php.
            app.Serve(store, SP + "getinvSubscribeItems.php", ctx => Http.List(store.Where("invitations", "EmployeeNo", Http.Field(ctx, "emp"))
                .Select(i => store.Find("channels", "channelID", Store.Text(i["channelID"]))).Where(c => c != null).Select(c => Channel(store, c, Http.Field(ctx, "emp")))));

            app.Serve(store, SP + "setSubscribeTool.php", ctx =>
            {
                string emp = Http.Field(ctx, "EmployeeNo"), id = Http.Field(ctx, "ChannelID"), check = Http.Field(ctx, "check");
                var ch = store.Find("channels", "channelID", id);
                if (ch == null || store.Employee(emp) == null || (check != "on" && check != "off")) return Http.Text("404");
                if (Store.Int(ch["lockApp"]) == 1) return Http.Text(check == "on" ? "200" : "403");
                var sub = store.Where("subscriptions", "EmployeeNo", emp).FirstOrDefault(s => Store.Text(s["channelID"]) == id);
                if (sub == null)
                {
                    sub = new JsonObject { ["EmployeeNo"] = emp, ["channelID"] = Store.Int(id) };
                    store.Table("subscriptions").Add(sub);
                }
                sub["IsFlag"] = check == "on" ? 1 : 0;
                return Http.Text("200");
            });

            // Newest first, paged by st/en, filtered by channel gid ("" or "0" = all); every row carries the status.
            app.Serve(store, SP + "getInboxListItem.php", ctx =>
            {
                var rows = Http.Page(ctx, Mine(store, ctx)).Select(i => Item(store, Message(store, i), i)).ToList();
                if (rows.Count == 0)
                {
                    rows.Add(Item(store, null, null));
                    rows[0]["StatusCode"] = "404";
                    rows[0]["StatusDetail"] = "ไม่พบข้อความ";
                }
                return Http.List(rows);
            });

            app.Serve(store, SP + "getNonReadInboxTotal.php", ctx =>
            {
                return store.Employee(Http.Field(ctx, "empno")) == null ? Count(store, ctx, "404") : Count(store, ctx, "200");
            });

            app.Serve(store, SP + "updateReadInbox.php", ctx =>
            {
                var row = Mine(store, ctx, false).FirstOrDefault(i => Store.Text(i["messageID"]) == Http.Field(ctx, "msgid"));
                if (row == null) return Count(store, ctx, "404");
                if (!Store.Bool(row["IsRead"]))
                {
                    row["IsRead"] = true;
                    row["readTime"] = Store.Now();
                }
                return Count(store, ctx, "200");
            });

            app.Serve(store, SP + "cmdDeletedInbox.php", ctx =>
            {
                var ids = Http.Indexed(ctx, "msgid");
                var rows = Mine(store, ctx, false).Where(i => ids.Contains(Store.Text(i["messageID"]))).ToList();
                foreach (var r in rows) r["Deleted"] = true;
                return Http.Text(ids.Count > 0 && rows.Count == ids.Count ? "200" : "404");
            });

            // Inbox groups (1 = system channels, 2 = user channels) with the unread count of each channel that has messages.
            app.Serve(store, SP + "getInboxGroupCount.php", ctx =>
            {
                var mine = Mine(store, ctx, false).ToList();
                var groups = new[] { (1, "system", "ข้อความจากระบบ"), (2, "user", "ข่าวสารจากช่องที่ติดตาม") }.Select(g =>
                {
                    var items = store.Table("channels").OfType<JsonObject>()
                        .Where(c => Store.Text(c["type"]) == g.Item2)
                        .Select(c => (c, list: mine.Where(i => Store.Text(Message(store, i)?["channelID"]) == Store.Text(c["channelID"])).ToList()))
                        .Where(x => x.list.Count > 0)
                        .Select(x => new JsonObject
                        {
                            ["channelID"] = Store.Int(x.c["channelID"]),
                            ["channelName"] = Store.Text(x.c["channelName"]),
                            ["channelDesc"] = Store.Text(x.c["channelDesc"]),
                            ["countItem"] = x.list.Count(i => !Store.Bool(i["IsRead"]))
                        }).ToList();
                    return (JsonNode)new JsonObject
                    {
                        ["GroupNo"] = g.Item1, ["GroupName"] = g.Item3, ["totalInbox"] = items.Sum(i => Store.Int(i["countItem"])),
                        ["StatusCode"] = "200", ["StatusDetail"] = "", ["StatusTitle"] = "", ["item"] = new JsonArray(items.ToArray())
                    };
                });
                return Http.List(groups);
            });

            app.Serve(store, SP + "getMyChanelOwner.php", ctx =>
            {
                var rows = store.Where("channels", "ownerEmp", Http.Field(ctx, "empNo")).Select(c =>
                {
                    var last = store.Where("messages", "channelID", Store.Text(c["channelID"])).OrderByDescending(m => Store.Int(m["messageID"])).FirstOrDefault();
                    var o = Channel(store, c, "");
                    o["channelToken"] = Store.Text(c["channelToken"]);
                    o["sender"] = last == null ? "" : Name(store, Store.Text(last["sender"]));
                    o["sentTime"] = Store.Text(last?["sentTime"]);
                    return (JsonNode)o;
                });
                return Http.List(Http.Page(ctx, rows));
            });

            // The owner posts to a channel by its token: logged on the channel and delivered to every subscriber.
            app.Serve(store, SP + "send_notification_to_channel.php", ctx =>
            {
                var ch = store.Find("channels", "channelToken", Http.Field(ctx, "token"));
                string owner = Http.Field(ctx, "owner"), msg = Http.Field(ctx, "msg");
                if (ch == null) return Http.Text("404");
                if (Store.Text(ch["ownerEmp"]) != owner) return Http.Text("403");
                if (msg.Trim() == "") return Http.Text("400");
                Deliver(store, ch, Http.Field(ctx, "title"), msg, owner, Subscribers(store, ch));
                return Http.Text("200");
            });

            app.Serve(store, SP + "getSentMessageLog.php", ctx =>
            {
                var rows = store.Where("messages", "channelID", Http.Field(ctx, "channelID"))
                    .OrderByDescending(m => Store.Text(m["sentTime"])).ThenByDescending(m => Store.Int(m["messageID"]));
                return Http.List(Http.Page(ctx, rows).Select(m => Item(store, m, null)));
            });

            // A notice to one employee (AVS transfers): delivered through the channel of the token, else the system notice channel.
            app.Serve(store, SP + "send_notification_to_employees.php", ctx =>
            {
                string to = Http.Field(ctx, "toemp");
                var ch = store.Find("channels", "channelToken", Http.Field(ctx, "token"))
                    ?? store.Find("channels", "channelID", Store.Text(store.Root["settings"]?["noticeChannelID"]));
                if (store.Employee(to) == null || ch == null) return Http.Text("404");
                Deliver(store, ch, Http.Field(ctx, "title"), Http.Field(ctx, "msg"), Http.Field(ctx, "owner"), new[] { to });
                return Http.Text("200");
            });
        }

        /// <summary>Appends a message to the channel's log and an unread copy to each recipient's inbox.</summary>
        public static void Deliver(Store store, JsonObject channel, string title, string text, string sender, IEnumerable<string> to)
        {
            int id = store.NextId("messages", "messageID");
            store.Table("messages").Add(new JsonObject
            {
                ["messageID"] = id, ["channelID"] = Store.Int(channel["channelID"]), ["messageTitle"] = title, ["messageValue"] = text,
                ["sender"] = sender, ["sentTime"] = Store.Now(), ["msgType"] = "text"
            });
            foreach (string emp in to.Distinct())
            {
                store.Table("inbox").Add(new JsonObject { ["EmployeeNo"] = emp, ["messageID"] = id, ["IsRead"] = false, ["readTime"] = "", ["Deleted"] = false });
            }
        }

        /// <summary>Employees who get a channel's messages: all of its region when locked on, else those subscribed with the flag on.</summary>
        static IEnumerable<string> Subscribers(Store store, JsonObject ch)
        {
            int region = Store.Int(ch["RegionID"]);
            var subs = store.Where("subscriptions", "channelID", Store.Text(ch["channelID"])).Where(s => Store.Int(s["IsFlag"]) == 1).Select(s => Store.Text(s["EmployeeNo"]));
            var locked = Store.Int(ch["lockApp"]) != 1 ? Enumerable.Empty<string>() : store.Table("employees").OfType<JsonObject>()
                .Where(e => region == 0 || Store.Int(e["Region"]) == region).Select(e => Store.Text(e["EmployeeNo"]));
            return locked.Concat(subs).ToList();
        }

        /// <summary>The employee's inbox rows (not deleted), newest first, within the channel gid when filtered.</summary>
        static IEnumerable<JsonObject> Mine(Store store, HttpContext ctx, bool byGroup = true)
        {
            string gid = Http.Field(ctx, "gid");
            return store.Where("inbox", "EmployeeNo", Http.Field(ctx, "empno"))
                .Where(i => !Store.Bool(i["Deleted"]) && Message(store, i) != null)
                .Where(i => !byGroup || gid == "" || gid == "0" || Store.Text(Message(store, i)["channelID"]) == gid)
                .OrderByDescending(i => Store.Text(Message(store, i)["sentTime"])).ThenByDescending(i => Store.Int(i["messageID"]));
        }

        static JsonObject Message(Store store, JsonObject inboxRow)
        {
            return store.Find("messages", "messageID", Store.Text(inboxRow["messageID"]));
        }

        static IResult Count(Store store, HttpContext ctx, string code)
        {
            return Http.Json(new JsonObject { ["StatusCode"] = code, ["TotalNonRead"] = Mine(store, ctx).Count(i => !Store.Bool(i["IsRead"])), ["StatusDetail"] = "" });
        }

        /// <summary>An InboxItems row for a message (and the reader's inbox row when given).</summary>
        static JsonObject Item(Store store, JsonObject m, JsonObject inboxRow)
        {
            var ch = m == null ? null : store.Find("channels", "channelID", Store.Text(m["channelID"]));
            var o = Store.Copy(m, "messageID", "messageTitle", "messageValue", "sentTime", "msgType");
            o["messageID"] = Store.Int(m?["messageID"]);
            o["channelID"] = Store.Int(m?["channelID"]);
            o["sender"] = m == null ? "" : Name(store, Store.Text(m["sender"]));
            o["readTime"] = Store.Text(inboxRow?["readTime"]);
            o["IsRead"] = Store.Bool(inboxRow?["IsRead"]);
            o["channelName"] = Store.Text(ch?["channelName"]);
            o["channelDesc"] = Store.Text(ch?["channelDesc"]);
            o["channelOwner"] = ch == null ? "" : Name(store, Store.Text(ch["ownerEmp"]));
            o["msgIconName"] = Store.Text(ch?["msgIconName"]);
            o["lineCount"] = 0;
            o["StatusCode"] = "200";
            o["StatusDetail"] = "";
            o["StatusTitle"] = "";
            return o;
        }

        /// <summary>A ModelSubscribe row of a channel for an employee.</summary>
        static JsonObject Channel(Store store, JsonObject c, string emp)
        {
            var sub = store.Where("subscriptions", "EmployeeNo", emp).FirstOrDefault(s => Store.Text(s["channelID"]) == Store.Text(c["channelID"]));
            int locked = Store.Int(c["lockApp"]);
            return new JsonObject
            {
                ["channelID"] = Store.Int(c["channelID"]), ["channelName"] = Store.Text(c["channelName"]), ["SystemDescription"] = Store.Text(c["channelDesc"]),
                ["channelOwner"] = Name(store, Store.Text(c["ownerEmp"])), ["enableApp"] = Store.Int(c["enableApp"]), ["lockApp"] = locked,
                ["IsSubscribe"] = sub != null || locked == 1 ? 1 : 0, ["IsFlag"] = locked == 1 ? 1 : Store.Int(sub?["IsFlag"]),
                ["sender"] = "", ["sentTime"] = "", ["channelToken"] = ""
            };
        }

        static IEnumerable<JsonNode> Subscribe(Store store, HttpContext ctx, string type)
        {
            int region = Store.Int(Http.Field(ctx, "RegionID"));
            return store.Where("channels", "type", type)
                .Where(c => Store.Int(c["RegionID"]) == 0 || Store.Int(c["RegionID"]) == region)
                .Select(c => Channel(store, c, Http.Field(ctx, "emp")));
        }

        /// <summary>An employee's name for an employee number, else the text itself ("" = the system).</summary>
        static string Name(Store store, string who)
        {
            if (who == "") return "ระบบ";
            var e = store.Employee(who);
            return e == null ? who : Store.Text(e["ThaiFullName"]);
        }
    }
}
