// Prints what the phone shows: the activity's title and views (by their Resource.Id names), list
// rows, web pages, the options menu, dialogs on top, and what happened since the last command
// (toasts, snackbars, outside intents, notifications).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using StandIn;

namespace Device
{
    public partial class Phone
    {
        public string Screen()
        {
            var sb = new StringBuilder();
            lock (Host.Output)
            {
                foreach (var line in Host.Output.Skip(printed)) sb.AppendLine("> " + line);
                printed = Host.Output.Count;
            }
            var top = Host.Top;
            if (top == null)
            {
                sb.AppendLine("== (no activity: the app is closed)");
                return sb.ToString();
            }
            string title = (top as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar.Title ?? top.Title;
            sb.AppendLine("== " + top.GetType().Name + (string.IsNullOrEmpty(title) ? "" : " | " + title));
            if (top.ContentView != null) Render(top.ContentView, sb, 1);
            var menu = top.OptionsMenu?.Items.Where(i => i.IsVisible).ToList();
            if (menu != null && menu.Count > 0) sb.AppendLine("menu: " + string.Join(", ", menu.Select(i => Host.IdName(i.ItemId) + (string.IsNullOrEmpty(i.TitleFormatted) ? "" : " \"" + i.TitleFormatted + "\""))));
            foreach (var mode in Host.ActionModes) sb.AppendLine("action mode: " + mode.Title + " | " + string.Join(", ", mode.Menu.Items.Select(i => Host.IdName(i.ItemId))));
            foreach (var d in Host.ShownDialogs)
            {
                sb.AppendLine("-- dialog" + (d.TitleText != null && !(d is AlertDialog) ? ": " + d.TitleText : ""));
                foreach (var l in d.Describe()) sb.AppendLine("   " + l);
                if (d.ContentView != null) Render(d.ContentView, sb, 2);
            }
            return sb.ToString();
        }

        static string Name(View v) { return v.Id > 0 ? Host.IdName(v.Id) : null; }

        static string Describe(View v)
        {
            string kind = v.GetType().Name;
            string id = Name(v);
            string head = "[" + kind + (id != null ? " " + id : "") + "]";
            var flags = new List<string>();
            if (!v.Enabled) flags.Add("disabled");
            if (v is CompoundButton cb && cb.Checked) flags.Add("checked");
            switch (v)
            {
                case EditText e:
                    return head + " \"" + e.Text + "\"" + (string.IsNullOrEmpty(e.Text) && e.Hint != null ? " (hint: " + e.Hint + ")" : "") + Flags(flags);
                case TextView t:
                    if (string.IsNullOrEmpty(t.Text) && id == null) return null;
                    return head + " \"" + (t.SingleLine && t.Text.Contains('\n') ? t.Text.Split('\n')[0] + "…" : t.Text) + "\"" + Flags(flags);
                case ImageView i:
                    string img = i.Bitmap != null ? "bitmap " + i.Bitmap.Width + "x" + i.Bitmap.Height : i.ImageUrl != null ? "url " + i.ImageUrl : null;
                    if (id == null && img == null) return null;
                    return head + (img != null ? " " + img : "") + Flags(flags);
                case Spinner s:
                    return head + " selected " + s.SelectedItemPosition + ": " + s.SelectedItem + Flags(flags);
                case Android.Widget.SearchView sv2:
                    return head + " \"" + sv2.Query + "\"";
                case AndroidX.AppCompat.Widget.Toolbar tb:
                    return tb.Title != null ? head + " \"" + tb.Title + "\"" : null;
                case Google.Android.Material.Tabs.TabLayout tl:
                    return head + " " + string.Join(" | ", tl.Tabs.Select((t, n) => (n == tl.SelectedTabPosition ? "*" : "") + n + ":" + t.Text));
                case DatePicker dp:
                    return head + " " + dp.DayOfMonth + "/" + (dp.Month + 1) + "/" + dp.Year;
                case TimePicker tp:
                    return head + " " + tp.Hour + ":" + tp.Minute.ToString("00");
                case ProgressBar p:
                    return id != null ? head + Flags(flags) : null;
                case AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout r:
                    return r.Refreshing ? head + " (refreshing)" : null;
                case Google.Android.Material.BottomNavigation.BottomNavigationView bn:
                    return head + " " + string.Join(", ", bn.Menu.Items.Select(x => Host.IdName(x.ItemId) + " \"" + x.TitleFormatted + "\""));
            }
            if (v.HasClickHandlers && !(v is ViewGroup g && g.ChildCount > 0 && id == null)) return head + " (tap)" + Flags(flags);
            return null;
        }

        static string Flags(List<string> f) { return f.Count > 0 ? " (" + string.Join(", ", f) + ")" : ""; }

        static void Render(View v, StringBuilder sb, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            string pad = new string(' ', depth * 2);
            if (v is IScreenText st)
            {
                foreach (var l in st.ScreenLines()) sb.AppendLine(pad + l);
                if (v is Android.Gms.Maps.MapSurface ms && ms.Map.InfoWindowMarker != null)
                {
                    sb.AppendLine(pad + "  info window:");
                    Render(ms.Map.InfoWindowView(), sb, depth + 2);
                }
                return;
            }
            string line = Describe(v);
            if (line != null) sb.AppendLine(pad + line);
            switch (v)
            {
                case WebView web:
                    sb.AppendLine(pad + "  url: " + web.Url);
                    foreach (var l in web.PageText.Split('\n')) sb.AppendLine(pad + "  | " + l);
                    for (int i = 0; i < web.Links.Count; i++) sb.AppendLine(pad + "  link " + i + ": " + web.Links[i].text + " -> " + web.Links[i].href);
                    foreach (var f in web.Forms) sb.AppendLine(pad + "  form " + f.Method + " " + f.Action + ": " + string.Join(" ", f.Visible.Select(k => k + "=" + f.Fields[k])));
                    return;
                case RecyclerView r:
                    sb.AppendLine(pad + "[" + (Name(r) ?? "RecyclerView") + ": " + r.Holders.Count + " rows]");
                    for (int i = 0; i < r.Holders.Count; i++) Row(r.Holders[i].ItemView, i, sb, depth + 1);
                    return;
                case ExpandableListView ex:
                    sb.AppendLine(pad + "[" + (Name(ex) ?? "ExpandableListView") + ": " + ex.ChildCount + " rows]");
                    for (int i = 0; i < ex.ChildCount; i++) Row(ex.GetChildAt(i), i, sb, depth + 1 + (ex.Rows[i].child >= 0 ? 1 : 0));
                    return;
                case AdapterView a:
                    sb.AppendLine(pad + "[" + (Name(a) ?? a.GetType().Name) + ": " + a.ChildCount + " rows]");
                    for (int i = 0; i < a.ChildCount; i++) Row(a.GetChildAt(i), i, sb, depth + 1);
                    return;
                case ViewGroup g:
                    for (int i = 0; i < g.ChildCount; i++) Render(g.GetChildAt(i), sb, depth + (line != null ? 1 : 0));
                    return;
            }
        }

        static void Row(View row, int n, StringBuilder sb, int depth)
        {
            var parts = new List<string>();
            var stack = new Stack<View>();
            stack.Push(row);
            while (stack.Count > 0)
            {
                var v = stack.Pop();
                if (v.Visibility != ViewStates.Visible) continue;
                if (v != row || !(v is ViewGroup))
                {
                    string d = Describe(v);
                    if (d != null) parts.Add(d);
                }
                if (v is ViewGroup g && !(v is AdapterView) && !(v is RecyclerView)) for (int i = g.ChildCount - 1; i >= 0; i--) stack.Push(g.GetChildAt(i));
            }
            sb.AppendLine(new string(' ', depth * 2) + "#" + n + " " + string.Join(" ", parts));
        }
    }
}
