using System;
using System.Globalization;
using System.Net;
using Android.Gms.Maps.Model;

namespace CyviMex.Helpers
{
    /// <summary>
    /// Asks the directions service for a route between two points.
    /// </summary>
    public static class MapFunctionHelper
    {
        public static string DirectionsUrl = "https://maps.googleapis.com/maps/api/directions/json";

        /// <summary>
        /// Returns the directions reply (JSON) for the route, or "" when the service cannot be
        /// reached.
        /// </summary>
        public static string GetDirectionJsonAsync(LatLng origin, LatLng destination)
        {
            try
            {
                string url = DirectionsUrl + "?origin=" + Point(origin) + "&destination=" + Point(destination) + "&mode=driving";
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        static string Point(LatLng p)
        {
            return p.Latitude.ToString(CultureInfo.InvariantCulture) + "," + p.Longitude.ToString(CultureInfo.InvariantCulture);
        }
    }
}
