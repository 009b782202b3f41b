// Stand-in for Google Play services Maps (and maps-utils' PolyUtil): a map keeps its markers,
// polylines, circles and camera so the screen can list them; the device's "marker N" taps a marker
// (its info window then shows, as on Android, when no handler takes the tap), "info" / "longinfo" tap
// the open info window and "maplong LAT LNG" long-presses the map.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.Gms.Maps.Model
{
    public partial class LatLng : Java.Lang.Object
    {
        public double Latitude { get; }
        public double Longitude { get; }
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0:0.#####},{1:0.#####}", Latitude, Longitude); }
    }

    public partial class BitmapDescriptor : Java.Lang.Object { }

    public static partial class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Android.Graphics.Bitmap b) { return new BitmapDescriptor { Name = b?.Source }; }
        public static BitmapDescriptor FromResource(int id) { return new BitmapDescriptor { Name = Host.ResName("Drawable", id) }; }
        public static BitmapDescriptor DefaultMarker() { return new BitmapDescriptor(); }
        public static BitmapDescriptor DefaultMarker(float hue) { return new BitmapDescriptor(); }
        public const float HueRed = 0, HueGreen = 120, HueBlue = 240, HueAzure = 210, HueOrange = 30, HueYellow = 60, HueViolet = 270;
    }

    public partial class MarkerOptions : Java.Lang.Object
    {
        internal string title, snippet;
        internal bool visible = true, draggable;
        public LatLng Position { get; private set; }
        public MarkerOptions SetPosition(LatLng p) { Position = p; return this; }
        public MarkerOptions SetTitle(string t) { title = t; return this; }
        public MarkerOptions SetSnippet(string s) { snippet = s; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor d) { icon = d; return this; }
        public MarkerOptions SetRotation(float r) { return this; }
        public MarkerOptions Anchor(float u, float v) { return this; }
        public MarkerOptions Draggable(bool d) { draggable = d; return this; }
        public MarkerOptions Flat(bool f) { return this; }
        public MarkerOptions Visible(bool v) { visible = v; return this; }
        public MarkerOptions InvokeZIndex(float z) { return this; }
        public MarkerOptions SetAlpha(float a) { return this; }
    }

    public partial class Marker : Java.Lang.Object
    {
        internal GoogleMap Map;
        public string Id { get; internal set; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public bool Visible { get; set; } = true;
        public bool Draggable { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public float Rotation { get; set; }
        public bool IsInfoWindowShown => Map?.InfoWindowMarker == this;
        public void ShowInfoWindow() { Map?.ShowInfoWindow(this); }
        public void HideInfoWindow() { if (Map != null && Map.InfoWindowMarker == this) Map.InfoWindowMarker = null; }
        public void Remove() { Map?.Markers.Remove(this); }
        public void SetIcon(BitmapDescriptor d) { Icon = d; }
        public void SetRotation(float r) { Rotation = r; }
        public void SetPosition(LatLng p) { Position = p; }
    }

    public partial class PolylineOptions : Java.Lang.Object
    {
        internal readonly List<LatLng> points = new List<LatLng>();
        public PolylineOptions Add(LatLng p) { points.Add(p); return this; }
        public PolylineOptions Add(params LatLng[] p) { points.AddRange(p); return this; }
        public PolylineOptions AddAll(Java.Util.ArrayList list) { points.AddRange(list.Items.OfType<LatLng>()); return this; }
        public PolylineOptions AddAll(IEnumerable<LatLng> list) { points.AddRange(list); return this; }
        public PolylineOptions Geodesic(bool g) { return this; }
        public PolylineOptions InvokeColor(int c) { return this; }
        public PolylineOptions InvokeWidth(float w) { return this; }
        public PolylineOptions InvokeStartCap(Cap c) { return this; }
        public PolylineOptions InvokeEndCap(Cap c) { return this; }
        public PolylineOptions InvokeJointType(int j) { return this; }
    }

    public partial class Polyline : Java.Lang.Object
    {
        public IList<LatLng> Points { get; internal set; }
        internal GoogleMap Map;
        public void Remove() { Map?.Polylines.Remove(this); }
    }

    public partial class Cap : Java.Lang.Object { }
    public partial class SquareCap : Cap { }
    public partial class RoundCap : Cap { }

    public static partial class JointType
    {
        public const int Default = 0, Bevel = 1, Round = 2;
    }

    public partial class CircleOptions : Java.Lang.Object
    {
        internal LatLng center;
        internal double radius;
        public CircleOptions InvokeCenter(LatLng c) { center = c; return this; }
        public CircleOptions InvokeRadius(double r) { radius = r; return this; }
        public CircleOptions InvokeFillColor(int c) { return this; }
        public CircleOptions InvokeStrokeColor(int c) { return this; }
        public CircleOptions InvokeStrokeWidth(float w) { return this; }
    }

    public partial class Circle : Java.Lang.Object
    {
        public LatLng Center { get; internal set; }
        public double Radius { get; internal set; }
        internal GoogleMap Map;
        public void Remove() { Map?.Circles.Remove(this); }
    }

    public partial class CameraPosition : Java.Lang.Object
    {
        public LatLng Target { get; internal set; }
        public float Zoom { get; internal set; }
        public static Builder InvokeBuilder() { return new Builder(); }
        public static CameraPosition FromLatLngZoom(LatLng target, float zoom) { return new CameraPosition { Target = target, Zoom = zoom }; }

        public partial class Builder : Java.Lang.Object
        {
            readonly CameraPosition p = new CameraPosition();
            public Builder() { }
            public Builder Target(LatLng t) { p.Target = t; return this; }
            public Builder Zoom(float z) { p.Zoom = z; return this; }
            public Builder Bearing(float b) { return this; }
            public Builder Tilt(float t) { return this; }
            public CameraPosition Build() { return p; }
        }
    }
}

namespace Android.Gms.Maps
{
    using global::Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public partial class CameraUpdate : Java.Lang.Object
    {
        internal CameraPosition Position;
    }

    public static partial class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition p) { return new CameraUpdate { Position = p }; }
        public static CameraUpdate NewLatLngZoom(LatLng p, float zoom) { return new CameraUpdate { Position = CameraPosition.FromLatLngZoom(p, zoom) }; }
        public static CameraUpdate NewLatLng(LatLng p) { return new CameraUpdate { Position = CameraPosition.FromLatLngZoom(p, 15) }; }
        public static CameraUpdate ZoomTo(float zoom) { return new CameraUpdate(); }
    }

    public partial class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; }
        public bool CompassEnabled { get; set; }
        public bool MyLocationButtonEnabled { get; set; }
        public bool RotateGesturesEnabled { get; set; }
        public bool ScrollGesturesEnabled { get; set; }
        public bool TiltGesturesEnabled { get; set; }
        public bool ZoomGesturesEnabled { get; set; }
        public bool MapToolbarEnabled { get; set; }
        public void SetAllGesturesEnabled(bool b) { }
    }

    public partial class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        public readonly List<Marker> Markers = new List<Marker>();
        public readonly List<Polyline> Polylines = new List<Polyline>();
        public readonly List<Circle> Circles = new List<Circle>();
        public Marker InfoWindowMarker;
        IInfoWindowAdapter infoAdapter;
        IOnInfoWindowClickListener infoClick;
        int nextId;
        internal Context Context;

        public int MapType { get; set; } = MapTypeNormal;
        public bool MyLocationEnabled { get; set; }
        public bool TrafficEnabled { get; set; }
        public UiSettings UiSettings { get; } = new UiSettings();
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition { Target = new LatLng(Host.Latitude, Host.Longitude), Zoom = 15 };

        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<MapClickEventArgs> MapClick;
        public event EventHandler<MapLongClickEventArgs> MapLongClick;
        public event EventHandler<MarkerDragEndEventArgs> MarkerDragEnd;
        public event EventHandler<MarkerDragStartEventArgs> MarkerDragStart;
        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;
        public event EventHandler<InfoWindowLongClickEventArgs> InfoWindowLongClick;
        public event EventHandler CameraIdle;

        public Marker AddMarker(MarkerOptions o)
        {
            var m = new Marker { Map = this, Id = "m" + nextId++, Position = o.Position, Title = o.title, Snippet = o.snippet, Visible = o.visible, Draggable = o.draggable, Icon = o.icon };
            Markers.Add(m);
            return m;
        }

        public Polyline AddPolyline(PolylineOptions o) { var p = new Polyline { Map = this, Points = o.points.ToList() }; Polylines.Add(p); return p; }
        public Circle AddCircle(CircleOptions o) { var c = new Circle { Map = this, Center = o.center, Radius = o.radius }; Circles.Add(c); return c; }
        public void Clear() { Markers.Clear(); Polylines.Clear(); Circles.Clear(); InfoWindowMarker = null; }
        public void MoveCamera(CameraUpdate u) { if (u.Position != null) CameraPosition = u.Position; }
        public void AnimateCamera(CameraUpdate u) { MoveCamera(u); }
        public void AnimateCamera(CameraUpdate u, int ms, Java.Lang.Object callback) { MoveCamera(u); }
        public void SetIndoorEnabled(bool b) { }
        public void SetInfoWindowAdapter(IInfoWindowAdapter a) { infoAdapter = a; }
        public void SetOnInfoWindowClickListener(IOnInfoWindowClickListener l) { infoClick = l; }
        public void SetOnMarkerClickListener(IOnMarkerClickListener l) { MarkerClick += (s, e) => e.Handled = l.OnMarkerClick(e.Marker); }
        public void SetPadding(int l, int t, int r, int b) { }
        public void SetMapStyle(Java.Lang.Object style) { }

        View infoView;

        /// <summary>Opens the marker's info window: the adapter is asked for its view once, as Android renders it once.</summary>
        internal void ShowInfoWindow(Marker m) { InfoWindowMarker = m; infoView = MakeInfoView(m); }

        /// <summary>The view the info window of the open marker shows.</summary>
        public View InfoWindowView() { return InfoWindowMarker == null ? null : infoView; }

        /// <summary>The adapter's view, else title and snippet.</summary>
        View MakeInfoView(Marker m)
        {
            var v = infoAdapter?.GetInfoWindow(m) ?? infoAdapter?.GetInfoContents(m);
            if (v != null) return v;
            var box = new LinearLayout(Context);
            box.AddView(new TextView(Context) { Text = m.Title ?? "" });
            if (!string.IsNullOrEmpty(m.Snippet)) box.AddView(new TextView(Context) { Text = m.Snippet });
            return box;
        }

        public void TapMarker(int n)
        {
            var m = Markers.Where(x => x.Visible).ElementAt(n);
            var e = new MarkerClickEventArgs(false, m);
            MarkerClick?.Invoke(this, e);
            if (!e.Handled) ShowInfoWindow(m);
        }

        public void LongPress(LatLng p) { MapLongClick?.Invoke(this, new MapLongClickEventArgs(p)); }
        public void Press(LatLng p) { InfoWindowMarker = null; MapClick?.Invoke(this, new MapClickEventArgs(p)); }

        public void DragMarker(int n, LatLng to)
        {
            var m = Markers.Where(x => x.Visible).ElementAt(n);
            MarkerDragStart?.Invoke(this, new MarkerDragStartEventArgs(m));
            m.Position = to;
            MarkerDragEnd?.Invoke(this, new MarkerDragEndEventArgs(m));
        }

        public void TapInfoWindow(bool longPress)
        {
            var m = InfoWindowMarker ?? throw new InvalidOperationException("no info window open");
            if (longPress) InfoWindowLongClick?.Invoke(this, new InfoWindowLongClickEventArgs(m));
            else
            {
                infoClick?.OnInfoWindowClick(m);
                InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(m));
            }
        }

        public interface IInfoWindowAdapter
        {
            View GetInfoContents(Marker marker);
            View GetInfoWindow(Marker marker);
        }

        public interface IOnInfoWindowClickListener { void OnInfoWindowClick(Marker marker); }
        public interface IOnMarkerClickListener { bool OnMarkerClick(Marker marker); }

        public partial class MarkerClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public Marker Marker { get; }
            public MarkerClickEventArgs(bool handled, Marker m) { Handled = handled; Marker = m; }
        }

        public partial class MapClickEventArgs : EventArgs
        {
            public LatLng Point { get; }
            public MapClickEventArgs(LatLng p) { Point = p; }
        }

        public partial class MapLongClickEventArgs : EventArgs
        {
            public LatLng Point { get; }
            public MapLongClickEventArgs(LatLng p) { Point = p; }
        }

        public partial class MarkerDragEndEventArgs : EventArgs
        {
            public Marker Marker { get; }
            public MarkerDragEndEventArgs(Marker m) { Marker = m; }
        }

        public partial class MarkerDragStartEventArgs : EventArgs
        {
            public Marker Marker { get; }
            public MarkerDragStartEventArgs(Marker m) { Marker = m; }
        }

        public partial class InfoWindowClickEventArgs : EventArgs
        {
            public Marker Marker { get; }
            public InfoWindowClickEventArgs(Marker m) { Marker = m; }
        }

        public partial class InfoWindowLongClickEventArgs : EventArgs
        {
            public Marker Marker { get; }
            public InfoWindowLongClickEventArgs(Marker m) { Marker = m; }
        }
    }

    /// <summary>The map's view: lists what the map holds on the device's screen.</summary>
    public partial class MapSurface : FrameLayout, IScreenText
    {
        public GoogleMap Map;
        public MapSurface(Context context) : base(context) { }

        public IEnumerable<string> ScreenLines()
        {
            if (Map == null) yield break;
            yield return "[Map] camera " + Map.CameraPosition.Target + (Map.MapType == GoogleMap.MapTypeSatellite ? " satellite" : "");
            var markers = Map.Markers.Where(m => m.Visible).ToList();
            for (int i = 0; i < markers.Count; i++) yield return "  marker " + i + ": " + markers[i].Title + (string.IsNullOrEmpty(markers[i].Snippet) ? "" : " | " + markers[i].Snippet) + " @" + markers[i].Position + (markers[i].Icon?.Name != null ? " [" + markers[i].Icon.Name + "]" : "");
            foreach (var p in Map.Polylines) yield return "  polyline: " + p.Points.Count + " points";
            foreach (var c in Map.Circles) yield return "  circle: " + c.Center + " r=" + c.Radius;
        }
    }

    /// <summary>A map fragment: its view is the map surface; GetMapAsync answers on the UI thread.</summary>
    public partial class MapFragment : Android.App.Fragment
    {
        readonly GoogleMap map = new GoogleMap();
        MapSurface surface;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            map.Context = Activity;
            surface = new MapSurface(Activity) { Map = map };
            return surface;
        }

        public static MapFragment NewInstance() { return new MapFragment(); }
        public void GetMapAsync(IOnMapReadyCallback callback) { Host.Ui.Post(_ => callback.OnMapReady(map), null); }
    }

    public partial class SupportMapFragment : AndroidX.Fragment.App.Fragment
    {
        readonly GoogleMap map = new GoogleMap();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            map.Context = Activity;
            return new MapSurface(Activity) { Map = map };
        }

        public void GetMapAsync(IOnMapReadyCallback callback) { Host.Ui.Post(_ => callback.OnMapReady(map), null); }
    }

    public static partial class MapsInitializer
    {
        public static void Initialize(Context context) { }
    }
}

