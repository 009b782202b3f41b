// The phone's typed commands (see README): taps, typing, lists, menus, dialogs, tabs, the WebView,
// and what the outside world sends (photos, scans, pushes, GPS).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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
        void Execute(string[] w, string line)
        {
            try
            {
                Command(w, line);
            }
            catch (Exception ex)
            {
                Host.Print("error: " + (ex is System.Reflection.TargetInvocationException t ? t.InnerException : ex).Message);
            }
        }

        void Command(string[] w, string line)
        {
            switch (w[0])
            {
                case "screen":
                case "wait":
                    return;
                case "tap":
                    Tap(w[1]);
                    return;
                case "longtap":
                    if (!Find(w[1]).PerformLongClick()) Host.Print("nothing happens");
                    return;
                case "type":
                    Type(Find(w[1]), Rest(line, 2));
                    return;
                case "check":
                    var cb = (CompoundButton)Find(w[1]);
                    if (!cb.Enabled) { Host.Print(w[1] + " is disabled"); return; }
                    cb.PerformClick();
                    return;
                case "pick":
                    ((Spinner)Find(w[1])).Pick(int.Parse(w[2]));
                    return;
                case "item":
                case "longitem":
                    Item(Find(w[1]), int.Parse(w[2]), w.Length > 3 ? w[3] : null, w[0] == "longitem");
                    return;
                case "scroll":
                    ((RecyclerView)Find(w[1])).ScrollToEnd();
                    return;
                case "menu":
                    Menu(w[1]);
                    return;
                case "search":
                    Search(Rest(line, 1));
                    return;
                case "dialog":
                    var d = Host.ShownDialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog");
                    if (!d.Press(w[1])) Host.Print("the dialog has no " + w[1]);
                    return;
                case "tab":
                    var tabs = Visible().OfType<Google.Android.Material.Tabs.TabLayout>().FirstOrDefault() ?? throw new InvalidOperationException("no tabs");
                    if (tabs.GetTabAt(int.Parse(w[1]))?.View.Enabled == false) { Host.Print("tab " + w[1] + " is disabled"); return; }
                    tabs.Select(int.Parse(w[1]));
                    return;
                case "refresh":
                    var r = Find(w[1]) as AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout;
                    if (r == null || !r.Pull()) Host.Print("nothing to refresh");
                    return;
                case "back":
                    Host.Back();
                    return;
                case "link":
                    WebView().FollowLink(int.Parse(w[1]));
                    return;
                case "submit":
                    var web = WebView();
                    var values = w.Skip(1).Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
                    var form = web.Forms.FirstOrDefault(f => values.Keys.All(k => f.Fields.ContainsKey(k))) ?? web.Forms.FirstOrDefault() ?? throw new InvalidOperationException("no form");
                    web.Submit(form, values);
                    return;
                case "photo":
                    Host.Photos.Enqueue(Rest(line, 1));
                    Host.PhotoArrived?.Invoke();
                    return;
                case "scan":
                    Host.Scans.Enqueue(Rest(line, 1));
                    Host.ScanArrived?.Invoke();
                    return;
                case "push":
                    Host.Push(w.Skip(1).Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1].Replace('_', ' ') : ""));
                    return;
                case "token":
                    Host.RefreshToken(w[1]);
                    return;
                case "gps":
                    Host.Latitude = double.Parse(w[1], CultureInfo.InvariantCulture);
                    Host.Longitude = double.Parse(w[2], CultureInfo.InvariantCulture);
                    Android.Locations.LocationManager.Instance.Moved();
                    return;
                case "marker":
                    Map().TapMarker(int.Parse(w[1]));
                    return;
                case "info":
                case "longinfo":
                    Map().TapInfoWindow(w[0] == "longinfo");
                    return;
                case "maplong":
                case "maptap":
                    var at = new Android.Gms.Maps.Model.LatLng(double.Parse(w[1], CultureInfo.InvariantCulture), double.Parse(w[2], CultureInfo.InvariantCulture));
                    if (w[0] == "maplong") Map().LongPress(at); else Map().Press(at);
                    return;
                case "drag":
                    Map().DragMarker(int.Parse(w[1]), new Android.Gms.Maps.Model.LatLng(double.Parse(w[2], CultureInfo.InvariantCulture), double.Parse(w[3], CultureInfo.InvariantCulture)));
                    return;
                case "notification":
                    var n = Host.Notifications[int.Parse(w[1])];
                    if (n.ContentIntent?.Intent != null) Host.Start(Application.Context, n.ContentIntent.Intent, -1);
                    return;
                case "snackbar":
                    var s = Host.Snackbars.LastOrDefault() ?? throw new InvalidOperationException("no snackbar");
                    Host.Snackbars.Remove(s);
                    s.ActionHandler?.Invoke(s.View);
                    return;
                default:
                    Host.Print("unknown command: " + w[0]);
                    return;
            }
        }

        /// <summary>The views now on screen: the top dialog's, else the action mode's and the activity's.</summary>
        IEnumerable<View> Roots()
        {
            var dialog = Host.ShownDialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.ContentView != null) yield return dialog.ContentView;
                yield break;
            }
            if (Host.Top?.ContentView != null) yield return Host.Top.ContentView;
        }

        IEnumerable<View> Visible()
        {
            var stack = new Stack<View>(Roots().Reverse());
            while (stack.Count > 0)
            {
                var v = stack.Pop();
                if (v.Visibility != ViewStates.Visible) continue;
                yield return v;
                if (v is ViewGroup g) for (int i = g.ChildCount - 1; i >= 0; i--) stack.Push(g.GetChildAt(i));
            }
        }

        View Find(string idName)
        {
            int id = Host.ResValue("Id", idName);
            var v = Visible().FirstOrDefault(x => x.Id == id && id != 0);
            return v ?? throw new InvalidOperationException("no view " + idName + " on screen");
        }

        void Tap(string idName)
        {
            int id = Host.ResValue("Id", idName);
            var v = Visible().FirstOrDefault(x => x.Id == id && id != 0);
            if (v != null)
            {
                if (!v.Enabled) { Host.Print(idName + " is disabled"); return; }
                if (!v.PerformClick()) Host.Print("nothing happens");
                return;
            }
            foreach (var nav in Visible().OfType<Google.Android.Material.BottomNavigation.BottomNavigationView>())
            {
                var item = nav.Menu.FindItem(id);
                if (item != null) { nav.SelectItem(item); return; }
            }
            if (Host.ShownDialogs.LastOrDefault() is AlertDialog a && a.ContentView != null && a.Press(idName)) return;
            throw new InvalidOperationException("no view " + idName + " on screen");
        }

        static void Type(View v, string text)
        {
            switch (v)
            {
                case TextView t: t.Text = text; break;
                case DatePicker dp:
                    var day = DateTime.ParseExact(text, "d/M/yyyy", CultureInfo.InvariantCulture);
                    dp.UpdateDate(day.Year, day.Month - 1, day.Day);
                    break;
                case TimePicker tp:
                    var hm = TimeSpan.ParseExact(text, @"h\:mm", CultureInfo.InvariantCulture);
                    tp.Hour = hm.Hours;
                    tp.Minute = hm.Minutes;
                    break;
                case Android.Widget.SearchView s2: s2.SetQuery(text, false); break;
                default: throw new InvalidOperationException("cannot type into " + v.GetType().Name);
            }
        }

        static void Item(View list, int n, string inner, bool longPress)
        {
            View row;
            if (!(list is RecyclerView) && !(list is AdapterView) && list is ViewGroup holder)
            {
                list = holder.Find(v => v.IsShown && (v is RecyclerView || v is AdapterView)) ?? list;
            }
            switch (list)
            {
                case RecyclerView r:
                    row = r.FindViewHolderForAdapterPosition(n)?.ItemView ?? throw new InvalidOperationException("no row " + n);
                    break;
                case AdapterView a:
                    row = a.GetChildAt(n) ?? throw new InvalidOperationException("no row " + n);
                    if (inner == null)
                    {
                        if (!(longPress ? a.PerformItemLongClick(row, n, n) : a.PerformItemClick(row, n, n)) && !(longPress ? row.PerformLongClick() : row.PerformClick())) Host.Print("nothing happens");
                        return;
                    }
                    break;
                default:
                    throw new InvalidOperationException(list.GetType().Name + " is not a list");
            }
            if (inner != null)
            {
                int id = Host.ResValue("Id", inner);
                row = row.FindViewById(id) ?? throw new InvalidOperationException("no " + inner + " in row " + n);
            }
            if (!row.Enabled) { Host.Print((inner ?? "row " + n) + " is disabled"); return; }
            bool done = longPress ? row.PerformLongClick() : row.PerformClick();
            if (!done) Host.Print("nothing happens");
        }

        void Menu(string idName)
        {
            int id = Host.ResValue("Id", idName);
            var mode = Host.ActionModes.LastOrDefault();
            if (mode?.Menu.FindItem(id) is IMenuItem mi) { mode.Callback.OnActionItemClicked(mode, mi); return; }
            var a = Host.Top;
            var item = a.OptionsMenu?.FindItem(id);
            if (item == null && id == Android.Resource.Id.Home) item = new MenuItemImpl { ItemId = id };
            if (item == null && idName == "home") item = new MenuItemImpl { ItemId = Android.Resource.Id.Home };
            if (item == null)
            {
                foreach (var tb in Visible().OfType<AndroidX.AppCompat.Widget.Toolbar>())
                {
                    var t = tb.Menu.FindItem(id);
                    if (t != null && tb.PerformMenuItem(t)) return;
                }
                throw new InvalidOperationException("no menu item " + idName);
            }
            if (!Host.SelectMenuItem(a, item) && item.ItemId == Android.Resource.Id.Home) a.OnSupportNavigateUp();
        }

        void Search(string text)
        {
            var menuViews = Host.Top?.OptionsMenu?.Items.Select(i => i.ActionView).Where(v => v != null) ?? Enumerable.Empty<View>();
            var sv = Visible().Concat(menuViews).OfType<Android.Widget.SearchView>().FirstOrDefault()
                ?? throw new InvalidOperationException("no search box");
            sv.SetQuery(text, true);
        }

        Android.Gms.Maps.GoogleMap Map()
        {
            return Visible().OfType<Android.Gms.Maps.MapSurface>().FirstOrDefault()?.Map ?? throw new InvalidOperationException("no map on screen");
        }

        WebView WebView()
        {
            return Visible().OfType<WebView>().FirstOrDefault() ?? throw new InvalidOperationException("no web page on screen");
        }
    }
}
