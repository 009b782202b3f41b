// Stand-in for Android.Locations: providers are on, and every listener hears the device's position
// (its setting, or the last "gps LAT LNG" command). Geocoder is an outside server: a plain answer.
using System;
using System.Collections.Generic;
using Android.OS;
using StandIn;

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }
    public enum Accuracy { Fine = 1, Coarse = 2, NoRequirement = 0 }
    public enum Power { Low = 1, Medium = 2, High = 3, NoRequirement = 0 }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public partial class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public float Accuracy { get; set; } = 10;
        public float Speed { get; set; }
        public float Bearing { get; set; }
        public long Time { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public string Provider { get; }
        public Location(string provider) { Provider = provider; }
        public float DistanceTo(Location other)
        {
            float[] r = new float[1];
            DistanceBetween(Latitude, Longitude, other.Latitude, other.Longitude, r);
            return r[0];
        }

        public static void DistanceBetween(double lat1, double lng1, double lat2, double lng2, float[] results)
        {
            double R = 6371000, dLat = (lat2 - lat1) * Math.PI / 180, dLng = (lng2 - lng1) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            results[0] = (float)(R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }
    }

    public partial class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
        public Power PowerRequirement { get; set; }
    }

    public partial class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network", PassiveProvider = "passive";
        public static readonly LocationManager Instance = new LocationManager();
        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        public bool IsProviderEnabled(string provider) { return true; }
        public IList<string> GetProviders(Criteria c, bool enabledOnly) { return new List<string> { GpsProvider, NetworkProvider }; }
        public IList<string> AllProviders => new List<string> { GpsProvider, NetworkProvider, PassiveProvider };
        public string GetBestProvider(Criteria c, bool enabledOnly) { return GpsProvider; }
        public Location GetLastKnownLocation(string provider) { return Current(provider); }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!listeners.Contains(listener)) listeners.Add(listener);
            Host.Ui.Post(_ => { if (listeners.Contains(listener)) listener.OnLocationChanged(Current(provider)); }, null);
        }

        public void RequestSingleUpdate(string provider, ILocationListener listener, Looper looper)
        {
            Host.Ui.Post(_ => listener.OnLocationChanged(Current(provider)), null);
        }

        public void RemoveUpdates(ILocationListener listener) { listeners.Remove(listener); }

        /// <summary>The device moved ("gps LAT LNG"): every registered listener hears it.</summary>
        public void Moved()
        {
            foreach (var l in listeners.ToArray()) l.OnLocationChanged(Current(GpsProvider));
        }

        static Location Current(string provider) { return new Location(provider) { Latitude = Host.Latitude, Longitude = Host.Longitude }; }
    }

    public partial class Address : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Locality { get; set; } = "";
        public string SubLocality { get; set; } = "";
        public string AdminArea { get; set; } = "";
        public string SubAdminArea { get; set; } = "";
        public string CountryName { get; set; } = "Thailand";
        public string CountryCode { get; set; } = "TH";
        public string PostalCode { get; set; } = "";
        public string Thoroughfare { get; set; } = "";
        public string FeatureName { get; set; } = "";
        public int MaxAddressLineIndex => 0;
        public string GetAddressLine(int i) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0000}, {1:0.0000}", Latitude, Longitude); }
    }

    /// <summary>Geocoding is an outside server: the stand-in answers a plain address made of the coordinates.</summary>
    public partial class Geocoder : Java.Lang.Object
    {
        public Geocoder(Android.Content.Context context) { }
        public Geocoder(Android.Content.Context context, Java.Util.Locale locale) { }
        public static bool IsPresent => true;
        public IList<Address> GetFromLocation(double lat, double lng, int max) { var a = new Address { Latitude = lat, Longitude = lng }; a.FeatureName = a.GetAddressLine(0); return new List<Address> { a }; }
        public System.Threading.Tasks.Task<IList<Address>> GetFromLocationAsync(double lat, double lng, int max) { return System.Threading.Tasks.Task.FromResult(GetFromLocation(lat, lng, max)); }
        public IList<Address> GetFromLocationName(string name, int max) { return new List<Address>(); }
    }
}