namespace Com.Google.Maps.Android
{
    using global::Android.Gms.Maps.Model;

    /// <summary>Decodes Google's encoded polyline format (the format itself, as the route reply carries it).</summary>
    public static partial class PolyUtil
    {
        public static IList<LatLng> Decode(string encoded)
        {
            var list = new List<LatLng>();
            int index = 0, lat = 0, lng = 0;
            while (index < encoded.Length)
            {
                lat += Next(encoded, ref index);
                lng += Next(encoded, ref index);
                list.Add(new LatLng(lat / 1e5, lng / 1e5));
            }
            return list;
        }

        static int Next(string s, ref int index)
        {
            int result = 0, shift = 0, b;
            do
            {
                b = s[index++] - 63;
                result |= (b & 0x1f) << shift;
                shift += 5;
            } while (b >= 0x20 && index < s.Length);
            return (result & 1) != 0 ? ~(result >> 1) : (result >> 1);
        }
    }

    public static partial class SphericalUtil
    {
        public static double ComputeDistanceBetween(LatLng a, LatLng b)
        {
            float[] r = new float[1];
            global::Android.Locations.Location.DistanceBetween(a.Latitude, a.Longitude, b.Latitude, b.Longitude, r);
            return r[0];
        }
    }
}

namespace Java.Util
{
    public partial class ArrayList : Java.Lang.Object
    {
        public readonly List<object> Items = new List<object>();
        public ArrayList() { }
        public void Add(Java.Lang.Object o) { Items.Add(o); }
        public int Size() { return Items.Count; }
        public Java.Lang.Object Get(int i) { return (Java.Lang.Object)Items[i]; }
    }
}

namespace StandIn
{
    /// <summary>A view that tells the device's screen what it shows.</summary>
    public interface IScreenText
    {
        IEnumerable<string> ScreenLines();
    }
}

// Stand-in for Google Maps marker icons (the network map colours its equipment by free ports, the
// hospital map uses its own pin): a marker keeps the name of the drawable its icon was made from.
namespace Android.Gms.Maps.Model
{
    public partial class BitmapDescriptor
    {
        internal string Name;
    }

    public partial class MarkerOptions
    {
        internal BitmapDescriptor icon;
    }

    public partial class Marker
    {
        public BitmapDescriptor Icon { get; internal set; }
    }
}

namespace Android.Graphics
{
    public partial class Bitmap
    {
        internal string Source;
    }
}
