using System;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Runtime;

namespace CyviMex
{
    /// <summary>
    /// This class will act as an event invoker for the Google Map OnMapReady callback.
    /// </summary>
    public class OnMapReadyClass : Java.Lang.Object, IOnMapReadyCallback
    {
        public event Action<GoogleMap> MapReadyAction;
        public GoogleMap Map { get; private set; }
        /// <summary>
        /// Runs on whatever thread the map delivers the callback; the map is stored before
        /// subscribers are invoked, so handlers may read Map.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {

                Map = googleMap;
                if (MapReadyAction != null)
                    MapReadyAction(Map);
            }
            catch (Exception )
            {

            }
        }
    }
}
